/// <summary>
/// Holds one chat message's type, sender name and text, built directly or read from a byte buffer
/// in the order type, name, message.
/// </summary>
public class MsgChat
{
    public eChatTypes mtype;
    public string mSendName;
    public string mMsg;
    public MsgChat(eChatTypes type, string SendName, string Msg)
    {
        mtype = type;
        mSendName = SendName;
        mMsg = Msg;
    }

    public MsgChat(byte[] data, ref int offset)
    {
        mtype = (eChatTypes)ReadData.ReadInt(data, ref offset);
        mSendName = ReadData.ReadString(data, ref offset, StringLeng.NAME_LEN);
        mMsg = ReadData.ReadString(data, ref offset, StringLeng.CHAT_MSG);
    }
}
