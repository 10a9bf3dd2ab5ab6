/*
 * Builds, once per application domain, the protobuf file descriptor that lets the Google.Protobuf
 * reflection API describe the ErrorCode enum, and exposes it through a read-only static property.
 * The static constructor turns an embedded base64 text into serialized descriptor bytes, hands
 * them to FileDescriptor.FromGeneratedCode together with the CLR type of the enum, and stores the
 * result in a private static field. The getter only reads that field. The runtime runs the static
 * constructor before the first member access, so a caller either gets a built descriptor or sees
 * that first access fail. Warnings 1591, 612 and 3021 (missing XML docs, obsolete members,
 * unneeded CLSCompliant attributes) are silenced for the rest of the file.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

/// <summary>Holder for reflection information generated from ErrorCode.proto</summary>
public static class ErrorCodeReflection {

  #region Descriptor
  /// <summary>File descriptor for ErrorCode.proto</summary>
  public static pbr::FileDescriptor Descriptor {
    // There is no lazy build or null check because the type initializer has already run by the
    // time this getter executes.
    get { return descriptor; }
  }
  /// <summary>
  /// Written once in the static constructor and only read afterwards, so every caller receives the
  /// same descriptor instance.
  /// </summary>
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// The runtime invokes this at most once, before the first access to any static member of the
  /// class. If it throws, every later access raises TypeInitializationException instead of
  /// retrying, so a bad payload disables the class for the life of the application domain.
  /// </summary>
  static ErrorCodeReflection() {
    // The concatenated chunks form one base64 text whose decoded bytes are a serialized
    // FileDescriptorProto. An edit that breaks the base64 length or alphabet makes
    // FromBase64String throw FormatException, and that exception surfaces as the type
    // initialization failure described above. The chunking has no meaning of its own; only the
    // joined text is decoded.
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "Cg9FcnJvckNvZGUucHJvdG8qkBwKCUVycm9yQ29kZRIVChFFcnJvckNvZGVf",
          "U3VjY2VzcxAAEhQKEEVycm9yQ29kZV9GYWlsZWQQARIgChxFcnJvckNvZGVf",
          "Q291bnRfT3V0X09mX1JhbmdlEAISIAocRXJyb3JDb2RlX0FwcF9Ob19Jbml0",
          "aWFsaXplZBADEiEKHEVycm9yQ29kZV9BY2NvdW50QXV0aF9GYWlsZWQQkE4S",
          "HgoZRXJyb3JDb2RlX0FjY291bnRBdXRoX0JhbhCRThIiCh1FcnJvckNvZGVf",
          "QWNjb3VudEF1dGhfUmVxRHVwbBCSThIjCh5FcnJvckNvZGVfQWNjb3VudEF1",
          "dGhfVGltZW91dDEQk04SIwoeRXJyb3JDb2RlX0FjY291bnRBdXRoX1RpbWVv",
          "dXQyEJROEikKJEVycm9yQ29kZV9BY2NvdW50QXV0aF9NdWx0aXBsZUZhaWxl",
          "ZBCVThIgChtFcnJvckNvZGVfUm9sZUNyZWF0ZV9GYWlsZWQQpE4SIAobRXJy",
          "b3JDb2RlX1JvbGVDcmVhdGVfQ3JlYXRlEKVOEiAKG0Vycm9yQ29kZV9Sb2xl",
          "Q3JlYXRlX1NlbGVjdBCmThIgChtFcnJvckNvZGVfUm9sZUNyZWF0ZV9EZWxl",
          "dGUQp04SJQogRXJyb3JDb2RlX1JvbGVDcmVhdGVfTmFtZV9SZXBlYXQQqE4S",
          "HQoYRXJyb3JDb2RlX1JvbGVDcmVhdGVfTWF4EKlOEiQKH0Vycm9yQ29kZV9S",
          "b2xlQ3JlYXRlX1RlbXBsZXRlSWQQqk4SHwoaRXJyb3JDb2RlX1JvbGVDcmVh",
          "dGVfTWFwSWQQq04SIAobRXJyb3JDb2RlX1JvbGVEZWxldGVfRmFpbGVkELhO",
          "EiAKG0Vycm9yQ29kZV9Sb2xlRGVsZXRlX0NyZWF0ZRC5ThIgChtFcnJvckNv",
          "ZGVfUm9sZURlbGV0ZV9TZWxlY3QQuk4SIAobRXJyb3JDb2RlX1JvbGVEZWxl",
          "dGVfRGVsZXRlELtOEh0KGEVycm9yQ29kZV9Sb2xlRGVsZXRlX01heBC8ThIh",
          "ChxFcnJvckNvZGVfUm9sZURlbGV0ZV9Pbmx5T25lEL1OEiIKHUVycm9yQ29k",
          "ZV9Sb2xlRGVsZXRlX05vdEZvdW5kEL5OEiAKG0Vycm9yQ29kZV9Sb2xlU2Vs",
          "ZWN0X0ZhaWxlZBDMThIgChtFcnJvckNvZGVfUm9sZVNlbGVjdF9DcmVhdGUQ",
          "zU4SIAobRXJyb3JDb2RlX1JvbGVTZWxlY3RfU2VsZWN0EM5OEiAKG0Vycm9y",
          "Q29kZV9Sb2xlU2VsZWN0X0RlbGV0ZRDPThIjCh5FcnJvckNvZGVfR2VuZXJh",
          "bEluc2VydF9GYWlsZWQQ4E4SIwoeRXJyb3JDb2RlX0dlbmVyYWxJbnNlcnRf",
          "UmVwZWF0EOFOEisKJkVycm9yQ29kZV9HZW5lcmFsSW5zZXJ0X0RiQ3JlYXRl",
          "RmFpbGVkEOJOEiIKHUVycm9yQ29kZV9JdGVtT3BlcmF0ZV9CYWdGdWxsEPRO",
          "EiwKJ0Vycm9yQ29kZV9JdGVtT3BlcmF0ZV9CYWdSZWZ1c2VJdGVtVHlwZRD1",
          "ThIiCh1FcnJvckNvZGVfRmlnaHRlclRyYW5zX0ZhaWxlZBCcTxImCiFFcnJv",
          "ckNvZGVfRmlnaHRlclRyYW5zX0l0ZW1Ob0ZpbmQQnU8SKQokRXJyb3JDb2Rl",
          "X0ZpZ2h0ZXJUcmFuc19GaWdodGVyTm9GaW5kEJ5PEikKJEVycm9yQ29kZV9G",
          "aWdodGVyVHJhbnNfVHJhbnNMZXZlbE1heBCfTxIlCiBFcnJvckNvZGVfRmln",
          "aHRlclRyYW5zX0l0ZW1FcnJvchCgTxIqCiVFcnJvckNvZGVfRmlnaHRlclRy",
          "YW5zX0l0ZW1Db3VudEVycm9yEKFPEjIKLUVycm9yQ29kZV9GaWdodGVyVHJh",
          "bnNfRmlnaHRlclRyYW5zTGV2ZWxFcnJvchCiTxImCiFFcnJvckNvZGVfRmln",
          "aHRlcl9SZXN0b3JlX05vTW9uZXkQo08SKgolRXJyb3JDb2RlX0ZpZ2h0ZXJf",
          "UmVzdG9yZV9BbGxIcElzRnVsbBCkTxIdChhFcnJvckNvZGVfTWlzc2lvbl9G",
          "YWlsZWQQqFASJwoiRXJyb3JDb2RlX01pc3Npb25fTm90Rm91bmRUZW1wbGF0",
          "ZRCpUBIkCh9FcnJvckNvZGVfTWlzc2lvbl9VbmFjY2VwdGFibGVkEKpQEh8K",
          "GkVycm9yQ29kZV9NaXNzaW9uX0FjY2VwdGVkEKtQEigKI0Vycm9yQ29kZV9N",
          "aXNzaW9uX1N1Ym1pdF9VbmFjY2VwdGVkEKxQEikKJEVycm9yQ29kZV9NaXNz",
          "aW9uX1N1Ym1pdF9VbmNvbXBsZXRlZBCtUBIpCiRFcnJvckNvZGVfQ2hhbGxl",
          "bmdlX1NlbGZfSW52aXRlX0R1cGkQvFASJgohRXJyb3JDb2RlX0NoYWxsZW5n",
          "ZV9TZWxmX0ZpZ2h0aW5nEL1QEiwKJ0Vycm9yQ29kZV9DaGFsbGVuZ2VfU2Vs",
          "Zl9Ob3RJbkNoYWxsZW5nZRC+UBIuCilFcnJvckNvZGVfQ2hhbGxlbmdlX1Rh",
          "cmdldF9Ob3RJbkNoYWxsZW5nZRC/UBIfChpFcnJvckNvZGVfQ2hhbGxlbmdl",
          "X0NhbmNlbBDAUBInCiJFcnJvckNvZGVfQ2hhbGxlbmdlX1RhcmdldF9PZmZs",
          "aW5lEMZQEigKI0Vycm9yQ29kZV9DaGFsbGVuZ2VfVGFyZ2V0X0ZpZ2h0aW5n",
          "EMdQEicKIkVycm9yQ29kZV9DaGFsbGVuZ2VfVGFyZ2V0X0RlY2xpbmUQyFAS",
          "KgolRXJyb3JDb2RlX0NoYWxsZW5nZV9UYXJnZXRfQ2hhbGxlbmdlZBDJUBIg",
          "ChtFcnJvckNvZGVfQ2hhbGxlbmdlX1RpbWVvdXQQylASKgolRXJyb3JDb2Rl",
          "X0NoYWxsZW5nZV9XYXJfQ3JlYXRlX0ZhaWxlZBDLUBIpCiRFcnJvckNvZGVf",
          "Q2hhbGxlbmdlX0ludml0ZWVJZF9GYWlsZWQQzFASHgoZRXJyb3JDb2RlX1No",
          "b3BfU0tVX0ZhaWxlZBDQUBInCiJFcnJvckNvZGVfU2hvcF9DdXJyZW5jeVR5",
          "cGVfRmFpbGVkENFQEhwKF0Vycm9yQ29kZV9TaG9wX05vX01vbmV5ENJQEhoK",
          "FUVycm9yQ29kZV9TaG9wX05vX0JhZxDTUBIkCh9FcnJvckNvZGVfU2hvcF9O",
          "b19JdGVtX0luc3RhbmNlENRQEiUKIEVycm9yQ29kZV9TaG9wX05vX0luc3Rh",
          "bmNlX0NvdW50ENVQEicKIkVycm9yQ29kZV9TaG9wX05vX0ZpZ2h0ZXJfSW5z",
          "dGFuY2UQ1lASHgoZRXJyb3JDb2RlX1B1Yl9GcmVlVGltZW91dBDbUBIbChZF",
          "cnJvckNvZGVfUHViX05vX01vbmV5ENxQEhkKFEVycm9yQ29kZV9QdWJfTm9f",
          "QmFnEN1QEiEKHEVycm9yQ29kZV9DYW1wc2l0ZV9Ob3RfRm91bmQQ5FASJQog",
          "RXJyb3JDb2RlX0NhbXBzaXRlX0NhbXBpbmdfRHVwbGkQ5VASIgodRXJyb3JD",
          "b2RlX0NhbXBzaXRlX05vdF9DYW1wZWQQ5lASHAoXRXJyb3JDb2RlX0NhbXBz",
          "aXRlX0Z1bGwQ51ASJAofRXJyb3JDb2RlX0NhbXBzaXRlX0xldmVsX0lTX01B",
          "WBDoUBIgChtFcnJvckNvZGVfQ2FtcHNpdGVfTm9fTW9uZXkQ6VASLwoqRXJy",
          "b3JDb2RlX0NhbXBzaXRlX0ZpcmVfQ291bnRfSW5zdWZmaWNpZW50EOpQEiEK",
          "HEVycm9yQ29kZV9DYW1wc2l0ZV9Ob19UYXJnZXQQ61ASKQokRXJyb3JDb2Rl",
          "X0NhbXBzaXRlX1dhcl9DcmVhdGVfRmFpbGVkEOxQEh0KGEVycm9yQ29kZV9D",
          "aGF0X05vX1RhcmdldBDuUBIfChpFcnJvckNvZGVfQ2hhdF9TZWxmX1NpbGVu",
          "dBDvUBIZChRFcnJvckNvZGVfUFZFX05vX1BoeRD4UBIcChdFcnJvckNvZGVf",
          "TWFpbF9Ob3RGb3VuZBCCURIaChVFcnJvckNvZGVfTWFpbF9SZWN2ZWQQg1ES",
          "HAoXRXJyb3JDb2RlX01haWxfVW5yZWN2ZWQQhFESIAobRXJyb3JDb2RlX01h",
          "aWxfU3lzU2VuZER1cGxpEIVREiMKHkVycm9yQ29kZV9NYWlsX1N5c1NlbmRU",
          "YXJnZXRJZBCGURIiCh1FcnJvckNvZGVfTWFpTF9TeXNTZW5kRXhwaXJlZBCH",
          "URIuCilFcnJvckNvZGVfTWFpTF9TeXNTZW5kU3RhcnRUaW1lR3JlYXRlckVu",
          "ZBCIURIaChVFcnJvckNvZGVfQ29uZmlnX0l0ZW0Q+FUSHQoYRXJyb3JDb2Rl",
          "X0NvbmZpZ19GaWdodGVyEPlVEhwKF0Vycm9yQ29kZV9Db25maWdfUmV3YXJk",
          "EPpVEiAKG0Vycm9yQ29kZV9Db25maWdfUHJvYlJld2FyZBD7VRIjCh5FcnJv",
          "ckNvZGVfQ29uZmlnX0xldmVsVXBQbGF5ZXIQ/FUSGQoURXJyb3JDb2RlX0Nv",
          "bmZpZ19XYXIQ/VUSHgoZRXJyb3JDb2RlX0NvbmZpZ19BcHBfU2hvcBDcVhId",
          "ChhFcnJvckNvZGVfQ29uZmlnX0FwcF9QdWIQ3VYSIgodRXJyb3JDb2RlX0Nv",
          "bmZpZ19BcHBfQ2FtcHNpdGUQ3lZiBnByb3RvMw=="));
    // FromGeneratedCode parses the bytes and links them with the dependency descriptors. Here that
    // is an empty array, so no other proto file's descriptor is linked. The GeneratedClrTypeInfo
    // binds its single-entry enum array by position to the enum declared in the parsed file,
    // making typeof(ErrorCode) the CLR type behind it. It passes null for message types, so no
    // message classes are bound to this descriptor. A mismatch between the parsed file and these
    // arguments makes the call throw inside the static constructor, with the same lasting failure.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(new[] {typeof(global::ErrorCode), }, null));
  }
  #endregion

}
#endregion Designer generated code
