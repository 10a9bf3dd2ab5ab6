/*
 * Acts as the client's single network entry point. Game code builds a request body in the shared
 * static PackageBody buffer, then SendToGame copies it into a ReqSendToServerHandler taken from
 * HandlerCache and queues that on the send-package thread, which frames it and writes it through
 * the current AsySocket. Connect and close requests go instead as handlers to the net-processor
 * thread, which calls back into the _Thread methods to replace or close m_socket. Every Send...
 * request method resets PackageBody before writing and calls SendToGame last, because one body
 * buffer is shared by all requests. Update runs on the main thread, expiring UnreadInfo entries
 * and ticking mMessage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// Holds a received reply as its Protocol and raw bytes, plus a start and end time; Update removes
/// the entry once Time.time reaches m_endTime.
/// </summary>
public class UnreadInfo
{
    public Protocol m_proto;
    public byte[] m_bytes;
    public float m_startTime;
    public float m_endTime;
    public UnreadInfo(Protocol proto, byte[] bytes, float startTime, float endTime)
    {
        m_proto = proto;
        m_bytes = bytes;
        m_startTime = startTime;
        m_endTime = endTime;
    }
}
/// <summary>
/// 网络数据管理器
/// </summary>
public class NetworkManager : Kernel<NetworkManager>
{
    private enum RequestType
    {
        ASK_CONNECT,//向服务器请求连接
        ASK_SEND,//向服务器请求发送数据包
        ASK_CLOSE_SOCKET,//关闭socket
        RES_CONNECT,//连接服务器的回应
        RES_DISCONNECT,//与服务器断开连接的回应
        RES_RECEIVE,//接收到数据包的回应
        RES_SENDTO,//发送数据包的回应
        RES_RECEIVE_DATA,//不停的去查看数据
    }
    /// <summary>
    /// Worker thread that runs connect and close handlers. NotifyThread submits to it only while it
    /// is running, so requests made while it is stopped are dropped.
    /// </summary>
    private NetWorkProcessor m_processor;
    /// <summary>
    /// Worker thread whose threadMain batches queued send handlers into one buffer and writes that
    /// buffer through Send.
    /// </summary>
    private SendPackageProcessor m_sendProcessor;
    /// <summary>
    /// Assigned on the net-processor thread by _ThreadHandleConnectTo and read by IsConnect, Send
    /// and RecycleBuffer from other threads. It stays null until the first connect request has run.
    /// </summary>
    private AsySocket m_socket;
    private static string m_logPath = String.Empty;
    //回应服务器
    #region 战斗
    public Action<ulong, bool, int[]> OnStrikeCampingResSuccessed;//是否处理，战斗的参战者，好友的信息
    public Action<List<CampBattleReport>> OnCampBattleReportResSuccessed;//战报
    public Action<CampBattleReport> OnCampBattleReportSync;//自动推送
    #endregion

    /// <summary>
    /// 处理切磋的相关回应
    /// </summary>
    #region 切磋
    public Action<ulong> OnChallengeSendSuccess;//成功发起切磋
    public Action<ulong> OnChallengeReqCanceled;//取消提出的切磋请求
    public Action<ulong, bool> OnChallengeReplyed;//答复了别人提出的切磋，参数为对方的InstanceID
    public Action<List<OtherHeroInfo>> OnOtherHeroInfoChecked;//成功查看
    public Action<byte[]> OnChallengeReplyRes;//答复切磋结果
    #endregion
    #region 好友
    /// <summary>
    /// Supplies the default connect, disconnect and receive callbacks for the two-argument
    /// ConnectTo, and is ticked every Update.
    /// </summary>
    public NetMessage mMessage = new NetMessage();
    #endregion

    #region 未读回包
    /// <summary>
    /// Nothing here adds entries; Update only removes those whose m_endTime is at or before
    /// Time.time.
    /// </summary>
    public List<UnreadInfo> NewInfos = new List<UnreadInfo>();
    #endregion
    /// <summary>
    /// 初始化网络
    /// </summary>
    public NetworkManager()
    {
        m_processor = new NetWorkProcessor();
        m_sendProcessor = new SendPackageProcessor();
        // Both processors are created and started in the constructor, so the worker threads exist
        // as soon as the manager does.
        StartNetworkManager();
    }
    /// <summary>
    /// Returns the temporary cache folder on iOS and the persistent data folder on every other
    /// platform.
    /// </summary>
    public static string getAppliactionPath()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return Application.temporaryCachePath;
        }
        return Application.persistentDataPath;
    }
    /// <summary>
    /// 开始网络模块
    /// </summary>
    public void StartNetworkManager()
    {
        m_processor.start();
        m_sendProcessor.start();
    }
    /// <summary>
    /// 通知线程处理
    /// </summary>
    /// <param name="handler"></param>
    public void NotifyThread(Handler handler)
    {
        // A handler submitted while the processor is not running is silently discarded, and this
        // includes connect and close requests.
        if (m_processor.running())
        {
            m_processor.submit(handler);
        }
    }
    /// <summary>
    /// 连接地址的登录服务器
    /// </summary>
    /// <param name="address"></param>
    /// <param name="port"></param>
    /// <param name="connectCallback"></param>
    /// <param name="disconnectCallback"></param>
    /// <param name="receiveCallback"></param>
    public void ConnectTo(string address, int port,
        Action<string, int> connectCallback,
        Action<string, int> disconnectCallback,
        Action<short, byte[], int> receiveCallback)
    {
        // The handler is only filled with the target and callbacks here; the connection is
        // attempted later on the net-processor thread, so it is not open when this method returns.
        ReqConnectToServerHandler h = HandlerCache.GetInstance().GetHandler(HandlerCache.HandlerType.REQ_CONNECT) as ReqConnectToServerHandler;
        h.SetParam(address, port, connectCallback, disconnectCallback, receiveCallback);
        NotifyThread(h);
    }
    public void ConnectTo(string address, int port)
    {
        ReqConnectToServerHandler h = HandlerCache.GetInstance().GetHandler(HandlerCache.HandlerType.REQ_CONNECT) as ReqConnectToServerHandler;
        // Works like the overload above, but wires in mMessage's callbacks, so replies go to
        // NetMessage.
        h.SetParam(address, port, mMessage.ConnectCallBack, mMessage.DisconnectCallBack, mMessage.ReceiveCallBack);
        NotifyThread(h);
    }
    /// <summary>
    /// 发送给游戏服务器
    /// </summary>
    /// <param name="msgId"></param>
    public void SendToGame(ushort msgId)
    {
        // PackageBody is reset on both branches. A body written while disconnected is therefore
        // thrown away rather than carried into the next request.
        if (IsConnect())
        {
            ReqSendToServerHandler h = HandlerCache.GetInstance().
                    GetHandler(HandlerCache.HandlerType.REQ_SEND) as ReqSendToServerHandler;
            // SetParam copies the body out of the shared buffer before Reset runs. The next
            // request can therefore start writing at once while this one is still waiting in the
            // send queue.
            h.SetParam((short)msgId, PackageBody.GetByte, PackageBody.GetSize);
            PackageBody.Reset();
            m_sendProcessor.submit(h);
        }
        else
        {
            MyDebug.Log("网络已经断开，不准发包");
            PackageBody.Reset();
        }
    }
    public void SendTo(int msgId, int len, byte[] content)
    {
    }
    /// <summary>
    /// 关闭socket
    /// </summary>
    public void CloseSocket()
    {
        // The close runs later on the net-processor thread, not during this call.
        ReqCloseSocketHandler h = HandlerCache.GetInstance().GetHandler(HandlerCache.HandlerType.REQ_CLOSE) as ReqCloseSocketHandler;
        NotifyThread(h);
    }
    /// <summary>
    /// 停止网络模块
    /// </summary>
    public void StopNetworkManager()
    {
        // Stops both threads, then closes the socket directly on the calling thread rather than
        // through NotifyThread, and finally clears the handler cache.
        m_processor.stop(false);
        m_sendProcessor.stop(false);
        _ThreadCloseSocket();
        HandlerCache.GetInstance().Clear();
    }
    /// <summary>
    /// 是否已经连接
    /// </summary>
    /// <returns></returns>
    public bool IsConnect()
    {
        // Returns false before any connect request has run, because m_socket is still null then.
        AsySocket socket = m_socket;
        if (socket == null)
            return false;
        return socket.IsConnect();
    }
    #region 子线程处理
    /// <summary>
    /// 处理连接请求
    /// </summary>
    /// <param name="address"></param>
    /// <param name="port"></param>
    /// <param name="connectCallback"></param>
    /// <param name="disconnectCallback"></param>
    /// <param name="receiveCallback"></param>
    internal void _ThreadHandleConnectTo(string address, int port,
        Action<string, int> connectCallback,
        Action<string, int> disconnectCallback,
        Action<short, byte[], int> receiveCallback)
    {
        // Each connect builds a fresh AsySocket. The previous one is closed with false and dropped
        // first, so at most one socket is held at a time.
        if (m_socket != null)
        {
            //为了可重连，去掉报错提示，并关闭原连接
            m_socket.CloseSocket(false);
            m_socket = null;
        }
        if (m_socket == null)
        {
            m_socket = new AsySocket();
        }
        m_socket.ApplyConnect(address, port, connectCallback, disconnectCallback, receiveCallback);
    }
    internal void _ThreadCloseSocket()
    {
        if (m_socket != null)
        {
            // Passes true here, while the reconnect path passes false. m_socket keeps its
            // reference after the close, so IsConnect then depends on the socket's own state.
            m_socket.CloseSocket(true);
        }
    }
    /// <summary>
    /// 线程接收数据回调
    /// </summary>
    /// <param name="ar"></param>
    internal void _ThreadReceiveData(IAsyncResult ar)
    {
        // Called from ReqReceiveDataHandler on a processor thread. It expects m_socket to have
        // been created by an earlier connect.
        m_socket.OnReceiveFinish(ar);
    }
    #endregion
    #region 主线程处理
    internal static string getLogPath()
    {
        return m_logPath;
    }
    /// <summary>
    /// Hands a buffer back to the current socket; the call is ignored when no socket exists yet.
    /// </summary>
    public void RecycleBuffer(byte[] buf)
    {
        if (m_socket != null)
        {
            m_socket.RecycleBuffer(buf);
        }
    }
    /// <summary>
    /// Called from the send-package thread with the batched buffer. The bytes are dropped if no
    /// socket has been created.
    /// </summary>
    internal void Send(byte[] buffer, int size)
    {
        AsySocket socket = m_socket;
        if (socket != null)
        {
            socket.Send(buffer, size);
        }
    }


    /// <summary>
    /// Removes expired entries in place and advances i only when nothing was removed, so the
    /// element shifted into slot i is still checked. Example at Time.time 3 with end times 1, 5, 2:
    /// index 0 is removed, 5 is kept at index 0, then 2 is removed from index 1.
    /// </summary>
    private void Update()
    {
        //安静的维护内存吧
        int i = 0;
        while (i < NewInfos.Count)
        {
            UnreadInfo info = NewInfos[i];
            if (info.m_endTime <= Time.time)
            {
                NewInfos.RemoveAt(i);
            }
            else
            {
                i++;
            }
        }
        mMessage.UpdateMyself();
    }
    #endregion
    /// <summary>
    /// Unity calls this when the object is destroyed; it stops both threads and closes the socket
    /// so no worker keeps running.
    /// </summary>
    private void OnDestroy()
    {
        StopNetworkManager();
    }
    #region 网络请求部分
    //向服务器请求查看某营地
    public void SendCampViewReq(ulong campsiteInstanceId)
    {
        // Every request follows the same steps: reset the shared body, write the fields in the
        // order the server reads them, then call SendToGame with the message id.
        PackageBody.Reset();
        PackageBody.WriteUlong(campsiteInstanceId);
        SendToGame((ushort)Protocol.NmCampsiteQueryReq);
        MyDebug.Log(string.Format("营地查询成功发送: 请求查询[{0}]处营地", campsiteInstanceId));
    }
    //向服务器请求扎营操作
    public void SendCampingReq(ulong campsiteId)
    {
        PackageBody.Reset();
        PackageBody.WriteUlong(campsiteId);
        SendToGame((ushort)Protocol.NmCampsiteCampingReq);
        MyDebug.Log(string.Format("扎营指令成功发送: 在营区:[{0}]请求扎营", campsiteId));
    }
    //向服务器请求拔营
    public void SendStrikeCampingReq()
    {
        PackageBody.Reset();
        SendToGame((ushort)Protocol.NmCampsiteDiscampingReq);
        MyDebug.Log(string.Format("拔营指令成功发送: 主角处请求拔营"));
    }
    //向服务器请求营地升级
    public void SendCampUpgradeReq()
    {
        PackageBody.Reset();
        SendToGame((ushort)Protocol.NmCampsiteUpgradeReq);
        MyDebug.Log(string.Format("营地升级指令成功发送"));
    }
    //向服务器请求查看营地战报信息
    public void SendCampBattleReportViewReq()
    {
        PackageBody.Reset();
        SendToGame((ushort)Protocol.NmCampsiteReportReq);
        MyDebug.Log(string.Format("请求查看营地战报"));
    }
    //向服务器发出的掠夺请求
    public void SendCampPlunderReq(long campId, ulong heroId)
    {
        PackageBody.Reset();
        // heroId is cast to long, which keeps its bit pattern, so the 8 bytes written match what
        // WriteUlong would give.
        PackageBody.WriteLong(campId);
        PackageBody.WriteLong((long)heroId);
        SendToGame((ushort)Protocol.NmCampsiteFireReq);
        MyDebug.Log(string.Format("营地掠夺指令成功发送: 请求掠夺区域:[{0}]中英雄[{1}]的营地", campId, heroId));
    }

    public void SendFighter_LevelUp_Try_Result(ulong id, ushort level, Boolean IsUp)
    {
        PackageBody.Reset();
        PackageBody.WriteUlong(id);
        PackageBody.WriteUshort(level);
        PackageBody.WriteBool(IsUp);
        // The body is 11 bytes: an 8-byte id, a 2-byte ushort level and a single bool byte.
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmFighterLevelupTryResultReq);
    }
    //请求武将技能升级
    public void Send_Fighter_LevelUp(ulong id)
    {
        // These single-id requests send only the fighter's 8-byte id; the message id alone tells
        // them apart.
        PackageBody.Reset();
        PackageBody.WriteUlong(id);
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmFighterLevelupReq);
    }
    public void Send_Fighter_Grade_Level(ulong id)
    {
        PackageBody.Reset();
        PackageBody.WriteUlong(id);
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmFighterGradeLevelupReq);
    }
    public void Send_Fighter_Trans_Level(ulong id)
    {
        PackageBody.Reset();
        PackageBody.WriteUlong(id);
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmFighterTransLevelupReq);
    }
    /// <summary>
    /// 阵点激活
    /// </summary>
    public void Send_Formation_Active(int Index, int Tid, List<ulong> Generals)
    {
        PackageBody.Reset();
        PackageBody.WriteInt(Index);
        PackageBody.WriteInt(Tid);
        // i is declared outside the loops so that padding continues from where the generals stop.
        // The body always has MAX_FORMATION_FIGHTER_NUMBER id slots; for example, if the limit
        // were 5 and 3 generals were given, two zero ids would follow. When Generals holds more
        // entries than the limit, all of them are written and no padding is added.
        int i = 0;
        for (; i < Generals.Count; i++)
        {
            PackageBody.WriteUlong(Generals[i]);
        }
        for (; i < StringLeng.MAX_FORMATION_FIGHTER_NUMBER; i++)
        {
            PackageBody.WriteUlong(0);
        }
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmFormationActiveReq);
    }
    /// <summary>
    /// 阵点去激活
    /// </summary>
    public void Send_Formation_UnActive(int Index)
    {
        PackageBody.Reset();
        PackageBody.WriteInt(Index);
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmFormationUnactiveReq);
    }
    /// <summary>
    /// 武将技能升级包发包协议
    /// </summary>
    /// <param name="fighterInstanceID"></param>
    /// <param name="Skillid"></param>
    public void Send_Skill_LevelUp(ulong fighterInstanceID, int Skillid)
    {
        PackageBody.Reset();
        PackageBody.WriteUlong(fighterInstanceID);
        // A negative Skillid keeps its bit pattern through the uint cast.
        PackageBody.WriteUint((uint)Skillid);
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmSkillLevelupReq);
    }
    /// <summary>
    /// 武将替换
    /// </summary>
    /// <param name="TeamId"></param>
    public void Send_Fighter_Ganduo(int TeamId)
    {
        // The ids come from Map.master's team logic rather than from a parameter, so that state
        // must be current. Only the low byte of TeamId is written.
        ulong[] Generals = Map.master.GetTeamLogic.GetTeams(TeamId);
        PackageBody.Reset();
        PackageBody.WriteByte((byte)TeamId);
        for (int i = 0; i < Generals.Length; i++)
        {
            PackageBody.WriteUlong(Generals[i]);
        }
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmFighterGandupReq);
    }
    /// <summary>
    /// 激活队伍
    /// </summary>
    /// <param name="TeamId"></param>
    public void Send_Fighter_Active(int TeamId)
    {
        // Only the low byte of TeamId is sent.
        PackageBody.Reset();
        PackageBody.WriteByte((byte)TeamId);
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmFighterGroupActiveReq);
    }
    /// <summary>
    /// 向服务器发出查看其他用户信息的网络请求
    /// </summary>
    /// <param name="entityId"></param>
    public void SendCheckOtherHeroReq(ulong entityId)
    {
        PackageBody.Reset();
        PackageBody.WriteByte(1); //第一个参数1表示查看其他用户信息
        PackageBody.WriteUlong(entityId);
        SendToGame((ushort)Protocol.NmQueryRoleBaseInfoReq);
        MyDebug.Log(string.Format("成功向[{0}]发送查看其他英雄信息请求包: ", entityId));
    }

    /// <summary>
    /// 向服务器发送切磋请求
    /// </summary>
    /// <param name="entityId"></param>
    public void SendHeroChallengeReq(ulong entityId)
    {
        PackageBody.Reset();
        // Duel send, cancel and reply all lead with the other hero's 8-byte id; the reply then
        // adds one bool byte.
        PackageBody.WriteUlong(entityId);
        SendToGame((ushort)Protocol.NmChallengeInviteReq);
        MyDebug.Log(string.Format("成功向[{0}]发送切磋请求包: ", entityId));
    }
    /// <summary>
    ///向服务器发送取消切磋请求
    /// </summary>
    /// <param name="entityId"></param>
    public void SendCancleHeroChallengeReq(ulong entityId)
    {
        PackageBody.Reset();
        PackageBody.WriteUlong(entityId);
        SendToGame((ushort)Protocol.NmChallengeCancelReq);
        MyDebug.Log(string.Format("成功向[{0}]发送撤回切磋请求包: ", entityId));
    }
    /// <summary>
    /// 向服务器回应别人的切磋请求
    /// </summary>
    public void SendHeroChallengeReplyReq(ulong heroInsId, bool agree)
    {
        PackageBody.Reset();
        PackageBody.WriteUlong(heroInsId);
        PackageBody.WriteBool(agree);
        SendToGame((ushort)Protocol.NmChallengeReplyReq);
        MyDebug.Log(string.Format("成功向对方提出的切磋响应请求发送了回应包: "));
    }
    //聊天模块  发送聊天信息
    public void Send_Chat_Send_Req(eChatTypes type, string str, ulong toid = 0)
    {
        PackageBody.Reset();
        PackageBody.WriteByte((byte)type);
        // The recipient id is written only when toid is non-zero. With the default toid, the body
        // is just the type byte followed by the string.
        if (toid != 0)
        {
            PackageBody.WriteUlong(toid);
        }
        // WriteString puts a 2-byte UTF-8 length in front of the text bytes.
        PackageBody.WriteString(str);
        SendToGame((ushort)Protocol.NmChatSendChatReq);
    }
    /// <summary>
    /// 物品可以给予武将
    /// </summary>
    public void Send_Item_Confiscate(ulong id, ulong itemid)
    {
        PackageBody.Reset();
        PackageBody.WriteUlong(id);
        PackageBody.WriteUlong(itemid);
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmItemConfiscateReq);
    }
    /// <summary>
    /// ' 物品卸装
    /// </summary>
    public void Send_Item_Dispense(ulong id, ulong EquipId, ulong itemid)
    {
        PackageBody.Reset();
        // EquipId is written before id, which is not the parameter order.
        PackageBody.WriteUlong(EquipId);
        PackageBody.WriteUlong(id);
        PackageBody.WriteUlong(itemid);
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmItemDispenseReq);
    }
    /// <summary>
    /// 物品装备
    /// </summary>
    public void Send_Item_Equip(ulong id, ulong itemid)
    {
        PackageBody.Reset();
        PackageBody.WriteUlong(id);
        PackageBody.WriteUlong(itemid);
        // Equip and Confiscate share the same two-id layout and differ only in message id.
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmItemEquipReq);
    }
    /// <summary>
    /// 只交换两个物体
    /// </summary>
    public void Send_Item_Swap(ulong Generalid, ulong Generalid2, ulong itemid1, ulong itemid2)
    {
        PackageBody.Reset();
        PackageBody.WriteUlong(Generalid);
        PackageBody.WriteUlong(Generalid2);
        PackageBody.WriteUlong(itemid1);
        PackageBody.WriteUlong(itemid2);
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmItemSwapReq);
    }
    /// <summary>
    /// 使用物体
    /// </summary>
    public void Send_Item_Use(ulong Generalid, ulong itemid)
    {
        PackageBody.Reset();
        // itemid comes before Generalid in the body, the reverse of the parameter order.
        PackageBody.WriteUlong(itemid);
        PackageBody.WriteUlong(Generalid);
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmItemUseReq);
    }
    /// <summary>
    /// 更换
    /// </summary>
    public void Send_Item_Replace(ulong Generalid, ulong itemid1, ulong itemid2)
    {
        PackageBody.Reset();
        PackageBody.WriteUlong(Generalid);
        PackageBody.WriteUlong(itemid1);
        PackageBody.WriteUlong(itemid2);
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmItemReplaceReq);
    }
    /// <summary>
    /// 购买物品
    /// </summary>
    public void Send_Shop_Buy(int ShopId, List<ShopBuyItem> buylist)
    {
        PackageBody.Reset();
        PackageBody.WriteInt(ShopId);
        // The count is written as a single byte, so only the low 8 bits of buylist.Count are sent.
        // Each entry then takes 17 bytes (four ints and one byte); for example, two items give 4 +
        // 1 + 34 = 39 bytes.
        PackageBody.WriteByte((byte)buylist.Count);
        for (int i = 0; i < buylist.Count; i++)
        {
            PackageBody.WriteInt(buylist[i].mitemId);  //物品类型
            PackageBody.WriteInt(buylist[i].mcnt);     //数量
            PackageBody.WriteByte(buylist[i].mct);     //购买 货币类型ECoinTypes
            PackageBody.WriteInt(buylist[i].mprice);      //每份物品的购买价格
            PackageBody.WriteInt(buylist[i].mgrpCnt); //购买物品的份数
        }
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmShopBuyReq);
    }
    //SHOP购买类
    public class ShopBuyItem
    {
        public int mitemId;   //物品类型
        public int mcnt;      //个数
        public byte mct;      //货币类型ECoinTypes
        public int mprice;    //每份物品的购买价格
        public int mgrpCnt;   //购买物品的份数 

        public ShopBuyItem(int itemId, int cnt, byte ct, int price, int grpCnt)
        {
            mitemId = itemId;
            mcnt = cnt;
            mct = ct;
            mprice = price;
            mgrpCnt = grpCnt;
        }
    }
    /// <summary>
    /// 出售物品
    /// </summary>
    public void Send_Shop_Sale(List<ShopSellItem> selllist)
    {
        PackageBody.Reset();
        // The body starts with an int 0 in the place where Send_Shop_Buy writes ShopId, then a
        // one-byte count and 20 bytes per entry.
        PackageBody.WriteInt(0);
        PackageBody.WriteByte((byte)selllist.Count);
        for (int i = 0; i < selllist.Count; i++)
        {
            PackageBody.WriteUlong(selllist[i].mgeneralId);
            PackageBody.WriteUlong(selllist[i].mitemId);  //序列ID
            PackageBody.WriteInt(selllist[i].mcount);     //物品数量
        }
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmShopSaleReq);
    }
    //SHOP出售类
    public class ShopSellItem
    {
        public ulong mgeneralId;
        public ulong mitemId;  //物品InstanceID
        public int mcount;     //物品个数
        /// <summary>
        /// The constructor takes itemId first, but Send_Shop_Sale writes generalId, then itemId,
        /// then count.
        /// </summary>
        public ShopSellItem(ulong itemId, int count, ulong generalId)
        {
            mgeneralId = generalId;
            mitemId = itemId;
            mcount = count;
        }
    }
    /// <summary>
    /// 人才补充抽取物品
    /// </summary>
    public void Send_Pub_Open(int Pubid, ePubExtractType type)
    {
        // Pubid is written as 4 bytes and the extract type as 1 byte.
        PackageBody.Reset();
        PackageBody.WriteInt(Pubid);
        PackageBody.WriteByte((byte)type);
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmPubOpenReq);
    }

    #endregion

}
