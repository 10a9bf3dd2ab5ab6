/*
 * Serialises one outgoing request body at a time into a single static 8182-byte buffer. The
 * writers append at UseSize and Reset rewinds it, so a caller must Reset, write, and hand the
 * bytes off before starting another body. Numbers go through BitConverter, so they are written in
 * the machine's native byte order. Every writer refuses to go past MaxSize: it logs an error and
 * returns false instead of writing.
 */
using UnityEngine;
using System;
/// <summary>
/// 网络部分的包体
/// </summary>
public static class PackageBody
{
    public readonly static int MaxSize = 8182;//标准是4字节在前，所以这里是这么多
    static byte[] bytes = new byte[MaxSize];
    /// <summary>
    /// UseSize is both the next write position and the body length that GetSize reports.
    /// </summary>
    static int UseSize = 0;
    public static int GetSize { get { return UseSize; } }
    /// <summary>
    /// Returns the live buffer, not a copy. Bytes past GetSize are left over from earlier bodies,
    /// because Reset does not clear them.
    /// </summary>
    public static byte[] GetByte { get { return bytes; } }

    public static bool WriteByte(byte value)
    {
        if (UseSize + sizeof(byte) > MaxSize)
        {
            Debug.LogError("发送内容已经达到上限");
            return false;
        }
        bytes[UseSize++] = value;
        return true;
    }
    public static bool WriteBool(Boolean value)
    {
        // sizeof(Boolean) is 1 in C#, and BitConverter writes true as 1 and false as 0.
        int size = sizeof(Boolean);
        if (UseSize + size > MaxSize)
        {
            Debug.LogError("发送内容已经达到上限");
            return false;
        }
        Array.Copy(BitConverter.GetBytes(value), 0, bytes, UseSize, size);
        UseSize += size;
        return true;
    }
    public static bool WriteShort(short value)
    {
        int size = sizeof(short);
        if (UseSize + size > MaxSize)
        {
            Debug.LogError("发送内容已经达到上限");
            return false;
        }
        Array.Copy(BitConverter.GetBytes(value), 0, bytes, UseSize, size);
        UseSize += size;
        return true;
    }
    public static bool WriteUshort(ushort value)
    {
        int size = sizeof(ushort);
        if (UseSize + size > MaxSize)
        {
            Debug.LogError("发送内容已经达到上限");
            return false;
        }
        Array.Copy(BitConverter.GetBytes(value), 0, bytes, UseSize, size);
        UseSize += size;
        return true;
    }
    public static bool WriteInt(int value)
    {
        int size = sizeof(int);
        if (UseSize + size > MaxSize)
        {
            Debug.LogError("发送内容已经达到上限");
            return false;
        }
        Array.Copy(BitConverter.GetBytes(value), 0, bytes, UseSize, size);
        UseSize += size;
        return true;
    }
    public static bool WriteUint(uint value)
    {
        int size = sizeof(uint);
        if (UseSize + size > MaxSize)
        {
            Debug.LogError("发送内容已经达到上限");
            return false;
        }
        Array.Copy(BitConverter.GetBytes(value), 0, bytes, UseSize, size);
        UseSize += size;
        return true;
    }
    public static bool WriteLong(long value)
    {
        int size = sizeof(long);
        if (UseSize + size > MaxSize)
        {
            Debug.LogError("发送内容已经达到上限");
            return false;
        }
        Array.Copy(BitConverter.GetBytes(value), 0, bytes, UseSize, size);
        UseSize += size;
        return true;
    }
    public static bool WriteUlong(ulong value)
    {
        int size = sizeof(ulong);
        if (UseSize + size > MaxSize)
        {
            Debug.LogError("发送内容已经达到上限");
            return false;
        }
        Array.Copy(BitConverter.GetBytes(value), 0, bytes, UseSize, size);
        UseSize += size;
        return true;
    }
    public static bool WriteFloat(float value)
    {
        int size = sizeof(float);
        if (UseSize + size > MaxSize)
        {
            Debug.LogError("发送内容已经达到上限");
            return false;
        }
        Array.Copy(BitConverter.GetBytes(value), 0, bytes, UseSize, size);
        UseSize += size;
        return true;
    }
    public static bool WriteDouble(double value)
    {
        int size = sizeof(double);
        if (UseSize + size > MaxSize)
        {
            Debug.LogError("发送内容已经达到上限");
            return false;
        }
        Array.Copy(BitConverter.GetBytes(value), 0, bytes, UseSize, size);
        UseSize += size;
        return true;
    }

    /// <summary>
    /// 发送string需要遵从以下协议：
    /// 无符号字短型的字符串长度，字符串字节
    /// 这样子在通常情况下，所发送的字节数如下：
    /// 2 + string.Length[里面可根据外面要发送的字符串长度自适应]
    /// 2：为字符串长度的存储结构属于无符号字短型
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool WriteString(string value)
    {
        // A null string writes nothing at all, not even the length prefix.
        if (value == null)
        {
            return false;
        }
        byte[] tempByte;
        tempByte = System.Text.Encoding.UTF8.GetBytes(value);
        // The prefix holds the UTF-8 byte count, not the character count. For example, two common
        // Chinese characters take 6 bytes, so 2 + 6 = 8 bytes are written.
        ushort UserNameLeng = (ushort)tempByte.Length;
        if (UseSize + sizeof(ushort) + UserNameLeng > MaxSize)
        {
            Debug.LogError("发送内容已经达到上限");
            return false;
        }
        WriteUshort(UserNameLeng);
        Array.Copy(tempByte, 0, bytes, UseSize, UserNameLeng);
        UseSize += UserNameLeng;
        return true;
    }

    /// <summary>
    /// Fixed-width variant: it writes the UTF-8 bytes with no length prefix, then pads with zero
    /// bytes up to Count. For example, "ab" with Count 8 gives 2 bytes followed by 6 zeros. Bytes
    /// already at or beyond Count get no padding and are not cut.
    /// </summary>
    public static bool WriteString(string value, int Count)
    {
        if (value == null)
        {
            return false;
        }
        byte[] tempByte;
        tempByte = System.Text.Encoding.UTF8.GetBytes(value);
        ushort UserNameLeng = (ushort)tempByte.Length;
        if (UseSize + Math.Max((int)UserNameLeng, Count) > MaxSize)
        {
            Debug.LogError("发送内容已经达到上限");
            return false;
        }
        Array.Copy(tempByte, 0, bytes, UseSize, UserNameLeng);
        UseSize += UserNameLeng;
        for (int i = 0; i < (Count - UserNameLeng); i++)
        {
            WriteByte(0);
        }
        return true;
    }

    /// <summary>
    /// Only rewinds the write position; earlier bytes stay in the buffer until they are
    /// overwritten.
    /// </summary>
    public static void Reset()
    {
        UseSize = 0;
    }
}
