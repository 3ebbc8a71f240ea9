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
        AssembleDocument = 1 << 10,
        PrintingQuality = 1 << 11,
    }

    public enum CryptoAlgorithm { AESx128 }

    public partial class Document
    {
        /// <summary>Every flag of the Permissions enum.</summary>
        const Aspose.Pdf.Permissions AllPermissions = (Aspose.Pdf.Permissions)0xD3C;

        /// <summary>The /P flags of an encrypted document; an unencrypted one permits everything.</summary>
        public int Permissions
        {
            get
            {
                var handler = Pdf.SecurityHandler.Elements;
                if (!handler.ContainsKey("/Filter"))
                    return (int)AllPermissions;
                return handler.GetInteger("/P") & (int)AllPermissions;
            }
        }

        public void Encrypt(string userPassword, string ownerPassword, Permissions permissions, CryptoAlgorithm cryptoAlgorithm)
        {
            var settings = Pdf.SecuritySettings;
            settings.UserPassword = userPassword;
            settings.OwnerPassword = ownerPassword;
            settings.PermitPrint = (permissions & Aspose.Pdf.Permissions.PrintDocument) != 0;
            settings.PermitModifyDocument = (permissions & Aspose.Pdf.Permissions.ModifyContent) != 0;
            settings.PermitExtractContent = (permissions & Aspose.Pdf.Permissions.ExtractContent) != 0;
            settings.PermitAnnotations = (permissions & Aspose.Pdf.Permissions.ModifyTextAnnotations) != 0;
            settings.PermitFormsFill = (permissions & Aspose.Pdf.Permissions.FillForm) != 0;
            settings.PermitAssembleDocument = (permissions & Aspose.Pdf.Permissions.AssembleDocument) != 0;
            settings.PermitFullQualityPrint = (permissions & Aspose.Pdf.Permissions.PrintingQuality) != 0;
            Pdf.SecurityHandler.SetEncryptionToV4UsingAES(true);
            // Later copies are reopened for changes, which takes the owner password.
            Password = string.IsNullOrEmpty(ownerPassword) ? userPassword : ownerPassword;
            Touch();
        }

        /// <summary>
        /// New passwords; the encryption and permissions the document has are kept. The owner
        /// password is checked first: PDFsharp opens the document as it saves now for changes only with it.
        /// </summary>
        public void ChangePasswords(string ownerPassword, string newUserPassword, string newOwnerPassword)
        {
            PdfSharp.Pdf.IO.PdfReader.Open(new System.IO.MemoryStream(ToBytes()), ownerPassword, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Modify);
            Pdf.SecuritySettings.UserPassword = newUserPassword;
            Pdf.SecuritySettings.OwnerPassword = newOwnerPassword;
            Password = string.IsNullOrEmpty(newOwnerPassword) ? newUserPassword : newOwnerPassword;
            Touch();
        }

        public void Decrypt()
        {
            Pdf.SecurityHandler.SetEncryptionToNoneAndResetPasswords();
            Password = null;
            Touch();
        }
    }
}
