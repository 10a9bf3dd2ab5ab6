// Stand-in for the game server's bag, currencies, rewards, item use/equip/give/take back, shop buy and sell, and the pub.
using System;
using System.Collections.Generic;
using System.Linq;
using UFramework;

namespace Server
{
    public static partial class Err
    {
        public const int BagFull = 10100;
        public const int BagRefuseItemType = 10101;
        public const int FighterNoFind = 10142;
        public const int ShopSkuFailed = 10320;
        public const int ShopCurrencyTypeFailed = 10321;
        public const int ShopNoMoney = 10322;
        public const int ShopNoItemInstance = 10324;
        public const int ShopNoInstanceCount = 10325;
        public const int ShopNoFighterInstance = 10326;
        public const int PubNoMoney = 10332;
        public const int ConfigItem = 11000;
        public const int ConfigReward = 11002;
        public const int ConfigAppPub = 11101;
    }

    public sealed partial class GameSession
    {
        const int MaxFighterBag = 4;            // StringLeng.MAX_FIGHTER_BAG_LENGTH
        internal const int CurrencyCopper = 5;       // eCurrencyType.Copper
        internal const int CurrencyAcer = 4;         // eCurrencyType.Acer

        WorldTables Tables { get { return WorldTables.Of(World.Data); } }

        // 2069 NmCurrencyChangeSyn: u8 eCurrencyType, i64 delta
        public void AddCurrency(int type, long delta)
        {
            if (type < 1 || type > 5 || delta == 0)
            {
                return;
            }
            Role.Currency[type] += delta;
            Send(2069, new PacketWriter().Byte(type).Long(delta));
            RefreshMissions();
        }

        // Bag items of a template stack (all but equipment, which comes one item each); a new stack is 2060, a grown one 2062.
        public void GiveItem(int templateId, int count)
        {
            if (!World.Data.IsItem(templateId) || count <= 0)
            {
                Log.Info("game: no item {0} to give", templateId);
                return;
            }
            if (World.Data.Items[templateId].MainType == 1 && count > 1)
            {
                for (int i = 0; i < count; i++)
                {
                    GiveItem(templateId, 1);
                }
                return;
            }
            ItemState stack = World.Data.Items[templateId].MainType == 1 ? null
                : Role.Items.Find(i => i.GeneralId == 0 && i.TemplateId == (uint)templateId && i.Count + count <= ushort.MaxValue);
            if (stack != null)
            {
                stack.Count += count;
                Send(2062, new PacketWriter().ULong(stack.InstanceId).Int(stack.Count));
            }
            else
            {
                Send(2060, new PacketWriter().Item(World.AddItem(Role, templateId, count)));
            }
            RefreshMissions();
        }

        // Takes count of an item instance: 2062 with what is left, or 2061 when none is.
        void TakeItem(ItemState item, int count)
        {
            item.Count -= count;
            if (item.Count > 0)
            {
                Send(2062, new PacketWriter().ULong(item.InstanceId).Int(item.Count));
                return;
            }
            Role.Items.Remove(item);
            Send(2061, new PacketWriter().ULong(item.InstanceId));
        }

        int BagCount(int templateId)
        {
            return Role.Items.Where(i => i.GeneralId == 0 && i.TemplateId == (uint)templateId).Sum(i => i.Count);
        }

        // Takes count items of a template from the bag stacks.
        void TakeItems(int templateId, int count)
        {
            foreach (ItemState item in Role.Items.Where(i => i.GeneralId == 0 && i.TemplateId == (uint)templateId).ToList())
            {
                if (count <= 0)
                {
                    break;
                }
                int n = Math.Min(count, item.Count);
                TakeItem(item, n);
                count -= n;
            }
        }

        // A CFG_Rewards row (eRewardType 1 currency TpId, 2 renown, 3 item TpId, 4 general TpId), true if it exists.
        public bool GiveRewards(int rewardId)
        {
            CFG_Rewards row;
            if (!Tables.Rewards.TryGetValue(rewardId, out row))
            {
                return false;
            }
            foreach (CFG_Rewards.Types.RewardConfig r in row.Rewards)
            {
                GiveReward(r.Type, r.TpId, r.Count);
            }
            return true;
        }

