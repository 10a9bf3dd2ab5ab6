// Stand-in for the game servers' payload encoding: the little-endian wire types the client's PackageBody writes and ReadData reads.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

namespace Server
{
    public sealed class PacketWriter
    {
        readonly MemoryStream _stream = new MemoryStream();

        public int Length { get { return (int)_stream.Length; } }

        public byte[] ToArray() { return _stream.ToArray(); }

        public PacketWriter Byte(int v) { _stream.WriteByte((byte)v); return this; }
        public PacketWriter Bool(bool v) { _stream.WriteByte(v ? (byte)1 : (byte)0); return this; }
        public PacketWriter Short(int v) { Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteInt16LittleEndian(b, (short)v); _stream.Write(b); return this; }
        public PacketWriter UShort(int v) { Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(b, (ushort)v); _stream.Write(b); return this; }
        public PacketWriter Int(int v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(b, v); _stream.Write(b); return this; }
        public PacketWriter UInt(uint v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteUInt32LittleEndian(b, v); _stream.Write(b); return this; }
        public PacketWriter Long(long v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(b, v); _stream.Write(b); return this; }
        public PacketWriter ULong(ulong v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteUInt64LittleEndian(b, v); _stream.Write(b); return this; }
        public PacketWriter Float(float v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteSingleLittleEndian(b, v); _stream.Write(b); return this; }

        // char[n]: UTF-8, zero-padded, cut to n - 1 bytes (on a character boundary) so a NUL always ends it.
        public PacketWriter Fixed(string s, int n)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(s ?? string.Empty);
            int len = bytes.Length;
            while (len > n - 1)
            {
                len--;
                while (len > 0 && (bytes[len] & 0xC0) == 0x80)
                {
                    len--;
                }
            }
            _stream.Write(bytes, 0, len);
            for (int i = len; i < n; i++)
            {
                _stream.WriteByte(0);
            }
            return this;
        }

        // str16: u16 byte count, then the UTF-8 bytes.
        public PacketWriter Str16(string s)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(s ?? string.Empty);
            UShort(bytes.Length);
            _stream.Write(bytes, 0, bytes.Length);
            return this;
        }
    }

    public sealed class PacketReader
    {
        readonly byte[] _bytes;
        int _offset;

        public PacketReader(byte[] bytes) { _bytes = bytes ?? new byte[0]; }

        public int Remaining { get { return _bytes.Length - _offset; } }

        ReadOnlySpan<byte> Take(int n)
        {
            if (n > Remaining)
            {
                throw new EndOfStreamException(string.Format("payload too short: need {0} more bytes at {1}", n, _offset));
            }
            ReadOnlySpan<byte> span = new ReadOnlySpan<byte>(_bytes, _offset, n);
            _offset += n;
            return span;
        }

        public byte Byte() { return Take(1)[0]; }
        public bool Bool() { return Take(1)[0] != 0; }
        public short Short() { return BinaryPrimitives.ReadInt16LittleEndian(Take(2)); }
        public ushort UShort() { return BinaryPrimitives.ReadUInt16LittleEndian(Take(2)); }
        public int Int() { return BinaryPrimitives.ReadInt32LittleEndian(Take(4)); }
        public uint UInt() { return BinaryPrimitives.ReadUInt32LittleEndian(Take(4)); }
        public long Long() { return BinaryPrimitives.ReadInt64LittleEndian(Take(8)); }
        public ulong ULong() { return BinaryPrimitives.ReadUInt64LittleEndian(Take(8)); }
        public float Float() { return BinaryPrimitives.ReadSingleLittleEndian(Take(4)); }

        // char[n]: up to the first NUL.
        public string Fixed(int n)
        {
            ReadOnlySpan<byte> span = Take(n);
            int end = span.IndexOf((byte)0);
            return Encoding.UTF8.GetString(end < 0 ? span : span.Slice(0, end));
        }

        public string Str16()
        {
            int n = UShort();
            return Encoding.UTF8.GetString(Take(n));
        }
    }
}
