/*
 * Turns binary game-server messages into changes to client state, the UI and the current war.
 * ReceiveCallBack wraps each incoming protocol id and payload in a pooled Msg and queues it.
 * UpdateMyself is polled from outside: it sends heartbeats, then empties the queue and switches on
 * the Protocol id to call a handler. Every handler walks its payload with a local offset passed by
 * ref to ReadData, so the order of reads must match the layout the sender wrote. Most responses
 * begin with an error int, where 0 is success and any other value goes to HandleError or a log.
 * Many battle messages are not applied here but are pushed onto the current War with PushMsg, and
 * public methods such as Receive_Syn, FightChangeLevel and AddBuff apply those payloads when they
 * are handled directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UFramework;
using Google.Protobuf;
using System;
using Google.Protobuf.Collections;
using System.Text;
using System.Linq;
using EMissionType = eMissionType;
using EMissionTargetType = eMissionTargetType;
public class NetMessage
{
	public Action<List<int>> FormationLevelUpAction;

	/// <summary>
	/// Invoked by Formation_AddExp_War with the fighter id, the formation slot indices that
	/// received exp, and the subset whose AddExp returned true. When it is null the parsed result
	/// is simply not reported anywhere.
	/// </summary>
	public Action<ulong, List<int>, List<int>> FormationAddExpAction;

    /// <summary>
    /// When set, grade, trans and level-up results are handed to this callback instead of opening
    /// windows. FighterGradeLevelUp and FighterTransLevelUp fall back to WindowGeneraAdvance, and
    /// FightChangeLevel falls back to the equipment and general windows.
    /// </summary>
    public Action<LevelUpChangeAttr> LevelUpChangeAttrAction;

	/// <summary>
	/// Called by FightChangeExp with a fighter id and a level, and only when that level is nonzero.
	/// </summary>
	public Action<ulong,int> ChangeLevelAction;

    /// <summary>
    /// Created on the first successful connect and set back to null on every disconnect. While it
    /// is non-null, UpdateMyself asks it whether a heartbeat is due and resets its timer whenever
    /// traffic arrives.
    /// </summary>
    private HeartBeat m_Heart;

    /// <summary>
    /// Set by ReceiveCallBack and cleared by UpdateMyself right after it resets the heartbeat
    /// timer, so any received message postpones the next heartbeat.
    /// </summary>
    private bool IsGetMsg;

    /// <summary>
    /// Reused buffer cleared at the start of every Formation_AddExp_War call. The same list
    /// instance is passed to FormationAddExpAction, so a subscriber that keeps the reference sees
    /// it emptied on the next call.
    /// </summary>
    private List<int> mAddExp = new List<int>();

    /// <summary>
    /// Slot indices from mAddExp whose AddExp call returned true; cleared and passed along the same
    /// way as mAddExp.
    /// </summary>
    private List<int> mUpList = new List<int>();

    /// <summary>
    /// Pool of Msg wrappers. ConnectCallBack refills it with 40 when it is empty, and GetMsg takes
    /// from it or creates a new Msg when none is left.
    /// </summary>
    Queue<Msg> Free = new Queue<Msg>();
    /// <summary>
    /// Messages received but not yet handled. ReceiveCallBack adds to the back and UpdateMyself
    /// removes from the front, so handlers run in arrival order.
    /// </summary>
    Queue<Msg> WaitFor = new Queue<Msg>();

    /// <summary>
    /// Reads one campsite record in wire order: the id as a signed long cast to ulong, a level
    /// byte, a camper count, MAX_CAMPSITERESOURCES resource ints, then a fixed NAME_LEN owner name.
    /// The offset is left just past the record, so callers can read several records back to back.
    /// </summary>
    private CampFullInfo ReadCampsiteFullInfo(byte[] bytes, ref int offset)
    {
        // The cast is unchecked by default in C#, so a negative long keeps its bits and becomes a
        // large ulong rather than failing.
        ulong campId = (ulong)ReadData.ReadLong(bytes, ref offset);
        byte level = ReadData.ReadByte(bytes, ref offset);
        int camperCnt = ReadData.ReadInt(bytes, ref offset);
        // The resource block always holds MAX_CAMPSITERESOURCES ints, so the loop count is a
        // constant and is not read from the payload.
        int[] resources = new int[StringLeng.MAX_CAMPSITERESOURCES];
        for (int k = 0; k < StringLeng.MAX_CAMPSITERESOURCES; k++)
        {
            resources[k] = ReadData.ReadInt(bytes, ref offset);
        }
        string ownerName = ReadData.ReadString(bytes, ref offset, StringLeng.NAME_LEN);
        return new CampFullInfo(campId, level, camperCnt, ownerName, resources);
    }

    /// <summary>
    /// Reads a battle report in wire order: attacker id, attacked id, winner byte, the fixed
    /// resource block and a NAME_LEN name. The constructor takes the name before the winner, which
    /// is not the read order, so keep the argument order in mind when editing.
    /// </summary>
    private CampBattleReport ReadCampBattleReport(byte[] bytes, ref int offset)
    {
        long attackerId = ReadData.ReadLong(bytes, ref offset);
        long attackedId = ReadData.ReadLong(bytes, ref offset);
        byte winner = ReadData.ReadByte(bytes, ref offset);
        int[] resources = new int[StringLeng.MAX_CAMPSITERESOURCES];
        for (int k = 0; k < StringLeng.MAX_CAMPSITERESOURCES; k++)
        {
            resources[k] = ReadData.ReadInt(bytes, ref offset);
        }
        string name = ReadData.ReadString(bytes, ref offset, StringLeng.NAME_LEN);
        return new CampBattleReport(attackerId, attackedId, name, winner, resources);
    }

    /// <summary>
    /// Handles the campsite list response. It first requires a loaded map, then on error 0 reads a
    /// map instance id and a byte count of campsite records, tags each record with that instance id
    /// and opens WindowCampList with the list. A byte count caps the list at 255, and a count of 0
    /// still opens the window with an empty list.
    /// </summary>
    private void CampViewRes(byte[] bytes)
    {
        Map map = Kernel<WorldManager>.Instance().map;
        if (map == null)
        {
            // The map check runs before any byte is read, so without a map the whole message is
            // dropped, the error code included.
            MyDebug.LogError("客户端收到[NmCampsiteBASEINFO_SYN]消息时. 并未有map实例存在");
            return ;
        }
        int offset = 0;
        int err = ReadData.ReadInt(bytes, ref offset);

        if (0 == err)
        {
            long mapInsId = ReadData.ReadLong(bytes, ref offset);
            byte infoCount = ReadData.ReadByte(bytes, ref offset);
            List<CampFullInfo> infos = new List<CampFullInfo>();
            for (int i = 0; i < infoCount; i++)
            {
                CampFullInfo info = ReadCampsiteFullInfo(bytes, ref offset);
                // The map instance id appears once per message, not once per record, so it is
                // copied onto each record after the record is read.
                info.SetCampsiteInstanceId(mapInsId);
                infos.Add(info);
            }
            Kernel<UIManager>.Instance().OpenWindow("WindowCampList", infos);
        }
        else
        {
            HandleError(err);
        }
    }

    /// <summary>
    /// Handles the camping response. On success it reads the campsite id, a timer and the resource
    /// block, copies them into the master's CampInfo, and then adds the Camping flag to the hero.
    /// </summary>
    private void CampCampingRes(byte[] bytes)
    {
        int offset = 0;
        int err = ReadData.ReadInt(bytes, ref offset);

        if (0 == err)
        {
            ulong campId = (ulong)ReadData.ReadLong(bytes, ref offset);
            int timer = ReadData.ReadInt(bytes, ref offset);
            int[] resources = new int[StringLeng.MAX_CAMPSITERESOURCES];
            for (int k = 0; k < StringLeng.MAX_CAMPSITERESOURCES; k++)
            {
                resources[k] = ReadData.ReadInt(bytes, ref offset);
            }
            Master master = Map.master;
            if (master != null && master.CampInfo != null)
            {
                master.CampInfo.ResetLostResources(resources);
                master.CampInfo.ResetCampingTimer(timer);
                master.CampInfo.ResetCampsiteInstanceId(campId);
            }
            master.AddHeroState(eRoleFlags.Camping);
        }
        else
        {
            HandleError(err);
        }
    }

    /// <summary>
    /// Handles leaving a camp. The withdraw flag decides whether a second resource block follows,
    /// so when it is false that block is absent from the payload. After CampInfo is updated and the
    /// Camping flag is cleared, NetworkManager.OnStrikeCampingResSuccessed is told the campsite id,
    /// the flag and the withdrawn resources if anyone has subscribed.
    /// </summary>
    private void CampStrikeCampingRes(byte[] bytes)
    {
        int offset = 0;
        int err = ReadData.ReadInt(bytes, ref offset);

        if (0 == err)
        {
            ulong campId = (ulong)ReadData.ReadLong(bytes, ref offset);
            int timer = ReadData.ReadInt(bytes, ref offset);
            int[] resources = new int[StringLeng.MAX_CAMPSITERESOURCES];
            for (int k = 0; k < StringLeng.MAX_CAMPSITERESOURCES; k++)
            {
                resources[k] = ReadData.ReadInt(bytes, ref offset);
            }
            // Must be read after the first resource block and before the optional second one;
            // reading it anywhere else would shift every later field.
            bool withdraw = ReadData.ReadBool(bytes, ref offset);
            // Allocated even when withdraw is false, so subscribers always receive a full-length
            // array, all zeros in that case.
            int[] withdrawRes = new int[StringLeng.MAX_CAMPSITERESOURCES];
            if (withdraw)
            {
                for (int k = 0; k < StringLeng.MAX_CAMPSITERESOURCES; k++)
                {
                    withdrawRes[k] = ReadData.ReadInt(bytes, ref offset);
                }
            }
            Master master = Map.master;
            if (master != null)
            {
                if (master.CampInfo != null)
                {
                    master.CampInfo.ResetLostResources(resources);
                    master.CampInfo.ResetCampingTimer(timer);
                    master.CampInfo.ResetCampsiteInstanceId(campId);
                }
                master.CancelHeroState(eRoleFlags.Camping);
            }
            NetworkManager mgr = Kernel<NetworkManager>.Instance();
            if (null != mgr && null != mgr.OnStrikeCampingResSuccessed)
            {
                mgr.OnStrikeCampingResSuccessed(campId, withdraw, withdrawRes);
            }
        }
        else
        {
            HandleError(err);
        }
    }

    /// <summary>
    /// Only the error int is read. Success needs no client-side work here, and a failure is logged
    /// with the code cast to ErrorCode rather than shown in a prompt.
    /// </summary>
    private void CampUpgradeRes(byte[] bytes)
    {
        int offset = 0;
        int err = ReadData.ReadInt(bytes, ref offset);

        if (0 != err)
        {
            MyDebug.LogError(string.Format("营帐升级失败!, 错误码[{0}]", (ErrorCode)err));
        }

    }

    /// <summary>
    /// Same shape as CampUpgradeRes: a failure is logged, and a success does nothing further.
    /// </summary>
    private void CampPlunderRes(byte[] bytes)
    {
        int offset = 0;
        int err = ReadData.ReadInt(bytes, ref offset);

        if (0 != err)
        {
            MyDebug.LogError(string.Format("营帐掠夺失败!, 错误码[{0}]", (ErrorCode)err));
        }
    }

    /// <summary>
    /// Syncs the per-camp levels of one campsite on the map. It looks up the Campsite entity by
    /// instance id and creates one if missing, using a grid position that
    /// MasterCampInfo.GetXyByInsId derives from the id. It then reads MAX_CAMPSITE_BASEINFO_CAMPS
    /// level bytes and hands them to CampLevelSync.
    /// </summary>
    private void CampBaseInfoSyn(byte[] bytes)
    {
        Map map = Kernel<WorldManager>.Instance().map;
        if (map == null)
        {
            MyDebug.LogError("客户端收到[NmCampsiteBASEINFO_SYN]消息时. 并未有map实例存在");
            return;
        }
        int offset = 0;
        ulong entityInsId = ReadData.ReadUlong(bytes, ref offset);
        byte level = ReadData.ReadByte(bytes, ref offset);
        XY xy = MasterCampInfo.GetXyByInsId(entityInsId);
        Campsite ques = map.GetEntity<Campsite>(entityInsId);
        if (ques == null)
        {
            CampsiteParam param = new CampsiteParam();
            param.instanceId = entityInsId;
            // The generated name embeds the grid position, so two campsites at different positions
            // get different names.
            param.name = string.Format("Campsite_[{0}]", xy);
            param.pos = MapHelper.GetPosByXY(xy);
            param.xy = xy;
            param.direction = DirectionType.None;
            ques = (Campsite)map.CreateEntity(EntityType.Campsite, param);
        }

        // Reached only when both the lookup and the creation produced nothing. The level bytes are
        // then left unread because there is no entity to receive them.
        if (null == ques)
        {
            MyDebug.LogError(string.Format("查找/创建Campsite[{0}]失败", entityInsId));
            return;
        }

        byte[] levels = new byte[StringLeng.MAX_CAMPSITE_BASEINFO_CAMPS];
        for (int i = 0; i < StringLeng.MAX_CAMPSITE_BASEINFO_CAMPS; i++)
        {
            levels[i] = ReadData.ReadByte(bytes, ref offset);
        }
        ques.CampLevelSync(levels);
    }

    /// <summary>
    /// Rebuilds the master's own camp info from the payload and hands it to UpdateCampInfo. Only
    /// the master is updated, so without a master the message is ignored before anything is read.
    /// </summary>
    private void CampSelfUpdateSyn(byte[] bytes)
    {
        // 隔离其他玩家营帐内容刷新
        Master master = Map.master;
        if (master == null)
        {
            return;
        }
        int offset = 0;
        // Field order: camp id, a camp level byte, a short level, four ints, then the resource
        // block. The MasterCampInfo constructor takes them in that same order.
        ulong campId = (ulong)ReadData.ReadLong(bytes, ref offset);
        byte campLevel = ReadData.ReadByte(bytes, ref offset);
        short casteLevel = ReadData.ReadShort(bytes, ref offset);
        int mine = ReadData.ReadInt(bytes, ref offset);
        int wp = ReadData.ReadInt(bytes, ref offset);
        int tansu = ReadData.ReadInt(bytes, ref offset);
        int copper = ReadData.ReadInt(bytes, ref offset);
        int[] resources = new int[StringLeng.MAX_CAMPSITERESOURCES];
        for (int k = 0; k < StringLeng.MAX_CAMPSITERESOURCES; k++)
        {
            resources[k] = ReadData.ReadInt(bytes, ref offset);
        }
        MasterCampInfo info = new MasterCampInfo(campId, campLevel, casteLevel, mine, wp, tansu, copper, resources);
        master.UpdateCampInfo(info);
    }

    /// <summary>
    /// Parses the recipient id and a battle report, updates the master's camp state, and then
    /// always forwards the report to OnCampBattleReportSync when a subscriber exists. A master that
    /// is the recipient gets its report counter raised; otherwise, a master whose id equals the
    /// report's HeroId stores the report as LastCampRobReport.
    /// </summary>
    private void CampBattleReportSyn(byte[] bytes)
    {
        int offset = 0;
        // 这个protocol可能是[攻击方/受击方/观察者]收到的。这个时候靠recipientId区分那一方收到了这封战报协议。
        long recipientId = ReadData.ReadLong(bytes, ref offset);
        // 战报数据
        CampBattleReport report = ReadCampBattleReport(bytes, ref offset);
        Master master = Map.master;
        if (null != master)
        {
            // 攻击方或者受击方
            if ((long)master.instanceId == recipientId)
            {
                master.CampInfo.AddNewReport();
            }
            // 被掠夺方且不是主角本人
            else if ((long)master.instanceId == report.HeroId)
            {
                master.LastCampRobReport = report;
            }
        }

        NetworkManager mgr = Kernel<NetworkManager>.Instance();
        if (null != mgr && null != mgr.OnCampBattleReportSync)
        {
            mgr.OnCampBattleReportSync(report);
        }
    }

    /// <summary>
    /// Handles the report list response. It reads a byte count of reports, records that count both
    /// in CampMainPage.sReadedReportCnt and in the master's CampInfo, and then passes the list to
    /// OnCampBattleReportResSuccessed. On error it logs and returns without touching either
    /// counter.
    /// </summary>
    private void CampBattleReportRes(byte[] bytes)
    {
        int offset = 0;
        int err = ReadData.ReadInt(bytes, ref offset);
        if (0 != err)
        {
            MyDebug.LogError(string.Format("营帐战报查看请求失败!, 错误码[{0}]", (ErrorCode)err));
            return;
        }

        byte reportCnt = ReadData.ReadByte(bytes, ref offset);
        List<CampBattleReport> reports = new List<CampBattleReport>();
        for (int i = 0; i < reportCnt; i++)
        {
            CampBattleReport report = ReadCampBattleReport(bytes, ref offset);
            reports.Add(report);
        }

        // 上一次看过的战报数量
        CampMainPage.sReadedReportCnt = reportCnt;
        Master master = Map.master;
        if (null != master)
        {
            master.CampInfo.ResetBattlerReport(reportCnt);
        }

        NetworkManager mgr = Kernel<NetworkManager>.Instance();
        if (null != mgr && null != mgr.OnCampBattleReportResSuccessed)
        {
            mgr.OnCampBattleReportResSuccessed(reports);
        }
    }

	/// <summary>
	/// Success needs no action here; only a nonzero code has an effect, through the HandleError
	/// prompt.
	/// </summary>
	private void AccountId_Auth(byte[] bytes)
	{
		int offset = 0;
		int err = ReadData.ReadInt(bytes, ref offset);
		if(err == 0)
		{
		}
		else
		{
			HandleError(err);
		}
	}

	/// <summary>
	/// Reads a ushort reason and logs it, then closes the socket and returns to the login flow. The
	/// switch leaves the outcome the same for every reason value, so each kick ends the session in
	/// the same way.
	/// </summary>
	void Role_Kicked(byte[] bytes)
	{
		int offset = 0;
		ushort reasonID = ReadData.ReadUshort(bytes, ref offset);
		switch(reasonID)
		{
			case 1:
				break;
			case 2:
				break;
		}
		MyDebug.Log("kicked out" + reasonID);
        Kernel<NetworkManager>.Instance().CloseSocket();
        Kernel<WorldManager>.Instance().EnterLogin();

	}

	/// <summary>
	/// Reads a byte count of role records, reading each field in wire order into a RoleInfo and
	/// adding it to creatrole. It then sorts the roles by LastTime and enters the role-creation
	/// scene. With a count of 0 the scene is still entered, showing whatever creatrole already
	/// held, because nothing here clears it.
	/// </summary>
	void Role_List(byte[] bytes)
	{
		int offset = 0;
		byte num = ReadData.ReadByte(bytes, ref offset);
		for(int i = 0 ; i < num ; i++)
		{
			CreatRole.RoleInfo role = new CreatRole.RoleInfo();
			role.id = ReadData.ReadUlong(bytes, ref offset);
			role.name = ReadData.ReadString(bytes, ref offset, StringLeng.NAME_LEN);
			role.templeteId = ReadData.ReadUint(bytes, ref offset);
			role.Body = ReadData.ReadUshort(bytes, ref offset);
			role.Face = ReadData.ReadByte(bytes, ref offset);
			role.Gender = (GenderType)ReadData.ReadByte(bytes, ref offset);
			role.GradeLevel = ReadData.ReadInt(bytes, ref offset);
			role.TransLevel = ReadData.ReadInt(bytes, ref offset);
			role.Lv = ReadData.ReadInt(bytes, ref offset);
            role.LastTime = ReadData.ReadLong(bytes, ref offset);
			Kernel<WorldManager>.Instance().creatrole.AddRoleInfo(role);
		}
        Kernel<WorldManager>.Instance().creatrole.SortForLastTime();
		Kernel<WorldManager>.Instance().EnterCreatRole();
	}

	/// <summary>
	/// On success it reads the new role's fields in wire order and, instead of returning to the
	/// role list, immediately sends a role-select request carrying the new instance id. Creating a
	/// role therefore goes straight on to entering the game with it.
	/// </summary>
	void Role_Create(byte[] bytes)
	{
		int offset = 0;
		int Err = ReadData.ReadInt(bytes, ref offset);
		if(Err == 0)
		{
			ulong instanceid = ReadData.ReadUlong(bytes, ref offset);
			string name = ReadData.ReadString(bytes, ref offset, StringLeng.NAME_LEN);
            uint templeteid = ReadData.ReadUint(bytes, ref offset);
			ushort ClothId = ReadData.ReadUshort(bytes, ref offset);
			byte FaceId = ReadData.ReadByte(bytes, ref offset);
			GenderType Gender = (GenderType)ReadData.ReadByte(bytes, ref offset);
            // PackageBody is shared outgoing state, so it is reset before the id is written and
            // the request is sent; leftover bytes would otherwise go out with it.
            PackageBody.Reset();
            PackageBody.WriteUlong(instanceid);
            Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmRoleSelectReq);
		}
		else
		{
			HandleError(Err);
		}
	}

	/// <summary>
	/// On success it removes the role from creatrole and tells WindowChoose true; on failure it
	/// tells WindowChoose false before showing the error prompt. The window lookup does not touch
	/// the payload, so doing it before reading the id does not change the offset.
	/// </summary>
	void Role_Delete(byte[] bytes)
	{
		int offset = 0;
		int Err = ReadData.ReadInt(bytes, ref offset);
		if(Err == 0)
		{
			WindowChoose window = Kernel<UIManager>.Instance().GetWindow<WindowChoose>("WindowChoose");
            ulong RoldID = ReadData.ReadUlong(bytes, ref offset);
            Kernel<WorldManager>.Instance().creatrole.DeleteRoleInfo(RoldID);
            if (window != null)
            {

                window.DeleteCallBack(true);
            }
		}
		else
		{
			WindowChoose window = Kernel<UIManager>.Instance().GetWindow<WindowChoose>("WindowChoose");
			if(window != null)
			{
				window.DeleteCallBack(false);
			}
			HandleError(Err);
		}
	}

    /// <summary>
    /// Builds a fresh set of passed war ids from a ushort count and replaces the master's set as a
    /// whole, so the message is a full snapshot rather than a delta. Duplicate ids collapse into
    /// one entry in the HashSet.
    /// </summary>
    private void PassedWarSync(byte[] bytes)
    {
        int offset = 0;
        ushort passedWarLen = ReadData.ReadUshort(bytes, ref offset);
        HashSet<uint> mPassedWarSet = new HashSet<uint>();
        for(int i = 0;i < passedWarLen;i++)
        {
            mPassedWarSet.Add(ReadData.ReadUint(bytes,ref offset));
        }
        // The payload has been read in full before this check, so dropping it when there is no
        // master leaves nothing half-parsed.
        if(Map.master != null)
        {
            Map.master.PassedWarSet = mPassedWarSet;
        }
    }


	/// <summary>
	/// Creates the master from the selection payload, fills its package and enters its map. The
	/// order matters: Map.CreateMaster must run before the item loop, which writes into
	/// Map.master's package, and EnterMap runs last with the map id and position read earlier.
	/// </summary>
	void Role_Select(byte[] bytes)
	{
		int offset = 0;
		int Err = ReadData.ReadInt(bytes, ref offset);
        if (Err == 0)
        {
            MasterParam param = new MasterParam();
            param.instanceId = ReadData.ReadUlong(bytes, ref offset);
            param.name = ReadData.ReadString(bytes, ref offset, StringLeng.NAME_LEN);
            param.templateID = ReadData.ReadInt(bytes, ref offset);
            param.ClothId = ReadData.ReadUshort(bytes, ref offset);
            param.FaceId = ReadData.ReadByte(bytes, ref offset);
            param.Gender = ReadData.ReadByte(bytes, ref offset);
            
            int MapId = ReadData.ReadInt(bytes, ref offset);
            // C# evaluates arguments left to right, so the first float read becomes x and the
            // second becomes y.
            Vector2 pos = new Vector2(ReadData.ReadFloat(bytes, ref offset),
                              ReadData.ReadFloat(bytes, ref offset));
            param.pos = pos;
            param.direction = DirectionType.D;
            param.Currency = new CurrencyLogic();
			param.Currency.m_Wood = ReadData.ReadLong(bytes, ref offset);
			param.Currency.m_Ore = ReadData.ReadLong(bytes, ref offset);
			param.Currency.m_SpiritOfJade = ReadData.ReadLong(bytes, ref offset);
			param.Currency.m_Acer = ReadData.ReadLong(bytes, ref offset);
			param.Currency.m_Copper = ReadData.ReadLong(bytes, ref offset);
			param.RenownExp = ReadData.ReadInt(bytes, ref offset);
			param.MasterLevel = ReadData.ReadInt(bytes, ref offset);
            param.flags = ReadData.ReadInt(bytes, ref offset);
            Map.CreateMaster(param);
			// The short item count comes after all master fields. Items whose instance id is 0 are
			// still parsed, which keeps the offset aligned, but they are not added to the package.
			Int16 ItemCount = ReadData.ReadShort(bytes,ref offset);
			for(int i = 0 ; i < ItemCount ; i++)
			{
                ItemBase item = ItemFactory.CreatItem(bytes,ref offset);
                if (item.instanceId != 0)
                {
					Map.master.GetPackage.AddAndSwap(item);
				}
			}

            Kernel<WorldManager>.Instance().EnterMap(MapId, pos.x, pos.y);
		}
		else
		{
			HandleError(Err);
		}
        
	}

    /// <summary>
    /// Applies a batch of property values to another player. The entity must exist and be a Player,
    /// and both checks run before the property list is read. Each property arrives as a byte key
    /// and an int value; a repeated key logs an error and the later value wins. For example, the
    /// entries 3→10 then 3→15 leave key 3 at 15.
    /// </summary>
    private void OtherPlayerPropsUpdate(byte[] bytes)
    {
        int offset = 0;
        ulong entityInstanceId = (ulong)ReadData.ReadLong(bytes, ref offset);
        Entity entity = Kernel<WorldManager>.Instance().map.GetEntity(entityInstanceId);
        if (null == entity)
        {
            MyDebug.LogError(string.Format("Receive NmOTHER_ROLE_UPDATE_PROPS_SYN - Failed to find entity[id = {0}] in map!", entityInstanceId));
            return;
        }
        if (!(entity is Player))
        {
            MyDebug.LogError(string.Format("Receive NmOTHER_ROLE_UPDATE_PROPS_SYN - The entity[id = {0}] isn't a Player!", entityInstanceId));
            return;
        }
        byte withValueCount = ReadData.ReadByte(bytes, ref offset);
        Dictionary<eRoleProps, int> withValues = new Dictionary<eRoleProps, int>();
        // The loop counter is a byte compared against a byte count, so there are at most 255
        // entries and the counter cannot wrap before the loop ends.
        for (byte i = 0; i < withValueCount; i++)
        {
            eRoleProps prop = (eRoleProps)ReadData.ReadByte(bytes, ref offset);
            int val = ReadData.ReadInt(bytes, ref offset);
            if (!withValues.ContainsKey(prop))
            {
                withValues.Add(prop, val);
            }
            else
            {
                MyDebug.LogError(string.Format("在处理消息[NmOTHER_ROLE_UPDATE_PROPS_SYN]时, 发现属性[{0}]变化重复", prop));
                withValues[prop] = val;
            }
        }
        Player player = entity as Player;
        player.SyncRoleProps(withValues);
    }

	/// <summary>
	/// Uses the same property list format as OtherPlayerPropsUpdate but applies it to the master,
	/// which must exist before anything is read.
	/// </summary>
	void MasterPropsUpdate(byte[] bytes)
	{
        Master master = Map.master;
	    if (null == master)
	    {
	        MyDebug.LogError(string.Format("在处理消息[NmROLE_UPDATE_PROPS_SYN]时, 主角并没有生成"));
            return;
	    }
		int offset = 0;
		byte withValueCount = ReadData.ReadByte(bytes, ref offset);
        Dictionary<eRoleProps, int> withValues = new Dictionary<eRoleProps, int>();
        for (byte i = 0; i < withValueCount; i++)
        {
            eRoleProps prop = (eRoleProps)ReadData.ReadByte(bytes, ref offset);
            int val = ReadData.ReadInt(bytes, ref offset);
            if (!withValues.ContainsKey(prop))
            {
                withValues.Add(prop, val);
            }
            else
            {
                MyDebug.LogError(string.Format("在处理消息[NmROLE_UPDATE_PROPS_SYN]时, 发现属性[{0}]变化重复", prop));
                withValues[prop] = val;
            }
        }
        master.SyncRoleProps(withValues);
	}

	/// <summary>
	/// The payload is ignored; the message only raises the Map.MasterData flag.
	/// </summary>
	void Role_GameIn(byte[] bytes)
	{
		Map.MasterData = true;
	}

	/// <summary>
	/// Moves an entity to a new position. For the master, the position is set directly on
	/// Map.master with the flag true, and the method returns. Any other entity must exist and be a
	/// Ranger and is moved with Teleport. Both branches read x then y from just after the id.
	/// </summary>
	void Entity_Teleport(byte[] bytes)
	{
		int offset = 0;
        ulong entityInsId = ReadData.ReadUlong(bytes, ref offset);
        if (entityInsId == Map.master.instanceId)
        {
            // Arguments are evaluated left to right, so the x float is read before the y float.
            Map.master.SetPosition(ReadData.ReadFloat(bytes, ref offset), ReadData.ReadFloat(bytes, ref offset), true);
            return;
        }
        Entity entity = Kernel<WorldManager>.Instance().map.GetEntity(entityInsId);
        if (null == entity)
        {
            MyDebug.LogError(string.Format("Receive NmENTITY_TELEPORTRes - Failed to find entity[id = {0}] in map!", entityInsId));
            return;
        }
        if (!(entity is Ranger))
        {
            MyDebug.LogError(string.Format("Receive NmENTITY_MOVEReq - The entity[id = {0}] isn't a ranger!", entityInsId));
            return;
        }
        Ranger ranger = entity as Ranger;

		ranger.Teleport(ReadData.ReadFloat(bytes, ref offset), ReadData.ReadFloat(bytes, ref offset));

	}

    /// <summary>
    /// Starts path movement for a ranger other than the master, toward the received target with the
    /// received facing. The master is rejected here; server position corrections for the master
    /// arrive through Entity_MoveFixed instead.
    /// </summary>
    private void Entity_StartMove(byte[] bytes)
    {
        int offset = 0;
        ulong entityInsId = ReadData.ReadUlong(bytes, ref offset);
        Entity entity = Kernel<WorldManager>.Instance().map.GetEntity(entityInsId);
        if (null == entity)
        {
            MyDebug.LogError(string.Format("Receive NmMAP_MOVE_STARTRes - Failed to find entity[id = {0}] in map!", entityInsId));
            return;
        }

        if (!(entity is Ranger))
        {
            MyDebug.LogError(string.Format("Receive NmMAP_MOVE_STARTRes - The entity[id = {0}] must be a ranger!", entityInsId));
            return;
        }

        if (entity is Master)
        {
            MyDebug.LogError(string.Format("Receive NmMAP_MOVE_STARTRes - The entity[id = {0}] must be not master!", entityInsId));
            return;
        }

        Ranger ranger = entity as Ranger;

        Vector2 targetPos;
            targetPos = new Vector2();
		    targetPos.x = ReadData.ReadFloat(bytes, ref offset);
		    targetPos.y = ReadData.ReadFloat(bytes, ref offset);
        // The facing arrives as an int and is cast to DirectionType without range checking.
        DirectionType direct = (DirectionType)ReadData.ReadInt(bytes, ref offset);
        ranger.StartPathMove(targetPos, direct);
    }

    /// <summary>
    /// Mirror of Entity_StartMove for stopping. The same existence, Ranger and not-master checks
    /// come first, then the stop position and facing are read and passed to StopPathMove.
    /// </summary>
    private void Entity_StopMove(byte[] bytes)
    {
        int offset = 0;
        ulong entityInsId = ReadData.ReadUlong(bytes, ref offset);
        Entity entity = Kernel<WorldManager>.Instance().map.GetEntity(entityInsId);
        if (null == entity)
        {
            MyDebug.LogError(string.Format("Receive NmMAP_MOVE_STOPRes - Failed to find entity[id = {0}] in map!", entityInsId));
            return;
        }
        if (!(entity is Ranger))
        {
            MyDebug.LogError(string.Format("Receive NmMAP_MOVE_STOPRes - The entity[id = {0}] must be a ranger!", entityInsId));
            return;
        }
        if (entity is Master)
        {
            MyDebug.LogError(string.Format("Receive NmMAP_MOVE_STOPRes - The entity[id = {0}] must be not master!", entityInsId));
            return;
        }
        Ranger ranger = entity as Ranger;

        Vector2 pos;
        pos = new Vector2();
        pos.x = ReadData.ReadFloat(bytes, ref offset);
        pos.y = ReadData.ReadFloat(bytes, ref offset);
        DirectionType direct = (DirectionType)ReadData.ReadInt(bytes, ref offset);
        ranger.StopPathMove(pos, direct);
    }

    /// <summary>
    /// Server correction of the master's position. The received id must equal the master's id.
    /// Active movement is stopped first and only then is the received position applied, so the
    /// correction is not followed by a continuing client move.
    /// </summary>
    private void Entity_MoveFixed(byte[] bytes)
    {
        int offset = 0;
        ulong entityInsId = ReadData.ReadUlong(bytes, ref offset);
        Master master = Map.master;
        if (null == Map.master)
        {
            MyDebug.LogError(string.Format("Receive NmMAP_MOVE_FIXEDRes - Failed to find master in map!", entityInsId));
            return;
        }
        if (Map.master.instanceId != entityInsId)
        {
            MyDebug.LogError(string.Format("Receive NmMAP_MOVE_FIXEDRes - The entity[id = {0}] must be a master!", entityInsId));
            return;
        }
        Vector2 pos;
        pos = new Vector2();
        pos.x = ReadData.ReadFloat(bytes, ref offset);
        pos.y = ReadData.ReadFloat(bytes, ref offset);
        Map.master.StopActiveMove(false);
        Map.master.SetPosition(pos, true);
        MyDebug.LogWarning("Receive NmMAP_MOVE_FIXEDRes msg.");
    }

    /// <summary>
    /// Removes an entity by id after confirming it exists; an unknown id is logged and the map is
    /// left unchanged.
    /// </summary>
    private void Entity_LeaveMap(byte[] bytes)
    {
        int offset = 0;
        ulong entityId = ReadData.ReadUlong(bytes, ref offset);
        Entity entity = Kernel<WorldManager>.Instance().map.GetEntity(entityId);
        if (null == entity)
        {
            MyDebug.LogError(string.Format("收到实体离开地图消息，但是地图上找不到这个实体[id = {0}]!", entityId));
            return;
        }
        Kernel<WorldManager>.Instance().map.DeleteEntity(entityId);
    }

    /// <summary>
    /// Spawns another player's entity from the payload. Every field is read before the duplicate
    /// check, and an entity that already exists with the same id turns the message into a logged
    /// no-op instead of a replacement.
    /// </summary>
    private void Hero_EnterMap(byte[] bytes)
    {
        int offset = 0;
        ulong entityInstanceId = ReadData.ReadUlong(bytes, ref offset);
        int heroTemplateId = ReadData.ReadInt(bytes, ref offset);
        ushort clothId = ReadData.ReadUshort(bytes, ref offset);
        byte faceId = ReadData.ReadByte(bytes, ref offset);
        byte gender = ReadData.ReadByte(bytes, ref offset);
        float posX = ReadData.ReadFloat(bytes, ref offset);
        float posY = ReadData.ReadFloat(bytes, ref offset);
        DirectionType direction = (DirectionType)ReadData.ReadInt(bytes, ref offset);
        int flags = ReadData.ReadInt(bytes, ref offset);
        string name = ReadData.ReadString(bytes, ref offset, StringLeng.NAME_LEN);
        Entity entity = Kernel<WorldManager>.Instance().map.GetEntity(entityInstanceId);
        if (null != entity)
        {
            MyDebug.LogError(string.Format("收到玩家进入地图消息，但是地图上已存在实体[id = {0}, name = {1}]！", entityInstanceId, name));
            return;
        }

        PlayerParam param = new PlayerParam();
        param.instanceId = entityInstanceId;
        param.templateID = heroTemplateId;
        param.ClothId = clothId;
        param.FaceId = faceId;
        param.Gender = gender;
        param.pos = new Vector2(posX, posY);
        param.direction = direction;
        param.name = name;
        param.flags = flags;
        Kernel<WorldManager>.Instance().map.CreateEntity(EntityType.Player, param);
    }

    /// <summary>
    /// Spawns a monster. The layout is shorter than Hero_EnterMap, with no cloth, face, gender or
    /// flags, and an id already on the map is logged and skipped.
    /// </summary>
    private void Monster_EnterMap(byte[] bytes)
    {
        int offset = 0;
        ulong entityInstanceId = ReadData.ReadUlong(bytes, ref offset);
        int heroTemplateId = ReadData.ReadInt(bytes, ref offset);
        float posX = ReadData.ReadFloat(bytes, ref offset);
        float posY = ReadData.ReadFloat(bytes, ref offset);
        DirectionType direction = (DirectionType)ReadData.ReadInt(bytes, ref offset);
        string name = ReadData.ReadString(bytes, ref offset, StringLeng.NAME_LEN);
        Entity entity = Kernel<WorldManager>.Instance().map.GetEntity(entityInstanceId);
        if (null != entity)
        {
            MyDebug.LogError(string.Format("收到怪物进入地图消息，但是地图上已存在实体[id = {0}, name = {1}]！", entityInstanceId, name));
            return;
        }

        MonsterParam param = new MonsterParam();
        param.instanceId = entityInstanceId;
        param.templateID = heroTemplateId;
        param.pos = new Vector2(posX, posY);
        param.direction = direction;
        param.name = name;
        Kernel<WorldManager>.Instance().map.CreateEntity(EntityType.Monster, param);
    }

    /// <summary>
    /// Spawns an NPC with the same layout and duplicate rule as Monster_EnterMap, but as
    /// EntityType.Npc.
    /// </summary>
    private void NPC_EnterMap(byte[] bytes)
    {
        int offset = 0;
        ulong entityInstanceId = ReadData.ReadUlong(bytes, ref offset);
        int heroTemplateId = ReadData.ReadInt(bytes, ref offset);
        float posX = ReadData.ReadFloat(bytes, ref offset);
        float posY = ReadData.ReadFloat(bytes, ref offset);
        DirectionType direction = (DirectionType)ReadData.ReadInt(bytes, ref offset);
        string name = ReadData.ReadString(bytes, ref offset, StringLeng.NAME_LEN);
        Entity entity = Kernel<WorldManager>.Instance().map.GetEntity(entityInstanceId);
        if (null != entity)
        {
            MyDebug.LogError(string.Format("收到 NPC 进入地图消息，但是地图上已存在实体[id = {0}, name = {1}]！", entityInstanceId, name));
            return;
        }

        NPCParam param = new NPCParam();
        param.instanceId = entityInstanceId;
        param.templateID = heroTemplateId;
        param.pos = new Vector2(posX, posY);
        param.direction = direction;
        param.name = name;
        Kernel<WorldManager>.Instance().map.CreateEntity(EntityType.Npc, param);
    }

	/// <summary>
	/// Logs the code and shows a one-button prompt whose text is the language entry at 11500000
	/// plus the error id; for example, error 12 looks up key 11500012. The handlers in this class
	/// route player-facing failures through here.
	/// </summary>
	public void HandleError(int ErrorId)
	{
        MyDebug.Log("ErrorCode--->" + ErrorId);
        Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11500000+ ErrorId), null, null);
    }

    /// <summary>
    /// Same prompt as HandleError but with a different base and no log line; for example, error 3
    /// looks up key 11590003.
    /// </summary>
    public void HandleWebError(int ErrorId)
    {
        Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11590000 + ErrorId), null, null);
    }

    /// <summary>
    /// Reads the target map id and an arrival point and enters that map; the uint id is cast to int
    /// for EnterMap.
    /// </summary>
    void MAP_ChangeRes(byte[] bytes)
    {
        int offset = 0;
        
        uint MapId = ReadData.ReadUint(bytes, ref offset);
        float pointX = ReadData.ReadFloat(bytes, ref offset);
        float pointY = ReadData.ReadFloat(bytes, ref offset);
        Kernel<WorldManager>.Instance().EnterMap((int)MapId, pointX, pointY);
       
    }

	/// <summary>
	/// Adds mission ids from a short-counted list to the master's Accpet set, skipping ids already
	/// present so a repeated sync does not add duplicates.
	/// </summary>
	void Mission_Accept(byte[] bytes)
	{
		Task task =  Map.master.GetTask;
		int offset = 0;
		int len = ReadData.ReadShort(bytes, ref offset);
		for(int i = 0 ; i < len ; i++)
		{
			int id = ReadData.ReadInt(bytes, ref offset);
			if(!task.Accpet.Contains(id))
			{
				task.AddAccpet(id);
			}
		}
	}

	/// <summary>
	/// Unlike Mission_Accept, ids are added to Complete without a duplicate check.
	/// </summary>
	void Mission_Complete(byte[] bytes)
	{
		Task task =  Map.master.GetTask;
		int offset = 0;
		int len = ReadData.ReadShort(bytes, ref offset);
		for(int i = 0 ; i < len ; i++)
		{
			task.Complete.Add(ReadData.ReadInt(bytes, ref offset));
		}
	}

	/// <summary>
	/// Reads the received missions. Each one has an id, a type taken from its config, and always
	/// four target slots of four ints. A slot whose type is 0 is empty and skipped, but its ints
	/// are still read so the offset stays aligned for the next slot and mission.
	/// </summary>
	void Mission_Receive(byte[] bytes)
	{
		Task task =  Map.master.GetTask;
		int offset = 0;
		int len = ReadData.ReadShort(bytes, ref offset);

		for(int i = 0 ; i < len ; i++)//任务数
		{
			Mission mission = new Mission();

			mission.MissionId = ReadData.ReadInt(bytes, ref offset);
			// EMissionType is an alias of eMissionType, so the two casts leave the config value
			// unchanged.
			mission.Missiontype = (eMissionType)((EMissionType)mission.GetConf.MissionType);
			for(int j = 0 ; j < 4 ; j++)
			{

				int type = ReadData.ReadInt(bytes, ref offset);
				int endtype = ReadData.ReadInt(bytes, ref offset);
				int endvalue = ReadData.ReadInt(bytes, ref offset);

                // The wire order is type, end type, end value, start value, while MissionTarget
                // takes the start value before the end value.
                int startvalue = ReadData.ReadInt(bytes, ref offset);
				if(type != 0)
				{
                    mission.Target.Add(new MissionTarget((eMissionTargetType)(EMissionTargetType)type, endtype, startvalue, endvalue));
				}
			}
			task.AddTask(mission);
		}
	}

	/// <summary>
	/// On success it moves the mission from the active list to Complete, copies a nonzero BlackId
	/// from the mission config to WindowMapMain, asks an active WindowTalk for a new task, and
	/// raises IsPlayTaskComplate. A failure shows the error prompt.
	/// </summary>
	void Mission_Submit(byte[] bytes)
	{
		int offset = 0;
		int err = ReadData.ReadInt(bytes, ref offset);
		if(err == 0)
		{
			MyDebug.Log("提交任务成功");
			int missionid = ReadData.ReadInt(bytes, ref offset);

			Map.master.GetTask.ReMove(missionid);
            Map.master.GetTask.Complete.Add(missionid);

            UFramework.CFG_Mission mis = Kernel<ConfigLoaderManager>.Instance().GetMissionConfig(missionid);
            WindowMapMain mapmain = Kernel<UIManager>.Instance().GetWindow<WindowMapMain>("WindowMapMain");
            if (mis.BlackId != 0)
            {
                mapmain.BlackId = mis.BlackId;
            }

			WindowTalk talk = Kernel<UIManager>.Instance().GetWindow<WindowTalk>("WindowTalk");
			if(talk != null && talk.isActiveAndEnabled)
			{
				talk.GetNewTask();
			}
            Map.master.IsPlayTaskComplate = true;
		}
		else
		{
			HandleError(err);
		}

	}


	/// <summary>
	/// Builds the accepted mission with the same four-slot target layout as Mission_Receive,
	/// removes its id from the Accpet set and adds it as an active task.
	/// </summary>
	void Mission_Accept_Res(byte[] bytes)
	{
		int offset = 0;
		int err = ReadData.ReadInt(bytes, ref offset);
		if(err == 0)
		{
			MyDebug.Log("接取任务");
			Mission mission = new Mission();
			mission.MissionId = ReadData.ReadInt(bytes, ref offset);
			mission.Missiontype = (eMissionType)((EMissionType)mission.GetConf.MissionType);
			for(int j = 0 ; j < 4 ; j++)
			{

				int type = ReadData.ReadInt(bytes, ref offset);
				int endtype = ReadData.ReadInt(bytes, ref offset);
				int endvalue = ReadData.ReadInt(bytes, ref offset);
				int startvalue = ReadData.ReadInt(bytes, ref offset);
				if(type != 0)
				{
					mission.Target.Add(new MissionTarget((eMissionTargetType)(EMissionTargetType)type, endtype, startvalue, endvalue));
				}
			}
            Map.master.GetTask.Accpet.Remove(mission.MissionId);
			Map.master.GetTask.AddTask(mission);
		}
		else
		{
			HandleError(err);
		}
	}

	/// <summary>
	/// While a war is in the Start state the payload is queued on the war; otherwise Receive_Syn
	/// applies it at once.
	/// </summary>
	void Mission_Receive_Syn(byte[] bytes)
	{
        MyDebug.Log("收到武将尝试升级消息");
        if (Kernel<WorldManager>.Instance().war.CurState == War.emWarState.Start)
        {
            Kernel<WorldManager>.Instance().war.PushMsg(Protocol.NmMissionReceivedSyn, bytes);
        }
        else
        {
            Receive_Syn(bytes);
        }

	}

	/// <summary>
	/// Success needs no action here; only a nonzero code has an effect, through HandleError.
	/// </summary>
	void Touch_Npc(byte[] bytes)
	{
		int offset = 0;
		int err = ReadData.ReadInt(bytes, ref offset);
		if(err == 0)
		{
		}
		else
		{
			HandleError(err);
		}
	}

	/// <summary>
	/// Sets the master's current phy value. When it equals MaxPhy, the timer field is not read and
	/// SetPhyTime becomes -1; otherwise the next int is read as the timer. Example: phy 100 with
	/// MaxPhy 100 gives SetPhyTime -1, while phy 80 reads the following int.
	/// </summary>
	void PveInfo(byte[] bytes)
	{
		int offset = 0;
		if(Map.master != null)
		{
			Map.master.m_phy = ReadData.ReadInt(bytes, ref offset);
            if (Map.master.m_phy == Map.master.MaxPhy)
            {
                Map.master.SetPhyTime = -1;
                return;
            }
            Map.master.SetPhyTime = ReadData.ReadInt(bytes, ref offset);
		}
	}

	/// <summary>
	/// Parses one mission update with the four-slot target layout and passes it to the task's
	/// Refresh. It returns the mission's Endtalk only when a war is in the Start state, the mission
	/// is complete and the mission's war id equals the current war's id; in every other case it
	/// returns 0. Mission_Receive_Syn ignores the return value.
	/// </summary>
	public int Receive_Syn(byte[] bytes)
	{
		int offset = 0;
		Mission mission = new Mission();
		mission.MissionId = ReadData.ReadInt(bytes, ref offset);
		mission.Missiontype = (eMissionType)((EMissionType)mission.GetConf.MissionType);
		for(int j = 0 ; j < 4 ; j++)
		{
			
			int type = ReadData.ReadInt(bytes, ref offset);
			int endtype = ReadData.ReadInt(bytes, ref offset);
			int endvalue = ReadData.ReadInt(bytes, ref offset);
			int startvalue = ReadData.ReadInt(bytes, ref offset);
			if(type != 0)
			{
				mission.Target.Add(new MissionTarget((eMissionTargetType)(EMissionTargetType)type, endtype, startvalue, endvalue));
			}
		}
		Map.master.GetTask.Refresh(mission);
        if (Kernel<WorldManager>.Instance().war.CurState == War.emWarState.Start && mission.IsComplete && mission.GetConf.Warid == Kernel<WorldManager>.Instance().war.WarTemplet.WarID)
        {
            return mission.GetConf.Endtalk;
        }
        return 0;
	}

    /// <summary>
    /// On success, FromNum selects a slot in the master's unlocked formation list. An index at or
    /// beyond the list count leaves the rest of the payload unread. Otherwise the slot gets a new
    /// Formation with the id read next, its exp, a level derived from that exp, and up to
    /// MAX_FORMATION_FIGHTER_NUMBER fighter ids, where 0 marks an empty place.
    /// </summary>
    void Formation_Active(byte[] bytes)
    {
        int offset = 0;
        int Err = ReadData.ReadInt(bytes, ref offset);
        if (Err == 0)
        {
            int FromNum = ReadData.ReadInt(bytes, ref offset);
            if (Map.master.GetFormation.UnLockList.Count > FromNum)
            {
                Map.master.GetFormation.UnLockList[FromNum].UseFormation = new Formation(ReadData.ReadInt(bytes, ref offset));
                Map.master.GetFormation.UnLockList[FromNum].FormationExp = ReadData.ReadInt(bytes, ref offset);
                // SetFormationLevel runs only after FormationExp is stored, because it takes that
                // stored exp as its input.
                Map.master.GetFormation.UnLockList[FromNum].UseFormation.SetFormationLevel(Map.master.GetFormation.UnLockList[FromNum].FormationExp);
                for (int i = 0; i < StringLeng.MAX_FORMATION_FIGHTER_NUMBER; i++)
                {
                    ulong FighterId = ReadData.ReadUlong(bytes, ref offset);
                    if (FighterId != 0)
                    {
                        Map.master.GetFormation.UnLockList[FromNum].UseFormation.GeneralList.Add(FighterId);
                    }
                }
                // An active WindowBattleArray is sent back only on success; on failure the prompt
                // is shown instead.
                WindowBattleArray window = Kernel<UIManager>.Instance().GetWindow<WindowBattleArray>("WindowBattleArray");
                if (window != null && window.isActiveAndEnabled)
                {
                    window.GoBack();
                }
            }
        }
        else
        {
            WindowBattleArray window = Kernel<UIManager>.Instance().GetWindow<WindowBattleArray>("WindowBattleArray");
            if (window != null && window.isActiveAndEnabled)
            {

                MyDebug.LogError("恢复操作");
            }
            HandleError(Err);
        }
    }

    /// <summary>
    /// This message has no error int. It resets the slot at the received index when that slot
    /// exists and sends an active WindowBattleArray back; an index past the end does nothing.
    /// </summary>
    void Formation_UnActive(byte[] bytes)
    {
        int offset = 0;
        int FromNum = ReadData.ReadInt(bytes, ref offset);
        if (Map.master.GetFormation.UnLockList.Count > FromNum)
        {
            Map.master.GetFormation.UnLockList[FromNum].ResetFormation();
            WindowBattleArray window = Kernel<UIManager>.Instance().GetWindow<WindowBattleArray>("WindowBattleArray");
            if (window != null && window.isActiveAndEnabled)
            {
                window.GoBack();
            }
        }
    }

	/// <summary>
	/// Queued on the war only while the war is in the Start state; in any other state the message
	/// is dropped.
	/// </summary>
	void Formation_AddExp(byte[] bytes)
	{
		if(Kernel<WorldManager>.Instance().war.CurState == War.emWarState.Start)
		{
			Kernel<WorldManager>.Instance().war.PushMsg(Protocol.NmFormationAddexpSyn,bytes);
		}
	}

    /// <summary>
    /// Swaps the Index values of two generals, then asks the general dictionary to swap the entries
    /// at the new indices and updates the WindowGeneralsOrder icons. Both generals must exist,
    /// otherwise nothing changes.
    /// </summary>
    void Swap_Fighter_Index(byte[] bytes)
    {
        int offset = 0;
        int Err = ReadData.ReadInt(bytes, ref offset);
        if (Err == 0)
        {
            ulong FromId = ReadData.ReadUlong(bytes, ref offset);
            ulong ToId = ReadData.ReadUlong(bytes, ref offset);
            GeneralLogic FromGeneral = Map.master.GetGeneralLogicDic.GetValueT(FromId);
            GeneralLogic ToGeneral = Map.master.GetGeneralLogicDic.GetValueT(ToId);
            if (FromGeneral != null && ToGeneral != null)
            {
                // Example: From at index 2 and To at index 5 end with From at 5 and To at 2, and
                // Swap then receives (5, 2).
                ushort TempIndex = FromGeneral.Index;
                FromGeneral.Index = ToGeneral.Index;
                ToGeneral.Index = TempIndex;
                Map.master.GetGeneralLogicDic.Swap(FromGeneral.Index, ToGeneral.Index);
                WindowGeneralsOrder window = Kernel<UIManager>.Instance().GetWindow<WindowGeneralsOrder>("WindowGeneralsOrder");
                if (window != null && window.isActiveAndEnabled)
                {
                    window.SwapIcon(FromGeneral.Index, ToGeneral.Index);
                }
            }
        }
        else
        {
            HandleError(Err);
        }

    }

    /// <summary>
    /// Stores the total count, the unclaimed count and the full flag on the master's mail. The map
    /// window's mail icon is shown only when the total is nonzero.
    /// </summary>
    void Mail_Info(byte[] bytes)
    {
        int offset = 0;
        if (Map.master != null)
        {
            ushort Count = ReadData.ReadUshort(bytes, ref offset);
            ushort NoRecv = ReadData.ReadUshort(bytes, ref offset);
            bool IsFull = ReadData.ReadBool(bytes, ref offset);
            Map.master.GetMail.SetCount(Count,NoRecv,IsFull);
            WindowMapMain m_Window = Kernel<UIManager>.Instance().GetWindow<WindowMapMain>("WindowMapMain");
            if (m_Window != null)
            {
                m_Window.mMailobj.SetActive(!(Count == 0));
            }
        }
    }

    /// <summary>
    /// Replaces the master's mail list. The list is cleared first, then a byte count of Mail
    /// records is parsed, with each Mail constructor advancing the shared offset, and the mail
    /// window is opened.
    /// </summary>
    void Mail_List(byte[] bytes)
    {
        int offset = 0;
        Map.master.GetMail.GetMailList.Clear();
        byte count = ReadData.ReadByte(bytes, ref offset);
        for (int i = 0; i < count; i++)
        {
            Map.master.GetMail.Add(new Mail(bytes, ref offset));
        }
        Kernel<UIManager>.Instance().OpenWindow("WindowMail");
    }


    /// <summary>
    /// Marks the mail whose id comes next as received and refreshes the mail window header; an id
    /// the master does not have is ignored.
    /// </summary>
    void Mail_Recv(byte[] bytes)
    {
        int offset = 0;
        int Err = ReadData.ReadInt(bytes, ref offset);
        if (Err == 0)
        {
            Mail mail = Map.master.GetMail.GetMail(ReadData.ReadInt(bytes, ref offset));
            if (mail != null)
            {

                mail.state = eMailStates.EMailStateRecved;
                WindowMail window = Kernel<UIManager>.Instance().GetWindow<WindowMail>("WindowMail");
                if (window != null && window.enabled)
                {
                    window.UpdateHead();
                }

            }
        }
        else
        {
            HandleError(Err);
        }
    }

    void Mail_Del(byte[] bytes)
    {

    }

    /// <summary>
    /// Parses a formation exp payload handed to it directly, for example after being held on the
    /// war queue. The leading int is read as Err, and when it is 0 the method returns with both
    /// lists empty. Otherwise it reads a fighter id and MAX_FORMATION_GENERAL slot indices, where
    /// -1 marks an unused entry. For each index inside the unlocked list, the slot's AddExp is
    /// called with that leading int, and indices whose AddExp returns true also go into mUpList.
    /// </summary>
    public void Formation_AddExp_War(byte[] bytes)
    {
        mAddExp.Clear();
        mUpList.Clear();
        int offset = 0;
        int Err = ReadData.ReadInt(bytes, ref offset);
        if (Err == 0)
        {
            return;
        }
        ulong FighterId = ReadData.ReadUlong(bytes, ref offset);
        for (int i = 0; i < StringLeng.MAX_FORMATION_GENERAL; i++)
        {
            int Num = ReadData.ReadInt(bytes, ref offset);
            if (Num != -1)
            {
                if (Map.master.GetFormation.UnLockList.Count > Num)
                {
                    if (Err != 0)
                    {
                        mAddExp.Add(Num);
                        
                        if(Map.master.GetFormation.UnLockList[Num].AddExp(Err))
                        {
                             mUpList.Add(Num);
                        }
                        
                    }
                }
            }
          
        }
        // The callback fires only when at least one slot received exp.
        if (mAddExp.Count > 0  && FormationAddExpAction != null)
        {
            FormationAddExpAction(FighterId, mAddExp, mUpList);
        }
    }

    /// <summary>
    /// Returns Map.master, logging an error when no master exists.
    /// </summary>
    public Master GetMaster
    {
        get{
            if (Map.master == null)
            {
                MyDebug.LogError("当前没有主角 程序错误");
                return null;
            }
            return Map.master;
        }
    }

    /// <summary>
    /// Parses one general and its equipped items. Items with instance id 0 are skipped; the rest
    /// are stored on the general, replacing any entry with the same id, and are also added to the
    /// master's package. The general is then added to, or changed in, the master's general
    /// dictionary by instance id and index, and a main fighter's id becomes the master's GeneralId.
    /// </summary>
    void General_List(byte[] bytes)
    {
        int offset = 0;
        GeneralLogic general = ReadGeneralInfo(bytes, ref offset);
        ushort EquipCount = ReadData.ReadUshort(bytes, ref offset);
        for (int i = 0; i < EquipCount; i++)
        {
            ItemBase item = ItemFactory.CreatItem(bytes, ref offset);
            if (item.instanceId != 0)
            {
                if (general.ItemDic.ContainsKey(item.instanceId))
                {
                    general.ItemDic[item.instanceId] = item;
                }
                else
                {
                    general.AddItem(item.instanceId, item);
                }
                GetMaster.GetPackage.AddAndSwap(item);
            }
        }
        if (!GetMaster.GetGeneralLogicDic.ContainsT(general.instanceId))
        {
            GetMaster.GetGeneralLogicDic.Add(general.instanceId, general.Index, general);
        }
        else
        {
            GetMaster.GetGeneralLogicDic.Change(general.instanceId, general.Index, general);
        }
        if(general.isMainFighter)
        {
            GetMaster.GeneralId = general.instanceId;
        }
    }

	/// <summary>
	/// Queued on the war only while the war is in the Start state; otherwise the message is
	/// dropped.
	/// </summary>
	void Fighter_Add_Exp(byte[] bytes)
	{
        MyDebug.Log("收到武将添加经验消息");

        if (Kernel<WorldManager>.Instance().war.CurState == War.emWarState.Start)
        {
            Kernel<WorldManager>.Instance().war.PushMsg(Protocol.NmFighterAddExpSyn, bytes);
        }
	}

    /// <summary>
    /// During a started war the level-up offer is queued on the war; otherwise FightChangeLevel
    /// handles it at once.
    /// </summary>
    void Fighter_LevelUp_Try(byte[] bytes)
    {
        MyDebug.Log("收到武将尝试升级消息");
        if (Kernel<WorldManager>.Instance().war.CurState == War.emWarState.Start)
        {
            Kernel<WorldManager>.Instance().war.PushMsg(Protocol.NmFighterLevelupTrySyn, bytes);
        }
        else
        {
            FightChangeLevel(bytes);
        }
    }

    /// <summary>
    /// Confirms a level-up. An active WindowGeneraAttribute takes priority: it receives the result,
    /// or on error is closed before the prompt appears. Without that window, a success only updates
    /// the general's exp and a failure shows the error prompt.
    /// </summary>
    void Fighter_LevelUp_Try_Result(byte[] bytes)
    {
        MyDebug.Log("收到武将确认升级消息");
        // These defaults of 0 stay in place when Err is nonzero, since the body is not read then.
        ulong instanceId = 0;
        ushort level = 0;
        int exp = 0;

        int offset = 0;
        int Err = ReadData.ReadInt(bytes, ref offset);
        if (Err == 0)
        {
            instanceId = ReadData.ReadUlong(bytes, ref offset);
            level = ReadData.ReadUshort(bytes, ref offset);
            // The exp field is a ushort on the wire and is widened to int here.
            exp = ReadData.ReadUshort(bytes, ref offset);
        }

        WindowGeneraAttribute gi = Kernel<UIManager>.Instance().GetWindow<WindowGeneraAttribute>("WindowGeneraAttribute");
        if (gi != null && gi.isActiveAndEnabled)
        {
            if (Err == 0)
            {
                gi.LevelUpResult(instanceId, level, exp);
            }
            else
            {
                gi.CloseUI();
                HandleError(Err);
            }
            return;
        }
        if (Err != 0)
        {
            HandleError(Err);
            return;
        }
   
        GeneralLogic general;
        general = Map.master.GetGeneralLogicDic.GetValueT(instanceId);
        general.SetExp(exp);
    }

    /// <summary>
    /// Reads the fighter id and the new grade, then lets LevelUpChangeAttr.Initialize read the rest
    /// of the payload. The general must be in the master's dictionary. GradeUp is applied before
    /// the UI step, which goes to LevelUpChangeAttrAction when it is set and otherwise opens
    /// WindowGeneraAdvance in mode 1.
    /// </summary>
    public void FighterGradeLevelUp(byte[] bytes)
    {
        int offset = 0;
        int Err = ReadData.ReadInt(bytes, ref offset);
        if (Err == 0)
        {
            LevelUpChangeAttr change = new LevelUpChangeAttr();
            change.fighterInstancedId = ReadData.ReadUlong(bytes, ref offset);
            change.Grade = ReadData.ReadShort(bytes, ref offset);
            change.Initialize(bytes, ref offset);
            GeneralLogic GeneraLogic = Map.master.GetGeneralLogicDic.GetValueT(change.fighterInstancedId);
            if (GeneraLogic == null)
            {
                MyDebug.LogError("升阶的武将Id 不存在--->" + change.fighterInstancedId);
                return;
            }
            GeneraLogic.GradeUp(change);
            if (LevelUpChangeAttrAction != null)
            {
                LevelUpChangeAttrAction(change);
            }
            else
            {
                Kernel<UIManager>.Instance().OpenWindow("WindowGeneraAdvance", change, null, 1);
            }
        }
        else
        {
            HandleError(Err);
        }
    }

   

    /// <summary>
    /// Like FighterGradeLevelUp, but the payload also carries trans, level and exp before the
    /// attribute block, TransLevelUp replaces GradeUp, and the window opens in mode 2.
    /// </summary>
    public void FighterTransLevelUp(byte[] bytes)
    {
        int offset = 0;
        int Err = ReadData.ReadInt(bytes, ref offset);
        if (Err == 0)
        {
            LevelUpChangeAttr change = new LevelUpChangeAttr();
            change.fighterInstancedId = ReadData.ReadUlong(bytes, ref offset);
            change.Grade = ReadData.ReadShort(bytes, ref offset);
            change.Trans = ReadData.ReadShort(bytes, ref offset);
            change.level = ReadData.ReadUshort(bytes, ref offset);
            change.Exp = ReadData.ReadInt(bytes, ref offset);
            change.Initialize(bytes, ref offset);
            GeneralLogic GeneraLogic = Map.master.GetGeneralLogicDic.GetValueT(change.fighterInstancedId);
            if (GeneraLogic == null)
            {
                MyDebug.LogError("无双的武将Id 不存在--->" + change.fighterInstancedId);
                return;
            }
            GeneraLogic.TransLevelUp(change);
            if (LevelUpChangeAttrAction != null)
            {
                LevelUpChangeAttrAction(change);
            }
            else
            {
                Kernel<UIManager>.Instance().OpenWindow("WindowGeneraAdvance", change,null,2);
            }
        }
        else
        {
            HandleError(Err);
        }
    }

    /// <summary>
    /// Applies Count attribute changes, each an int key cast to BaseAttrType plus an int value,
    /// through AddAttr. For an unknown fighter only the count is read before the method returns.
    /// </summary>
    public void Fighter_Change_Attribute(byte[] bytes)
    {
        int offset = 0;
        ulong FighterId = ReadData.ReadUlong(bytes, ref offset);
        short Count = ReadData.ReadShort(bytes, ref offset);
        GeneralLogic msg = Map.master.GetGeneralLogicDic.GetValueT(FighterId);
        if (msg == null)
        {
            MyDebug.LogError("无双的武将Id 不存在--->" + FighterId);
            return;
        }
        for (int i = 0; i < Count; i++)
        {
            BaseAttrType key = (BaseAttrType)ReadData.ReadInt(bytes, ref offset);
            int value = ReadData.ReadInt(bytes, ref offset);
            msg.AddAttr(key, value);
        }
    }

    /// <summary>
    /// The payload carries only the fighter id; the Life amount passed to AddAttr is fixed at
    /// int.MaxValue.
    /// </summary>
    public void Fighter_Resurrection(byte[] bytes)
    {
        int offset = 0;
        ulong FighterId = ReadData.ReadUlong(bytes, ref offset);
        GeneralLogic msg = Map.master.GetGeneralLogicDic.GetValueT(FighterId);
        if (msg == null)
        {
            MyDebug.LogError("无双的武将Id 不存在--->" + FighterId);
            return;
        }
        msg.AddAttr( BaseAttrType.Life, int.MaxValue);
    }

    /// <summary>
    /// Raises a skill's level only when its id matches the general's first active skill or one of
    /// its two passive skills; any other id is logged. For an unknown general the skill fields are
    /// not read.
    /// </summary>
    public void Skill_LevelUp(byte[] bytes)
    {
        int offset = 0;
        int Err = ReadData.ReadInt(bytes, ref offset);
        if (Err == 0)
        {
            ulong Id = ReadData.ReadUlong(bytes, ref offset);
            GeneralLogic general = Map.master.GetGeneralLogicDic.GetValueT(Id);
            if (general != null)
            {
                int SkillId = ReadData.ReadInt(bytes, ref offset);
                int SkillLevel = ReadData.ReadInt(bytes, ref offset);

                if (general.ActiveSkills[0].ID == SkillId || general.PassiveSkills1.ID == SkillId || general.PassiveSkills2.ID == SkillId)
                {
                    general.LevelUpSkill(SkillId,SkillLevel);
                }
                else
                {
                    MyDebug.LogError("这个武将没有这个技能----》" + SkillId);
                }
            }
        }
        else
        {
            HandleError(Err);
        }

    }

    /// <summary>
    /// Handles a level-up offer. With LevelUpChangeAttrAction set: in auto mode with an active war
    /// it sends an accepting result right away and applies the change to the general; otherwise the
    /// callback receives the change. Without a callback, an open WindowGeneralEquiment and an
    /// active WindowGeneral each play their level animation.
    /// </summary>
    public void FightChangeLevel(byte[] bytes)
	{
		int offset = 0;
        
        LevelUpChangeAttr change = new LevelUpChangeAttr();
        change.fighterInstancedId = ReadData.ReadUlong(bytes, ref offset);
        change.level = ReadData.ReadUshort(bytes, ref offset);
        change.Initialize(bytes, ref offset);
        if (LevelUpChangeAttrAction != null)
        {
            if(War.IsAutoModel && Kernel<WorldManager>.Instance().war.isActive)
            {
                // The accept is sent to the server before the change is applied to the local
                // general.
                Kernel<NetworkManager>.Instance().SendFighter_LevelUp_Try_Result(change.fighterInstancedId, change.level, true);
                GeneralLogic NeedUpLogic = Map.master.GetGeneralLogicDic.GetValueT(change.fighterInstancedId);
                NeedUpLogic.ChangeUp(change);
            }
            else
            {
                LevelUpChangeAttrAction(change);
            }
           
        }
        else
        {

            WindowGeneralEquiment window = Kernel<UIManager>.Instance().GetWindow<WindowGeneralEquiment>("WindowGeneralEquiment");
            if (window != null && window.enabled)
            {
                window.TryLevelShowAnimation(change);
            }
            WindowGeneral generalWindow = Kernel<UIManager>.Instance().GetWindow<WindowGeneral>("WindowGeneral");
            if (generalWindow != null && generalWindow.isActiveAndEnabled)
            {
                generalWindow.TryLevelShowAnimation(change);
            }
        }
	}

    /// <summary>
    /// Reads a fighter id and a ushort level. Level 0 means nothing to report and returns before
    /// the callback.
    /// </summary>
    public void FightChangeExp(byte[] bytes)
    {
        int offset = 0;
        ulong FighterId = ReadData.ReadUlong(bytes, ref offset);
        int Level = ReadData.ReadUshort(bytes, ref offset);
        if (Level == 0)
        {
            return;
        }
        if (ChangeLevelAction != null)
        {
            ChangeLevelAction(FighterId,Level);
        }
    }

    /// <summary>
    /// On success the fighter id comes before the copper total in the payload, and the master's
    /// copper is replaced with that absolute value rather than adjusted by a delta.
    /// </summary>
    public void FighterLevelUp(byte[] bytes)
    {
        int offset = 0;
        
        int Err = ReadData.ReadInt(bytes, ref offset);
        if (Err == 0)
        {
            ulong id = ReadData.ReadUlong(bytes, ref offset);
           
            Map.master.GetCurrency.m_Copper = ReadData.ReadLong(bytes, ref offset);

        }
        else
        {
            HandleError(Err);
        }
    }

	/// <summary>
	/// Reads a group number byte and always MAX_GROUP_FIGHTER_NUMBER fighter ids, zeros included,
	/// and passes them to SetTeam as they are.
	/// </summary>
	public void Fighter_Gandup(byte[] bytes)
	{
        int offset = 0;
        int nuber = ReadData.ReadByte(bytes, ref offset);
        List<ulong> FighterInstanceID = new List<ulong>();
        for (int i = 0; i < StringLeng.MAX_GROUP_FIGHTER_NUMBER; i++)
        {
            FighterInstanceID.Add(ReadData.ReadUlong(bytes, ref offset));
        }
        Map.master.GetTeamLogic.SetTeam(nuber, FighterInstanceID);
	}

    /// <summary>
    /// Sets the active group number from a single byte and refreshes the buttons of an active
    /// WindowTeam.
    /// </summary>
    public void Fightrt_Group_Active(byte[] bytes)
    {
        int offset = 0;
        Map.master.GetTeamLogic.ActiveId = ReadData.ReadByte(bytes, ref offset);
        WindowTeam Window = Kernel<UIManager>.Instance().GetWindow<WindowTeam>("WindowTeam");
        if(Window != null && Window.isActiveAndEnabled)
        {
            Window.UpdateBtn();
        }
    }

    /// 查询他人信息响应
    public void OtherHeroInfoCheckRes(byte[] bytes)
    {
        // Collects a byte-counted list of hero summaries, each with id, template id, name, level,
        // prestige, head icon and cloth, and passes the list to OnOtherHeroInfoChecked when
        // subscribed. A failure is only logged.
        MyDebug.Log("收到查询其他英雄信息的响应");
        int offset = 0;
        int err = ReadData.ReadInt(bytes, ref offset);
        if (0 == err)
        {
            byte cnt = ReadData.ReadByte(bytes, ref offset);
            List<OtherHeroInfo> infos = new List<OtherHeroInfo>();
            for (int i = 0; i < cnt; i++)
            {
                ulong id = ReadData.ReadUlong(bytes, ref offset);
                int heroTid = ReadData.ReadInt(bytes, ref offset);
                string name = ReadData.ReadString(bytes, ref offset, StringLeng.NAME_LEN);
                int level = ReadData.ReadInt(bytes, ref offset);
                int prestige = ReadData.ReadInt(bytes, ref offset);
                short headIcon = ReadData.ReadShort(bytes, ref offset);
                short clothId = ReadData.ReadShort(bytes, ref offset);
                infos.Add(new OtherHeroInfo(id, heroTid, name, level, prestige, headIcon, clothId));
            }
            NetworkManager networkMgr = Kernel<NetworkManager>.Instance();
            if (null != networkMgr.OnOtherHeroInfoChecked)
            {
                networkMgr.OnOtherHeroInfoChecked(infos);
            }
        }
        else
        {
            MyDebug.LogError(string.Format("查询其他玩家信息失败!, 错误码[{0}]", (ErrorCode)err));
        }
    }

    /// 英雄切磋邀请响应
    public void HeroChallengeInviteRes(byte[] bytes)
    {
        // On success only the invited id is read and sent to OnChallengeSendSuccess; a failure
        // shows the error prompt.
        MyDebug.Log("收到英雄切磋邀请响应的消息");
        int offset = 0;
        int err = ReadData.ReadInt(bytes, ref offset);
        if (0 == err)
        {
            ulong invitedId = ReadData.ReadUlong(bytes, ref offset);
            NetworkManager networkMgr = Kernel<NetworkManager>.Instance();
            if (null != networkMgr && null != networkMgr.OnChallengeSendSuccess)
            {
                networkMgr.OnChallengeSendSuccess(invitedId);
            }
        }
        else
        {
            HandleError(err);
        }
    }

    /// 英雄切磋请求撤销响应
    public void HeroChallengeCancelRes(byte[] bytes)
    {
        // A failure is only logged; a success has no client-side effect here.
        int offset = 0;
        int err = ReadData.ReadInt(bytes, ref offset);
        if (0 != err)
        {
            MyDebug.LogError(string.Format("取消切磋请求失败!, 错误码[{0}]", (ErrorCode)err));
        }
    }

    /// 英雄切磋取消邀请推送
    public void HeroChallengeCancelPush(byte[] bytes)
    {
        // Removes the pending invite from this inviter from NetworkManager.NewInfos and then
        // notifies OnChallengeReqCanceled. The loop advances i only when nothing was removed,
        // because RemoveAt shifts later entries down; null entries are removed along the way.
        // Example: [invite from X, null, invite from Y] with Y cancelling ends as [invite from X].
        MyDebug.Log("收到英雄撤回切磋邀请的消息");
        int offset = 0;
        int reason = ReadData.ReadInt(bytes, ref offset);
        ulong inviterId = ReadData.ReadUlong(bytes, ref offset);

        NetworkManager networkMgr = Kernel<NetworkManager>.Instance();
        if (null != networkMgr)
        {
            int i = 0;
            while (i < networkMgr.NewInfos.Count)
            {
                UnreadInfo info = networkMgr.NewInfos[i];
                if (null != info && info.m_proto == Protocol.NmChallengeForwardInviteSyn)
                {
                    int parsePos = 0;
                    // Stored invites keep their raw payload, whose first field is the inviter id,
                    // so it is parsed again with its own separate offset.
                    ulong parseInviterId = ReadData.ReadUlong(info.m_bytes, ref parsePos);
                    if (parseInviterId == inviterId)
                    {
                        networkMgr.NewInfos.RemoveAt(i);
                        continue;
                    }
                }
                else if (null == info)
                {
                    networkMgr.NewInfos.RemoveAt(i);
                    continue;
                }
                ++i;
            }

        }
        
        if (null != networkMgr.OnChallengeReqCanceled)
        {
            networkMgr.OnChallengeReqCanceled(inviterId);
        }


    }

    /// 切磋请求回复响应
    public void HeroChallengeReplyRes(byte[] bytes)
    {
        // The raw payload is handed unparsed to OnChallengeReplyRes.
        MyDebug.Log("收到英雄对切磋邀请的回复响应的消息");
        NetworkManager networkMgr = Kernel<NetworkManager>.Instance();
        if (null != networkMgr && null != networkMgr.OnChallengeReplyRes)
        {
            networkMgr.OnChallengeReplyRes(bytes);
        }
    }

    /// 切磋请求推送
    public void HeroChallengeInvitePush(byte[] bytes)
    {
        // Stores the invite as an UnreadInfo holding the raw bytes, the current Time.time and a
        // time 20 seconds later. HeroChallengeCancelPush later searches this list by inviter id.
        MyDebug.Log("切磋请求推送");
        // 保存（该消息）客户端弹窗提示
        if (null != Kernel<NetworkManager>.Instance())
        {
            Kernel<NetworkManager>.Instance().NewInfos.Add(new UnreadInfo(Protocol.NmChallengeForwardInviteSyn, bytes, Time.time, Time.time + 20f));
        }
    }

    /// 切磋回应推送
    public void HeroChallengeReplyPush(byte[] bytes)
    {
        MyDebug.Log("切磋回应推送");
        int offset = 0;
        // A replyType of 0 is passed as true to OnChallengeReplyed, and any other value as false.
        int replyType = ReadData.ReadInt(bytes, ref offset);
        ulong invitedId = ReadData.ReadUlong(bytes, ref offset);
        NetworkManager networkMgr = Kernel<NetworkManager>.Instance();
        if (null != networkMgr && null != networkMgr.OnChallengeReplyed)
        {
            networkMgr.OnChallengeReplyed(invitedId, 0 == replyType);
        }

    }


    /// <summary>
    /// A success is only logged; a failure shows the error prompt.
    /// </summary>
    public void Chat_Send_Res(byte[] bytes)
    {
        int offset = 0;
        int Err = ReadData.ReadInt(bytes, ref offset);
        if (Err == 0)
        {
            MyDebug.Log("发送成功");
        }
        else
        { 
            HandleError(Err);
        }
    }

	/// <summary>
	/// Reads the chat type and region bytes, then a body that depends on the type. Private and
	/// global messages carry a sender id, a name length byte and a message length short before the
	/// two strings, so those strings are read with lengths from the payload rather than NAME_LEN.
	/// The Ystem type carries only a length and a message, and guild messages read nothing more.
	/// Every type, guild included with empty strings, produces a MsgChat for ChatManager.
	/// </summary>
	public void Chat_Send_Syn(byte[] bytes)
	{
        int offset = 0;
        eChatTypes type = (eChatTypes)ReadData.ReadByte(bytes, ref offset);
        eChatRegion region = (eChatRegion)ReadData.ReadByte(bytes, ref offset);

        ulong FighterId = 0;
		string PlayName = string.Empty;
        string Message = string.Empty;
		switch(type)
		{
            case eChatTypes.EChatTypePrivate:
                {
                     FighterId = ReadData.ReadUlong(bytes, ref offset);
                     byte NameLenth = ReadData.ReadByte(bytes, ref offset);
                     Int16 MessageLenth = ReadData.ReadShort(bytes, ref offset);
                     PlayName = ReadData.ReadString(bytes, ref offset, (int)NameLenth);
                     Message = ReadData.ReadString(bytes, ref offset, (int)MessageLenth);
                }
                break;
            case eChatTypes.EChatTypeGlobal:
                {
                    FighterId = ReadData.ReadUlong(bytes, ref offset);
                    byte NameLenth = ReadData.ReadByte(bytes, ref offset);
                    Int16 MessageLenth = ReadData.ReadShort(bytes, ref offset);
                    PlayName = ReadData.ReadString(bytes, ref offset, (int)NameLenth);
                    Message = ReadData.ReadString(bytes, ref offset, (int)MessageLenth);
                }
                break;
            case eChatTypes.EChatTypeGuild:
                {
                    MyDebug.LogWarning("此频道暂未开放");
                }
                break;
            case eChatTypes.Ystem:
                {
                    Int16 MessageLenth = ReadData.ReadShort(bytes, ref offset);
                    Message = ReadData.ReadString(bytes, ref offset, (int)MessageLenth);
                }
                break;
		}
        MsgChat msg = new MsgChat(type,PlayName,Message);
        Kernel<ChatManager>.Instance().AddMsg(msg);
	}

	/// <summary>
	/// Unequips the item from the general and then from the package. An unknown general returns
	/// before the package is touched.
	/// </summary>
	void Item_Confiscate(byte[] bytes)
	{
		int offset = 0;
		int Err = ReadData.ReadInt(bytes, ref offset);
		if(Err == 0)
		{
			ulong FighterId = ReadData.ReadUlong(bytes, ref offset);
			ulong ItemId = ReadData.ReadUlong(bytes, ref offset);
			GeneralLogic general;
			general = GetMaster.GetGeneralLogicDic.GetValueT(FighterId);
			if(general != null)
			{
				general.UnEquip(ItemId);
			}
			else
			{
				MyDebug.LogError("装备回收 武将里面没有此Id的武将-->" + FighterId);
				return;
			}
			GetMaster.GetPackage.UnEquip(ItemId);

		}
		else
		{
			HandleError(Err);
		}
	}

	/// <summary>
	/// Moves an item to a general. If the package item is already held by another general, it is
	/// removed from that general first. The package's Carry then reassigns it, and the target
	/// general's Carry runs only when both the general and the returned item exist. The package
	/// step runs before the target general check, so it happens even when the target id is unknown.
	/// </summary>
	void Item_Dispense(byte[] bytes)
	{
		int offset = 0;
		int Err = ReadData.ReadInt(bytes, ref offset);
		if(Err == 0)
		{
			ulong FighterId = ReadData.ReadUlong(bytes, ref offset);
			ulong ItemId = ReadData.ReadUlong(bytes, ref offset);
			GeneralLogic general = GetMaster.GetGeneralLogicDic.GetValueT(FighterId);
            ItemBase OldItem = GetMaster.GetPackage.GetItemBase(ItemId);
            if (OldItem != null && OldItem.generalId != 0)
            {
                GeneralLogic OldGeneral = GetMaster.GetGeneralLogicDic.GetValueT(OldItem.generalId);
                OldGeneral.RemoveItem(ItemId);
            }
			ItemBase item = GetMaster.GetPackage.Carry(FighterId, ItemId, false);
			if(general == null)
			{
				MyDebug.LogError("武将里面没有此Id的武将-->" + FighterId);
				return;
			}
			if(item != null && general != null)
			{
				general.Carry(ItemId,item);
			}

		}
		else
		{
			HandleError(Err);
		}
	}

	/// <summary>
	/// Equips through the package with the item id and the package id, then lets the general
	/// refresh its equipment. An unknown general skips both steps.
	/// </summary>
	void Item_Equip(byte[] bytes)
	{
		int offset = 0;
		int Err = ReadData.ReadInt(bytes, ref offset);
		if(Err == 0)
		{
			ulong FighterId = ReadData.ReadUlong(bytes, ref offset);
			ulong ItemId = ReadData.ReadUlong(bytes, ref offset);
			ulong PackageID = ReadData.ReadUlong(bytes, ref offset);
			GeneralLogic general = GetMaster.GetGeneralLogicDic.GetValueT(FighterId);
			if(general == null)
			{
				MyDebug.LogError("获取经验是 武将里面没有此Id的武将-->" + FighterId);
				return;
			}
			GetMaster.GetPackage.Equipment(ItemId,PackageID);
			general.Equipment();
		}
		else
		{
			HandleError(Err);
		}
	}

    /// <summary>
    /// Swaps items between two generals. Item 1 is unequipped from general 1 and item 2 from
    /// general 2. Item 2 is then carried to general 1 when general 1 and item 2 exist, and item 1
    /// is carried to general 2.
    /// </summary>
    void Item_Swap(byte[] bytes)
    {
        int offset = 0;
        int Err = ReadData.ReadInt(bytes, ref offset);
        if (Err == 0)
        {
			ulong FighterId1 = ReadData.ReadUlong(bytes, ref offset);
            ulong FighterId2 = ReadData.ReadUlong(bytes, ref offset);
			ulong ItemId1    = ReadData.ReadUlong(bytes, ref offset);	
            ulong ItemId2    = ReadData.ReadUlong(bytes, ref offset);
            GeneralLogic item1 = GetMaster.GetGeneralLogicDic.GetValueT(FighterId1);
            GeneralLogic item2 = GetMaster.GetGeneralLogicDic.GetValueT(FighterId2);
            ItemBase itemBase1 = GetMaster.GetPackage.GetItemBase(ItemId1);
            ItemBase itemBase2 = GetMaster.GetPackage.GetItemBase(ItemId2);
            if(item1 != null)
            {
                item1.UnEquip(ItemId1);
            }
            if(itemBase2 != null)
            {
                item2.UnEquip(ItemId2);
            }
            if (item1 != null && itemBase2 != null)
            {
                ItemBase SwapItem = GetMaster.GetPackage.Carry(FighterId1, ItemId2, false);
                item1.Carry( ItemId2,SwapItem);
            }
			ItemBase SwapItem1 = GetMaster.GetPackage.Carry(FighterId2, ItemId1, false);
            item2.Carry(ItemId1,SwapItem1);
        }
        else
        {
            HandleError(Err);
        }
    }

	/// <summary>
	/// Uses the item through the package. When UseItem returns true the item is unequipped from the
	/// general; otherwise the general's display is refreshed.
	/// </summary>
	void Item_Use(byte[] bytes)
	{
		int offset = 0;
		int Err = ReadData.ReadInt(bytes, ref offset);
		if(Err == 0)
		{
			ulong ItemId = ReadData.ReadUlong(bytes, ref offset);
			ulong FighterId = ReadData.ReadUlong(bytes, ref offset);
			bool allDead = GetMaster.GetPackage.UseItem(ItemId);
			GeneralLogic general = GetMaster.GetGeneralLogicDic.GetValueT(FighterId);
			if(general == null)
			{
				MyDebug.LogError("获取经验是 武将里面没有此Id的武将-->" + FighterId);
				return;
			}

			if(allDead)
			{
				general.UnEquip(ItemId);
			}
			else
			{
				general.UpdateShow();
			}

		}
		else
		{
			HandleError(Err);
		}
	}

	/// <summary>
	/// Only clears the equip flag on the general's stored item; the item stays in the general's
	/// ItemDic.
	/// </summary>
	void Item_Unequip(byte[] bytes)
	{
		int offset = 0;
		int Err = ReadData.ReadInt(bytes, ref offset);
		if(Err == 0)
		{
			ulong FighterId = ReadData.ReadUlong(bytes, ref offset);
			ulong ItemId = ReadData.ReadUlong(bytes, ref offset);
			GeneralLogic general = GetMaster.GetGeneralLogicDic.GetValueT(FighterId);
			if(general.ItemDic.ContainsKey(ItemId))
			{
				general.ItemDic[ItemId].SetIsEquip = false;
			}

		}
		else
		{
			HandleError(Err);
		}
	}

    /// <summary>
    /// Applies a durability reduction through the package, which returns the holding fighter id, 0
    /// when none holds it, and sets allDead. For a held item with allDead set, an equipment item
    /// first shows a tip naming the general and the item, and then the item is unequipped;
    /// otherwise the general's display is refreshed.
    /// </summary>
    void Item_Durable_Reduce(byte[] bytes)
    {
        int offset = 0;
        ulong instanceId = ReadData.ReadUlong(bytes, ref offset);
        short reduce = ReadData.ReadShort(bytes, ref offset);
        bool allDead = false;
        ulong FighterId = GetMaster.GetPackage.UseItem(instanceId,(int)reduce,ref allDead);
        if (FighterId != 0)
        {
            GeneralLogic general = GetMaster.GetGeneralLogicDic.GetValueT(FighterId);
            if (general == null)
            {
                MyDebug.LogError("物品身上的武器Id不正确-->" + FighterId);
                return;
            }
            if (allDead)
            {
                // The item is looked up before general.UnEquip runs, and its config name is used
                // in the tip.
                ItemBase item = Map.master.GetPackage.GetItemBase(instanceId);
                if (item is ItemEquip)
                {
                    StringBuilder builder = new StringBuilder();
                    Kernel<UIManager>.Instance().OpenWindow("WindowTip", builder.AppendFormat(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400046), general.GetGeneralName(),Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(item.GetBaseConf.NameId)).ToString());
                } 
                
                general.UnEquip(instanceId);
            }
            else
            {
                general.UpdateShow();
            }
        }
    }

	/// <summary>
	/// Moves a package item onto a general in place of FighterItemId. A FighterItemId of 0 means
	/// the general had nothing in that place, so nothing is unequipped before Carry.
	/// </summary>
	void Item_Raplace(byte[] bytes)
	{
		int offset = 0;
		int Err = ReadData.ReadInt(bytes, ref offset);
		if(Err == 0)
		{
			ulong PlayerGeneralId =  ReadData.ReadUlong(bytes, ref offset);
			ulong PackageItemId = ReadData.ReadUlong(bytes, ref offset);
			ulong FighterItemId = ReadData.ReadUlong(bytes, ref offset);
            ItemBase item = GetMaster.GetPackage.SwapPackageToGeneral(PlayerGeneralId, PackageItemId,false,FighterItemId);
			GeneralLogic general = GetMaster.GetGeneralLogicDic.GetValueT(PlayerGeneralId);
			if(general == null)
			{
				MyDebug.LogError("获取经验是 武将里面没有此Id的武将-->" + PlayerGeneralId);
				return;
			}
            if(FighterItemId != 0)
            {
                general.UnEquip(FighterItemId);
            }

			if(item != null && general != null)
			{
                general.Carry(PackageItemId, item);
			}

		}
		else
		{
			HandleError(Err);
		}
	}

    /// <summary>
    /// Moves item 1 from general 1 to general 2 and, when ItemId2 is nonzero, item 2 the other way;
    /// each item's delete flag is passed to the package's Carry. Both generals must exist. Both
    /// unequips run before either Carry. A nonzero error code leads to no action here.
    /// </summary>
    void Item_Transfer(byte[] bytes)
    {
        int offset = 0;
        int Err = ReadData.ReadInt(bytes, ref offset);
        if (Err == 0)
        {
            ulong FighterId1 = ReadData.ReadUlong(bytes, ref offset);
            ulong ItemId1 = ReadData.ReadUlong(bytes, ref offset);
            bool DeleteItem1 = ReadData.ReadBool(bytes, ref offset);
            ulong FighterId2 = ReadData.ReadUlong(bytes, ref offset);
            ulong ItemId2 = ReadData.ReadUlong(bytes, ref offset);
            bool DeleteItem2 = ReadData.ReadBool(bytes, ref offset);
            GeneralLogic general1 = GetMaster.GetGeneralLogicDic.GetValueT(FighterId1);
            GeneralLogic general2 = GetMaster.GetGeneralLogicDic.GetValueT(FighterId2);
            if (general1 == null || general2 == null)
            {
                MyDebug.LogError("收到的武将Id在武将类里面不存在--》mGeneral1:  " + FighterId1 + "   mGeneral2:  " + FighterId2);
                return;
            }
            general1.UnEquip(ItemId1);
            if (ItemId2 != 0)
            {
                general2.UnEquip(ItemId2);
            }
            ItemBase item1 = GetMaster.GetPackage.Carry(FighterId2, ItemId1, DeleteItem1);
            general2.Carry(ItemId1,item1);
            if (ItemId2 != 0)
            {
                ItemBase item2 = GetMaster.GetPackage.Carry(FighterId1, ItemId2, DeleteItem2);
                general1.Carry(ItemId2,item2);
            }

        }
    }



    /// <summary>
    /// Arguments are evaluated left to right, so the first int read is SetRenown's first argument.
    /// </summary>
    void Hero_Renown_Level(byte[] bytes)
    {
        int offset = 0;
        Map.master.SetRenown(ReadData.ReadInt(bytes, ref offset),ReadData.ReadInt(bytes, ref offset));
    }

    /// <summary>
    /// Adds a signed delta to the matching currency. A type outside the five cases changes nothing
    /// but still reaches the notice step. The notice names the currency from the item config row
    /// for that type and is queued on WindowLiftoff.mWait, with one language entry for gains and
    /// another for losses. A zero delta queues nothing. Example: Copper with -50 lowers copper by
    /// 50 and queues the loss text.
    /// </summary>
    void Currency_Change(byte[] bytes)
    {
        int offset = 0;
        eCurrencyType type = (eCurrencyType)ReadData.ReadByte(bytes, ref offset);
        long num = ReadData.ReadLong(bytes, ref offset);
        switch (type)
        {
            case eCurrencyType.Wood:
                {
                    Map.master.GetCurrency.m_Wood = Map.master.GetCurrency.m_Wood + num;
                }
                break;
            case eCurrencyType.Ore:
                {
                    Map.master.GetCurrency.m_Ore = Map.master.GetCurrency.m_Ore + num;
                }
                break;
            case eCurrencyType.SpiritOfJade:
                {
                    Map.master.GetCurrency.m_SpiritOfJade = Map.master.GetCurrency.m_SpiritOfJade + num;
                }
                break;
            case eCurrencyType.Copper:
                {
                    Map.master.GetCurrency.m_Copper = Map.master.GetCurrency.m_Copper + num;
                }
                break;
            case eCurrencyType.Acer:
                {
                    Map.master.GetCurrency.m_Acer = Map.master.GetCurrency.m_Acer + num;
                }
                break;
        }
        UFramework.CFG_OtherItem other = Kernel<ConfigLoaderManager>.Instance().GetOtherItem(1,(int)type);
        StringBuilder StrBuilder = new StringBuilder();
        if (num > 0)
        {
            WindowLiftoff.mWait.Enqueue(StrBuilder.AppendFormat(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400051), Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(other.ItemName), num).ToString());
        }
        else if (num < 0)
        {
            WindowLiftoff.mWait.Enqueue(StrBuilder.AppendFormat(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400052), Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(other.ItemName), num).ToString());
        }
       
    }

    /// <summary>
    /// The received int is passed to SetRenownExp, and the same value is shown in the queued
    /// notice.
    /// </summary>
    void Renown_Add(byte[] bytes)
    {
        int offset = 0;
        int num = ReadData.ReadInt(bytes, ref offset);
        Map.master.SetRenownExp(num);
        StringBuilder StrBuilder = new StringBuilder();
        WindowLiftoff.mWait.Enqueue(StrBuilder.AppendFormat(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400053), num).ToString());
    }

    /// <summary>
    /// The item is read from the package and its name and count go into the notice before Remove
    /// takes it out of the package.
    /// </summary>
    void Item_Del(byte[] bytes)
    {
        int offset = 0;
        ulong instanceId = ReadData.ReadUlong(bytes, ref offset);
        ItemBase item = Map.master.GetPackage.GetItemBase(instanceId);
        StringBuilder StrBuilder = new StringBuilder();
        WindowLiftoff.mWait.Enqueue(StrBuilder.AppendFormat(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400052), Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(item.GetBaseConf.NameId), item.count).ToString());
        GetMaster.GetPackage.Remove(instanceId);
    }

    /// <summary>
    /// Sets the count to the received value; it is an absolute count, not a delta.
    /// </summary>
    void Item_Change_Count(byte[] bytes)
    {
        int offset = 0;
        ulong instanceId = ReadData.ReadUlong(bytes, ref offset);
        int count = ReadData.ReadInt(bytes, ref offset);
        GetMaster.GetPackage.SetItemCount(instanceId, count);
    }

    /// <summary>
    /// On success an active WindowShopBuy finishes the purchase in the UI; a failure shows the
    /// error prompt.
    /// </summary>
    void Shop_Buy(byte[] bytes)
    {
        int offset = 0;
        int Err = ReadData.ReadInt(bytes, ref offset);
        if (Err == 0)
        {
            WindowShopBuy window = Kernel<UIManager>.Instance().GetWindow<WindowShopBuy>("WindowShopBuy");
            if (window != null && window.isActiveAndEnabled)
            {
                window.BuyConnet();
            }
        }
        else
        {
            HandleError(Err);
        }
    }

    /// <summary>
    /// On success an active WindowShopSell finishes the sale in the UI; a failure shows the error
    /// prompt.
    /// </summary>
    void Shop_Sale(byte[] bytes)
    {
        int offset = 0;
        int Err = ReadData.ReadInt(bytes, ref offset);
        if (Err == 0)
        {
            WindowShopSell window = Kernel<UIManager>.Instance().GetWindow<WindowShopSell>("WindowShopSell");
            if( window != null && window.isActiveAndEnabled)
            {
                window.SellConnet();
            }
        }
        else
        {
            HandleError(Err);
        }
    }

    /// <summary>
    /// Parses a whole item with ItemFactory, adds it to the package and queues a gain notice with
    /// its name and count.
    /// </summary>
    void Item_Add(byte[] bytes)
    {
        int offset = 0;
        ItemBase Item = ItemFactory.CreatItem(bytes, ref offset);
        Map.master.GetPackage.AddAndSwap(Item);
        StringBuilder StrBuilder = new StringBuilder();
        WindowLiftoff.mWait.Enqueue(StrBuilder.AppendFormat(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400051), Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(Item.GetBaseConf.NameId), Item.count).ToString());
    }

    /// <summary>
    /// Reads the special pub record: its id, NBFIGHTERCOUNT general ids and an end time, then a
    /// byte-counted list of teams. The first team is added with true and every later team with
    /// false.
    /// </summary>
    void Pub_Quekr(byte[] bytes)
    {
        int offset = 0;
        if (Map.master == null)
        {
            MyDebug.LogError("没有主角不可以创建其他的数据");
            return;
        }
        SpecialPub Pub = new SpecialPub();
        Pub.SpecialPubId = ReadData.ReadInt(bytes,ref offset);
        for (int i = 0; i < StringLeng.NBFIGHTERCOUNT; i++)
        {
            Pub.SpecialGeneral.Add(ReadData.ReadInt(bytes, ref offset));
        }
        Pub.OverTime = ReadData.ReadInt(bytes, ref offset);
        Map.master.m_Sundry.AddSpecialPub(Pub,true);
        byte count = ReadData.ReadByte(bytes,ref offset);
        for (int i = 0; i < count; i++)
        {
            PubTeam team = new PubTeam();
            team.GrpId =  ReadData.ReadInt(bytes, ref offset);
            team.TimeOutSec = ReadData.ReadInt(bytes, ref offset);
            if (i == 0)
            {
                Map.master.m_Sundry.AddTeamPub(team, true);
            }
            else
            {
                Map.master.m_Sundry.AddTeamPub(team, false);
            }
           
        }
    }

    /// <summary>
    /// On success, when type is 0 the pub team with PubId gets its timeout set to Time, and then an
    /// active WindowPub shows the award.
    /// </summary>
    void Pub_Open(byte[] bytes)
    {
        int offset = 0;
        int Err = ReadData.ReadInt(bytes, ref offset);
        if (Err == 0)
        {

            int TempleteID = ReadData.ReadInt(bytes, ref offset);
            byte type = ReadData.ReadByte(bytes, ref offset);
            bool All = ReadData.ReadBool(bytes, ref offset);
            bool UpGrade = ReadData.ReadBool(bytes, ref offset);
            int GetId = ReadData.ReadInt(bytes, ref offset);
            int PubId = ReadData.ReadInt(bytes, ref offset);
            // This local named Time hides UnityEngine.Time for the rest of the method.
            int Time = ReadData.ReadInt(bytes, ref offset);
            if (type == 0)
            {
                //头牌
                PubTeam mpub = Map.master.m_Sundry.GetPubTeam(PubId);
                if (mpub != null)
                {
                    mpub.TimeOutSec = Time;
                }
            }
            WindowPub window = Kernel<UIManager>.Instance().GetWindow<WindowPub>("WindowPub");
            if(window != null && window.isActiveAndEnabled)
            {
                window.ShowAward(UpGrade, All, GetId);
            }
        }
        else
        {
            HandleError(Err);
        }
    }

    /// <summary>
    /// Same leading layout as Pub_Quekr, but without the team list that follows.
    /// </summary>
    void Pub_Update(byte[] bytes)
    {
        int offset = 0;
        if (Map.master == null)
        {
            MyDebug.LogError("没有主角不可以创建其他的数据");
            return;
        }
        SpecialPub Pub = new SpecialPub();
        Pub.SpecialPubId = ReadData.ReadInt(bytes, ref offset);
        for (int i = 0; i < StringLeng.NBFIGHTERCOUNT; i++)
        {
            Pub.SpecialGeneral.Add(ReadData.ReadInt(bytes, ref offset));
        }
        Pub.OverTime = ReadData.ReadInt(bytes, ref offset);
        Map.master.m_Sundry.AddSpecialPub(Pub,true);
    }

	/// <summary>
	/// Type 0 means connected: the server info is saved, the request sequence is reset to 0, the
	/// account JSON is sent as an auth request, and a heartbeat is created if none exists. Any
	/// other type tries to reconnect to the server whose Num matches login.GetServerNum, then logs
	/// the reason for types 1 and 2.
	/// </summary>
	public void ConnectCallBack(string str,int type)
	{
        // Refills the Msg pool with 40 wrappers when it is empty, on every connect callback
        // whatever the type.
        if (Free.Count == 0)
        {
            for (int i = 0; i < 40; i++)
            {
                Free.Enqueue(new Msg());
            }
        }
		if(type == 0)
		{
			MyDebug.Log("连接游戏服务器成功");
			Kernel<WorldManager>.Instance().login.SaveServeInfoToLocation();
			MyDebug.Log("连接游戏->1");
			// seq is reset before the auth request is written and sent.
			ReqSendToServerHandler.seq = 0;
			MyDebug.Log("连接游戏->2");
			PackageBody.Reset();
			PackageBody.WriteString(Kernel<WorldManager>.Instance().login.AcctInfoJson);
			MyDebug.Log("连接游戏->3");
			Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmAccountidAuthReq);
			MyDebug.Log("连接游戏->4");
            // Created only when absent; DisconnectCallBack sets it to null, so each new connection
            // gets a fresh heartbeat.
            if (m_Heart == null)
            {
                m_Heart = new HeartBeat(1,30.0f);
            }
		}
		else
		{
            Login login = Kernel<WorldManager>.Instance().login;
            if (login != null)
            {
                // The server is chosen by matching Num to the number the login object reports; if
                // none matches, no reconnect is attempted.
                ServerInfo mServerinfo = login.mServerList.Find((ServerInfo info) => { return info.Num == login.GetServerNum(); });
                if (mServerinfo != null)
                {
                    Kernel<NetworkManager>.Instance().ConnectTo(mServerinfo.Ip, (int)mServerinfo.Port);
                }
            }
			switch(type)
			{
				case 1:
					MyDebug.LogWarning("游戏服务器拒绝连接:" + str);
					break;
				case 2:
					MyDebug.LogWarning("Socket连接错误错误码：" + str);
					break;
			}
		}
	}

    /// <summary>
    /// Drops the heartbeat on every disconnect. Type 0 stops there; other types log the reason for
    /// types 1 and 2 and reconnect to the same saved server as ConnectCallBack.
    /// </summary>
    public void DisconnectCallBack(string str,int type)
    {
        m_Heart = null;
        if (type != 0)
        {
            switch (type)
            {
                case 1:
                    MyDebug.LogWarning("游戏服务器断开连接:" + str);
                    break;
                case 2:
                    MyDebug.LogWarning("Socket断开错误错误码：" + str);
                    break;
            }

            Login login = Kernel<WorldManager>.Instance().login;
            if (login != null)
            {
                ServerInfo mServerinfo = login.mServerList.Find((ServerInfo info) => { return info.Num == login.GetServerNum(); });
                if (mServerinfo != null)
                {
                    Kernel<NetworkManager>.Instance().ConnectTo(mServerinfo.Ip, (int)mServerinfo.Port);
                }
            }
        }
    }

    /// <summary>
    /// Only queues the message. No handler runs here, so handlers run on whichever thread calls
    /// UpdateMyself.
    /// </summary>
    public void ReceiveCallBack(short msgid,byte[] bytes,int aa)
	{
        Msg msg = GetMsg();
        msg.msgid = msgid;
        msg.bytes = bytes;
        WaitFor.Enqueue(msg);
        IsGetMsg = true;
	}

	/// <summary>
	/// Heartbeat first: when one is due, an empty body is sent with the heartbeat's message id.
	/// Next, any received traffic resets the heartbeat timer. Finally every queued message is
	/// handled in arrival order, and the loop runs until WaitFor is empty, so messages queued while
	/// it runs are handled in the same call.
	/// </summary>
	public void UpdateMyself()
    {
        if (m_Heart != null && m_Heart.IsSendUpdate())
        {
            // PackageBody is reset so the heartbeat goes out with an empty body.
            PackageBody.Reset();
            Kernel<NetworkManager>.Instance().SendToGame((ushort)m_Heart.GetMsgId());
        }
        if (IsGetMsg)
        {
            if (m_Heart != null)
            {
                m_Heart.ResetTime();
            }
            IsGetMsg = false;
        }
        while (WaitFor.Count != 0)
        {
            Msg msg = WaitFor.Dequeue();

// Every handled message is logged as a warning with its numeric id and its Protocol name.
MyDebug.LogWarning(msg.msgid + "---------" + (Protocol)msg.msgid);
			switch ((Protocol)msg.msgid)
			{
				
				case Protocol.NmAccountidAuthRes:
					AccountId_Auth(msg.bytes);
					break;
				case Protocol.NmRoleKickedSyn:
					Role_Kicked(msg.bytes);
					break;
				case Protocol.NmRoleListSyn:
					Role_List(msg.bytes);
					break;
				case Protocol.NmRoleCreateRes:
					Role_Create(msg.bytes);
					break;
				case Protocol.NmRoleDeleteRes:
					Role_Delete(msg.bytes);
					break;
				case Protocol.NmRoleSelectRes:
					Role_Select(msg.bytes);
					break;
                case Protocol.NmOtherRoleUpdatePropsSyn:
                    OtherPlayerPropsUpdate(msg.bytes);
                    break;
				case Protocol.NmRoleUpdatePropsSyn:
					MasterPropsUpdate(msg.bytes);
					break;
                case Protocol.NmGeneralListSyn:
                    General_List(msg.bytes);
                    break;
				case Protocol.NmRoleGameinSyn:
					Role_GameIn(msg.bytes);
					break;
				case Protocol.NmEntityTeleportRes:
					Entity_Teleport(msg.bytes);
					break;
				case Protocol.NmMapMoveStartRes:
					Entity_StartMove(msg.bytes);
					break;
                case Protocol.NmMapMoveStopRes:
                    Entity_StopMove(msg.bytes);
                    break;
                case Protocol.NmMapMoveFixedRes:
                    Entity_MoveFixed(msg.bytes);
                    break;
                case Protocol.NmEntityLeavemapRes:
                    Entity_LeaveMap(msg.bytes);
                    break;
                case Protocol.NmHeroEntermapRes:
                    Hero_EnterMap(msg.bytes);
                    break;
                case Protocol.NmMonsterEntermapRes:
                    Monster_EnterMap(msg.bytes);
                    break;
                case Protocol.NmNpcEntermapRes:
                    NPC_EnterMap(msg.bytes);
                    break;
				case Protocol.NmMissionAcceptListSyn:
					Mission_Accept(msg.bytes);
					break;
				case Protocol.NmMissionCompletedListSyn:
					Mission_Complete(msg.bytes);
					break;
				case Protocol.NmMissionReceivedListSyn:
					Mission_Receive(msg.bytes);
					break;
				case Protocol.NmMissionSubmitRes:
					Mission_Submit(msg.bytes);
					break;
				case Protocol.NmMissionAcceptRes:
					Mission_Accept_Res(msg.bytes);
					break;
				case Protocol.NmMissionReceivedSyn:
					Mission_Receive_Syn(msg.bytes);
					break;
				case Protocol.NmTouchNpcRes:
					Touch_Npc(msg.bytes);
					break;
				case Protocol.NmPveInfoSyn:
					PveInfo(msg.bytes);
					break;
                case Protocol.NmMailInfoSyn:
                    Mail_Info(msg.bytes);
                    break;
                case Protocol.NmMailListRes:
                    Mail_List(msg.bytes);
                    break;
                case Protocol.NmMailRecvRes:
                    Mail_Recv(msg.bytes);
                    break;
                case Protocol.NmMailDelRes:
                    Mail_Del(msg.bytes);
                    break;
                case Protocol.NmChangeMapRes:
					MAP_ChangeRes(msg.bytes);
					break;
                case Protocol.NmFighterLevelupTrySyn:
                    Fighter_LevelUp_Try(msg.bytes);
                    break;
                case Protocol.NmFighterLevelupTryResultRes:
                    Fighter_LevelUp_Try_Result(msg.bytes);
                    break;
                case Protocol.NmFighterAddExpSyn:
                    Fighter_Add_Exp(msg.bytes);
                    break;
                case Protocol.NmFighterLevelupRes:
                    FighterLevelUp(msg.bytes);
                    break;
                case Protocol.NmFighterGradeLevelupRes:
                    FighterGradeLevelUp(msg.bytes);
                    break;
                case Protocol.NmFighterTransLevelupRes:
                    FighterTransLevelUp(msg.bytes);
                    break;
                case Protocol.NmFighterChangeAttributeSyn:
                    Fighter_Change_Attribute(msg.bytes);
                    break;
                case Protocol.NmFighterResurrectionSyn:
                    Fighter_Resurrection(msg.bytes);
                    break;
                case Protocol.NmWarPassedSyn:
                    PassedWarSync(msg.bytes);
                    break;
				case Protocol.NmFormationActiveRes:
					Formation_Active(msg.bytes);
					break;
				case Protocol.NmFormationUnactiveRes:
					Formation_UnActive(msg.bytes);
					break;
				case Protocol.NmFormationAddexpSyn:
					Formation_AddExp(msg.bytes);
					break;
				
				case Protocol.NmFighterDeadSyn:
					WarFighterDead(msg.bytes);
					break;

				case Protocol.NmSkillLevelupRes:
					Skill_LevelUp(msg.bytes);
					break;
       
				case Protocol.NmFighterGandupRes:
					Fighter_Gandup(msg.bytes);
					break;
				case Protocol.NmFighterGroupActiveRes:
					Fightrt_Group_Active(msg.bytes);
					break;
				case Protocol.NmWarReconnectSyn:
					War_Reconnect(msg.bytes);
					break;
                case Protocol.NmWarStartSyn:
                    War_Start(msg.bytes);
                    break;
                case Protocol.NmPveStartRes:
                    Pve_Start(msg.bytes);
                    break;
				case Protocol.NmWarEnemyFightersSyn:
					WarEnemySyn(msg.bytes);
					break;
				case Protocol.NmWarReinforcementFightersSyn:
					WarReinForcementFightersSyn(msg.bytes);
					break;
				case Protocol.NmWarBeginRoundRes:
					War_Begin_Round(msg.bytes);
					break;
				case Protocol.NmWarNextRoundRes:
					War_Next_Round(msg.bytes);
					break;
				case Protocol.NmWarRoundGiveupRes:
					War_Round_Giveup(msg.bytes);
					break;
				case Protocol.NmWarMoveRes:
					War_Move(msg.bytes);
					break;
				case Protocol.NmWarIdleRes:
					War_General_Idle(msg.bytes);
					break;
				case Protocol.NmWarFightRes:		
					War_Fight_Res(msg.bytes);
					break;
                case Protocol.NmWarMoveFightRes:
                    War_Fight_Move_Res(msg.bytes);
                    break;
				case Protocol.NmWarEndRes:
					War_End(msg.bytes);
					break;
				case Protocol.NmBuffAddSyn:
					Buff_Add(msg.bytes);
					break;
               
				case Protocol.NmBuffDelSyn:
					Buff_Del(msg.bytes);
					break;
                case Protocol.NmBuffActiveEffectSyn:
					Buff_Active_Effect(msg.bytes);
					break;
                case Protocol.NmWarFightEndSyn:
                    War_Fight_End(msg.bytes);
                    break;
				case Protocol.NmItemConfiscateRes:
					Item_Confiscate(msg.bytes);
					break;
				case Protocol.NmItemDispenseRes:
					Item_Dispense(msg.bytes);
					break;
				case Protocol.NmItemEquipRes:
					Item_Equip(msg.bytes);
					break;
                case Protocol.NmItemSwapRes:
                    Item_Swap(msg.bytes);
                    break;
				case Protocol.NmItemUnequipRes:
					Item_Unequip(msg.bytes);
					break;
               
                case Protocol.NmItemDurableReduceSyn:
                    Item_Durable_Reduce(msg.bytes);
                    break;
                case Protocol.NmItemDelSyn:
                    Item_Del(msg.bytes);
                    break;
                case Protocol.NmItemChangeCountSyn:
                    Item_Change_Count(msg.bytes);
                    break;
                case Protocol.NmItemReplaceRes:
                    Item_Raplace(msg.bytes);
                    break;
                case Protocol.NmHeroRenownLevelupSyn:
                    Hero_Renown_Level(msg.bytes);
                    break;
                case Protocol.NmCurrencyChangeSyn:
                    Currency_Change(msg.bytes);
                    break;
                case Protocol.NmRenownAddSyn:
                    Renown_Add(msg.bytes);
                    break;
                case Protocol.NmShopBuyRes:
                    Shop_Buy(msg.bytes);
                    break;
                case Protocol.NmShopSaleRes:
                    Shop_Sale(msg.bytes);
                    break;
                case Protocol.NmItemAddSyn:
                    Item_Add(msg.bytes);
                    break;
                case Protocol.NmPubQuerySyn:
                      Pub_Quekr(msg.bytes);
                    break;
                case Protocol.NmPubOpenRes:
                    Pub_Open(msg.bytes);
                    break;
                case Protocol.NmPubUpdateSyn:
                      Pub_Update(msg.bytes);
                    break;
                case Protocol.NmQueryRoleBaseInfoRes:
                    OtherHeroInfoCheckRes(msg.bytes);
                     break;
                case Protocol.NmChallengeInviteRes:
                    HeroChallengeInviteRes(msg.bytes);
                     break;
                case Protocol.NmChallengeReplyRes:
                    HeroChallengeReplyRes(msg.bytes);
                     break;
                case Protocol.NmChallengeCancelRes:
                    HeroChallengeCancelRes(msg.bytes);
                     break;
                case Protocol.NmChallengeForwardInviteSyn:
                    HeroChallengeInvitePush(msg.bytes);
                     break;
                case Protocol.NmChallengeForwardReplySyn:
                    HeroChallengeReplyPush(msg.bytes);
                     break;
                case Protocol.NmChallengeForwardCancelSyn:
                    HeroChallengeCancelPush(msg.bytes);
                      break;
                case Protocol.NmChatSendChatRes:
                      Chat_Send_Res(msg.bytes);
                      break;
                case Protocol.NmChatSendChatSyn:
                      Chat_Send_Syn(msg.bytes);
                      break;
                // 营帐相关
                case Protocol.NmCampsiteQueryRes:
                    CampViewRes(msg.bytes);
                    break;
                case Protocol.NmCampsiteReportRes:
                    CampBattleReportRes(msg.bytes);
                    break;
                case Protocol.NmCampsiteCampingRes:
                    CampCampingRes(msg.bytes);
                    break;
                case Protocol.NmCampsiteDiscampingRes:
                    CampStrikeCampingRes(msg.bytes);
                    break;
                case Protocol.NmCampsiteUpgradeRes:
                    CampUpgradeRes(msg.bytes);
                    break;
                case Protocol.NmCampsiteFireRes:
                    CampPlunderRes(msg.bytes);
                    break;
                case Protocol.NmCampsiteBaseinfoSyn:
                    CampBaseInfoSyn(msg.bytes);
                    break;
                case Protocol.NmCampsiteUpdateSyn:
                    CampSelfUpdateSyn(msg.bytes);
                    break;
                case Protocol.NmCampsiteWarReportSyn:
                    CampBattleReportSyn(msg.bytes);
                    break;
                // Ids with no case are logged and dropped.
                default:
                    MyDebug.LogError("收到无效的协议号+" + (Protocol)msg.msgid);
                    break;
			}
        }
    }

    /// <summary>
    /// Takes a pooled Msg, or creates a new one when the pool is empty.
    /// </summary>
    Msg GetMsg()
    {
        if (Free.Count == 0)
        {
            return new Msg();
        }
        else
        {
            return Free.Dequeue();
        }
    }

    /// <summary>
    /// Reads a fighter id, then x and y as uints, and wraps them without checking them.
    /// </summary>
    public WarFighterInfo CreateWarFighterInfo(byte[] bytes, ref int offset)
    {
        ulong fighterInsId = ReadData.ReadUlong(bytes, ref offset);
        uint x = ReadData.ReadUint(bytes, ref offset);
        uint y = ReadData.ReadUint(bytes, ref offset);
        return new WarFighterInfo(fighterInsId, x, y);
    }

    /// <summary>
    /// Reads the attacker half of a fight record in fixed order and ends with the defender's id. It
    /// is static and touches no instance state, so it can read any buffer at any offset.
    /// </summary>
    public static FightBase ReadFightBase(byte[] bytes, ref int offset)
    {
        ulong atkFighterInsId = ReadData.ReadUlong(bytes, ref offset);
        uint atkSkillTID = ReadData.ReadUint(bytes, ref offset);
        WarCampType atkCamp = (WarCampType)ReadData.ReadInt(bytes, ref offset);
        bool isAtkRemote = ReadData.ReadBool(bytes, ref offset);
        bool isAtkCritical = ReadData.ReadBool(bytes, ref offset);
        bool isAtkDoubleHit = ReadData.ReadBool(bytes, ref offset);
        bool isAtkCritical2 = ReadData.ReadBool(bytes, ref offset);
        bool isTransposition = ReadData.ReadBool(bytes, ref offset);
        bool isBeatbackTarget = ReadData.ReadBool(bytes, ref offset);
        bool isAtkDead = ReadData.ReadBool(bytes, ref offset);  
        uint atkSuckBloodValue = ReadData.ReadUint(bytes, ref offset);
        uint atkSuckBloodValue2 = ReadData.ReadUint(bytes, ref offset);
        ulong dfsFighterInsId = ReadData.ReadUlong(bytes, ref offset);
        if (isAtkDead) { MyDebug.Log("此次比试消息中攻方死亡!"); }
        return new FightBase(atkFighterInsId, atkSkillTID, atkCamp, isAtkRemote, isAtkCritical, isAtkDoubleHit, isAtkCritical2, isTransposition, isBeatbackTarget, isAtkDead, atkSuckBloodValue, atkSuckBloodValue2, dfsFighterInsId);
    }

    /// <summary>
    /// Always reads MAX_BUFF_EFFECT_NUMBER pairs of a ushort type and an int value, whatever
    /// activeEffectCount says; the count is stored alongside the full array.
    /// </summary>
    public static FighterBuffInfo ReadFighterBuffInfo(byte[] bytes, ref int offset)
    {
        ulong fighterInstanceID = ReadData.ReadUlong(bytes, ref offset);
        uint buffTemplateId = ReadData.ReadUint(bytes, ref offset);
        uint livedRoundCount = ReadData.ReadUint(bytes, ref offset);
        byte activeEffectCount = ReadData.ReadByte(bytes, ref offset);
        FighterBuffInfo.BuffEffectInfo[] activeEffects = new FighterBuffInfo.BuffEffectInfo[StringLeng.MAX_BUFF_EFFECT_NUMBER];
        for (int i = 0; i < StringLeng.MAX_BUFF_EFFECT_NUMBER; i++)
        {
            ushort effectType = ReadData.ReadUshort(bytes, ref offset);
            int effectValue = ReadData.ReadInt(bytes, ref offset);
            activeEffects[i] = new FighterBuffInfo.BuffEffectInfo(effectType, effectValue);
        }
        return new FighterBuffInfo(fighterInstanceID, buffTemplateId, livedRoundCount, activeEffectCount, activeEffects);
    }

    /// <summary>
    /// Reads the defender record: the id and the remote, dead and dodge flags, then two blocks of
    /// dodge, life change and bounce, and two blocks of respond, critical, attacker life change,
    /// suck blood and bounce. Dead is read before dodge, but the constructor takes dodge first.
    /// </summary>
    public static FightData ReadFightData(byte[] bytes, ref int offset)
    {
        ulong dfsInstanceId = ReadData.ReadUlong(bytes, ref offset);
        bool isDfsRemote = ReadData.ReadBool(bytes, ref offset);
        bool isDfsDead = ReadData.ReadBool(bytes, ref offset);
        bool isDfsDodge = ReadData.ReadBool(bytes, ref offset);
        if (isDfsDead) { MyDebug.Log("此次比试消息中守方死亡!"); }
        int dfsLifeChange = ReadData.ReadInt(bytes, ref offset);       
        uint dfsBounceDamage = ReadData.ReadUint(bytes, ref offset);
        bool isDfsDodge2 = ReadData.ReadBool(bytes, ref offset);
        int dfsLifeChange2 = ReadData.ReadInt(bytes, ref offset);  
        uint dfsBounceDamage2 = ReadData.ReadUint(bytes, ref offset);

        bool isDfsRespond = ReadData.ReadBool(bytes, ref offset);
        bool isDfsCritical = ReadData.ReadBool(bytes, ref offset);
        int atkLifeChange = ReadData.ReadInt(bytes, ref offset);
        uint dfsSuckBloodValue = ReadData.ReadUint(bytes, ref offset);
        uint atkBounceDamage = ReadData.ReadUint(bytes, ref offset);

            bool isDfsRespond2 = ReadData.ReadBool(bytes, ref offset);
            bool isDfsCritical2 = ReadData.ReadBool(bytes, ref offset);
            int atkLifeChange2 = ReadData.ReadInt(bytes, ref offset);
            uint dfsSuckBloodValue2 = ReadData.ReadUint(bytes, ref offset);
            uint atkBounceDamage2 = ReadData.ReadUint(bytes, ref offset);
            return new FightData(dfsInstanceId, isDfsRemote, isDfsDodge, isDfsDead, dfsLifeChange, dfsBounceDamage, isDfsDodge2, dfsLifeChange2, dfsBounceDamage2, isDfsRespond, isDfsCritical, atkLifeChange, dfsSuckBloodValue, atkBounceDamage, isDfsRespond2, isDfsCritical2, atkLifeChange2, dfsSuckBloodValue2, atkBounceDamage2);
    }

    /// <summary>
    /// Reads a general: ids, attributes through GeneralAttrs.CreatGeneralAttr, index, main flag,
    /// face and cloth, then three skill ids and the skill points. A nonzero template id creates
    /// ActiveSkills and sets NormalSkill from the config's default skill. A skill id of 0 means
    /// none; the active id is added to ActiveSkills and the two passive ids fill PassiveSkills1 and
    /// PassiveSkills2.
    /// </summary>
    public GeneralLogic ReadGeneralInfo(byte[] bytes, ref int offset)
    {
        GeneralLogic general = new GeneralLogic();
        general.instanceId = ReadData.ReadUlong(bytes, ref offset);
        general.TempletID  = (int)ReadData.ReadUint(bytes, ref offset);

        general.Attr =  GeneralAttrs.CreatGeneralAttr(bytes,ref offset);
        general.Index = ReadData.ReadUshort(bytes, ref offset);

        general.isMainFighter  = ReadData.ReadBool(bytes, ref offset);
        general.FaceId = ReadData.ReadShort(bytes, ref offset);
        general.ClothId = ReadData.ReadShort(bytes, ref offset);
        if (general.TempletID != 0)
        {
            general.ActiveSkills = new List<UFramework.CFG_Skill>();
           UFramework.CFG_General CFG_G =  Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(general.TempletID);
           if (CFG_G != null)
           {
               UFramework.CFG_Skill Skill = Kernel<ConfigLoaderManager>.Instance().GetActiveSkillConfig(CFG_G.DefSkillID);
               if (Skill != null)
               {
                   general.NormalSkill = Skill;
               }
           }

        }
        int skillId = ReadData.ReadInt(bytes, ref offset);
        if (skillId != 0)
        {
            UFramework.CFG_Skill skill = Kernel<ConfigLoaderManager>.Instance().GetActiveSkillConfig(skillId);
            if (skill != null)
            {
                general.ActiveSkills.Add(skill);
            }
        }
        skillId = ReadData.ReadInt(bytes, ref offset);
        if (skillId != 0)
        {
            general.PassiveSkills1 = Kernel<ConfigLoaderManager>.Instance().GetPassiveSkillConfig(skillId);
        }
        skillId = ReadData.ReadInt(bytes, ref offset);
        if (skillId != 0)
        {
            general.PassiveSkills2 = Kernel<ConfigLoaderManager>.Instance().GetPassiveSkillConfig(skillId);
        }
        general.skillPoints = ReadData.ReadInt(bytes, ref offset);
        return general;
    }

    /// <summary>
    /// Reads grid x and y, a general, then always MAX_FIGHTER_BAG_LENGTH item records. Null items
    /// and items with id 0 are skipped, and a repeated id replaces the earlier item.
    /// </summary>
    public WarFighterDetail CreateWarFighterDetail(byte[] bytes, ref int offset)
    {
        uint x = ReadData.ReadUint(bytes, ref offset);
        uint y = ReadData.ReadUint(bytes, ref offset);
        GeneralLogic general = ReadGeneralInfo(bytes, ref offset);
        for(int i = 0;i < StringLeng.MAX_FIGHTER_BAG_LENGTH;i++)
        {
            ItemBase SwapItem = ItemFactory.CreatItem(bytes, ref offset);
            if(SwapItem == null || SwapItem.instanceId == 0)
            {
                continue;
            }
            if (general.ItemDic.ContainsKey(SwapItem.instanceId))
            {
                general.ItemDic[SwapItem.instanceId] = SwapItem;
            }
            else
            {
                general.AddItem(SwapItem.instanceId, SwapItem);
            }
        }
        return new WarFighterDetail(general, x, y);
    }

    /// <summary>
    /// Rebuilds a running war after a reconnect. The payload uses fixed arrays of
    /// MAX_FIGHTERS_INWAR entries preceded by counts; every entry is read to keep the offset
    /// aligned, but only the first count entries go into the lists. Own fighters, their states and
    /// skill cooldowns come first, then opponent details and states, own formations, one
    /// reinforcement block kept separate, a second block appended to the opponents, its states, and
    /// finally the buffs.
    /// </summary>
    private void War_Reconnect(byte[] bytes)
    {
        MyDebug.Log("收到战场重连恢复!");
        int offset = 0;
        ulong mapInstanceId = ReadData.ReadUlong(bytes, ref offset);
		uint warTId = ReadData.ReadUint(bytes, ref offset);
		bool isFriendly = ReadData.ReadBool(bytes, ref offset);
		ulong operatorId = ReadData.ReadUlong(bytes, ref offset);
		string resistanceHeroName = ReadData.ReadString(bytes, ref offset, StringLeng.NAME_LEN);
        int currentRoundCount = ReadData.ReadInt(bytes, ref offset);
        ulong nextMoveFighterInsId = ReadData.ReadUlong(bytes, ref offset);
        ulong excludeFighterInsId = ReadData.ReadUlong(bytes, ref offset);
        byte resistanceCount = ReadData.ReadByte(bytes, ref offset);
        List<WarFighterInfo> resistanceInfos = new List<WarFighterInfo>(); 
        for (int i = 0; i < StringLeng.MAX_FIGHTERS_INWAR; ++i )
        {
            WarFighterInfo info = CreateWarFighterInfo(bytes, ref offset);
            // Every own fighter is tagged with the master's name, including entries past
            // resistanceCount that are then discarded.
            info.HeroName = Map.master.entityName;
            if (i < resistanceCount)
            {
                resistanceInfos.Add(info);
            }
        }
        List<bool> resistanceStates = new List<bool>();
        // Own states are kept for every slot and are not cut at resistanceCount.
        for (int i = 0; i < StringLeng.MAX_FIGHTERS_INWAR; i++)
        {
            resistanceStates.Add(ReadData.ReadBool(bytes, ref offset));
        }
        int[] resistanceSkillCD = new int[StringLeng.MAX_FIGHTERS_INWAR];
        for (int i = 0; i < StringLeng.MAX_FIGHTERS_INWAR; i++)
        {
            // Negative cooldowns are logged but kept as received.
            resistanceSkillCD[i] = ReadData.ReadInt(bytes, ref offset);
            if (resistanceSkillCD[i] < 0)
            {
                MyDebug.LogError(string.Format("战场恢复时, 己方第[{0}]个技能CD值为[{1}], 有误,技能CD不应该小于0", i, resistanceSkillCD[i]));
            }
            else
            {
                MyDebug.Log("No."+i+"    CD:"+resistanceSkillCD[i]);
            }
        }
        byte opponentCount = ReadData.ReadByte(bytes, ref offset);
        List<WarFighterDetail> opponentInfos = new List<WarFighterDetail>();
        for (int i = 0; i < StringLeng.MAX_FIGHTERS_INWAR; ++i)
        {
            WarFighterDetail info = CreateWarFighterDetail(bytes, ref offset);
            info.HeroName = resistanceHeroName;
            if (i < opponentCount)
            {
                opponentInfos.Add(info);
            }
        }
        List<bool> opponentStates = new List<bool>();
        for (int i = 0; i < StringLeng.MAX_FIGHTERS_INWAR; i++)
        {
            var state = ReadData.ReadBool(bytes, ref offset);
            if (i < opponentCount)
            {
                opponentStates.Add(state);
            }
        }
        byte formationCount = ReadData.ReadByte(bytes, ref offset);
        // Sized for MAX_HERO_FORMATION_NUMBER and owned by operatorId. Every slot is read, but
        // only the first formationCount slots are unlocked.
        FormationLogic resistanceFormationLogic = new FormationLogic(StringLeng.MAX_HERO_FORMATION_NUMBER, operatorId);
        for (int i = 0; i < StringLeng.MAX_HERO_FORMATION_NUMBER; i++)
        {
            FormationSlot formationSlot = new FormationSlot(i);
            Formation formation = new Formation((int)ReadData.ReadUint(bytes, ref offset));
            formation.FormationLv = ReadData.ReadInt(bytes, ref offset);
            for (int j = 0; j < StringLeng.MAX_FORMATION_FIGHTER_NUMBER; ++j)
            {
                ulong fighterInsId = ReadData.ReadUlong(bytes, ref offset);
                if (fighterInsId > 0)
                {
                    formation.GeneralList.Add(fighterInsId);
                }
            }
            formationSlot.UseFormation = formation;
            if (i < formationCount)
            {
                resistanceFormationLogic.UnLockList.Add(formationSlot);
            }
        }

        //援军
        byte tempOppCount = ReadData.ReadByte(bytes, ref offset);
        List<WarFighterDetail> opponentInfos2 = new List<WarFighterDetail>();
        for (int i = 0; i < StringLeng.MAX_FIGHTERS_INWAR; ++i)
        {
            WarFighterDetail info = CreateWarFighterDetail(bytes, ref offset);
            info.HeroName = resistanceHeroName;
            info.IsReinforcement = true;
            if (i < tempOppCount)
            {
                opponentInfos2.Add(info);
            }
        }
        List<bool> opponentStates2 = new List<bool>();
        for (int i = 0; i < StringLeng.MAX_FIGHTERS_INWAR; i++)
        {
            opponentStates2.Add(ReadData.ReadBool(bytes, ref offset));
        }
        // Second reinforcement block: its fighters are appended to opponentInfos, after the
        // regular opponents.
        byte tempOppCount2 = ReadData.ReadByte(bytes, ref offset);
        for (int i = 0; i < StringLeng.MAX_FIGHTERS_INWAR; ++i)
        {
            WarFighterDetail info = CreateWarFighterDetail(bytes, ref offset);
            info.HeroName = resistanceHeroName;
            info.IsReinforcement = true;
            if (i < tempOppCount2)
            {
                opponentInfos.Add(info);
            }
        }

        // The states of the second block are appended to opponentStates for every slot.
        for (int i = 0; i < StringLeng.MAX_FIGHTERS_INWAR; i++)
        {
            opponentStates.Add(ReadData.ReadBool(bytes, ref offset));
        }

        int buffCount = ReadData.ReadInt(bytes, ref offset);
        MyDebug.Log(string.Format("一共要恢复[{0}]个buff", buffCount));
        List<FighterBuffInfo> buffInfos = new List<FighterBuffInfo>();
        for (int i = 0; i < buffCount; ++i)
        {
            buffInfos.Add(ReadFighterBuffInfo(bytes, ref offset));
        }
        // isFriendly decides the argument order: when true operatorId goes first and the master
        // second, otherwise the master goes first. The next-mover value is scaled by 0.001 into a
        // float, for example 2500 becomes 2.5.
        if (isFriendly)
        {
            Kernel<WorldManager>.Instance().RecoverWar(mapInstanceId, warTId, operatorId, Map.master.instanceId, currentRoundCount, (float)nextMoveFighterInsId * 0.001f, excludeFighterInsId, resistanceInfos, resistanceStates, resistanceSkillCD, opponentInfos2, opponentStates2, opponentInfos, opponentStates, resistanceFormationLogic, buffInfos);
        }
        else
        {
            Kernel<WorldManager>.Instance().RecoverWar(mapInstanceId, warTId, Map.master.instanceId, operatorId, currentRoundCount, (float)nextMoveFighterInsId * 0.001f, excludeFighterInsId, resistanceInfos, resistanceStates, resistanceSkillCD, opponentInfos2, opponentStates2, opponentInfos, opponentStates, resistanceFormationLogic, buffInfos);
        }
    }

    /// <summary>
    /// On success it reads the map instance, war template, both hero ids and both names, and enters
    /// the war; a failure is only logged with the code.
    /// </summary>
    void War_Start(byte[] bytes)
    {
        MyDebug.Log("收到战棋进入战场的消息");
        int offset = 0;
        int err = ReadData.ReadInt(bytes, ref offset);
        if (0 == err)
        {
			ulong mapInsId = ReadData.ReadUlong(bytes, ref offset);
            uint tid = ReadData.ReadUint(bytes, ref offset);
			ulong heroId = ReadData.ReadUlong(bytes, ref offset);
			ulong opponentHeroId = ReadData.ReadUlong(bytes, ref offset);
			string heroName = ReadData.ReadString(bytes, ref offset, StringLeng.NAME_LEN);
			string opponentHeroName = ReadData.ReadString(bytes, ref offset, StringLeng.NAME_LEN);
            MyDebug.Log("进入战场成功!");
			Kernel<WorldManager>.Instance().EnterWar((int)tid, heroId, opponentHeroId, heroName, opponentHeroName);
        }else{
            MyDebug.Log(string.Format("进入战场失败!! 错误码:[{0}]", (ErrorCode)err));
        }
    }

    /// <summary>
    /// Codes 0 and 1 both count as no error; only values above 1 reach HandleError, and negative
    /// values are ignored.
    /// </summary>
    void Pve_Start(byte[] bytes)
    {
        int offset = 0;
        int err = ReadData.ReadInt(bytes, ref offset);
        if(err > 1)
        {
            HandleError(err);
        }
    }
    
    /// <summary>
    /// When a war exists the message is queued on it without any state check.
    /// </summary>
    private void WarFighterDead(byte[] bytes)
    {
        War war = Kernel<WorldManager>.Instance().war;
        if (null == war)
        {
            MyDebug.Log("消息[MSG_FIGHTER_DEAD_SYN]推送过来时, 战棋实例War不存在");
            return;
        }
        war.PushMsg(Protocol.NmFighterDeadSyn, bytes);
    }

    /// <summary>
    /// Creates the enemy generals in the war and builds their formation logic. The enemy hero is
    /// whichever of A and B the master is not, and it supplies the enemy name. Enemies face L when
    /// the master is A and R otherwise. A new FormationLogic is created and initialised while the
    /// first fighter is handled.
    /// </summary>
    private void WarEnemySyn(byte[] bytes)
    {
        War war = Kernel<WorldManager>.Instance().war;
        if (null == war)
        {
            MyDebug.Log("消息[MSG_WAR_BEGIN_ROUNDRes]推送过来时, 战棋实例War不存在");
            return;
        }

        int offset = 0;
        uint oppNumber = ReadData.ReadUint(bytes, ref offset);
        ushort mFormationNumber = ReadData.ReadUshort(bytes, ref offset);
        ulong entityHeroId = Map.master.instanceId == war.HeroInstanceId_A ? war.HeroInstanceId_B : war.HeroInstanceId_A;
        
        for (int i = 0; i < oppNumber; i++)
        {
            WarFighterDetail info = CreateWarFighterDetail(bytes, ref offset);
            
			GeneralParam param = new GeneralParam();
			param.instanceId = info.General.instanceId;
			param.templateID = info.General.TempletID;
			param.heroId = entityHeroId;

			if (Map.master.instanceId == war.HeroInstanceId_A)
			{
				param.heroName = war.HeroName_B;
			}
			else
			{
				param.heroName = war.HeroName_A;
			}
            if(i == 0)
            {
                war.eFormationLogic = new FormationLogic(mFormationNumber,entityHeroId);
                war.eFormationLogic.Init();
            }
			param.attrs          = info.General.Attr;
			param.faceId         = info.General.FaceId;
			param.clothId        = info.General.ClothId;
			param.Items			 = info.General.GetUseItem();
			param.activeSkillTIds = new List<int>();

			for (int j = 0; j < info.General.ActiveSkills.Count; j++)
			{
				param.activeSkillTIds.Add(info.General.ActiveSkills[j].ID);
			}
			param.direction = Map.master.instanceId == war.HeroInstanceId_A ? DirectionType.L : DirectionType.R;
			// Grid x and y are converted to a world position by MapHelper.GetPosByXY.
			param.pos = MapHelper.GetPosByXY((int)info.PosX, (int)info.PosY);
			
			war.CreateEntity(EntityType.General, param);  
        }
        // Formation records follow all fighter records. Each one has an id, a level and
        // MAX_FORMATION_FIGHTER_NUMBER fighter ids, where 0 is empty.
        for (int i = 0; i < mFormationNumber; i++)
        {
            FormationSlot mFormationSolt = new FormationSlot(i);
            Formation mFormation = new Formation(ReadData.ReadInt(bytes, ref offset));
            mFormation.FormationLv = ReadData.ReadInt(bytes, ref offset);
            for (int j = 0; j < StringLeng.MAX_FORMATION_FIGHTER_NUMBER; j++)
            {
                ulong FighterId = ReadData.ReadUlong(bytes, ref offset);
                if (FighterId > 0)
                {
                    mFormation.GeneralList.Add(FighterId);
                }
            }
            mFormationSolt.UseFormation = mFormation;
            war.eFormationLogic.UnLockList.Add(mFormationSolt);
        }
    }
	/// <summary>
	/// Queues the reinforcement list on the war after checking that a world manager and a war
	/// exist.
	/// </summary>
	private void WarReinForcementFightersSyn(byte[] bytes)
	{
        MyDebug.Log("收到战棋同步援军的消息");
		WorldManager manager = Kernel<WorldManager>.Instance();
		if (null == manager)
		{
			MyDebug.Log("消息[MSG_WAR_REINFORCEMENT_FIGHTERS_SYN]推送过来时, 世界管理器WorldManager实例不存在");
			return;
		}
		if (null == manager.war)
		{
			MyDebug.Log("消息[MSG_WAR_REINFORCEMENT_FIGHTERS_SYN]推送过来时, 战棋实例War不存在");
			return;
		}
		manager.war.PushMsg(Protocol.NmWarReinforcementFightersSyn, bytes);
	}

    /// <summary>
    /// Places own fighters at the received grid positions and then starts the round for the acting
    /// hero. isSwap flips the actor: with the master as A, false gives A and true gives B; with the
    /// master as B, false gives B and true gives A. If the war has a start-of-battle plot, the war
    /// enters the UI animation state, and BeginRound runs only when WindowStoryTalk calls back.
    /// </summary>
    void War_Begin_Round(byte[] bytes)
    {
        MyDebug.Log("收到战棋回合开始的消息");
        if (null == Map.master)
        {
            MyDebug.Log("消息[MSG_WAR_BEGIN_ROUNDRes]推送过来时, 主角Mastger不存在");
            return;
        }
        WorldManager worldMgr = Kernel<WorldManager>.Instance();
        if (null == worldMgr)
        {
            MyDebug.Log("消息[MSG_WAR_BEGIN_ROUNDRes]推送过来时, 世界管理器WorldManager实例不存在");
            return;
        }
        War war = worldMgr.war;
        if (null == war)
        {
            MyDebug.Log("消息[MSG_WAR_BEGIN_ROUNDRes]推送过来时, 战棋实例War不存在");
            return;
        }
        int offset = 0;
        bool isSwap = ReadData.ReadBool(bytes, ref offset);
        uint resistanceNumber = ReadData.ReadUint(bytes, ref offset);
        for (int i = 0; i < resistanceNumber; i++)
        {
            ulong fighterInsId = ReadData.ReadUlong(bytes, ref offset);
            uint x = ReadData.ReadUint(bytes, ref offset);
            uint y = ReadData.ReadUint(bytes, ref offset);
			General general = war.GetEntity<General>(fighterInsId);
            if (null != general)
            {
				// 解决己方武将中英雄的名字悬空的BUG
				general.HeroName = war.HeroName_A;
                general.SetXY((int)x, (int)y, true);
            }
			else
			{
				MyDebug.LogError(string.Format("没有找到己方实体[{0}]", fighterInsId));
			}
        }
		ulong operatorId = war.HeroInstanceId_A;
        if (Map.master.instanceId == war.HeroInstanceId_A)
        {
            operatorId = isSwap ? war.HeroInstanceId_B : war.HeroInstanceId_A;
        }
        else
        {
            operatorId = isSwap ? war.HeroInstanceId_A : war.HeroInstanceId_B;
        }
        int plot = Helper.GetPlotDialogue(true, war.WarTemplet.WarID);
        #region 战斗开始对话
        if(plot == 0)
        {
            war.BeginRound(operatorId);
        }
        else
        {
			war.StateBehavior.SwitchState(WarStateBehavior.InnerState.UIAnim);
            // The callback restores the None state before BeginRound, so the round starts outside
            // the animation state.
            Kernel<UIManager>.Instance().OpenWindow("WindowStoryTalk", plot, new Action(()=>{
				war.StateBehavior.SwitchState(WarStateBehavior.InnerState.None);
                war.BeginRound(operatorId);
            }));
        }
        #endregion
	}
	/// <summary>
	/// Queues the next-round result on the war after checking that a world manager and a war exist.
	/// </summary>
	private void War_Next_Round(byte[] bytes)
	{
        MyDebug.Log("收到战棋进入下一个回合的消息");
        WorldManager manager = Kernel<WorldManager>.Instance();
		if(null == manager)
		{
			MyDebug.Log("消息[MSG_WAR_NEXT_ROUNDRes]推送过来时, 世界管理器WorldManager实例不存在");
			return;
		}
		War war = manager.war;
        if (null == war)
        {
            MyDebug.Log("消息[MSG_WAR_NEXT_ROUNDRes]推送过来时, 战棋实例War不存在");
            return;
        }
        war.PushMsg(Protocol.NmWarNextRoundRes, bytes);
	}

    /// <summary>
    /// Queues the give-up result on the current war.
    /// </summary>
    void War_Round_Giveup(byte[] bytes)
    {
        MyDebug.Log("收到战棋放弃本回合的消息");
        Kernel<WorldManager>.Instance().war.PushMsg(Protocol.NmWarRoundGiveupRes, bytes);
    }

    /// <summary>
    /// Queues the move result on the war after the same world manager and war checks as
    /// War_Next_Round.
    /// </summary>
    void War_Move(byte[] bytes)
    {
        MyDebug.Log("收到战棋移动消息");
        WorldManager manager = Kernel<WorldManager>.Instance();
        if (null == manager)
        {
            MyDebug.Log("消息[MSG_WAR_MOVERes]推送过来时, 世界管理器WorldManager实例不存在");
            return;
        }
        War war = manager.war;
        if (null == war)
        {
            MyDebug.Log("消息[MSG_WAR_MOVERes]推送过来时, 战棋实例War不存在");
            return;
        }
        war.PushMsg(Protocol.NmWarMoveRes, bytes);
    }

    /// <summary>
    /// Queues the idle result on the war after the same checks.
    /// </summary>
    void War_General_Idle(byte[] bytes)
    {
        MyDebug.Log("收到战棋武将休息消息");

        WorldManager manager = Kernel<WorldManager>.Instance();
        if (null == manager)
        {
            MyDebug.Log("消息[NmWarIdleRes]推送过来时, 世界管理器WorldManager实例不存在");
            return;
        }
        War war = manager.war;
        if (null == war)
        {
            MyDebug.Log("消息[NmWarIdleRes]推送过来时, 战棋实例War不存在");
            return;
        }
        war.PushMsg(Protocol.NmWarIdleRes, bytes);
    }

    /// <summary>
    /// Finishing the guide war records guide completion first. A war still in the Ready state is
    /// left at once and the message is not queued; otherwise the message goes to the war queue.
    /// </summary>
    void War_End(byte[] bytes)
    {
        MyDebug.Log("收到战棋结束的消息");
        WorldManager manager = Kernel<WorldManager>.Instance();
        if (null == manager)
        {
            MyDebug.Log("消息[MSG_WAR_ENDRes]推送过来时, 世界管理器WorldManager实例不存在");
            return;
        }
        War war = manager.war;
        if (null == war)
        {
            MyDebug.Log("消息[MSG_WAR_ENDRes]推送过来时, 战棋实例War不存在");
            return;
        }
        if (war.WarTemplet.WarID == Guidance.GUID_WAR_TID)
        {
            Guidance.OverGuid(GuidType.GuidType_FinishGuideBattle_, Map.master.instanceId);
        }
        if (war.CurState == War.emWarState.Ready)
        {
	        war.Leave();
	        return;
	    }
        war.PushMsg(Protocol.NmWarEndRes, bytes);
    }

    /// <summary>
    /// While the war is active the buff change is queued on it; otherwise AddBuff applies it at
    /// once. Buff_Del and Buff_Active_Effect follow the same rule with DelBuff and
    /// ActiveEffectBuff.
    /// </summary>
    void Buff_Add(byte[] bytes)
    {
        if (Kernel<WorldManager>.Instance().war.isActive)
        {
            Kernel<WorldManager>.Instance().war.PushMsg(Protocol.NmBuffAddSyn, bytes);
        }
        else
        {
            AddBuff(bytes);
        }
    }
    void Buff_Del(byte[] bytes)
    {
        if (Kernel<WorldManager>.Instance().war.isActive)
        {
            Kernel<WorldManager>.Instance().war.PushMsg(Protocol.NmBuffDelSyn, bytes);
        }
        else
        {
            DelBuff(bytes);
        }
    }
    void Buff_Active_Effect(byte[] bytes)
    {
        if (Kernel<WorldManager>.Instance().war.isActive)
        {
            Kernel<WorldManager>.Instance().war.PushMsg(Protocol.NmBuffActiveEffectSyn, bytes);
        }
        else
        {
            ActiveEffectBuff(bytes);
        }
    }

	void Fighter_Change_Attribute_Temp(byte[] bytes)
	{

	}
    
    /// <summary>
    /// Only tells the fight object to collect exp; the payload is not read.
    /// </summary>
    void War_Fight_End(byte[] bytes)
    {
            Kernel<WorldManager>.Instance().fight.SetGetExp();
    }

    /// <summary>
    /// Queues the fight result on the war after the world manager and war checks.
    /// </summary>
    void War_Fight_Res(byte[] bytes)
    {
        MyDebug.Log("收到比试消息");
        WorldManager manager = Kernel<WorldManager>.Instance();
        if (null == manager)
        {
            MyDebug.Log("消息[MSG_WAR_FIGHTRes]推送过来时, 世界管理器WorldManager实例不存在");
            return;
        }
        War war = manager.war;
        if (null == war)
        {
            MyDebug.Log("消息[MSG_WAR_FIGHTRes]推送过来时, 战棋实例War不存在");
            return;
        }
        war.PushMsg(Protocol.NmWarFightRes, bytes);
    }

    /// <summary>
    /// Queues the move-and-fight result on the war after the world manager and war checks.
    /// </summary>
    void War_Fight_Move_Res(byte[] bytes)
    {
        MyDebug.Log("收到移动并比试消息");
        WorldManager manager = Kernel<WorldManager>.Instance();

        if (null == manager)
        {
            MyDebug.Log("消息[NmWarMoveFightRes]推送过来时, 世界管理器WorldManager实例不存在");
            return;
        }

        War war = manager.war;
        if (null == war)
        {
            MyDebug.Log("消息[NmWarMoveFightRes]推送过来时, 战棋实例War不存在");
            return;
        }
        war.PushMsg(Protocol.NmWarMoveFightRes, bytes);
    }

    /// <summary>
    /// Reads a fighter id and a buff id. When the entity is a General it adds a new Buff and shows
    /// its icon. OnChangeBuffAction fires for any entity that was found, General or not.
    /// </summary>
    public void AddBuff(byte[] bytes)
    {
        int offset = 0;
        ulong fighterId = ReadData.ReadUlong(bytes, ref offset);
        int BuffId = ReadData.ReadInt(bytes, ref offset);
        Entity entity = Kernel<WorldManager>.Instance().war.GetEntity(fighterId);
        if (entity != null && entity is General)
        {
            Buff buffBase = new Buff(BuffId);
            (entity as General).m_BuffLogin.Add( buffBase);
            (entity as General).SetBuffIcon(BuffId, true);
        }
        
        if(entity != null && BuffLogin.OnChangeBuffAction != null)
        {
            BuffLogin.OnChangeBuffAction(entity.instanceId);
        }
    }

    /// <summary>
    /// Removes the buff by its id cast to ulong and hides the icon, then fires OnChangeBuffAction
    /// for any entity that was found.
    /// </summary>
    public void DelBuff(byte[] bytes)
    {
        int offset = 0;
        ulong fighterId = ReadData.ReadUlong(bytes, ref offset);
        int BuffId = ReadData.ReadInt(bytes, ref offset);
        Entity entity = Kernel<WorldManager>.Instance().war.GetEntity(fighterId);
        if (entity != null && entity is General)
        {
            (entity as General).m_BuffLogin.Remove((ulong)BuffId);
            (entity as General).SetBuffIcon(BuffId, false);
        }
        if (entity != null && BuffLogin.OnChangeBuffAction != null)
        {
            BuffLogin.OnChangeBuffAction(entity.instanceId);
        }
    }

    /// <summary>
    /// A Life effect is shown as floating text and applied directly as an HP change, and the method
    /// returns without using the buff. LifePer only logs and then falls through to the buff step.
    /// Other effects go to AddBuffEffect when the general has that buff; otherwise the missing buff
    /// is logged.
    /// </summary>
    public void ActiveEffectBuff(byte[] bytes)
    {
        int offset = 0;
        ulong fighterId = ReadData.ReadUlong(bytes, ref offset);
        int BuffId = ReadData.ReadInt(bytes, ref offset);
        eEffectType EffectType = (eEffectType)ReadData.ReadInt(bytes, ref offset);
        int number = ReadData.ReadInt(bytes, ref offset);
        Entity entity = Kernel<WorldManager>.Instance().war.GetEntity(fighterId);
        if (entity != null && entity is General)
        {
            Buff buff = (entity as General).m_BuffLogin.mDic.GetValueT(BuffId);
                if (EffectType == eEffectType.Life || EffectType == eEffectType.LifePer)
                {
                    if (EffectType == eEffectType.Life)
                    {
                        (entity as General).PlayFloatingHpEffect(number);
                        (entity as General).HpChange(number);
                        return;
                    }
                    MyDebug.LogError("----------------------百分比？");
                }
                if (buff != null)
                {
                    buff.AddBuffEffect(EffectType, number);
                }
                else
                {
                    MyDebug.LogError("无服务器尝试在一个没有此buff Id的武将身上生效这个效果，---》 buffId, " + BuffId);
                }
        }
    }

    /// <summary>
    /// Pooled wrapper that pairs a protocol id with its payload while it waits in WaitFor.
    /// </summary>
    private class Msg
    {
        public short msgid;
        public byte[] bytes;
    }

    /// <summary>
    /// Position record for one of the player's own fighters, used by War_Reconnect. HeroName is
    /// filled in after construction.
    /// </summary>
    public class WarFighterInfo
    {
        public WarFighterInfo(ulong fighterInsId, uint x, uint y)
        {
            FighterInstanceId = fighterInsId;
            PosX = x;
            PosY = y;
        }

        public ulong FighterInstanceId { get; private set; }
        public uint PosX { get; private set; }
        public uint PosY { get; private set; }
        public string HeroName { get; set; }
    }

    /// <summary>
    /// Attacker-side fight result built by ReadFightBase. Its setters are private, so it is
    /// read-only once built, and the constructor logs the critical flag.
    /// </summary>
    public class FightBase
    {
        public FightBase(ulong atkFighterInsId, uint atkSkillTID, WarCampType atkCamp, bool isAtkRemote, bool isAtkCritical, bool isAtkDoubleHit, bool isAtkCritical2, bool isTransposition, bool isBeatbackTarget, bool isAtkDead, uint atkSuckBloodValue, uint atkSuckBloodValue2, ulong dfsFighterInsId)
        {
            AtkFighterInsId = atkFighterInsId;
            AtkSkillTID = atkSkillTID;
            AtkCamp = atkCamp;
            IsAtkRemote = isAtkRemote;
            IsAtkCritical = isAtkCritical;
            IsAtkDoubleHit = isAtkDoubleHit;
            IsAtkCritical2 = isAtkCritical2;
            IsTransposition = isTransposition;
            IsBeatbackTarget = isBeatbackTarget;
            IsAtkDead = isAtkDead;
            AtkSuckBloodValue = atkSuckBloodValue;
            AtkSuckBloodValue2 = atkSuckBloodValue2;
            DfsFighterInsId = dfsFighterInsId;
            MyDebug.Log("~~~~~~~~~~~~~~~~~~~是否暴击:" + isAtkCritical);
        }

        private FightBase()
        {
        }

        public ulong AtkFighterInsId { get; private set; }
        public uint AtkSkillTID { get; private set; }
        public WarCampType AtkCamp { get; private set; }
        public bool IsAtkRemote { get; private set; }
        public bool IsAtkCritical { get; private set; }
        public bool IsAtkDoubleHit { get; private set; }
        public bool IsAtkCritical2 { get; private set; }
        public bool IsTransposition { get; private set; }
        public bool IsBeatbackTarget { get; private set; }
        public bool IsAtkDead { get; private set; }
        public uint AtkSuckBloodValue { get; private set; }
        public uint AtkSuckBloodValue2 { get; private set; }
        public ulong DfsFighterInsId { get; private set; }
    }

    /// <summary>
    /// Defender-side fight result built by ReadFightData. Fields ending in 2 hold the second block
    /// read from the payload.
    /// </summary>
    public class FightData
    {
        public FightData(ulong dfsInstanceId, bool isDfsRemote, bool isDfsDodge, bool isDfsDead, int dfsLifeChange, uint dfsBounceDamage, bool isDfsDodge2, int dfsLifeChange2, uint dfsBounceDamage2, bool isDfsRespond, bool isDfsCritical, int atkLifeChange, uint dfsSuckBloodValue, uint atkBounceDamage, bool isDfsRespond2, bool isDfsCritical2, int atkLifeChange2, uint dfsSuckBloodValue2, uint atkBounceDamage2)
        {
            DfsInstanceID = dfsInstanceId;
            IsDfsRemote = isDfsRemote;
            IsDfsDodge = isDfsDodge;
            IsDfsDead = isDfsDead;
            DfsLifeChange = dfsLifeChange;
            DfsBounceDamage = dfsBounceDamage;
            IsDfsDodge2 = isDfsDodge2;
            DfsLifeChange2 = dfsLifeChange2;
            DfsBounceDamage2 = dfsBounceDamage2;
            IsDfsRespond = isDfsRespond;
            IsDfsCritical = isDfsCritical;
            AtkLifeChange = atkLifeChange;
            DfsSuckBloodValue = dfsSuckBloodValue;
            AtkBounceDamage = atkBounceDamage;
            IsDfsRespond2 = isDfsRespond2;
            IsDfsCritical2 = isDfsCritical2;
            AtkLifeChange2 = atkLifeChange2;
            DfsSuckBloodValue2 = dfsSuckBloodValue2;
            AtkBounceDamage2 = atkBounceDamage2;
        }

        private FightData()
        {
        }

        public ulong DfsInstanceID { get; private set; }
        public bool IsDfsRemote { get; private set; }
        public bool IsDfsDodge { get; private set; }
        public bool IsDfsDead { get; private set; }
        public int DfsLifeChange { get; private set; }
        public uint DfsBounceDamage { get; private set; }
        public bool IsDfsDodge2 { get; private set; }
        public int DfsLifeChange2 { get; private set; }
        public uint DfsBounceDamage2 { get; private set; }
        public bool IsDfsRespond { get; private set; }
        public bool IsDfsCritical { get; private set; }
        public int AtkLifeChange { get; private set; }
        public uint DfsSuckBloodValue { get; private set; }
        public uint AtkBounceDamage { get; private set; }
        public bool IsDfsRespond2 { get; private set; }
        public bool IsDfsCritical2 { get; private set; }
        public int AtkLifeChange2 { get; private set; }
        public uint DfsSuckBloodValue2 { get; private set; }
        public uint AtkBounceDamage2 { get; private set; }
    }

    /// <summary>
    /// Buff state restored by War_Reconnect. ActiveEffects always has MAX_BUFF_EFFECT_NUMBER
    /// entries, while ActiveEffectCount is the count as received.
    /// </summary>
    public class FighterBuffInfo
    {
        public FighterBuffInfo(ulong fighterInstanceID, uint buffTemplateId, uint livedRoundCount, byte activeEffectCount, BuffEffectInfo[] activeEffects)
        {
            FighterInstanceID = fighterInstanceID;
            BuffTemplateID = buffTemplateId;
            LivedRoundCount = livedRoundCount;
            ActiveEffectCount = activeEffectCount;
            ActiveEffects = activeEffects;
        }

        public ulong FighterInstanceID { get; private set; }
        public uint BuffTemplateID { get; private set; }
        public uint LivedRoundCount { get; private set; }
        public byte ActiveEffectCount { get; private set; }
        public BuffEffectInfo[] ActiveEffects { get; private set; }

        public class BuffEffectInfo
        {
            public BuffEffectInfo(ushort effectType, int effectValue)
            {
                EffectType = effectType;
                EffectValue = effectValue;
            }

            public ushort EffectType { get; private set; }
            public int EffectValue { get; private set; }
        }
    }

    /// <summary>
    /// Enemy or reinforcement fighter holding its full GeneralLogic and grid position. HeroName and
    /// IsReinforcement are set by the caller after construction.
    /// </summary>
    public class WarFighterDetail
    {
        public bool IsReinforcement;

        public WarFighterDetail(GeneralLogic general, uint x, uint y, string name)
        {
            General = general;
            PosX = x;
            PosY = y;
            HeroName = name;
        }

        /// <summary>
        /// The three-argument form starts with an empty hero name.
        /// </summary>
        public WarFighterDetail(GeneralLogic general, uint x, uint y) : this(general, x, y, string.Empty)
        {
        }

        public GeneralLogic General { get; private set; }
        public uint PosX { get; private set; }
        public uint PosY { get; private set; }
        public string HeroName { get; set; }
    }
}
