/*
 * Defines three protobuf enums for conversion options: border size, split mode and compression
 * mode. The OriginalName attributes give Google.Protobuf the schema names used when formatting or
 * parsing by name. The numbers are the wire values, so changing them alters how stored data
 * decodes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Enums
/// <summary>Holder for enum in ConvertOption</summary>
public enum BorderType {
  [pbr::OriginalName("None")] None = 0,
  [pbr::OriginalName("Small")] Small = 1,
  [pbr::OriginalName("Big")] Big = 2,
}

/// <summary>Holder for enum in ConvertOption</summary>
public enum SplitType {
  [pbr::OriginalName("SplitByPageCount")] SplitByPageCount = 0,
  [pbr::OriginalName("SplitByPos")] SplitByPos = 1,
  [pbr::OriginalName("SplitByRange")] SplitByRange = 2,
}

/// <summary>Holder for enum in ConvertOption</summary>
public enum CompressType {
  /// <summary>
  /// As the zero value, Default is what a proto3 message holds when the field is not set.
  /// </summary>
  [pbr::OriginalName("Default")] Default = 0,
  [pbr::OriginalName("RawPic")] RawPic = 1,
  [pbr::OriginalName("HalfPic")] HalfPic = 2,
  [pbr::OriginalName("Raw")] Raw = 3,
  [pbr::OriginalName("ClarityFirst")] ClarityFirst = 4,
  [pbr::OriginalName("SizeFirst")] SizeFirst = 5,
}

#endregion

#endregion Designer generated code
