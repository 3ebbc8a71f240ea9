/*
 * Holds two protocol buffer messages, one carrying PDF merge settings and one carrying watermark
 * settings, between parts of the converter. Each message keeps its values in private backing
 * fields. WriteTo and CalculateSize emit only the fields that differ from their defaults.
 * MergeFrom(CodedInputStream) reads tags until the stream ends and skips any it does not
 * recognise. Clone, Equals, GetHashCode and MergeFrom(message) follow the same proto3 rule: zero,
 * an empty string or the first enum member means the field is unset. The library sizes a message
 * with CalculateSize before calling WriteTo, and it parses through the static Parser, which builds
 * an empty instance and fills it with MergeFrom.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
/// Message with one enum field and four string fields. Every string is kept non-null by its setter,
/// so the Length checks in the other methods never meet null.
/// </summary>
public sealed class PdfMergeOption : pb::IMessage<PdfMergeOption> {
  /// <summary>
  /// Shared factory for parsing: it creates a fresh default instance for each parse, so parsed
  /// messages never share state.
  /// </summary>
  private static readonly pb::MessageParser<PdfMergeOption> _parser = new pb::MessageParser<PdfMergeOption>(() => new PdfMergeOption());

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<PdfMergeOption> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Takes this message's descriptor by position 8 in the file-level descriptor list.
    // JsonFormatter, which ToString uses, and other reflection-based code read field names and
    // numbers through it.
    get { return global::ConverterReflection.Descriptor.MessageTypes[8]; }
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PdfMergeOption() {
  }

  /// <summary>
  /// Field-by-field copy. Every field is an enum or an immutable string, so the copy shares nothing
  /// mutable with the source.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PdfMergeOption(PdfMergeOption other) : this() {
    mergeType_ = other.mergeType_;
    rows_ = other.rows_;
    cols_ = other.cols_;
    fitWidth_ = other.fitWidth_;
    fitHeight_ = other.fitHeight_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PdfMergeOption Clone() {
    return new PdfMergeOption(this);
  }

  /// <summary>Field number for the "merge_type" field.</summary>
  public const int MergeTypeFieldNumber = 1;
  /// <summary>
  /// Starts at MergeToOne, which is enum value 0 and therefore the proto3 default that is never
  /// written to the wire.
  /// </summary>
  private global::PdfMergeOption.Types.MergeType mergeType_ = global::PdfMergeOption.Types.MergeType.MergeToOne;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::PdfMergeOption.Types.MergeType MergeType {
    get { return mergeType_; }
    set {
      mergeType_ = value;
    }
  }

  /// <summary>Field number for the "rows" field.</summary>
  public const int RowsFieldNumber = 2;
  private string rows_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Rows {
    get { return rows_; }
    set {
      // Throws ArgumentNullException on null. This keeps the invariant that the string fields are
      // never null; an empty string is how "unset" is expressed.
      rows_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "cols" field.</summary>
  public const int ColsFieldNumber = 3;
  private string cols_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Cols {
    get { return cols_; }
    set {
      cols_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "fit_width" field.</summary>
  public const int FitWidthFieldNumber = 4;
  private string fitWidth_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string FitWidth {
    get { return fitWidth_; }
    set {
      fitWidth_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "fit_height" field.</summary>
  public const int FitHeightFieldNumber = 5;
  private string fitHeight_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string FitHeight {
    get { return fitHeight_; }
    set {
      fitHeight_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as PdfMergeOption);
  }

  /// <summary>
  /// Value equality over all five fields, with ordinal string comparison. Two messages where one
  /// holds an empty string and the other was never set compare equal, because both hold "".
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(PdfMergeOption other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (MergeType != other.MergeType) return false;
    if (Rows != other.Rows) return false;
    if (Cols != other.Cols) return false;
    if (FitWidth != other.FitWidth) return false;
    if (FitHeight != other.FitHeight) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Fields still at their default leave the hash untouched, which keeps it consistent with
    // Equals. For example, two messages that differ only by an empty Rows hash alike, and Equals
    // also treats them alike.
    int hash = 1;
    if (MergeType != global::PdfMergeOption.Types.MergeType.MergeToOne) hash ^= MergeType.GetHashCode();
    if (Rows.Length != 0) hash ^= Rows.GetHashCode();
    if (Cols.Length != 0) hash ^= Cols.GetHashCode();
    if (FitWidth.Length != 0) hash ^= FitWidth.GetHashCode();
    if (FitHeight.Length != 0) hash ^= FitHeight.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Writes fields in field-number order. Each tag is (field number &lt;&lt; 3) | wire type. For
  /// example, 8 is field 1 as a varint, and 18, 26, 34 and 42 are fields 2 to 5 as length-delimited
  /// strings.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Skipped at MergeToOne, so a message at its default type and empty strings serialises to zero
    // bytes.
    if (MergeType != global::PdfMergeOption.Types.MergeType.MergeToOne) {
      output.WriteRawTag(8);
      output.WriteEnum((int) MergeType);
    }
    if (Rows.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(Rows);
    }
    if (Cols.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(Cols);
    }
    if (FitWidth.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(FitWidth);
    }
    if (FitHeight.Length != 0) {
      output.WriteRawTag(42);
      output.WriteString(FitHeight);
    }
  }

  /// <summary>
  /// Must count exactly the bytes WriteTo emits, because the library sizes the output from it.
  /// Every tag here fits in one byte, hence the 1 +.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (MergeType != global::PdfMergeOption.Types.MergeType.MergeToOne) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) MergeType);
    }
    if (Rows.Length != 0) {
      // For example, Rows = "2x" adds 1 tag byte, 1 length byte and 2 UTF-8 bytes, which is 4.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Rows);
    }
    if (Cols.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Cols);
    }
    if (FitWidth.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(FitWidth);
    }
    if (FitHeight.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(FitHeight);
    }
    return size;
  }

  /// <summary>
  /// Copies only the non-default fields of other. A field that other holds at its default can
  /// therefore never clear a value already set here; callers needing that must assign the property
  /// directly.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(PdfMergeOption other) {
    if (other == null) {
      return;
    }
    if (other.MergeType != global::PdfMergeOption.Types.MergeType.MergeToOne) {
      MergeType = other.MergeType;
    }
    if (other.Rows.Length != 0) {
      Rows = other.Rows;
    }
    if (other.Cols.Length != 0) {
      Cols = other.Cols;
    }
    if (other.FitWidth.Length != 0) {
      FitWidth = other.FitWidth;
    }
    if (other.FitHeight.Length != 0) {
      FitHeight = other.FitHeight;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop. The switch keys on the full
    // tag, so a known field number arriving with a different wire type falls to default and is
    // skipped.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Unknown fields are discarded rather than kept, so re-serialising a parsed message
          // drops them.
          input.SkipLastField();
          break;
        case 8: {
          // The raw number is cast without a range check, so a value outside the declared members
          // is stored as is. WriteTo writes it back unchanged.
          mergeType_ = (global::PdfMergeOption.Types.MergeType) input.ReadEnum();
          break;
        }
        case 18: {
          // A repeated occurrence of a field overwrites the earlier value, so the last one in the
          // stream wins.
          Rows = input.ReadString();
          break;
        }
        case 26: {
          Cols = input.ReadString();
          break;
        }
        case 34: {
          FitWidth = input.ReadString();
          break;
        }
        case 42: {
          FitHeight = input.ReadString();
          break;
        }
      }
    }
  }

  #region Nested types
  /// <summary>Container for nested types declared in the PdfMergeOption message type.</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static class Types {
    /// <summary>
    /// Selects how pages are merged. Value 0 is the default and is omitted from the wire.
    /// </summary>
    public enum MergeType {
      [pbr::OriginalName("MergeToOne")] MergeToOne = 0,
      [pbr::OriginalName("MergeByScope")] MergeByScope = 1,
      [pbr::OriginalName("MergeByNumber")] MergeByNumber = 2,
    }

  }
  #endregion

}

/// <summary>
/// Message with two enums, one string and four uint fields. It follows the same default-means-unset
/// rule as PdfMergeOption, with 0 as the default for every number.
/// </summary>
public sealed class WaterMark : pb::IMessage<WaterMark> {
  private static readonly pb::MessageParser<WaterMark> _parser = new pb::MessageParser<WaterMark>(() => new WaterMark());

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<WaterMark> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Position 9 in the same file-level descriptor list, right after PdfMergeOption.
    get { return global::ConverterReflection.Descriptor.MessageTypes[9]; }
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public WaterMark() {
  }

  /// <summary>
  /// A shallow copy is a full copy here, since all seven fields are enums, uints or an immutable
  /// string.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public WaterMark(WaterMark other) : this() {
    type_ = other.type_;
    content_ = other.content_;
    size_ = other.size_;
    opacity_ = other.opacity_;
    angle_ = other.angle_;
    color_ = other.color_;
    pos_ = other.pos_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public WaterMark Clone() {
    return new WaterMark(this);
  }

  /// <summary>Field number for the "type" field.</summary>
  public const int TypeFieldNumber = 1;
  /// <summary>
  /// Char is value 0, so a Char watermark is never written and reads back as Char from an empty
  /// stream.
  /// </summary>
  private global::WaterMark.Types.Type type_ = global::WaterMark.Types.Type.Char;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::WaterMark.Types.Type Type {
    get { return type_; }
    set {
      type_ = value;
    }
  }

  /// <summary>Field number for the "content" field.</summary>
  public const int ContentFieldNumber = 2;
  private string content_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Content {
    get { return content_; }
    set {
      content_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "size" field.</summary>
  public const int SizeFieldNumber = 3;
  /// <summary>
  /// The numeric fields are plain uints with no range checks in the setters. Any value, including
  /// 0, is accepted, but 0 cannot be told apart from "not set" after a round trip.
  /// </summary>
  private uint size_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint Size {
    get { return size_; }
    set {
      size_ = value;
    }
  }

  /// <summary>Field number for the "opacity" field.</summary>
  public const int OpacityFieldNumber = 4;
  private uint opacity_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint Opacity {
    get { return opacity_; }
    set {
      opacity_ = value;
    }
  }

  /// <summary>Field number for the "angle" field.</summary>
  public const int AngleFieldNumber = 5;
  private uint angle_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint Angle {
    get { return angle_; }
    set {
      angle_ = value;
    }
  }

  /// <summary>Field number for the "color" field.</summary>
  public const int ColorFieldNumber = 6;
  private uint color_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint Color {
    get { return color_; }
    set {
      color_ = value;
    }
  }

  /// <summary>Field number for the "pos" field.</summary>
  public const int PosFieldNumber = 7;
  /// <summary>
  /// LeftTop is value 0 and so is the default position.
  /// </summary>
  private global::WaterMark.Types.Postion pos_ = global::WaterMark.Types.Postion.LeftTop;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::WaterMark.Types.Postion Pos {
    get { return pos_; }
    set {
      pos_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as WaterMark);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(WaterMark other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Type != other.Type) return false;
    if (Content != other.Content) return false;
    if (Size != other.Size) return false;
    if (Opacity != other.Opacity) return false;
    if (Angle != other.Angle) return false;
    if (Color != other.Color) return false;
    if (Pos != other.Pos) return false;
    return true;
  }

  /// <summary>
  /// Same scheme as PdfMergeOption: only non-default fields are XORed into the starting value 1. A
  /// message with every field at its default hashes to 1.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (Type != global::WaterMark.Types.Type.Char) hash ^= Type.GetHashCode();
    if (Content.Length != 0) hash ^= Content.GetHashCode();
    if (Size != 0) hash ^= Size.GetHashCode();
    if (Opacity != 0) hash ^= Opacity.GetHashCode();
    if (Angle != 0) hash ^= Angle.GetHashCode();
    if (Color != 0) hash ^= Color.GetHashCode();
    if (Pos != global::WaterMark.Types.Postion.LeftTop) hash ^= Pos.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Tags 24 to 56 are fields 3 to 7 as varints: (n &lt;&lt; 3) | 0, for example 3 &lt;&lt; 3 = 24
  /// for Size and 7 &lt;&lt; 3 = 56 for Pos. Fields are written in ascending number order.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Type != global::WaterMark.Types.Type.Char) {
      output.WriteRawTag(8);
      output.WriteEnum((int) Type);
    }
    if (Content.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(Content);
    }
    if (Size != 0) {
      output.WriteRawTag(24);
      output.WriteUInt32(Size);
    }
    if (Opacity != 0) {
      output.WriteRawTag(32);
      output.WriteUInt32(Opacity);
    }
    if (Angle != 0) {
      output.WriteRawTag(40);
      output.WriteUInt32(Angle);
    }
    if (Color != 0) {
      output.WriteRawTag(48);
      output.WriteUInt32(Color);
    }
    if (Pos != global::WaterMark.Types.Postion.LeftTop) {
      output.WriteRawTag(56);
      output.WriteEnum((int) Pos);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Type != global::WaterMark.Types.Type.Char) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
    }
    if (Content.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Content);
    }
    if (Size != 0) {
      // Varints take 7 bits per byte. For example, Size = 300 needs 2 bytes, so this adds 3, while
      // Size = 100 adds 2.
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Size);
    }
    if (Opacity != 0) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Opacity);
    }
    if (Angle != 0) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Angle);
    }
    if (Color != 0) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Color);
    }
    if (Pos != global::WaterMark.Types.Postion.LeftTop) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Pos);
    }
    return size;
  }

  /// <summary>
  /// As in PdfMergeOption, only non-default values overwrite. Merging a source whose Opacity is 0
  /// leaves this message's Opacity unchanged.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(WaterMark other) {
    if (other == null) {
      return;
    }
    if (other.Type != global::WaterMark.Types.Type.Char) {
      Type = other.Type;
    }
    if (other.Content.Length != 0) {
      Content = other.Content;
    }
    if (other.Size != 0) {
      Size = other.Size;
    }
    if (other.Opacity != 0) {
      Opacity = other.Opacity;
    }
    if (other.Angle != 0) {
      Angle = other.Angle;
    }
    if (other.Color != 0) {
      Color = other.Color;
    }
    if (other.Pos != global::WaterMark.Types.Postion.LeftTop) {
      Pos = other.Pos;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Loops until ReadTag returns 0 at the end of the input. Unrecognised tags are skipped and not
    // retained.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          // Writes the backing field directly with an unchecked cast. An unknown enum number is
          // kept as is.
          type_ = (global::WaterMark.Types.Type) input.ReadEnum();
          break;
        }
        case 18: {
          Content = input.ReadString();
          break;
        }
        case 24: {
          // ReadUInt32 decodes a varint. For example, the bytes AC 02 give 300.
          Size = input.ReadUInt32();
          break;
        }
        case 32: {
          Opacity = input.ReadUInt32();
          break;
        }
        case 40: {
          Angle = input.ReadUInt32();
          break;
        }
        case 48: {
          Color = input.ReadUInt32();
          break;
        }
        case 56: {
          // Any number read here becomes a Postion value even if it has no named member.
          pos_ = (global::WaterMark.Types.Postion) input.ReadEnum();
          break;
        }
      }
    }
  }

  #region Nested types
  /// <summary>Container for nested types declared in the WaterMark message type.</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static class Types {
    /// <summary>
    /// Value 0, Char, is the default and is not serialised.
    /// </summary>
    public enum Type {
      [pbr::OriginalName("CHAR")] Char = 0,
      [pbr::OriginalName("PATH")] Path = 1,
    }

    /// <summary>
    /// Ten placements numbered 0 to 9. Values 0 to 8 run row by row from top-left to bottom-right,
    /// and Tile is 9. LeftTop (0) is the default and is omitted from the wire.
    /// </summary>
    public enum Postion {
      [pbr::OriginalName("LEFT_TOP")] LeftTop = 0,
      [pbr::OriginalName("TOP")] Top = 1,
      [pbr::OriginalName("RIGHT_TOP")] RightTop = 2,
      [pbr::OriginalName("LEFT")] Left = 3,
      [pbr::OriginalName("MIDDLE")] Middle = 4,
      [pbr::OriginalName("RIGHT")] Right = 5,
      [pbr::OriginalName("LEFT_BOTTOM")] LeftBottom = 6,
      [pbr::OriginalName("BOTTOM")] Bottom = 7,
      [pbr::OriginalName("RIGHT_BOTTOM")] RightBottom = 8,
      [pbr::OriginalName("TILE")] Tile = 9,
    }

  }
  #endregion

}

#endregion


#endregion Designer generated code