        public void GiveReward(int type, int tpId, int count)
        {
            switch (type)
            {
                case 1: AddCurrency(tpId, count); break;
                case 2: AddRenown(count); break;
                case 3: GiveItem(tpId, count); break;
                case 4:
                    {
                        GeneralState g = World.AddGeneral(Role, tpId);
                        if (g != null)
                        {
                            SendGeneral(g);
                            RefreshMissions();
                        }
                        break;
                    }
            }
        }

        // Renown exp: 2071 the new exp (absolute), and 2070 level and exp when CFG_LevelUpPlayer levels it up.
        public void AddRenown(int exp)
        {
            Role.RenownExp += exp;
            int level = Role.Level;
            CFG_LevelUpPlayer row;
            while (World.Data.PlayerLevels.TryGetValue(Role.Level, out row) && row.PlayerLevelUpExp > 0
                && Role.RenownExp >= row.PlayerLevelUpExp && World.Data.PlayerLevels.ContainsKey(Role.Level + 1))
            {
                Role.RenownExp -= row.PlayerLevelUpExp;
                Role.Level++;
            }
            Send(2071, new PacketWriter().Int(Role.RenownExp));
            if (Role.Level != level)
            {
                Send(2070, new PacketWriter().Int(Role.Level).Int(Role.RenownExp));
                foreach (int id in World.AcceptableMissions(Role))
                {
                    Role.AcceptableMissions.Add(id);
                }
                Send(2063, IntList(Role.AcceptableMissions));
            }
            RefreshMissions();
        }

        // 2014 NmGeneralListSyn: GeneralInfo, u16 n, n x Item (what it carries)
        public void SendGeneral(GeneralState g)
        {
            List<ItemState> carried = Role.Items.Where(i => i.GeneralId == g.InstanceId).ToList();
            PacketWriter w = new PacketWriter().General(g).UShort(carried.Count);
            foreach (ItemState item in carried)
            {
                w.Item(item);
            }
            Send(2014, w);
        }

        [Handles(1021)] // NmItemUseReq: u64 itemId, u64 generalId -> 2059 {u64 itemId, i16 -1}, 2048 the general's HP back to full
        void ItemUse(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            ItemState item = Role.FindItem(r.ULong());
            GeneralState g = Role.FindGeneral(r.ULong());
            if (item == null || g == null || World.Data.Items[(int)item.TemplateId].MainType != 2)
            {
                Log.Info("game: item use refused");
                return;
            }
            // One use of a consumable is one point of its durability; at 0 it is gone (the client removes it too).
            item.Durable--;
            Send(2059, new PacketWriter().ULong(item.InstanceId).Short(-1));
            if (item.Durable <= 0)
            {
                Role.Items.Remove(item);
            }
            int heal = g.Attrs[0] - g.CurHp;
            g.CurHp = g.Attrs[0];
            // 2048 NmFighterChangeAttributeSyn: u64 id, i16 n, n x (i32 BaseAttrType, i32 value); Life 100 = current HP
            Send(2048, new PacketWriter().ULong(g.InstanceId).Short(1).Int(100).Int(heal));
        }

        [Handles(1022)] // NmItemEquipReq: u64 generalId, u64 itemId -> 2053 {err, u64 general, u64 equipped, u64 unequipped}
        void ItemEquip(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            GeneralState g = Role.FindGeneral(r.ULong());
            ItemState item = Role.FindItem(r.ULong());
            if (g == null)
            {
                SendErr(2053, Err.FighterNoFind);
                return;
            }
            if (item == null || item.GeneralId != g.InstanceId)
            {
                SendErr(2053, Err.ShopNoItemInstance);
                return;
            }
            CFG_Item cfg = World.Data.Items[(int)item.TemplateId];
            if (cfg.MainType != 1)
            {
                SendErr(2053, Err.BagRefuseItemType);
                return;
            }
            // The equipment of the same sub type that the general wears comes off.
            ItemState other = Role.Items.Find(i => i != item && i.GeneralId == g.InstanceId && i.IsEquip
                && World.Data.Items[(int)i.TemplateId].SubType == cfg.SubType);
            if (other != null)
            {
                other.IsEquip = false;
            }
            item.IsEquip = true;
            Send(2053, new PacketWriter().Int(Err.Success).ULong(g.InstanceId).ULong(item.InstanceId).ULong(other == null ? 0 : other.InstanceId));
        }

