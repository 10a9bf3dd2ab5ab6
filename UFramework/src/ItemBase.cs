/***********************
 * 道具基础类
 * 负责道具表的相关协议的数据读取
 * **/
using System;

public abstract class ItemBase
{
    public ulong instanceId { get; private set; }

    /// <summary>
    /// Id of the general holding this item; 0 means no holder, which GetHaveGeneralLv checks first.
    /// </summary>
    public ulong generalId { get; private set; }

    public uint templeteId { get; private set; }

    public ushort count { get; private set; }

    public int durable { get; private set; }

    public bool isEquip { get; private set; }

    /// <summary>
    /// Item table row for templeteId, filled on first use by GetBaseConf and reused after that.
    /// </summary>
    UFramework.CFG_Item BaseConf;
    protected ItemBase()
    {
    }

    /// <summary>
    /// Reads one item record in a fixed order: instance id, general id, count, durability, then a
    /// ushort equip flag where any nonzero value means true. ItemFactory reads the template id
    /// first and passes it in. Each read advances offset, so the caller can go on to the next
    /// record.
    /// </summary>
    public void Init(uint id, byte[] bytes, ref int offset)
    {
        templeteId = id;

        instanceId = ReadData.ReadUlong(bytes, ref offset);

        generalId = ReadData.ReadUlong(bytes, ref offset);

        count = ReadData.ReadUshort(bytes, ref offset);

        durable = ReadData.ReadInt(bytes, ref offset);

        isEquip = ReadData.ReadUshort(bytes, ref offset) == 0 ? false : true;
    }

    /// <summary>
    /// Builds the item from values already in hand. In an unchecked context the cast of cnt to
    /// ushort keeps only its low 16 bits, so 70000 becomes 4464.
    /// </summary>
    public void Init(ulong insId, uint mtempleteId, uint cnt, Int16 mdurable = 1, ulong mgeneralId = 0, bool mIsEquip = false)
    {
        templeteId = mtempleteId;

        instanceId = insId;

        generalId = mgeneralId;

        count = (ushort)cnt;

        durable = mdurable;

        isEquip = mIsEquip;
    }

    public void Remove()
    {

    }

    /// <summary>
    /// Subtracts without clamping, so durable can go below zero. It returns false once durable
    /// reaches 0 or less; for example 5 minus 5 gives 0 and false.
    /// </summary>
    public bool ConsumptionDurability(int useDurability)
    {
        durable -= useDurability;

        if (durable <= 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A table durability of 0 means a fixed price. Otherwise the price scales with the durability
    /// left: price 100 with 30 of 60 durability left gives 50.
    /// </summary>
    public int GetSellPrice
    {
        get
        {
            if (GetBaseConf.Durable == 0)
            {
                return (int)GetBaseConf.Price;
            }

            return (int)(GetBaseConf.Price * durable / GetBaseConf.Durable);
        }
    }

    /// <summary>
    /// Returns 0 when no general holds the item, and also when the holder's id is not found in the
    /// master's general dictionary.
    /// </summary>
    public int GetHaveGeneralLv
    {
        get
        {
            if (generalId == 0)
                return 0;

            GeneralLogic HaveGeneral = Map.master.GetGeneralLogicDic.GetValueT(generalId);

            if (HaveGeneral != null)
                return HaveGeneral.Attr.Level;

            return 0;
        }
    }

    /// <summary>
    /// 检查该道具是否可以被给定武将使用
    /// </summary>
    public virtual bool IsUsed(GeneralLogic General)
    {
        return false;
    }


    /// <summary>
    /// The lookup runs whenever the cache is still null, so a lookup that returns null is repeated
    /// on every access.
    /// </summary>
    public UFramework.CFG_Item GetBaseConf
    {
        get
        {
            if (BaseConf == null)
            {
                BaseConf = Kernel<ConfigLoaderManager>.Instance().GetItemConfig((int)templeteId);
            }

            return BaseConf;
        }
    }

    #region 设置参数

    public ulong SetGeneralId
    {
        set
        {
            generalId = value;
        }
    }

    public ushort SetCount
    {
        set
        {
            count = value;
        }
    }

    public int SetDurable
    {
        set
        {
            durable = value;
        }
    }

    public bool SetIsEquip
    {
        set
        {
            isEquip = value;
        }
    }

    #endregion
}
