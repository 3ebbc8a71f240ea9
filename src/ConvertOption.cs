/*
 * Holds one conversion job as a protobuf message: a list of input files, several path and setting
 * strings, an operation code, an optional watermark, an image quality number, and at most one
 * task-specific option message kept in a single shared slot. Data comes in through the property
 * setters, through MergeFrom(CodedInputStream), which Parser drives when bytes arrive, or through
 * MergeFrom(ConvertOption) and the copy constructor. It goes out through WriteTo, whose byte count
 * CalculateSize must predict exactly, so both must cover the same fields with the same tag
 * lengths. The eight option properties share options_ and optionsCase_, so setting one replaces
 * any other. Fields still at their default (empty string, zero, null) are never written, hashed or
 * merged, so on the wire an unset field and a default one look the same.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
/// Equality is by value across all fields, and every copy path (Clone, the copy constructor, both
/// MergeFrom overloads) goes through the members below.
/// </summary>
public sealed class ConvertOption : pb::IMessage<ConvertOption> {
  /// <summary>
  /// The factory lambda gives each parse a fresh all-default instance, which
  /// MergeFrom(CodedInputStream) then fills, so parsed messages never carry state from earlier
  /// parses.
  /// </summary>
  private static readonly pb::MessageParser<ConvertOption> _parser = new pb::MessageParser<ConvertOption>(() => new ConvertOption());

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<ConvertOption> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Picks this message's entry from the descriptor list held by ConverterReflection;
    // reflection-based code such as the JSON formatter used by ToString reads field names and
    // types through it, so the index must match this message's position in that list.
    get { return global::ConverterReflection.Descriptor.MessageTypes[10]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ConvertOption() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ConvertOption(ConvertOption other) : this() {
    // Clone gives the copy its own list, so adding to or removing from the copy's Inputs leaves
    // the source's list unchanged.
    inputs_ = other.inputs_.Clone();
    // Strings are immutable, so sharing the reference is enough for these scalar fields.
    outputPath_ = other.outputPath_;
    tempFolder_ = other.tempFolder_;
    logPath_ = other.logPath_;
    operation_ = other.operation_;
    // A present watermark is cloned rather than shared; a null one stays null, so the copy reports
    // it absent too.
    WaterMark = other.waterMark_ != null ? other.WaterMark.Clone() : null;
    destExtentions_ = other.destExtentions_;
    imageQuality_ = other.imageQuality_;
    lic_ = other.lic_;
    resultFile_ = other.resultFile_;
    // Only the active option is cloned, through its typed property, which also sets optionsCase_;
    // with None both slot fields stay at their defaults.
    switch (other.OptionsCase) {
      case OptionsOneofCase.Pdf2Office:
        Pdf2Office = other.Pdf2Office.Clone();
        break;
      case OptionsOneofCase.Office2Pdf:
        Office2Pdf = other.Office2Pdf.Clone();
        break;
      case OptionsOneofCase.Pdf2Pic:
        Pdf2Pic = other.Pdf2Pic.Clone();
        break;
      case OptionsOneofCase.Compress:
        Compress = other.Compress.Clone();
        break;
      case OptionsOneofCase.Pic2Pdf:
        Pic2Pdf = other.Pic2Pdf.Clone();
        break;
      case OptionsOneofCase.Split:
        Split = other.Split.Clone();
        break;
      case OptionsOneofCase.Encrypt:
        Encrypt = other.Encrypt.Clone();
        break;
      case OptionsOneofCase.PdfMerge:
        PdfMerge = other.PdfMerge.Clone();
        break;
    }

  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ConvertOption Clone() {
    // Returns an independent copy built by the copy constructor above.
    return new ConvertOption(this);
  }

  /// <summary>Field number for the "inputs" field.</summary>
  public const int InputsFieldNumber = 1;
  /// <summary>
  /// Tag 10 is (field 1 &lt;&lt; 3) | 2, the length-delimited wire type, which every embedded
  /// message uses; the codec writes this tag before each InputFile.
  /// </summary>
  private static readonly pb::FieldCodec<global::InputFile> _repeated_inputs_codec
      = pb::FieldCodec.ForMessage(10, global::InputFile.Parser);
  /// <summary>
  /// Readonly and never null; callers change the list in place through Inputs, since there is no
  /// setter.
  /// </summary>
  private readonly pbc::RepeatedField<global::InputFile> inputs_ = new pbc::RepeatedField<global::InputFile>();
  /// <summary>
  ///输入列表
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::InputFile> Inputs {
    get { return inputs_; }
  }

  /// <summary>Field number for the "outputPath" field.</summary>
  public const int OutputPathFieldNumber = 2;
  /// <summary>
  /// Starts as an empty string and the setter refuses null, so OutputPath is never null; WriteTo,
  /// CalculateSize and GetHashCode depend on this when they call Length without a null check.
  /// </summary>
  private string outputPath_ = "";
  /// <summary>
  ///输出路径
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string OutputPath {
    get { return outputPath_; }
    set {
      // CheckNotNull throws ArgumentNullException for null, so the field keeps its old value when
      // a caller passes null.
      outputPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "tempFolder" field.</summary>
  public const int TempFolderFieldNumber = 3;
  private string tempFolder_ = "";
  /// <summary>
  ///临时文件夹
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string TempFolder {
    get { return tempFolder_; }
    set {
      tempFolder_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "logPath" field.</summary>
  public const int LogPathFieldNumber = 4;
  private string logPath_ = "";
  /// <summary>
  ///日志文件路径
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string LogPath {
    get { return logPath_; }
    set {
      logPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "operation" field.</summary>
  public const int OperationFieldNumber = 5;
  /// <summary>
  /// 0 is Invalid, the default; because WriteTo skips 0, an Invalid operation is never written and
  /// reads back as unset.
  /// </summary>
  private global::ConvertOption.Types.Operation operation_ = 0;
  /// <summary>
  ///操作类型
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::ConvertOption.Types.Operation Operation {
    get { return operation_; }
    set {
      operation_ = value;
    }
  }

  /// <summary>Field number for the "waterMark" field.</summary>
  public const int WaterMarkFieldNumber = 6;
  /// <summary>
  /// Null means no watermark; unlike the string setters, this one accepts null, which clears the
  /// field.
  /// </summary>
  private global::WaterMark waterMark_;
  /// <summary>
  ///水印
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::WaterMark WaterMark {
    get { return waterMark_; }
    set {
      waterMark_ = value;
    }
  }

  /// <summary>Field number for the "destExtentions" field.</summary>
  public const int DestExtentionsFieldNumber = 7;
  private string destExtentions_ = "";
  /// <summary>
  ///目的文件扩展名
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string DestExtentions {
    get { return destExtentions_; }
    set {
      destExtentions_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "imageQuality" field.</summary>
  public const int ImageQualityFieldNumber = 8;
  /// <summary>
  /// The setter accepts any uint; nothing here enforces a range, and 0 is treated as unset, so it
  /// is not written.
  /// </summary>
  private uint imageQuality_;
  /// <summary>
  ///图片质量：0..100
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint ImageQuality {
    get { return imageQuality_; }
    set {
      imageQuality_ = value;
    }
  }

  /// <summary>Field number for the "lic" field.</summary>
  public const int LicFieldNumber = 9;
  private string lic_ = "";
  /// <summary>
  ///授权编号
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Lic {
    get { return lic_; }
    set {
      lic_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "pdf2Office" field.</summary>
  public const int Pdf2OfficeFieldNumber = 11;
  /// <summary>
  ///pdf to office
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Pdf2OfficeOption Pdf2Office {
    // Returns null whenever another option, or none, is active, so reading the wrong option gives
    // null instead of an invalid cast.
    get { return optionsCase_ == OptionsOneofCase.Pdf2Office ? (global::Pdf2OfficeOption) options_ : null; }
    set {
      // Both slot fields change together; setting null switches the case to None even when a
      // different option was active, so with Compress set, assigning Pdf2Office = null leaves
      // OptionsCase None and Compress null.
      options_ = value;
      optionsCase_ = value == null ? OptionsOneofCase.None : OptionsOneofCase.Pdf2Office;
    }
  }

  /// <summary>Field number for the "office2pdf" field.</summary>
  public const int Office2PdfFieldNumber = 12;
  /// <summary>
  ///office to pdf
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Office2PdfOption Office2Pdf {
    get { return optionsCase_ == OptionsOneofCase.Office2Pdf ? (global::Office2PdfOption) options_ : null; }
    set {
      options_ = value;
      optionsCase_ = value == null ? OptionsOneofCase.None : OptionsOneofCase.Office2Pdf;
    }
  }

  /// <summary>Field number for the "pdf2pic" field.</summary>
  public const int Pdf2PicFieldNumber = 13;
  /// <summary>
  ///pdf to pic
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Pdf2PicOption Pdf2Pic {
    get { return optionsCase_ == OptionsOneofCase.Pdf2Pic ? (global::Pdf2PicOption) options_ : null; }
    set {
      options_ = value;
      optionsCase_ = value == null ? OptionsOneofCase.None : OptionsOneofCase.Pdf2Pic;
    }
  }

  /// <summary>Field number for the "compress" field.</summary>
  public const int CompressFieldNumber = 14;
  /// <summary>
  ///compress
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::CompressOption Compress {
    get { return optionsCase_ == OptionsOneofCase.Compress ? (global::CompressOption) options_ : null; }
    set {
      options_ = value;
      optionsCase_ = value == null ? OptionsOneofCase.None : OptionsOneofCase.Compress;
    }
  }

  /// <summary>Field number for the "pic2pdf" field.</summary>
  public const int Pic2PdfFieldNumber = 15;
  /// <summary>
  ///pic to pdf
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Pic2PdfOption Pic2Pdf {
    get { return optionsCase_ == OptionsOneofCase.Pic2Pdf ? (global::Pic2PdfOption) options_ : null; }
    set {
      options_ = value;
      optionsCase_ = value == null ? OptionsOneofCase.None : OptionsOneofCase.Pic2Pdf;
    }
  }

  /// <summary>Field number for the "split" field.</summary>
  public const int SplitFieldNumber = 16;
  /// <summary>
  ///pdf split
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::PdfSplitOption Split {
    get { return optionsCase_ == OptionsOneofCase.Split ? (global::PdfSplitOption) options_ : null; }
    set {
      options_ = value;
      optionsCase_ = value == null ? OptionsOneofCase.None : OptionsOneofCase.Split;
    }
  }

  /// <summary>Field number for the "encrypt" field.</summary>
  public const int EncryptFieldNumber = 17;
  /// <summary>
  ///encrypt
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::PdfEncryptOption Encrypt {
    get { return optionsCase_ == OptionsOneofCase.Encrypt ? (global::PdfEncryptOption) options_ : null; }
    set {
      options_ = value;
      optionsCase_ = value == null ? OptionsOneofCase.None : OptionsOneofCase.Encrypt;
    }
  }

  /// <summary>Field number for the "pdfMerge" field.</summary>
  public const int PdfMergeFieldNumber = 18;
  /// <summary>
  ///merge
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::PdfMergeOption PdfMerge {
    get { return optionsCase_ == OptionsOneofCase.PdfMerge ? (global::PdfMergeOption) options_ : null; }
    set {
      options_ = value;
      optionsCase_ = value == null ? OptionsOneofCase.None : OptionsOneofCase.PdfMerge;
    }
  }

  /// <summary>Field number for the "resultFile" field.</summary>
  public const int ResultFileFieldNumber = 30;
  private string resultFile_ = "";
  /// <summary>
  ///输出文件，与outputPath重复
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ResultFile {
    get { return resultFile_; }
    set {
      resultFile_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>
  /// The one storage slot for all eight option messages; optionsCase_ records which type it holds,
  /// and each typed getter casts it only when the case matches.
  /// </summary>
  private object options_;
  /// <summary>Enum of possible cases for the "Options" oneof.</summary>
  public enum OptionsOneofCase {
    None = 0,
    /// <summary>
    /// Each case's number equals its field number (11 to 18), so the case matches the wire tag's
    /// field and GetHashCode can fold the case in as an int.
    /// </summary>
    Pdf2Office = 11,
    Office2Pdf = 12,
    Pdf2Pic = 13,
    Compress = 14,
    Pic2Pdf = 15,
    Split = 16,
    Encrypt = 17,
    PdfMerge = 18,
  }
  /// <summary>
  /// None, with options_ null, is the state of a new message and the state after ClearOptions.
  /// </summary>
  private OptionsOneofCase optionsCase_ = OptionsOneofCase.None;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public OptionsOneofCase OptionsCase {
    get { return optionsCase_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearOptions() {
    // Both slot fields are reset together, so no getter can return a leftover object afterwards.
    optionsCase_ = OptionsOneofCase.None;
    options_ = null;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The as-cast yields null for other types, and the typed overload then returns false.
    return Equals(other as ConvertOption);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(ConvertOption other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // RepeatedField equality compares count and then elements in order, so the same inputs in
    // another order make the messages unequal.
    if(!inputs_.Equals(other.inputs_)) return false;
    if (OutputPath != other.OutputPath) return false;
    if (TempFolder != other.TempFolder) return false;
    if (LogPath != other.LogPath) return false;
    if (Operation != other.Operation) return false;
    // object.Equals handles null on either side: two absent watermarks are equal, and present
    // against absent is unequal.
    if (!object.Equals(WaterMark, other.WaterMark)) return false;
    if (DestExtentions != other.DestExtentions) return false;
    if (ImageQuality != other.ImageQuality) return false;
    if (Lic != other.Lic) return false;
    // Inactive option getters return null, so only the active option is compared by value; if the
    // two messages have different active options, one side is null and the check fails.
    if (!object.Equals(Pdf2Office, other.Pdf2Office)) return false;
    if (!object.Equals(Office2Pdf, other.Office2Pdf)) return false;
    if (!object.Equals(Pdf2Pic, other.Pdf2Pic)) return false;
    if (!object.Equals(Compress, other.Compress)) return false;
    if (!object.Equals(Pic2Pdf, other.Pic2Pdf)) return false;
    if (!object.Equals(Split, other.Split)) return false;
    if (!object.Equals(Encrypt, other.Encrypt)) return false;
    if (!object.Equals(PdfMerge, other.PdfMerge)) return false;
    if (ResultFile != other.ResultFile) return false;
    // Compared last, after every option getter has already matched.
    if (OptionsCase != other.OptionsCase) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts from 1 and folds each field in with XOR, so field order does not change the result.
    int hash = 1;
    hash ^= inputs_.GetHashCode();
    // Fields at their default are skipped, matching WriteTo, so an empty string and an unset field
    // hash the same, just as they compare equal.
    if (OutputPath.Length != 0) hash ^= OutputPath.GetHashCode();
    if (TempFolder.Length != 0) hash ^= TempFolder.GetHashCode();
    if (LogPath.Length != 0) hash ^= LogPath.GetHashCode();
    if (Operation != 0) hash ^= Operation.GetHashCode();
    if (waterMark_ != null) hash ^= WaterMark.GetHashCode();
    if (DestExtentions.Length != 0) hash ^= DestExtentions.GetHashCode();
    if (ImageQuality != 0) hash ^= ImageQuality.GetHashCode();
    if (Lic.Length != 0) hash ^= Lic.GetHashCode();
    if (optionsCase_ == OptionsOneofCase.Pdf2Office) hash ^= Pdf2Office.GetHashCode();
    if (optionsCase_ == OptionsOneofCase.Office2Pdf) hash ^= Office2Pdf.GetHashCode();
    if (optionsCase_ == OptionsOneofCase.Pdf2Pic) hash ^= Pdf2Pic.GetHashCode();
    if (optionsCase_ == OptionsOneofCase.Compress) hash ^= Compress.GetHashCode();
    if (optionsCase_ == OptionsOneofCase.Pic2Pdf) hash ^= Pic2Pdf.GetHashCode();
    if (optionsCase_ == OptionsOneofCase.Split) hash ^= Split.GetHashCode();
    if (optionsCase_ == OptionsOneofCase.Encrypt) hash ^= Encrypt.GetHashCode();
    if (optionsCase_ == OptionsOneofCase.PdfMerge) hash ^= PdfMerge.GetHashCode();
    if (ResultFile.Length != 0) hash ^= ResultFile.GetHashCode();
    // Adds the active case number, 0 for None and 11 to 18 otherwise, so messages differing only
    // in which option is set tend to hash differently.
    hash ^= (int) optionsCase_;
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Gives the message as JSON text via the descriptor, for logs and debugging rather than for
    // exchange.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Inputs go first, each element as tag 10, a length, and the element's bytes; an empty list
    // writes nothing.
    inputs_.WriteTo(output, _repeated_inputs_codec);
    if (OutputPath.Length != 0) {
      // 18 is (field 2 << 3) | 2, a length-delimited string; tags 26, 34, 58 and 74 follow the
      // same rule for fields 3, 4, 7 and 9.
      output.WriteRawTag(18);
      output.WriteString(OutputPath);
    }
    if (TempFolder.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(TempFolder);
    }
    if (LogPath.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(LogPath);
    }
    if (Operation != 0) {
      // 40 is (field 5 << 3) | 0, the varint wire type, and the enum is written as its int value.
      output.WriteRawTag(40);
      output.WriteEnum((int) Operation);
    }
    if (waterMark_ != null) {
      // 50 is (field 6 << 3) | 2; WriteMessage writes the watermark's length before its bytes.
      output.WriteRawTag(50);
      output.WriteMessage(WaterMark);
    }
    if (DestExtentions.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(DestExtentions);
    }
    if (ImageQuality != 0) {
      // 64 is (field 8 << 3) | 0; the quality is written as a varint, one byte for values below
      // 128.
      output.WriteRawTag(64);
      output.WriteUInt32(ImageQuality);
    }
    if (Lic.Length != 0) {
      output.WriteRawTag(74);
      output.WriteString(Lic);
    }
    // At most one of these eight blocks runs, since optionsCase_ holds a single value; with None,
    // no option is written at all.
    if (optionsCase_ == OptionsOneofCase.Pdf2Office) {
      output.WriteRawTag(90);
      output.WriteMessage(Pdf2Office);
    }
    if (optionsCase_ == OptionsOneofCase.Office2Pdf) {
      output.WriteRawTag(98);
      output.WriteMessage(Office2Pdf);
    }
    if (optionsCase_ == OptionsOneofCase.Pdf2Pic) {
      output.WriteRawTag(106);
      output.WriteMessage(Pdf2Pic);
    }
    if (optionsCase_ == OptionsOneofCase.Compress) {
      output.WriteRawTag(114);
      output.WriteMessage(Compress);
    }
    if (optionsCase_ == OptionsOneofCase.Pic2Pdf) {
      output.WriteRawTag(122);
      output.WriteMessage(Pic2Pdf);
    }
    if (optionsCase_ == OptionsOneofCase.Split) {
      // Field 16 gives tag (16 << 3) | 2 = 130, which does not fit in seven bits, so its varint
      // takes two bytes: 130 & 127 = 2 plus the continuation bit gives 130, then 130 >> 7 = 1.
      output.WriteRawTag(130, 1);
      output.WriteMessage(Split);
    }
    if (optionsCase_ == OptionsOneofCase.Encrypt) {
      output.WriteRawTag(138, 1);
      output.WriteMessage(Encrypt);
    }
    if (optionsCase_ == OptionsOneofCase.PdfMerge) {
      output.WriteRawTag(146, 1);
      output.WriteMessage(PdfMerge);
    }
    if (ResultFile.Length != 0) {
      // Field 30 gives tag (30 << 3) | 2 = 242, written as the two varint bytes 242 (114 plus the
      // continuation bit) and 1.
      output.WriteRawTag(242, 1);
      output.WriteString(ResultFile);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must total exactly the bytes WriteTo emits, since the parent writes this count as the length
    // prefix before this message's bytes.
    int size = 0;
    // Counts the tag and length prefix of every input, and 0 for an empty list.
    size += inputs_.CalculateSize(_repeated_inputs_codec);
    if (OutputPath.Length != 0) {
      // The 1 is the single-byte tag; ComputeStringSize adds the length varint and the UTF-8 byte
      // count.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(OutputPath);
    }
    if (TempFolder.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(TempFolder);
    }
    if (LogPath.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(LogPath);
    }
    if (Operation != 0) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Operation);
    }
    if (waterMark_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(WaterMark);
    }
    if (DestExtentions.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(DestExtentions);
    }
    if (ImageQuality != 0) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ImageQuality);
    }
    if (Lic.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Lic);
    }
    if (optionsCase_ == OptionsOneofCase.Pdf2Office) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Pdf2Office);
    }
    if (optionsCase_ == OptionsOneofCase.Office2Pdf) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Office2Pdf);
    }
    if (optionsCase_ == OptionsOneofCase.Pdf2Pic) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Pdf2Pic);
    }
    if (optionsCase_ == OptionsOneofCase.Compress) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Compress);
    }
    if (optionsCase_ == OptionsOneofCase.Pic2Pdf) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Pic2Pdf);
    }
    if (optionsCase_ == OptionsOneofCase.Split) {
      // 2 because fields 16 and above have two-byte tags, as WriteTo shows with 130,1, 138,1 and
      // 146,1.
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Split);
    }
    if (optionsCase_ == OptionsOneofCase.Encrypt) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Encrypt);
    }
    if (optionsCase_ == OptionsOneofCase.PdfMerge) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PdfMerge);
    }
    if (ResultFile.Length != 0) {
      // Also two tag bytes, matching 242,1 in WriteTo.
      size += 2 + pb::CodedOutputStream.ComputeStringSize(ResultFile);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(ConvertOption other) {
    // Merging null is allowed and leaves this message unchanged.
    if (other == null) {
      return;
    }
    // Other's inputs are appended after this message's; nothing is removed and duplicates stay.
    inputs_.Add(other.inputs_);
    // Only non-empty values overwrite, so a merge can never reset a field to empty or zero; assign
    // the property directly to do that.
    if (other.OutputPath.Length != 0) {
      OutputPath = other.OutputPath;
    }
    if (other.TempFolder.Length != 0) {
      TempFolder = other.TempFolder;
    }
    if (other.LogPath.Length != 0) {
      LogPath = other.LogPath;
    }
    if (other.Operation != 0) {
      Operation = other.Operation;
    }
    if (other.waterMark_ != null) {
      // Other's watermark is merged into ours, creating ours if absent, so watermark fields that
      // other leaves at default keep our values.
      if (waterMark_ == null) {
        WaterMark = new global::WaterMark();
      }
      WaterMark.MergeFrom(other.WaterMark);
    }
    if (other.DestExtentions.Length != 0) {
      DestExtentions = other.DestExtentions;
    }
    if (other.ImageQuality != 0) {
      ImageQuality = other.ImageQuality;
    }
    if (other.Lic.Length != 0) {
      Lic = other.Lic;
    }
    if (other.ResultFile.Length != 0) {
      ResultFile = other.ResultFile;
    }
    // If other has an option, it replaces ours even when ours is a different type; if other has
    // None, ours is kept.
    switch (other.OptionsCase) {
      case OptionsOneofCase.Pdf2Office:
        // Assigns other's option object itself, not a copy, so after this merge both messages hold
        // the same instance and a change through one shows in the other.
        Pdf2Office = other.Pdf2Office;
        break;
      case OptionsOneofCase.Office2Pdf:
        Office2Pdf = other.Office2Pdf;
        break;
      case OptionsOneofCase.Pdf2Pic:
        Pdf2Pic = other.Pdf2Pic;
        break;
      case OptionsOneofCase.Compress:
        Compress = other.Compress;
        break;
      case OptionsOneofCase.Pic2Pdf:
        Pic2Pdf = other.Pic2Pdf;
        break;
      case OptionsOneofCase.Split:
        Split = other.Split;
        break;
      case OptionsOneofCase.Encrypt:
        Encrypt = other.Encrypt;
        break;
      case OptionsOneofCase.PdfMerge:
        PdfMerge = other.PdfMerge;
        break;
    }

  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop; fields may arrive in any
    // order and may repeat.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Tags with no case here are skipped and not kept, so re-serializing drops fields this
          // type does not know.
          input.SkipLastField();
          break;
        case 10: {
          // Entries are appended to the current list, so parsing into a non-empty message adds to
          // its inputs.
          inputs_.AddEntriesFrom(input, _repeated_inputs_codec);
          break;
        }
        case 18: {
          OutputPath = input.ReadString();
          break;
        }
        case 26: {
          TempFolder = input.ReadString();
          break;
        }
        case 34: {
          LogPath = input.ReadString();
          break;
        }
        case 40: {
          // Stored through the field without checking against Operation's named values, so an
          // unnamed number read here is kept as that number.
          operation_ = (global::ConvertOption.Types.Operation) input.ReadEnum();
          break;
        }
        case 50: {
          // A second watermark occurrence merges into the first rather than replacing it, as
          // protobuf requires for repeated embedded messages.
          if (waterMark_ == null) {
            WaterMark = new global::WaterMark();
          }
          input.ReadMessage(WaterMark);
          break;
        }
        case 58: {
          DestExtentions = input.ReadString();
          break;
        }
        case 64: {
          ImageQuality = input.ReadUInt32();
          break;
        }
        case 74: {
          Lic = input.ReadString();
          break;
        }
        case 90: {
          // A fresh builder is used each time; if this option type is already active, its current
          // contents are copied in first, so repeated occurrences of the same option merge, while
          // a different option's data is discarded.
          global::Pdf2OfficeOption subBuilder = new global::Pdf2OfficeOption();
          if (optionsCase_ == OptionsOneofCase.Pdf2Office) {
            subBuilder.MergeFrom(Pdf2Office);
          }
          input.ReadMessage(subBuilder);
          // Assigning through the property makes this the active option and replaces whatever
          // option was there before.
          Pdf2Office = subBuilder;
          break;
        }
        case 98: {
          global::Office2PdfOption subBuilder = new global::Office2PdfOption();
          if (optionsCase_ == OptionsOneofCase.Office2Pdf) {
            subBuilder.MergeFrom(Office2Pdf);
          }
          input.ReadMessage(subBuilder);
          Office2Pdf = subBuilder;
          break;
        }
        case 106: {
          global::Pdf2PicOption subBuilder = new global::Pdf2PicOption();
          if (optionsCase_ == OptionsOneofCase.Pdf2Pic) {
            subBuilder.MergeFrom(Pdf2Pic);
          }
          input.ReadMessage(subBuilder);
          Pdf2Pic = subBuilder;
          break;
        }
        case 114: {
          global::CompressOption subBuilder = new global::CompressOption();
          if (optionsCase_ == OptionsOneofCase.Compress) {
            subBuilder.MergeFrom(Compress);
          }
          input.ReadMessage(subBuilder);
          Compress = subBuilder;
          break;
        }
        case 122: {
          global::Pic2PdfOption subBuilder = new global::Pic2PdfOption();
          if (optionsCase_ == OptionsOneofCase.Pic2Pdf) {
            subBuilder.MergeFrom(Pic2Pdf);
          }
          input.ReadMessage(subBuilder);
          Pic2Pdf = subBuilder;
          break;
        }
        // 130 is the whole two-byte tag as ReadTag returns it, (16 << 3) | 2, not its first byte;
        // 138, 146 and 242 are read the same way.
        case 130: {
          global::PdfSplitOption subBuilder = new global::PdfSplitOption();
          if (optionsCase_ == OptionsOneofCase.Split) {
            subBuilder.MergeFrom(Split);
          }
          input.ReadMessage(subBuilder);
          Split = subBuilder;
          break;
        }
        case 138: {
          global::PdfEncryptOption subBuilder = new global::PdfEncryptOption();
          if (optionsCase_ == OptionsOneofCase.Encrypt) {
            subBuilder.MergeFrom(Encrypt);
          }
          input.ReadMessage(subBuilder);
          Encrypt = subBuilder;
          break;
        }
        case 146: {
          global::PdfMergeOption subBuilder = new global::PdfMergeOption();
          if (optionsCase_ == OptionsOneofCase.PdfMerge) {
            subBuilder.MergeFrom(PdfMerge);
          }
          input.ReadMessage(subBuilder);
          PdfMerge = subBuilder;
          break;
        }
        // 242 is (30 << 3) | 2, a length-delimited string.
        case 242: {
          ResultFile = input.ReadString();
          break;
        }
      }
    }
  }

  #region Nested types
  /// <summary>Nested types of the ConvertOption message.</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static class Types {
    /// <summary>
    /// The numbers are the values sent on the wire, so existing ones must not change; gaps between
    /// groups (1, 10 to 15, 20 to 28) leave room for more names.
    /// </summary>
    public enum Operation {
      [pbr::OriginalName("Invalid")] Invalid = 0,
      [pbr::OriginalName("FileToPdf")] FileToPdf = 1,
      [pbr::OriginalName("PdfToWord")] PdfToWord = 10,
      [pbr::OriginalName("PdfToExcel")] PdfToExcel = 11,
      [pbr::OriginalName("PdfToPpt")] PdfToPpt = 12,
      [pbr::OriginalName("PdfToPic")] PdfToPic = 13,
      [pbr::OriginalName("PdfToTxt")] PdfToTxt = 14,
      [pbr::OriginalName("PdfToHtml")] PdfToHtml = 15,
      [pbr::OriginalName("PdfDecrypt")] PdfDecrypt = 20,
      [pbr::OriginalName("PdfEncrypt")] PdfEncrypt = 21,
      [pbr::OriginalName("PdfWaterMark")] PdfWaterMark = 22,
      [pbr::OriginalName("PdfCompress")] PdfCompress = 23,
      [pbr::OriginalName("PdfExtract")] PdfExtract = 24,
      [pbr::OriginalName("PdfExtractPic")] PdfExtractPic = 25,
      [pbr::OriginalName("PdfMerge")] PdfMerge = 26,
      [pbr::OriginalName("PdfSplit")] PdfSplit = 27,
      [pbr::OriginalName("PdfPicMerge")] PdfPicMerge = 28,
    }

  }
  #endregion

}

#endregion
#endregion Designer generated code
