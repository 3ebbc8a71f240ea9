// Stand-in for Aspose.Pdf's encryption members: only those the converter calls, over PDFsharp's
// security handler.
using System;

namespace Aspose.Pdf
{
    [Flags]
    public enum Permissions
    {
        PrintDocument = 1 << 2,
        ModifyContent = 1 << 3,
        ExtractContent = 1 << 4,
        ModifyTextAnnotations = 1 << 5,
        FillForm = 1 << 8,
        ExtractContentWithDisabilities = 1 << 9,
        AssembleDocument = 1 << 10,
        PrintingQuality = 1 << 11,
    }

    public enum CryptoAlgorithm { RC4x40, RC4x128, AESx128, AESx256 }

    public partial class Document
    {
        public int Permissions { get { throw new NotImplementedException(); } }

        public void Encrypt(string userPassword, string ownerPassword, Permissions permissions, CryptoAlgorithm cryptoAlgorithm) { throw new NotImplementedException(); }

        public void ChangePasswords(string ownerPassword, string newUserPassword, string newOwnerPassword) { throw new NotImplementedException(); }

        public void Decrypt() { throw new NotImplementedException(); }
    }
}
