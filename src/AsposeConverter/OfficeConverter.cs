using System;

namespace AsposeConverter
{
    class OfficeConverter
    {
        public void Other2Pdf(StatusFile sf) { throw new NotImplementedException(); }
    }
}
