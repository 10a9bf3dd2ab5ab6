/// <summary>
/// One game server entry as read from the login server's list: number, raw status, port, ip and
/// name, set only through the constructor since every setter is private. eStatus casts the raw
/// Status to eSERVER_STATUS, and the parameterless constructor leaves zeros and nulls.
/// </summary>
public class ServerInfo
{
   public ServerInfo()
   {

   }

   public ServerInfo(ushort num,ushort status,ushort port,string ip,string name)
   {
      Num = num;
      Status = status;
      Port = port;
      Ip = ip;
      Name = name;
   }
   /// <summary>
   /// 服编号
   /// </summary>
   public ushort Num
   {
      get;
      private set;
   }

   /// <summary>
   /// 服状态
   /// </summary>
   public ushort Status
   {
      get;
      private set;
   }

   /// <summary>
   /// 端口
   /// </summary>
   public ushort Port
   {
      get;
      private set;
   }

   /// <summary>
   /// 地址
   /// </summary>
   public string Ip
   {
      get;
      private set;
   }

   /// <summary>
   /// 名称
   /// </summary>
   public string Name
   {
      get;
      private set;
   }

   public eSERVER_STATUS eStatus
   {
      get
      {
         return (eSERVER_STATUS)Status;
      }
   }
}
