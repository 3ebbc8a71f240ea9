/*
 * Holds the option messages of ConvertOption that the other generated files name but do not hold:
 * compression, page pictures, pictures to PDF, split and encryption, their fields and numbers as
 * proto/Converter.proto gives them. Like the other messages, each writes, sizes and hashes only
 * the fields that differ from their defaults (the split's page option by its oneof case), and
 * parses through its static Parser.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
#region Messages
/// <summary>
/// Holds two fields, a compression type (field 1, an enum) and a target file size (field 2, an
/// unsigned 64-bit number). A field at its default is not written, sized, hashed or merged from
/// another message.
/// </summary>
public sealed class CompressOption : pb::IMessage<CompressOption> {
  /// <summary>
  /// One parser shared by every caller; each ParseFrom builds a fresh empty message through the
  /// factory and merges the input into it.
  /// </summary>
  private static readonly pb::MessageParser<CompressOption> _parser = new pb::MessageParser<CompressOption>(() => new CompressOption());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<CompressOption> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 3 of the message types that ConverterReflection's file descriptor lists; the next four
    // messages take 4 to 7, so these indexes must keep that descriptor's order.
    get { return global::ConverterReflection.Descriptor.MessageTypes[3]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CompressOption() {
  }

  /// <summary>
  /// Both fields are value types, so the copy shares nothing with other.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CompressOption(CompressOption other) : this() {
    type_ = other.type_;
    destFileSize_ = other.destFileSize_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CompressOption Clone() {
    return new CompressOption(this);
  }

  /// <summary>Field number for the "type" field.</summary>
  public const int TypeFieldNumber = 1;
  /// <summary>
  /// Default is this field's default, so a message holding it writes no bytes for field 1 and still
  /// parses back to Default.
  /// </summary>
  private global::CompressType type_ = global::CompressType.Default;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::CompressType Type {
    get { return type_; }
    set {
      type_ = value;
    }
  }

  /// <summary>Field number for the "dest_file_size" field.</summary>
  public const int DestFileSizeFieldNumber = 2;
  /// <summary>
  /// 0 is the default and is written as nothing.
  /// </summary>
  private ulong destFileSize_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong DestFileSize {
    get { return destFileSize_; }
    set {
      destFileSize_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as CompressOption);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(CompressOption other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Every field is compared, defaults included, so two messages are equal only when all their
    // fields match.
    if (Type != other.Type) return false;
    if (DestFileSize != other.DestFileSize) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in only the fields that differ from their defaults, so equal messages
    // hash alike and a message of all defaults hashes to 1.
    int hash = 1;
    if (Type != global::CompressType.Default) hash ^= Type.GetHashCode();
    if (DestFileSize != 0UL) hash ^= DestFileSize.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Type != global::CompressType.Default) {
      // Tag 8 is field 1 shifted left three bits with wire type 0, a varint: (1 << 3) | 0 = 8. Tag
      // 16 below is (2 << 3) | 0.
      output.WriteRawTag(8);
      output.WriteEnum((int) Type);
    }
    if (DestFileSize != 0UL) {
      output.WriteRawTag(16);
      output.WriteUInt64(DestFileSize);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Type != global::CompressType.Default) {
      // One byte for the tag, because every field number here is below 16 and so fits one varint
      // byte. Then the value's varint length follows: a DestFileSize of 300 takes 1 + 2 = 3 bytes.
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
    }
    if (DestFileSize != 0UL) {
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(DestFileSize);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(CompressOption other) {
    if (other == null) {
      return;
    }
    // Only non-default fields overwrite, so a merge never resets a field: a Type of Default in
    // other leaves this Type as it was.
    if (other.Type != global::CompressType.Default) {
      Type = other.Type;
    }
    if (other.DestFileSize != 0UL) {
      DestFileSize = other.DestFileSize;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag gives 0 at the end of the input, which ends the loop. A field that appears twice
    // keeps the value read last.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unknown fields are skipped and not stored, so writing the message again drops them.
          input.SkipLastField();
          break;
        case 8: {
          // The number is cast as read, so a number that names no CompressType member still passes
          // through unchanged.
          Type = (global::CompressType) input.ReadEnum();
          break;
        }
        case 16: {
          DestFileSize = input.ReadUInt64();
          break;
        }
      }
    }
  }

}

/// <summary>
/// Holds three fields, a flag (field 1), an unsigned page count (field 2) and a signed resolution
/// (field 3). They are written in field-number order, each left out at its default.
/// </summary>
public sealed class Pdf2PicOption : pb::IMessage<Pdf2PicOption> {
  private static readonly pb::MessageParser<Pdf2PicOption> _parser = new pb::MessageParser<Pdf2PicOption>(() => new Pdf2PicOption());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<Pdf2PicOption> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::ConverterReflection.Descriptor.MessageTypes[4]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Pdf2PicOption() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Pdf2PicOption(Pdf2PicOption other) : this() {
    // All three are value types, so the copy is independent of other.
    longImage_ = other.longImage_;
    maxPage_ = other.maxPage_;
    resolution_ = other.resolution_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Pdf2PicOption Clone() {
    return new Pdf2PicOption(this);
  }

  /// <summary>Field number for the "long_image" field.</summary>
  public const int LongImageFieldNumber = 1;
  /// <summary>
  /// false is the default, so only true reaches the wire.
  /// </summary>
  private bool longImage_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool LongImage {
    get { return longImage_; }
    set {
      longImage_ = value;
    }
  }

  /// <summary>Field number for the "max_page" field.</summary>
  public const int MaxPageFieldNumber = 2;
  private uint maxPage_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint MaxPage {
    get { return maxPage_; }
    set {
      maxPage_ = value;
    }
  }

  /// <summary>Field number for the "resolution" field.</summary>
  public const int ResolutionFieldNumber = 3;
  /// <summary>
  /// Signed 32-bit: ComputeInt32Size sign-extends a negative value to ten bytes, so -1 costs 1 + 10
  /// = 11 bytes, while 150 costs 1 + 2 = 3.
  /// </summary>
  private int resolution_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Resolution {
    get { return resolution_; }
    set {
      resolution_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as Pdf2PicOption);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(Pdf2PicOption other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // A difference in any one of the three fields makes the messages unequal.
    if (LongImage != other.LongImage) return false;
    if (MaxPage != other.MaxPage) return false;
    if (Resolution != other.Resolution) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Only a true flag adds to the hash; false leaves it unchanged.
    if (LongImage != false) hash ^= LongImage.GetHashCode();
    if (MaxPage != 0) hash ^= MaxPage.GetHashCode();
    if (Resolution != 0) hash ^= Resolution.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (LongImage != false) {
      output.WriteRawTag(8);
      output.WriteBool(LongImage);
    }
    if (MaxPage != 0) {
      output.WriteRawTag(16);
      output.WriteUInt32(MaxPage);
    }
    if (Resolution != 0) {
      // 24 = (3 << 3) | 0, which is field 3 as a varint.
      output.WriteRawTag(24);
      output.WriteInt32(Resolution);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (LongImage != false) {
      // A bool is one varint byte, 0 or 1, so its size is fixed at the tag byte plus one.
      size += 1 + 1;
    }
    if (MaxPage != 0) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(MaxPage);
    }
    if (Resolution != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Resolution);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(Pdf2PicOption other) {
    if (other == null) {
      return;
    }
    if (other.LongImage != false) {
      LongImage = other.LongImage;
    }
    // A MaxPage of 0 in other never clears this message's MaxPage.
    if (other.MaxPage != 0) {
      MaxPage = other.MaxPage;
    }
    if (other.Resolution != 0) {
      Resolution = other.Resolution;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          // A later occurrence of tag 8 overwrites the flag read earlier.
          LongImage = input.ReadBool();
          break;
        }
        case 16: {
          MaxPage = input.ReadUInt32();
          break;
        }
        case 24: {
          Resolution = input.ReadInt32();
          break;
        }
      }
    }
  }

}

/// <summary>
/// Holds five fields: a flag, an unsigned direction number, a compression enum, a size text and a
/// border enum. FitSize is the only length-delimited one.
/// </summary>
public sealed class Pic2PdfOption : pb::IMessage<Pic2PdfOption> {
  private static readonly pb::MessageParser<Pic2PdfOption> _parser = new pb::MessageParser<Pic2PdfOption>(() => new Pic2PdfOption());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<Pic2PdfOption> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::ConverterReflection.Descriptor.MessageTypes[5]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Pic2PdfOption() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Pic2PdfOption(Pic2PdfOption other) : this() {
    fitPage_ = other.fitPage_;
    pageDirection_ = other.pageDirection_;
    // The string reference is shared, which is harmless because .NET strings cannot change.
    compress_ = other.compress_;
    fitSize_ = other.fitSize_;
    borderType_ = other.borderType_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Pic2PdfOption Clone() {
    return new Pic2PdfOption(this);
  }

  /// <summary>Field number for the "fit_page" field.</summary>
  public const int FitPageFieldNumber = 1;
  private bool fitPage_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool FitPage {
    get { return fitPage_; }
    set {
      fitPage_ = value;
    }
  }

  /// <summary>Field number for the "page_direction" field.</summary>
  public const int PageDirectionFieldNumber = 2;
  private uint pageDirection_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint PageDirection {
    get { return pageDirection_; }
    set {
      pageDirection_ = value;
    }
  }

  /// <summary>Field number for the "compress" field.</summary>
  public const int CompressFieldNumber = 3;
  private global::CompressType compress_ = global::CompressType.Default;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::CompressType Compress {
    get { return compress_; }
    set {
      compress_ = value;
    }
  }

  /// <summary>Field number for the "fit_size" field.</summary>
  public const int FitSizeFieldNumber = 4;
  /// <summary>
  /// Starts empty, and the setter turns null away with ArgumentNullException, so the Length checks
  /// below never meet null.
  /// </summary>
  private string fitSize_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string FitSize {
    get { return fitSize_; }
    set {
      fitSize_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "border_type" field.</summary>
  public const int BorderTypeFieldNumber = 5;
  /// <summary>
  /// None is this field's default and is left off the wire.
  /// </summary>
  private global::BorderType borderType_ = global::BorderType.None;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::BorderType BorderType {
    get { return borderType_; }
    set {
      borderType_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as Pic2PdfOption);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(Pic2PdfOption other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (FitPage != other.FitPage) return false;
    if (PageDirection != other.PageDirection) return false;
    if (Compress != other.Compress) return false;
    // String == compares the characters, not the references.
    if (FitSize != other.FitSize) return false;
    if (BorderType != other.BorderType) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (FitPage != false) hash ^= FitPage.GetHashCode();
    if (PageDirection != 0) hash ^= PageDirection.GetHashCode();
    if (Compress != global::CompressType.Default) hash ^= Compress.GetHashCode();
    // An empty FitSize adds nothing to the hash, just like the other defaults.
    if (FitSize.Length != 0) hash ^= FitSize.GetHashCode();
    if (BorderType != global::BorderType.None) hash ^= BorderType.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (FitPage != false) {
      output.WriteRawTag(8);
      output.WriteBool(FitPage);
    }
    if (PageDirection != 0) {
      output.WriteRawTag(16);
      output.WriteUInt32(PageDirection);
    }
    if (Compress != global::CompressType.Default) {
      output.WriteRawTag(24);
      output.WriteEnum((int) Compress);
    }
    if (FitSize.Length != 0) {
      // 34 = (4 << 3) | 2: field 4 with wire type 2, written as a varint byte length followed by
      // the UTF-8 bytes.
      output.WriteRawTag(34);
      output.WriteString(FitSize);
    }
    if (BorderType != global::BorderType.None) {
      output.WriteRawTag(40);
      output.WriteEnum((int) BorderType);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (FitPage != false) {
      size += 1 + 1;
    }
    if (PageDirection != 0) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(PageDirection);
    }
    if (Compress != global::CompressType.Default) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Compress);
    }
    if (FitSize.Length != 0) {
      // ComputeStringSize counts the length prefix and the UTF-8 bytes, so "ab" takes 1 + 1 + 2 =
      // 4 bytes with its tag.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(FitSize);
    }
    if (BorderType != global::BorderType.None) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) BorderType);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(Pic2PdfOption other) {
    if (other == null) {
      return;
    }
    // Each field is checked on its own, so a merge copies over only those of other's fields that
    // are set.
    if (other.FitPage != false) {
      FitPage = other.FitPage;
    }
    if (other.PageDirection != 0) {
      PageDirection = other.PageDirection;
    }
    if (other.Compress != global::CompressType.Default) {
      Compress = other.Compress;
    }
    if (other.FitSize.Length != 0) {
      FitSize = other.FitSize;
    }
    if (other.BorderType != global::BorderType.None) {
      BorderType = other.BorderType;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          FitPage = input.ReadBool();
          break;
        }
        case 16: {
          PageDirection = input.ReadUInt32();
          break;
        }
        case 24: {
          Compress = (global::CompressType) input.ReadEnum();
          break;
        }
        case 34: {
          // Passes through the FitSize setter; ReadString never returns null, so the check there
          // holds.
          FitSize = input.ReadString();
          break;
        }
        case 40: {
          BorderType = (global::BorderType) input.ReadEnum();
          break;
        }
      }
    }
  }

}

/// <summary>
/// Holds a split type (field 1) and the oneof page_option, which is either a per-part page count
/// (field 2) or a page text (field 3). At most one of the two is set, and pageOptionCase_ records
/// which.
/// </summary>
public sealed class PdfSplitOption : pb::IMessage<PdfSplitOption> {
  private static readonly pb::MessageParser<PdfSplitOption> _parser = new pb::MessageParser<PdfSplitOption>(() => new PdfSplitOption());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<PdfSplitOption> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::ConverterReflection.Descriptor.MessageTypes[6]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PdfSplitOption() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PdfSplitOption(PdfSplitOption other) : this() {
    splitType_ = other.splitType_;
    // Copying through the setters sets the case together with the value. When other's case is
    // None, no setter runs and the copy stays None.
    switch (other.PageOptionCase) {
      case PageOptionOneofCase.PerPages:
        PerPages = other.PerPages;
        break;
      case PageOptionOneofCase.Pages:
        Pages = other.Pages;
        break;
    }

  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PdfSplitOption Clone() {
    return new PdfSplitOption(this);
  }

  /// <summary>Field number for the "split_type" field.</summary>
  public const int SplitTypeFieldNumber = 1;
  /// <summary>
  /// SplitByPageCount is this field's default, so WriteTo leaves it out and MergeFrom does not copy
  /// it.
  /// </summary>
  private global::SplitType splitType_ = global::SplitType.SplitByPageCount;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::SplitType SplitType {
    get { return splitType_; }
    set {
      splitType_ = value;
    }
  }

  /// <summary>Field number for the "per_pages" field.</summary>
  public const int PerPagesFieldNumber = 2;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint PerPages {
    // Reads 0 when the oneof holds Pages or nothing, so 0 alone cannot tell unset from set to 0;
    // PageOptionCase can.
    get { return pageOptionCase_ == PageOptionOneofCase.PerPages ? (uint) pageOption_ : 0; }
    set {
      // Setting either member replaces the other: after PerPages = 4, Pages reads "" and the case
      // is PerPages. The number is stored boxed.
      pageOption_ = value;
      pageOptionCase_ = PageOptionOneofCase.PerPages;
    }
  }

  /// <summary>Field number for the "pages" field.</summary>
  public const int PagesFieldNumber = 3;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Pages {
    get { return pageOptionCase_ == PageOptionOneofCase.Pages ? (string) pageOption_ : ""; }
    set {
      // A null is rejected before the case changes, so a failed set leaves the oneof as it was.
      pageOption_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      pageOptionCase_ = PageOptionOneofCase.Pages;
    }
  }

  /// <summary>
  /// Holds a boxed uint or a string, as pageOptionCase_ says. The getters cast only after checking
  /// the case.
  /// </summary>
  private object pageOption_;
  /// <summary>Enum of possible cases for the "page_option" oneof.</summary>
  public enum PageOptionOneofCase {
    /// <summary>
    /// The case numbers equal the field numbers 2 and 3, with 0 for none.
    /// </summary>
    None = 0,
    PerPages = 2,
    Pages = 3,
  }
  private PageOptionOneofCase pageOptionCase_ = PageOptionOneofCase.None;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PageOptionOneofCase PageOptionCase {
    get { return pageOptionCase_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearPageOption() {
    // Back to None with the value released; both getters then return their defaults.
    pageOptionCase_ = PageOptionOneofCase.None;
    pageOption_ = null;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as PdfSplitOption);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(PdfSplitOption other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (SplitType != other.SplitType) return false;
    if (PerPages != other.PerPages) return false;
    if (Pages != other.Pages) return false;
    // The case is compared too, so a message with PerPages set to 0 differs from an unset one,
    // though both read 0 and "".
    if (PageOptionCase != other.PageOptionCase) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (SplitType != global::SplitType.SplitByPageCount) hash ^= SplitType.GetHashCode();
    if (pageOptionCase_ == PageOptionOneofCase.PerPages) hash ^= PerPages.GetHashCode();
    if (pageOptionCase_ == PageOptionOneofCase.Pages) hash ^= Pages.GetHashCode();
    // The case number is always XORed in: PerPages = 0 hashes to 1 ^ 0 ^ 2 = 3, while an unset
    // oneof hashes to 1.
    hash ^= (int) pageOptionCase_;
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (SplitType != global::SplitType.SplitByPageCount) {
      output.WriteRawTag(8);
      output.WriteEnum((int) SplitType);
    }
    // A set oneof member is written even at its default, unlike field 1, so PerPages = 0 still
    // puts tag 16 and a 0 byte on the wire.
    if (pageOptionCase_ == PageOptionOneofCase.PerPages) {
      output.WriteRawTag(16);
      output.WriteUInt32(PerPages);
    }
    if (pageOptionCase_ == PageOptionOneofCase.Pages) {
      // 26 = (3 << 3) | 2: field 3 as a length-delimited string.
      output.WriteRawTag(26);
      output.WriteString(Pages);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (SplitType != global::SplitType.SplitByPageCount) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) SplitType);
    }
    if (pageOptionCase_ == PageOptionOneofCase.PerPages) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(PerPages);
    }
    if (pageOptionCase_ == PageOptionOneofCase.Pages) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Pages);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(PdfSplitOption other) {
    if (other == null) {
      return;
    }
    if (other.SplitType != global::SplitType.SplitByPageCount) {
      SplitType = other.SplitType;
    }
    // Unlike the plain field above, a set oneof member in other is copied even when it holds 0 or
    // "", and this message's case switches to it.
    switch (other.PageOptionCase) {
      case PageOptionOneofCase.PerPages:
        PerPages = other.PerPages;
        break;
      case PageOptionOneofCase.Pages:
        Pages = other.Pages;
        break;
    }

  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          SplitType = (global::SplitType) input.ReadEnum();
          break;
        }
        case 16: {
          // When the input holds both fields 2 and 3, the one read last decides the case.
          PerPages = input.ReadUInt32();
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
/// Holds a password text (field 1, length-delimited) and an edit flag (field 2). The password is
/// carried as UTF-8 text in the message bytes.
/// </summary>
public sealed class PdfEncryptOption : pb::IMessage<PdfEncryptOption> {
  private static readonly pb::MessageParser<PdfEncryptOption> _parser = new pb::MessageParser<PdfEncryptOption>(() => new PdfEncryptOption());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<PdfEncryptOption> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::ConverterReflection.Descriptor.MessageTypes[7]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PdfEncryptOption() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PdfEncryptOption(PdfEncryptOption other) : this() {
    password_ = other.password_;
    disableEdit_ = other.disableEdit_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PdfEncryptOption Clone() {
    return new PdfEncryptOption(this);
  }

  /// <summary>Field number for the "password" field.</summary>
  public const int PasswordFieldNumber = 1;
  /// <summary>
  /// Starts empty, and the setter rejects null, so Password is never null.
  /// </summary>
  private string password_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Password {
    get { return password_; }
    set {
      password_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "disable_edit" field.</summary>
  public const int DisableEditFieldNumber = 2;
  private bool disableEdit_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool DisableEdit {
    get { return disableEdit_; }
    set {
      disableEdit_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as PdfEncryptOption);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(PdfEncryptOption other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Passwords are compared character by character, with case counted.
    if (Password != other.Password) return false;
    if (DisableEdit != other.DisableEdit) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Only a non-empty password adds to the hash.
    if (Password.Length != 0) hash ^= Password.GetHashCode();
    if (DisableEdit != false) hash ^= DisableEdit.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Password.Length != 0) {
      // 10 = (1 << 3) | 2: field 1 as length-delimited.
      output.WriteRawTag(10);
      output.WriteString(Password);
    }
    if (DisableEdit != false) {
      output.WriteRawTag(16);
      output.WriteBool(DisableEdit);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Password.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Password);
    }
    if (DisableEdit != false) {
      size += 1 + 1;
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(PdfEncryptOption other) {
    if (other == null) {
      return;
    }
    // An empty password in other leaves this one as it is; only a non-empty one replaces it.
    if (other.Password.Length != 0) {
      Password = other.Password;
    }
    if (other.DisableEdit != false) {
      DisableEdit = other.DisableEdit;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 10: {
          // ReadString decodes the UTF-8 bytes, and the value goes through the Password setter
          // like any other assignment.
          Password = input.ReadString();
          break;
        }
        case 16: {
          DisableEdit = input.ReadBool();
          break;
        }
      }
    }
  }

}

#endregion

#endregion Designer generated code
