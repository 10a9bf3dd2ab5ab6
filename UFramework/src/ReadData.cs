/*
 * Decodes primitive values from a byte array at a cursor the caller holds. Each Read method takes
 * the offset by ref, moves it past the value's size and returns the value, so successive calls
 * walk a packed message in order. Numbers decode with BitConverter in the machine's byte order.
 * Strings are either fixed-width zero-terminated fields or prefixed with a 16-bit length.
 * OtherHeroInfo holds another hero's values, which are set once in its constructor and read-only
 * afterwards.
 */
using System;
using System.Text;

public class OtherHeroInfo
{
    public OtherHeroInfo(UInt64 insId, int templateId, string name, int exp, int lev, int grad, int transLv)
    {
        this.InsId = insId;
        this.TemplateId = templateId;
        this.Name = name;
        this.CurExp = exp;
        this.Level = lev;
        this.GradeLv = grad;
        this.TransLv = transLv;
    }

    public UInt64 InsId { get; private set; }        //实例Id
    public int TemplateId { get; private set; }        //模板Id 
    public string Name { get; private set; }       //名称
    public int CurExp { get; private set; }            //当前经验
    public int Level { get; private set;}          //等级
    public int GradeLv { get; private set; }           //阶数
    public int TransLv {get; private set;}         //转生等级
}

public class ReadData
{
    public static byte ReadByte(byte[] MyBytes, ref int offset)
    {
        return MyBytes[offset++];
    }

    public static bool ReadBool(byte[] MyBytes, ref int offset)
    {
        // ToBoolean reads the one byte at the old offset, and any nonzero byte gives true. The
        // post-increment moves the cursor by one.
        return BitConverter.ToBoolean(MyBytes, offset++);
    }

    public static Int16 ReadShort(byte[] MyBytes, ref int offset)
    {
        int curoffset = offset;
        // The cursor moves before the read, so if BitConverter throws on a short buffer, the
        // offset is already advanced.
        offset += 2;

        return BitConverter.ToInt16(MyBytes, curoffset);
    }

    public static UInt16 ReadUshort(byte[] MyBytes, ref int offset)
    {
        int curoffset = offset;
        offset += 2;

        return BitConverter.ToUInt16(MyBytes, curoffset);
    }

    public static int ReadInt(byte[] MyBytes, ref int offset)
    {
        int curoffset = offset;
        offset += 4;

        return BitConverter.ToInt32(MyBytes, curoffset);
    }

    public static UInt32 ReadUint(byte[] MyBytes, ref int offset)
    {
        int curoffset = offset;
        offset += 4;

        return BitConverter.ToUInt32(MyBytes, curoffset);
    }

    public static Int64 ReadLong(byte[] MyBytes, ref int offset)
    {
        int curoffset = offset;
        offset += 8;

        return BitConverter.ToInt64(MyBytes, curoffset);
    }

    public static UInt64 ReadUlong(byte[] MyBytes, ref int offset)
    {
        int curoffset = offset;
        offset += 8;

        return BitConverter.ToUInt64(MyBytes, curoffset);
    }

    public static float ReadFloat(byte[] MyBytes, ref int offset)
    {
        int curoffset = offset;
        offset += 4;

        return BitConverter.ToSingle(MyBytes, curoffset);
    }

    public static double ReadDouble(byte[] MyBytes, ref int offset)
    {
        int curoffset = offset;
        offset += 8;

        return BitConverter.ToDouble(MyBytes, curoffset);
    }

    public static string ReadString(byte[] MyBytes, ref int offset, int leng)
    {
        int curoffset = offset;
        // The cursor moves by the full width whatever the text length, which keeps fixed-width
        // fields aligned. For example, leng 32 holding "abc" then zeros returns "abc" and moves
        // offset by 32.
        offset = offset + leng;

        byte[] tmp = new byte[leng];
        int index = 0;
        for (; index < leng; ++index)
        {
            tmp[index] = MyBytes[curoffset + index];
            // Copying stops at the first zero byte, and index then counts only the bytes before
            // it, so the zero is dropped. With no zero byte, index reaches leng and all bytes are
            // decoded.
            if (tmp[index] == 0)
            {
                break;
            }
        }

        return Encoding.UTF8.GetString(tmp, 0, index);
    }

    public static string ReadString(byte[] MyBytes, ref int offset)
    {
        // A 2-byte length comes first, then that many bytes. For example, prefix 5 followed by
        // "hello" returns "hello" and moves offset by 7.
        UInt16 leng = ReadUshort(MyBytes, ref offset);

        return ReadString(MyBytes, ref offset, leng);
    }
}
