/*
 * The socket's receive buffer: a byte queue that frames are parsed from. put appends after the
 * last byte written, the read methods consume from the head, and resetHead gives back bytes
 * already read, so a frame whose body has not fully arrived is parsed again after the next read.
 * Multi-byte values are read in the byte order chosen at construction (little-endian for the
 * game's frames). put first moves the unread bytes to the front when the append would run past
 * the end, so canUse is all the room that is not holding unread bytes.
 */
using System;

public class ByteBuffer
{
    private byte[] m_buffer;
    private int m_head;
    private int m_tail;
    private bool m_littleEndian;

    public ByteBuffer(int size, bool littleEndian)
    {
        m_buffer = new byte[size];
        m_littleEndian = littleEndian;
    }

    public int maxSize()
    {
        return m_buffer.Length;
    }

    public int remaining()
    {
        return m_tail - m_head;
    }

    public int canUse()
    {
        return m_buffer.Length - remaining();
    }

    public void put(byte[] src, int offset, int len)
    {
        if (m_tail + len > m_buffer.Length)
        {
            int count = remaining();
            Array.Copy(m_buffer, m_head, m_buffer, 0, count);
            m_head = 0;
            m_tail = count;
        }
        Array.Copy(src, offset, m_buffer, m_tail, len);
        m_tail += len;
    }

    public void copyFrom(ByteBuffer other)
    {
        m_head = 0;
        m_tail = 0;
        put(other.m_buffer, other.m_head, other.remaining());
    }

    public void resetHead(int count)
    {
        m_head -= count;
    }

    public byte readByte()
    {
        return m_buffer[m_head++];
    }

    public void readBytes(byte[] dst, int offset, int len)
    {
        if (len <= 0)
            return;
        Array.Copy(m_buffer, m_head, dst, offset, len);
        m_head += len;
    }

    public short readInt16()
    {
        return (short)readNumber(2);
    }

    public int readInt32()
    {
        return (int)readNumber(4);
    }

    private long readNumber(int size)
    {
        long value = 0;
        for (int i = 0; i < size; i++)
        {
            int shift = m_littleEndian ? 8 * i : 8 * (size - 1 - i);
            value |= (long)m_buffer[m_head + i] << shift;
        }
        m_head += size;
        return value;
    }
}
