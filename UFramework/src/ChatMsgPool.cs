/*
 * Names the chat message prefab that the map's common pool keeps loaded (MapPool.CommonResName).
 */
public class ChatMsgPool
{
    public static readonly string ResName = typeof(ChatMsgPool).Name;
}
