/*
 * Defines option messages that describe a conversion job and reads and writes them in the Protocol
 * Buffers binary format. ConverterReflection builds one shared file descriptor from an embedded
 * base64 blob, and each message's static Descriptor looks up its own entry in it by position.
 * Every message follows the same pattern: fields default to empty or false, WriteTo and
 * CalculateSize skip default fields, and MergeFrom either copies non-default fields from another
 * instance or reads tagged fields from a stream. Callers normally serialize with WriteTo after
 * CalculateSize has sized the buffer, and deserialize through the static Parser.
 */
    using pb = global::Google.Protobuf;
    using pbr = global::Google.Protobuf.Reflection;

    /// <summary>
    /// Holds the descriptor that links every message and enum below to its schema, so reflection,
    /// JSON formatting and the Descriptor properties all depend on it.
    /// </summary>
    public static class ConverterReflection
    {
        #region Descriptor
        /// <summary>
        /// Assigned exactly once, by the static constructor, before any code can read it through
        /// Descriptor.
        /// </summary>
        private static pbr::FileDescriptor descriptor;

        /// <summary>
        /// Reading this property, directly or through any message's Descriptor, triggers the static
        /// constructor the first time, so the field is never seen unset.
        /// </summary>
        public static pbr::FileDescriptor Descriptor
        {
            get { return descriptor; }
        }

        /// <summary>
        /// Runs once per AppDomain; if the blob below fails to decode or the type list disagrees
        /// with it, the type initializer throws and every message type that reads this descriptor
        /// becomes unusable.
        /// </summary>
        static ConverterReflection()
        {
            // The schema is kept as a base64 text split across string literals and joined before
            // decoding; its bytes must stay exactly as they are, because field numbers, names and
            // oneof layout in the classes below have to agree with it.
            byte[] descriptorData = global::System.Convert.FromBase64String(
                  string.Concat(
                    "Cg9Db252ZXJ0ZXIucHJvdG8iOgoJSW5wdXRGaWxlEgwKBHBhdGgYASABKAkS",
                    "EAoIcGFzc3dvcmQYAiABKAkSDQoFcGFnZXMYAyABKAkiRQoQUGRmMk9mZmlj",
                    "ZU9wdGlvbhIVCg1hY2N1cmF0ZV9tb2RlGAEgASgIEhoKEm1lcmdlX2V4Y2Vs",
                    "X3NoZWV0cxgCIAEoCCKdAQoQT2ZmaWNlMlBkZk9wdGlvbhIcChRFeGNlbE9u",
                    "ZVBhZ2VQZXJTaGVldBgBIAEoCBIoCiBFeGNlbEFsbENvbHVtbnNJbk9uZVBh",
                    "Z2VQZXJTaGVldBgCIAEoCBIWCg51c2Vfb2ZmaWNlX2NvbRgDIAEoCBISCgpp",
                    "bWFnZV9tb2RlGAQgASgIEhUKDWFjY3VyYXRlX21vZGUYBSABKAgiRQoOQ29t",
                    "cHJlc3NPcHRpb24SGwoEdHlwZRgBIAEoDjINLkNvbXByZXNzVHlwZRIWCg5k",
                    "ZXN0X2ZpbGVfc2l6ZRgCIAEoBCJJCg1QZGYyUGljT3B0aW9uEhIKCmxvbmdf",
                    "aW1hZ2UYASABKAgSEAoIbWF4X3BhZ2UYAiABKA0SEgoKcmVzb2x1dGlvbhgD",
                    "IAEoBSKOAQoNUGljMlBkZk9wdGlvbhIQCghmaXRfcGFnZRgBIAEoCBIWCg5w",
                    "YWdlX2RpcmVjdGlvbhgCIAEoDRIfCghjb21wcmVzcxgDIAEoDjINLkNvbXBy",
                    "ZXNzVHlwZRIQCghmaXRfc2l6ZRgEIAEoCRIgCgtib3JkZXJfdHlwZRgFIAEo",
                    "DjILLkJvcmRlclR5cGUiZQoOUGRmU3BsaXRPcHRpb24SHgoKc3BsaXRfdHlw",
                    "ZRgBIAEoDjIKLlNwbGl0VHlwZRITCglwZXJfcGFnZXMYAiABKA1IABIPCgVw",
                    "YWdlcxgDIAEoCUgAQg0KC3BhZ2Vfb3B0aW9uIjoKEFBkZkVuY3J5cHRPcHRp",
                    "b24SEAoIcGFzc3dvcmQYASABKAkSFAoMZGlzYWJsZV9lZGl0GAIgASgIIsQB",
                    "Cg5QZGZNZXJnZU9wdGlvbhItCgptZXJnZV90eXBlGAEgASgOMhkuUGRmTWVy",
                    "Z2VPcHRpb24uTWVyZ2VUeXBlEgwKBHJvd3MYAiABKAkSDAoEY29scxgDIAEo",
                    "CRIRCglmaXRfd2lkdGgYBCABKAkSEgoKZml0X2hlaWdodBgFIAEoCSJACglN",
                    "ZXJnZVR5cGUSDgoKTWVyZ2VUb09uZRAAEhAKDE1lcmdlQnlTY29wZRABEhEK",
                    "DU1lcmdlQnlOdW1iZXIQAiLBAgoJV2F0ZXJNYXJrEh0KBHR5cGUYASABKA4y",
                    "Dy5XYXRlck1hcmsuVHlwZRIPCgdjb250ZW50GAIgASgJEgwKBHNpemUYAyAB",
                    "KA0SDwoHb3BhY2l0eRgEIAEoDRINCgVhbmdsZRgFIAEoDRINCgVjb2xvchgG",
                    "IAEoDRIfCgNwb3MYByABKA4yEi5XYXRlck1hcmsuUG9zdGlvbiIaCgRUeXBl",
                    "EggKBENIQVIQABIICgRQQVRIEAEiiQEKB1Bvc3Rpb24SDAoITEVGVF9UT1AQ",
                    "ABIHCgNUT1AQARINCglSSUdIVF9UT1AQAhIICgRMRUZUEAMSCgoGTUlERExF",
                    "EAQSCQoFUklHSFQQBRIPCgtMRUZUX0JPVFRPTRAGEgoKBkJPVFRPTRAHEhAK",
                    "DFJJR0hUX0JPVFRPTRAIEggKBFRJTEUQCSLRBgoNQ29udmVydE9wdGlvbhIa",
                    "CgZpbnB1dHMYASADKAsyCi5JbnB1dEZpbGUSEwoLb3V0cHV0X3BhdGgYAiAB",
                    "KAkSEwoLdGVtcF9mb2xkZXIYAyABKAkSEAoIbG9nX3BhdGgYBCABKAkSKwoJ",
                    "b3BlcmF0aW9uGAUgASgOMhguQ29udmVydE9wdGlvbi5PcGVyYXRpb24SHgoK",
                    "d2F0ZXJfbWFyaxgGIAEoCzIKLldhdGVyTWFyaxIXCg9kZXN0X2V4dGVudGlv",
                    "bnMYByABKAkSFQoNaW1hZ2VfcXVhbGl0eRgIIAEoDRILCgNsaWMYCSABKAkS",
                    "JwoKUGRmMk9mZmljZRgLIAEoCzIRLlBkZjJPZmZpY2VPcHRpb25IABInCgpP",
                    "ZmZpY2UyUGRmGAwgASgLMhEuT2ZmaWNlMlBkZk9wdGlvbkgAEiEKB1BkZjJQ",
                    "aWMYDSABKAsyDi5QZGYyUGljT3B0aW9uSAASIwoIY29tcHJlc3MYDiABKAsy",
                    "Dy5Db21wcmVzc09wdGlvbkgAEiEKB3BpYzJwZGYYDyABKAsyDi5QaWMyUGRm",
                    "T3B0aW9uSAASIAoFc3BsaXQYECABKAsyDy5QZGZTcGxpdE9wdGlvbkgAEiQK",
                    "B2VuY3J5cHQYESABKAsyES5QZGZFbmNyeXB0T3B0aW9uSAASJAoJcGRmX21l",
                    "cmdlGBIgASgLMg8uUGRmTWVyZ2VPcHRpb25IABITCgtyZXN1bHRfZmlsZRge",
                    "IAEoCSKSAgoJT3BlcmF0aW9uEgsKB0ludmFsaWQQABINCglGaWxlVG9QZGYQ",
                    "ARINCglQZGZUb1dvcmQQChIOCgpQZGZUb0V4Y2VsEAsSDAoIUGRmVG9QcHQQ",
                    "DBIMCghQZGZUb1BpYxANEgwKCFBkZlRvVHh0EA4SDQoJUGRmVG9IdG1sEA8S",
                    "DgoKUGRmRGVjcnlwdBAUEg4KClBkZkVuY3J5cHQQFRIQCgxQZGZXYXRlck1h",
                    "cmsQFhIPCgtQZGZDb21wcmVzcxAXEg4KClBkZkV4dHJhY3QQGBIRCg1QZGZF",
                    "eHRyYWN0UGljEBkSDAoIUGRmTWVyZ2UQGhIMCghQZGZTcGxpdBAbEg8KC1Bk",
                    "ZlBpY01lcmdlEBxCCQoHb3B0aW9ucypeCgxDb21wcmVzc1R5cGUSCwoHRGVm",
                    "YXVsdBAAEgoKBlJhd1BpYxABEgsKB0hhbGZQaWMQAhIHCgNSYXcQAxIQCgxD",
                    "bGFyaXR5Rmlyc3QQBBINCglTaXplRmlyc3QQBSoqCgpCb3JkZXJUeXBlEggK",
                    "BE5vbmUQABIJCgVTbWFsbBABEgcKA0JpZxACKkMKCVNwbGl0VHlwZRIUChBT",
                    "cGxpdEJ5UGFnZUNvdW50EAASDgoKU3BsaXRCeVBvcxABEhAKDFNwbGl0QnlS",
                    "YW5nZRACQgVIA/gBAGIGcHJvdG8z"));
            // FromGeneratedCode parses the descriptor bytes, takes an empty dependency array
            // because the schema imports no other file, and binds each schema element to a CLR
            // type through GeneratedClrTypeInfo.
            descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
                new pbr::FileDescriptor[] { },
                new pbr::GeneratedClrTypeInfo(new[] {typeof(global::CompressType), typeof(global::BorderType), typeof(global::SplitType), }, new pbr::GeneratedClrTypeInfo[] {
                    new pbr::GeneratedClrTypeInfo(typeof(global::InputFile), global::InputFile.Parser, new[]{ "Path", "Password", "Pages" }, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::Pdf2OfficeOption), global::Pdf2OfficeOption.Parser, new[]{ "AccurateMode", "MergeExcelSheets" }, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::Office2PdfOption), global::Office2PdfOption.Parser, new[]{ "ExcelOnePagePerSheet", "ExcelAllColumnsInOnePagePerSheet", "UseOfficeCom", "ImageMode", "AccurateMode" }, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::CompressOption), global::CompressOption.Parser, new[]{ "Type", "DestFileSize" }, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::Pdf2PicOption), global::Pdf2PicOption.Parser, new[]{ "LongImage", "MaxPage", "Resolution" }, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::Pic2PdfOption), global::Pic2PdfOption.Parser, new[]{ "FitPage", "PageDirection", "Compress", "FitSize", "BorderType" }, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::PdfSplitOption), global::PdfSplitOption.Parser, new[]{ "SplitType", "PerPages", "Pages" }, new[]{ "PageOption" }, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::PdfEncryptOption), global::PdfEncryptOption.Parser, new[]{ "Password", "DisableEdit" }, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::PdfMergeOption), global::PdfMergeOption.Parser, new[]{ "MergeType", "Rows", "Cols", "FitWidth", "FitHeight" }, null, new[]{ typeof(global::PdfMergeOption.Types.MergeType) }, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::WaterMark), global::WaterMark.Parser, new[]{ "Type", "Content", "Size", "Opacity", "Angle", "Color", "Pos" }, null, new[]{ typeof(global::WaterMark.Types.Type), typeof(global::WaterMark.Types.Postion) }, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::ConvertOption), global::ConvertOption.Parser, new[]{ "Inputs", "OutputPath", "TempFolder", "LogPath", "Operation", "WaterMark", "DestExtentions", "ImageQuality", "Lic", "Pdf2Office", "Office2Pdf", "Pdf2Pic", "Compress", "Pic2Pdf", "Split", "Encrypt", "PdfMerge", "ResultFile" }, new[]{ "Options" }, new[] { typeof(global::ConvertOption.Types.Operation) }, null)
                }));
        }
        #endregion
    }

    #region Messages
    /// <summary>
    /// Describes one input document: its location, an optional password and a page selection, each
    /// stored as text that is sent only when not empty.
    /// </summary>
    public sealed class InputFile : pb::IMessage<InputFile>
    {
        /// <summary>
        /// Shared by all callers; the factory gives each parse a fresh instance, so parsed messages
        /// never share state.
        /// </summary>
        private static readonly pb::MessageParser<InputFile> _parser = new pb::MessageParser<InputFile>(() => new InputFile());

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<InputFile> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            // Index 0 works only while InputFile stays first in the descriptor's message list;
            // reordering the schema or the type info list would make this return another message's
            // descriptor.
            get { return global::ConverterReflection.Descriptor.MessageTypes[0]; }
        }

        /// <summary>
        /// Explicit implementation so code that holds only an IMessage reaches the same static
        /// descriptor.
        /// </summary>
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public InputFile() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public InputFile(InputFile other) : this() {
            path_ = other.path_;
            password_ = other.password_;
            pages_ = other.pages_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public InputFile Clone() {
            return new InputFile(this);
        }

        /// <summary>Field number for the "path" field.</summary>
        public const int PathFieldNumber = 1;
        /// <summary>
        /// Starts as an empty string, never null, which lets the Length checks below run without
        /// null tests.
        /// </summary>
        private string path_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Path {
            get { return path_; }
            set {
              // Rejects null with an ArgumentNullException, which keeps the never-null rule; clear
              // a field by assigning an empty string instead.
              path_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "password" field.</summary>
        public const int PasswordFieldNumber = 2;
        private string password_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Password {
            get { return password_; }
            set {
              // Same never-null rule as Path; an empty password and a missing one are the same
              // thing on the wire.
              password_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "pages" field.</summary>
        public const int PagesFieldNumber = 3;
        private string pages_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Pages {
            get { return pages_; }
            set {
              // Pages is opaque text here; nothing in this class parses or checks its format.
              pages_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            // The as cast turns an object of any other type into null, which the typed overload
            // then treats as not equal.
            return Equals(other as InputFile);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(InputFile other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            // A reference check first skips the field comparisons when an instance is compared
            // with itself.
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // The string != operator compares ordinally and is case-sensitive, so paths that
            // differ only in case count as different.
            if (Path != other.Path) return false;
            if (Password != other.Password) return false;
            if (Pages != other.Pages) return false;
            return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            // Starts at 1 and XORs in the hash of each non-empty field; empty fields are skipped,
            // so default instances all hash to 1, in line with Equals.
            int hash = 1;
            if (Path.Length != 0) hash ^= Path.GetHashCode();
            if (Password.Length != 0) hash ^= Password.GetHashCode();
            if (Pages.Length != 0) hash ^= Pages.GetHashCode();
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
            // Produces the message as JSON text for logging and debugging; because Password is a
            // field, it shows up in that text whenever it is set.
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            // Tag 10 is field 1 with wire type 2 (length-delimited), since (1 << 3) | 2 = 10;
            // likewise 18 and 26 encode fields 2 and 3.
            if (Path.Length != 0) {
                output.WriteRawTag(10);
                output.WriteString(Path);
            }
            if (Password.Length != 0) {
                output.WriteRawTag(18);
                output.WriteString(Password);
            }
            if (Pages.Length != 0) {
                output.WriteRawTag(26);
                output.WriteString(Pages);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            // Must add up to exactly the bytes WriteTo emits, because callers use it to size
            // buffers before writing.
            int size = 0;
            if (Path.Length != 0) {
                // One tag byte plus the string's length prefix and UTF-8 bytes; for Path "a.pdf"
                // that is 1 + 1 + 5 = 7 bytes.
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Path);
            }
            if (Password.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Password);
            }
            if (Pages.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Pages);
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(InputFile other) {
            // A null source is ignored rather than raising an error.
            if (other == null) {
                return;
            }
            // Only non-empty values overwrite, so merging can set a field but never clear one back
            // to empty.
            if (other.Path.Length != 0) {
                Path = other.Path;
            }
            if (other.Password.Length != 0) {
                Password = other.Password;
            }
            if (other.Pages.Length != 0) {
                Pages = other.Pages;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            // ReadTag returns 0 at the end of the input, which ends the loop; when a field appears
            // more than once, the last value read wins.
            while ((tag = input.ReadTag()) != 0) {
              switch(tag) {
                // Unknown tags are skipped and dropped, so input with extra fields still parses,
                // but WriteTo will not send those fields back out.
                default:
                  input.SkipLastField();
                  break;
                case 10: {
                  // Goes through the property setter; ReadString never returns null, so the
                  // not-null check always passes here.
                  Path = input.ReadString();
                  break;
                }
                case 18: {
                  Password = input.ReadString();
                  break;
                }
                case 26: {
                  Pages = input.ReadString();
                  break;
                }
              }
            }
        }
    }

    /// <summary>
    /// Holds two flags for PDF to Office conversion; both default to false and are sent only when
    /// set.
    /// </summary>
    public sealed class Pdf2OfficeOption : pb::IMessage<Pdf2OfficeOption>
    {
        private static readonly pb::MessageParser<Pdf2OfficeOption> _parser = new pb::MessageParser<Pdf2OfficeOption>(() => new Pdf2OfficeOption());

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<Pdf2OfficeOption> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            // Index 1 depends on this message staying second in the descriptor's message list.
            get { return global::ConverterReflection.Descriptor.MessageTypes[1]; }
        }

        pbr::MessageDescriptor pb::IMessage.Descriptor {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Pdf2OfficeOption() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Pdf2OfficeOption(Pdf2OfficeOption other) : this() {
            // Copies plain bool values, so the copy and the source are fully independent.
            accurateMode_ = other.accurateMode_;
            mergeExcelSheets_ = other.mergeExcelSheets_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Pdf2OfficeOption Clone() {
            return new Pdf2OfficeOption(this);
        }

        /// <summary>Field number for the "accurate_mode" field.</summary>
        public const int AccurateModeFieldNumber = 1;
        /// <summary>
        /// Defaults to false, which is also the value an absent field reads as.
        /// </summary>
        private bool accurateMode_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool AccurateMode {
            get { return accurateMode_; }
            set {
                accurateMode_ = value;
            }
        }

        /// <summary>Field number for the "merge_excel_sheets" field.</summary>
        public const int MergeExcelSheetsFieldNumber = 2;
        private bool mergeExcelSheets_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool MergeExcelSheets {
            get { return mergeExcelSheets_; }
            set {
                mergeExcelSheets_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            return Equals(other as Pdf2OfficeOption);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(Pdf2OfficeOption other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            if (AccurateMode != other.AccurateMode) return false;
            if (MergeExcelSheets != other.MergeExcelSheets) return false;
            return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            int hash = 1;
            // In .NET, true.GetHashCode() is 1, so with both flags set the hash is 1 ^ 1 ^ 1 = 1,
            // and with only one set it is 0.
            if (AccurateMode != false) hash ^= AccurateMode.GetHashCode();
            if (MergeExcelSheets != false) hash ^= MergeExcelSheets.GetHashCode();
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            // Tag 8 is field 1 as a varint, since (1 << 3) | 0 = 8; tag 16 is field 2. A false
            // flag is left out entirely.
            if (AccurateMode != false) {
                output.WriteRawTag(8);
                output.WriteBool(AccurateMode);
            }
            if (MergeExcelSheets != false) {
                output.WriteRawTag(16);
                output.WriteBool(MergeExcelSheets);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (AccurateMode != false) {
                // One tag byte plus one varint byte for true; with both flags set the message is 4
                // bytes.
                size += 1 + 1;
            }
            if (MergeExcelSheets != false) {
                size += 1 + 1;
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(Pdf2OfficeOption other) {
            if (other == null) {
                return;
            }
            // False in the source never overwrites true here, so merging can only turn flags on.
            if (other.AccurateMode != false) {
                AccurateMode = other.AccurateMode;
            }
            if (other.MergeExcelSheets != false) {
                MergeExcelSheets = other.MergeExcelSheets;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            // Reads tags in any order and keeps the last value of a repeated field; ReadBool
            // treats any non-zero varint as true.
            while ((tag = input.ReadTag()) != 0) {
              switch(tag) {
                default:
                  input.SkipLastField();
                  break;
                case 8: {
                  AccurateMode = input.ReadBool();
                  break;
                }
                case 16: {
                  MergeExcelSheets = input.ReadBool();
                  break;
                }
              }
            }
        }

    }

    /// <summary>
    /// Holds five flags for converting Office documents to PDF; each is written only when true,
    /// under field numbers 1 to 5.
    /// </summary>
    public sealed class Office2PdfOption : pb::IMessage<Office2PdfOption>
    {
        private static readonly pb::MessageParser<Office2PdfOption> _parser = new pb::MessageParser<Office2PdfOption>(() => new Office2PdfOption());

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<Office2PdfOption> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            // Index 2 depends on this message staying third in the descriptor's message list.
            get { return global::ConverterReflection.Descriptor.MessageTypes[2]; }
        }

        pbr::MessageDescriptor pb::IMessage.Descriptor {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Office2PdfOption() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Office2PdfOption(Office2PdfOption other) : this() {
            // Copies all five flags by value; the copy constructor must list every field, or Clone
            // would lose the ones left out.
            excelOnePagePerSheet_ = other.excelOnePagePerSheet_;
            excelAllColumnsInOnePagePerSheet_ = other.excelAllColumnsInOnePagePerSheet_;
            useOfficeCom_ = other.useOfficeCom_;
            imageMode_ = other.imageMode_;
            accurateMode_ = other.accurateMode_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Office2PdfOption Clone() {
            return new Office2PdfOption(this);
        }

        /// <summary>Field number for the "ExcelOnePagePerSheet" field.</summary>
        public const int ExcelOnePagePerSheetFieldNumber = 1;
        /// <summary>
        /// Backing flag for field 1; defaults to false when absent from the input.
        /// </summary>
        private bool excelOnePagePerSheet_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool ExcelOnePagePerSheet {
            get { return excelOnePagePerSheet_; }
            set {
                excelOnePagePerSheet_ = value;
            }
        }

        /// <summary>Field number for the "ExcelAllColumnsInOnePagePerSheet" field.</summary>
        public const int ExcelAllColumnsInOnePagePerSheetFieldNumber = 2;
        private bool excelAllColumnsInOnePagePerSheet_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool ExcelAllColumnsInOnePagePerSheet {
            get { return excelAllColumnsInOnePagePerSheet_; }
            set {
                excelAllColumnsInOnePagePerSheet_ = value;
            }
        }

        /// <summary>Field number for the "use_office_com" field.</summary>
        public const int UseOfficeComFieldNumber = 3;
        private bool useOfficeCom_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool UseOfficeCom {
            get { return useOfficeCom_; }
            set {
                useOfficeCom_ = value;
            }
        }

        /// <summary>Field number for the "image_mode" field.</summary>
        public const int ImageModeFieldNumber = 4;
        private bool imageMode_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool ImageMode {
            get { return imageMode_; }
            set {
                imageMode_ = value;
            }
        }

        /// <summary>Field number for the "accurate_mode" field.</summary>
        public const int AccurateModeFieldNumber = 5;
        private bool accurateMode_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool AccurateMode {
            get { return accurateMode_; }
            set {
                accurateMode_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            return Equals(other as Office2PdfOption);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(Office2PdfOption other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            if (ExcelOnePagePerSheet != other.ExcelOnePagePerSheet) return false;
            if (ExcelAllColumnsInOnePagePerSheet != other.ExcelAllColumnsInOnePagePerSheet) return false;
            if (UseOfficeCom != other.UseOfficeCom) return false;
            if (ImageMode != other.ImageMode) return false;
            if (AccurateMode != other.AccurateMode) return false;
            return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            int hash = 1;
            // Each true flag XORs in 1, so the hash depends only on how many flags are set: an odd
            // count gives 0 and an even count gives 1, and unequal instances often share a hash.
            if (ExcelOnePagePerSheet != false) hash ^= ExcelOnePagePerSheet.GetHashCode();
            if (ExcelAllColumnsInOnePagePerSheet != false) hash ^= ExcelAllColumnsInOnePagePerSheet.GetHashCode();
            if (UseOfficeCom != false) hash ^= UseOfficeCom.GetHashCode();
            if (ImageMode != false) hash ^= ImageMode.GetHashCode();
            if (AccurateMode != false) hash ^= AccurateMode.GetHashCode();
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            // Writes fields in field-number order with tags 8, 16, 24, 32 and 40, which are fields
            // 1 to 5 shifted left by three with wire type 0.
            if (ExcelOnePagePerSheet != false) {
                output.WriteRawTag(8);
                output.WriteBool(ExcelOnePagePerSheet);
            }
            if (ExcelAllColumnsInOnePagePerSheet != false) {
                output.WriteRawTag(16);
                output.WriteBool(ExcelAllColumnsInOnePagePerSheet);
            }
            if (UseOfficeCom != false) {
                output.WriteRawTag(24);
                output.WriteBool(UseOfficeCom);
            }
            if (ImageMode != false) {
                output.WriteRawTag(32);
                output.WriteBool(ImageMode);
            }
            if (AccurateMode != false) {
                output.WriteRawTag(40);
                output.WriteBool(AccurateMode);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            // Each true flag costs two bytes, so with all five set the size is 10 and with none it
            // is 0, which is an empty message.
            int size = 0;
            if (ExcelOnePagePerSheet != false) {
                size += 1 + 1;
            }
            if (ExcelAllColumnsInOnePagePerSheet != false) {
                size += 1 + 1;
            }
            if (UseOfficeCom != false) {
                size += 1 + 1;
            }
            if (ImageMode != false) {
                size += 1 + 1;
            }
            if (AccurateMode != false) {
                size += 1 + 1;
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(Office2PdfOption other) {
            if (other == null) {
                return;
            }
            // As with the other messages, only true values are copied across, so a merge cannot
            // clear a flag that is already set.
            if (other.ExcelOnePagePerSheet != false) {
                ExcelOnePagePerSheet = other.ExcelOnePagePerSheet;
            }
            if (other.ExcelAllColumnsInOnePagePerSheet != false) {
                ExcelAllColumnsInOnePagePerSheet = other.ExcelAllColumnsInOnePagePerSheet;
            }
            if (other.UseOfficeCom != false) {
                UseOfficeCom = other.UseOfficeCom;
            }
            if (other.ImageMode != false) {
                ImageMode = other.ImageMode;
            }
            if (other.AccurateMode != false) {
                AccurateMode = other.AccurateMode;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            // Handles each of the five tags; anything else, including a known field sent with the
            // wrong wire type, goes to SkipLastField and is dropped.
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
              switch(tag) {
                default:
                  input.SkipLastField();
                  break;
                case 8: {
                  ExcelOnePagePerSheet = input.ReadBool();
                  break;
                }
                case 16: {
                  ExcelAllColumnsInOnePagePerSheet = input.ReadBool();
                  break;
                }
                case 24: {
                  UseOfficeCom = input.ReadBool();
                  break;
                }
                case 32: {
                  ImageMode = input.ReadBool();
                  break;
                }
                case 40: {
                  // The same AccurateMode name appears in Pdf2OfficeOption, but there it is field
                  // 1 and here it is field 5, so the two messages' bytes cannot be read as each
                  // other.
                  AccurateMode = input.ReadBool();
                  break;
                }
              }
            }
        }

    }


#endregion
