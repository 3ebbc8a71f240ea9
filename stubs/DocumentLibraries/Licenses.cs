// Stand-in for the four document libraries' License classes. A stand-in library has no licence
// to give: every licence handed to it is refused.
using System;

namespace DocumentLibraries
{
    public abstract class RefusingLicense
    {
        public void SetLicense(string licenseName)
        {
            throw new InvalidOperationException("The licence is refused: this build uses stand-in document libraries.");
        }
    }
}

namespace Aspose.Pdf { public class License : DocumentLibraries.RefusingLicense { } }
namespace Aspose.Words { public class License : DocumentLibraries.RefusingLicense { } }
namespace Aspose.Cells { public class License : DocumentLibraries.RefusingLicense { } }
namespace Aspose.Slides { public class License : DocumentLibraries.RefusingLicense { } }
