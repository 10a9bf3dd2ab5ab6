/*********
 * Item工厂类
 * 通过读ITEM表，创建对应的ITEM
 * ********/
using System;

public class ItemFactory
{
    /// <summary>
    /// Reads one item record from a byte stream. The template id comes first, and the MainType in
    /// its item table row picks the concrete class that reads the rest of the record.
    /// </summary>
    public static ItemBase CreatItem(byte[] bytes, ref int offset)
    {
        UInt32 templeteId = ReadData.ReadUint(bytes, ref offset);

        // A template id of 0 skips the table lookup. The record is still parsed as a normal item
        // so offset moves past it, and null is returned.
        if (templeteId != 0)
        {
            UFramework.CFG_Item conf = Kernel<ConfigLoaderManager>.Instance().GetItemConfig((int)templeteId);

            // MainType selects the subclass; consumables and equipment then reach their own config
            // rows through GetConsumeConf and GetEquipConf.
            switch ((eItemMainType)conf.MainType)
            {
                case eItemMainType.EmItemMainTypeConsume:
                    return CreatConsume(templeteId, bytes, ref offset);
                case eItemMainType.EmItemMainTypeEquip:
                    return CreatEquip(templeteId, bytes, ref offset);
                case eItemMainType.EmItemMainTypeNormal:
                    return CreatNormal(templeteId, bytes, ref offset);
                // An unknown main type still consumes the record's bytes so the stream stays
                // aligned for the next record, but the parsed item is discarded and null is
                // returned.
                default:
                    CreatNormal(templeteId, bytes, ref offset);
                    break;
            }
        }
        else
        {
            CreatNormal(templeteId, bytes, ref offset);
        }

        return null;
    }

    /// <summary>
    /// Builds an item from known values using the same MainType dispatch. An unknown main type
    /// returns null, and no offset needs advancing because no stream is read.
    /// </summary>
    public static ItemBase CreateItem(ulong insId, uint templeteId, uint cnt, Int16 durable = 1, ulong generalId = 0, bool IsEquip = false)
    {
        UFramework.CFG_Item conf = Kernel<ConfigLoaderManager>.Instance().GetItemConfig((int)templeteId);

        switch ((eItemMainType)conf.MainType)
        {
            case eItemMainType.EmItemMainTypeConsume:
                return CreatConsume(insId, templeteId, cnt, durable, generalId, IsEquip);
            case eItemMainType.EmItemMainTypeEquip:
                return CreatEquip(insId, templeteId, cnt, durable, generalId, IsEquip);
            case eItemMainType.EmItemMainTypeNormal:
                return CreatNormal(insId, templeteId, cnt, durable, generalId, IsEquip);
        }

        return null;
    }

    /// <summary>
    /// Each helper pair creates the concrete class and forwards to the matching ItemBase.Init
    /// overload; the byte-reading overloads advance the caller's offset.
    /// </summary>
    static ItemEquip CreatEquip(UInt32 templeteId, byte[] bytes, ref int offset)
    {
        ItemEquip Item = new ItemEquip();

        Item.Init(templeteId, bytes, ref offset);

        return Item;
    }

    static ItemEquip CreatEquip(ulong insId, uint templeteId, uint cnt, Int16 durable = 1, ulong generalId = 0, bool IsEquip = false)
    {
        ItemEquip Item = new ItemEquip();

        Item.Init(insId, templeteId, cnt, durable, generalId, IsEquip);

        return Item;
    }

    static ItemConsume CreatConsume(UInt32 templeteId, byte[] bytes, ref int offset)
    {
        ItemConsume Item = new ItemConsume();

        Item.Init(templeteId, bytes, ref offset);

        return Item;
    }

    static ItemConsume CreatConsume(ulong insId, uint templeteId, uint cnt, Int16 durable = 1, ulong generalId = 0, bool IsEquip = false)
    {
        ItemConsume Item = new ItemConsume();

        Item.Init(insId, templeteId, cnt, durable, generalId, IsEquip);

        return Item;
    }

    static ItemNormal CreatNormal(UInt32 templeteId, byte[] bytes, ref int offset)
    {
        ItemNormal Item = new ItemNormal();

        Item.Init(templeteId, bytes, ref offset);

        return Item;
    }

    static ItemNormal CreatNormal(ulong insId, uint templeteId, uint cnt, Int16 durable = 1, ulong generalId = 0, bool IsEquip = false)
    {
        ItemNormal Item = new ItemNormal();

        Item.Init(insId, templeteId, cnt, durable, generalId, IsEquip);

        return Item;
    }
}