        [Handles(1024)] // NmItemDispenseReq: u64 ownerGeneralId (0 = bag), u64 targetGeneralId, u64 itemId -> 2055 {err, u64 target, u64 item}
        void ItemDispense(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            ulong owner = r.ULong();
            GeneralState g = Role.FindGeneral(r.ULong());
            ItemState item = Role.FindItem(r.ULong());
            if (g == null)
            {
                SendErr(2055, Err.FighterNoFind);
                return;
            }
            if (item == null || item.GeneralId != owner)
            {
                SendErr(2055, Err.ShopNoItemInstance);
                return;
            }
            if (Role.Items.Count(i => i.GeneralId == g.InstanceId) >= MaxFighterBag)
            {
                SendErr(2055, Err.BagFull);
                return;
            }
            item.GeneralId = g.InstanceId;
            item.IsEquip = false;
            Send(2055, new PacketWriter().Int(Err.Success).ULong(g.InstanceId).ULong(item.InstanceId));
        }

        [Handles(1025)] // NmItemConfiscateReq: u64 generalId, u64 itemId -> 2056 {err, u64 general, u64 item}
        void ItemConfiscate(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            ulong generalId = r.ULong();
            ItemState item = Role.FindItem(r.ULong());
            if (Role.FindGeneral(generalId) == null)
            {
                SendErr(2056, Err.FighterNoFind);
                return;
            }
            if (item == null || item.GeneralId != generalId)
            {
                SendErr(2056, Err.ShopNoItemInstance);
                return;
            }
            item.GeneralId = 0;
            item.IsEquip = false;
            Send(2056, new PacketWriter().Int(Err.Success).ULong(generalId).ULong(item.InstanceId));
        }

        [Handles(1033)] // NmShopBuyReq: i32 shopId, u8 n, n x (i32 itemTid, i32 cnt, u8 coinType, i32 price, i32 packs) -> 2069, 2060/2062, 2078 {err}
        void ShopBuy(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            int shopId = r.Int();
            int n = r.Byte();
            CFG_Shop shop;
            Tables.Shops.TryGetValue(shopId, out shop);
            long[] cost = new long[6];
            List<int[]> goods = new List<int[]>();
            int err = shop == null ? Err.ShopSkuFailed : Err.Success;
            for (int i = 0; i < n; i++)
            {
                int tid = r.Int(), cnt = r.Int(), coin = r.Byte(), price = r.Int(), packs = r.Int();
                // Each line must be one of the shop's SKUs, as the config sells it.
                if (shop == null || packs <= 0 || !shop.SKUs.Any(s => s.ItemId == tid && s.Cnt == cnt && s.Price == price && s.MoneyType == coin))
                {
                    err = Err.ShopSkuFailed;
                    continue;
                }
                if (coin < 1 || coin > 5)
                {
                    err = Err.ShopCurrencyTypeFailed;
                    continue;
                }
                if (!World.Data.IsItem(tid))
                {
                    err = Err.ConfigItem;
                    continue;
                }
                cost[coin] += (long)price * packs;
                goods.Add(new[] { tid, cnt * packs });
            }
            for (int c = 1; c <= 5 && err == Err.Success; c++)
            {
                if (Role.Currency[c] < cost[c])
                {
                    err = Err.ShopNoMoney;
                }
            }
            if (err != Err.Success)
            {
                SendErr(2078, err);
                return;
            }
            for (int c = 1; c <= 5; c++)
            {
                AddCurrency(c, -cost[c]);
            }
            foreach (int[] g in goods)
            {
                GiveItem(g[0], g[1]);
            }
            SendErr(2078, Err.Success);
        }

        [Handles(1034)] // NmShopSaleReq: i32 0, u8 n, n x (u64 generalId, u64 itemId, i32 count) -> 2061/2062, 2069 copper, 2079 {err}
        void ShopSale(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            r.Int();
            int n = r.Byte();
            List<Tuple<ItemState, int>> sold = new List<Tuple<ItemState, int>>();
            int err = Err.Success;
            for (int i = 0; i < n; i++)
            {
                ulong generalId = r.ULong();
                ItemState item = Role.FindItem(r.ULong());
                int count = r.Int();
                if (item == null)
                {
                    err = Err.ShopNoItemInstance;
                }
                else if (item.GeneralId != generalId)
                {
                    err = Err.ShopNoFighterInstance;
                }
                else if (count <= 0 || count > item.Count)
                {
                    err = Err.ShopNoInstanceCount;
                }
                else
                {
                    sold.Add(Tuple.Create(item, count));
                }
            }
            if (err != Err.Success)
            {
                SendErr(2079, err);
                return;
            }
            long copper = 0;
            foreach (Tuple<ItemState, int> s in sold)
            {
                // The client's sell price: CFG_Item.Price, scaled by the durability left.
                CFG_Item cfg = World.Data.Items[(int)s.Item1.TemplateId];
                long price = cfg.Durable == 0 ? cfg.Price : (long)cfg.Price * s.Item1.Durable / cfg.Durable;
                copper += price * s.Item2;
                TakeItem(s.Item1, s.Item2);
            }
            AddCurrency(CurrencyCopper, copper);
            SendErr(2079, Err.Success);
        }

        // 2080 NmPubQuerySyn: i32 specialPubId, 3 x i32 generalTid, i32 overTime, u8 n, n x (i32 grpId, i32 timeoutSec).
        // No special pub here; the CFG_Pub groups, each with the seconds until its free draw.
        void SendPubs()
        {
            List<int> groups = Tables.Pubs.Values.Select(p => p.GrpId).Distinct().OrderBy(g => g).ToList();
            PacketWriter w = new PacketWriter().Int(0).Int(0).Int(0).Int(0).Int(0).Byte(groups.Count);
            foreach (int grp in groups)
            {
                w.Int(grp).Int(PubFreeIn(grp));
            }
            Send(2080, w);
        }

        const int PubFreeSeconds = 24 * 3600;   // one free draw per pub group a day

        int PubFreeIn(int grp)
        {
            long last;
            if (!World.PubFreeDraws.TryGetValue(Tuple.Create(Role.Id, grp), out last))
            {
                return 0;
            }
            return (int)Math.Max(0, last + PubFreeSeconds - GameWorld.Now());
        }

        [Handles(1035)] // NmPubOpenReq: i32 pubId (CFG_Pub.id), u8 ePubExtractType (0 free, 1 Acer) -> 2069, 2014, 2081 {err, tid, type, all, upgrade, gotId, pubId, time}
        void PubOpen(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            int pubId = r.Int();
            int type = r.Byte();
            CFG_Pub pub;
            Tables.Pubs.TryGetValue(pubId, out pub);
            List<int> generals = pub == null ? new List<int>() : pub.GeneralIds.Where(id => World.Data.Generals.ContainsKey(id)).ToList();
            if (generals.Count == 0)
            {
                SendErr(2081, Err.ConfigAppPub);
                return;
            }
            if (type == 0)
            {
                if (PubFreeIn(pub.GrpId) > 0)
                {
                    SendErr(2081, 10331);   // ErrorCode Pub FreeTimeout
                    return;
                }
                World.PubFreeDraws[Tuple.Create(Role.Id, pub.GrpId)] = GameWorld.Now();
            }
            else
            {
                int ct = pub.Ct == 0 ? CurrencyAcer : pub.Ct;
                if (Role.Currency[ct] < pub.Cv)
                {
                    SendErr(2081, Err.PubNoMoney);
                    return;
                }
                AddCurrency(ct, -pub.Cv);
            }
            int tid = generals[World.Random.Next(generals.Count)];
            GeneralState g = World.AddGeneral(Role, tid);
            SendGeneral(g);
            RefreshMissions();
            Send(2081, new PacketWriter().Int(Err.Success).Int(tid).Byte(type).Bool(false).Bool(false).Int(tid).Int(pub.GrpId).Int(PubFreeIn(pub.GrpId)));
        }
    }

    public sealed partial class GameWorld
    {
        public readonly Random Random = new Random();
        public readonly Dictionary<Tuple<ulong, int>, long> PubFreeDraws = new Dictionary<Tuple<ulong, int>, long>();   // (role, pub group) -> last free draw
    }
}
