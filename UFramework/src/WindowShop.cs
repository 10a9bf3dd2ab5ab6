/*
 * Runs an NPC shop with two modes that share pools of rows. In buy mode the top row holds one
 * BuyItemHead per SKU; each click adds one unit and its price to CurPrice, and BuyItem sends every
 * row that has a count. In sell mode the bag list below becomes clickable: ChooseSellItem toggles
 * an item's instance id in SellList and adjusts CurPrice, and InitSell mirrors SellList in the top
 * row. InitGeneralItem redraws the bag list, filtered by ItemType and sorted by ShowType, whenever
 * the mode, filter or sort changes, and on package changes while the window is open.
 */
using System.Collections.Generic;
using System.Linq;
using UFramework;
using UiExtComponent;
using UnityEngine;
using UnityEngine.UI;

public class WindowShop : WindowBase
{
    public CurrencyTitle title; // 货币预设
    public Transform CurrencyParent; // title 的父节点

    public GameObject[] TitleObbj;// 各种商店的标题
    public Text NpcNameText; // 节点名称

    public Text NpcTalkText; // NPC 赞美表语
    public BuyItemHead mBuyItemHeadObj; // 购买道具的Icon

    public BuyDetailedItemIcon mBuyDetailedItemObj; // 商品详情中的道具

    public GameObject ShowTypeObj; // 打开 展示类型面板
    /// <summary>
    /// Values start at 1 so that Weapon and Armor match the MainClassType of equipment in
    /// ItemIsType.
    /// </summary>
    public enum eShowType
    {
        Weapon = 1, //武器
        Armor,//防具
        Consume,// 消耗
    }

    eShowType ItemType = eShowType.Weapon;//当前展示的道具

    /// <summary>
    /// Index 0 is the buy panel and index 1 is the sell panel. InitShop shows exactly one of them.
    /// </summary>
    public GameObject[] CaozuoObj;//类型操作 买 卖，

    # region ButtonGroup
    public BaseButtonGroup mGroup;//button 组

    public BaseButton[] mBaseButton;//组名称
    #endregion

    public Text Price; // 显示总价

    
    CurrencyTitle TitleObj;

    private bool IsBuy = true;
    private int ShopId;//商店ID
    /// <summary>
    /// Sets the sort key for the bag list: 0 sorts by sell price, 1 by owned general level, and any
    /// other value keeps the package order.
    /// </summary>
    int ShowType;// 转换显示类型
    CFG_Shop mShopConf;//商店配置表

    private List<BuyItemHead> mListBuyItemHead = new List<BuyItemHead>();// 商店商品栏
    private List<BuyDetailedItemIcon> mListBuyDetailedItemIcon = new List<BuyDetailedItemIcon>();// 等级，强化栏
    /// <summary>
    /// Running total for the current buy basket or sell selection. It is always set through
    /// SetCurPrice so the label stays in step with it.
    /// </summary>
    int CurPrice;
    int SetCurPrice
    {
        set
        {
            CurPrice = value;
            Price.text = CurPrice.ToString();
        }
    }

    /// <summary>
    /// Instance ids of the bag items chosen for sale, in the order they were picked.
    /// </summary>
    List<ulong> SellList = new List<ulong>();

    public override bool Init(params object[] parms)
    {
        IsBuy = true;
        // Expects the NPC id and then the shop id, both as ints.
        if (parms.Length != 2)
        {
            MyDebug.LogError("传入的参数错误，Npc的id 以及商店的Id");
            return false;
        }
        // base.Init runs before the config is loaded, and its result is not used; Init returns
        // true once the arguments are valid.
        base.Init(parms);

        int NpcId = (int)parms[0];
        ShopId = (int)parms[1];

        mShopConf = Kernel<ConfigLoaderManager>.Instance().GetShopConfig(ShopId);

        for (int i = 0; i < TitleObbj.Length; i++)
        {
            // Shoptype counts from 1: Shoptype 1 shows TitleObbj[0], and a type outside the array
            // shows no title.
            TitleObbj[i].SetActive(mShopConf.Shoptype - 1 == i);
        }

        NpcNameText.text = Kernel<ConfigLoaderManager>.Instance().GetNpcConfig(NpcId).NpcName;

        InitShop();



        if (TitleObj == null)//实例化货币预设
        {
            GameObject temp = GameObject.Instantiate(title.gameObject, CurrencyParent);
            temp.transform.localPosition = Vector3.zero;
            TitleObj = temp.GetComponent<CurrencyTitle>();
        }
        if (TitleObj != null) TitleObj.UpdateSelf();

        // Removed again in AfterExit, together with the currency handler.
        Map.master.GetPackage.ItemChangeAction += InitGeneralItem;


        Map.master.GetCurrency.RefreshAction += TitleObj.UpdateSelf;

        SetCurPrice = 0;

        return true;
    }

    public override void AfterExit()
    {
        Map.master.GetPackage.ItemChangeAction -= InitGeneralItem;
        Map.master.GetCurrency.RefreshAction -= TitleObj.UpdateSelf;
        base.AfterExit();
    }


    /// <summary>
    /// 置换买卖
    /// </summary>
    /// <param name="isbuy"></param>
    public void SwapBuyOrSell(bool isbuy)
    {
        // Switching mode redraws both rows and resets the total. SellList itself is kept, so
        // returning to sell mode shows the earlier choices.
        if (IsBuy != isbuy)
        {
            IsBuy = isbuy;
            InitShop();
            SetCurPrice = 0;
            InitGeneralItem();
        }
    }

   
    /// <summary>
    /// 打开类型选择界面
    /// </summary>
    public void OpenShowTypeClick()
    {
        ShowTypeObj.SetActive(true);
    }
    /// <summary>
    /// 关闭类型选择界面
    /// </summary>
    public void CloseShowTypeClick()
    {
        ShowTypeObj.SetActive(false);
    }
    /// <summary>
    /// 切换展示展示类型啊
    /// </summary>
    /// <param name="type"></param>

    public void ShowTypeClick(int type)
    {
        if (ShowType != type)
        {
            ShowType = type;
            InitGeneralItem();
        }
    }
    /// <summary>
    /// 清空购买
    /// </summary>
    public void ClearBuyItem()
    {
        for (int i = 0; i < mListBuyItemHead.Count; i++)
        {
            mListBuyItemHead[i].ClearCount();
        }
        SetCurPrice = 0;
    }
    /// <summary>
    /// 购买道具
    /// </summary>
    public void BuyItem()
    {
        // Only the copper balance is compared with the total, and this happens before any rows are
        // gathered.
        if (Map.master.GetCurrency.m_Copper < CurPrice)
        {
            MyDebug.Log("游戏币不足");
            return;
        }
        //整理购买的数据
        List<NetworkManager.ShopBuyItem> ItemsList = new List<NetworkManager.ShopBuyItem>();
        for (int i = 0; i < mListBuyItemHead.Count; i++)
        {
            if (mListBuyItemHead[i].GetBuyCount() > 0)
            {
                CFG_Shop.Types.SKU conf = mListBuyItemHead[i].GetItemConf();
                // One entry is built for each row with a count above zero. It carries the SKU's
                // item id, stack size, money type as a byte, unit price and chosen count.
                NetworkManager.ShopBuyItem BuyItemTemp = new NetworkManager.ShopBuyItem(conf.ItemId, conf.Cnt, (byte)conf.MoneyType, conf.Price, mListBuyItemHead[i].GetBuyCount());
                ItemsList.Add(BuyItemTemp);
            }
        }
        // If nothing is chosen, no request is sent.
        if (ItemsList.Count == 0)
        {
            MyDebug.Log("请选择购买的商品");
            return;
        }
        // The basket and the total are not cleared here.
        Kernel<NetworkManager>.Instance().Send_Shop_Buy(ShopId, ItemsList);

        MyDebug.Log("告诉服务器需要购买的道具");
    }

    public void CloseClick()
    {
        // Clearing the sell list on close lets the next opening start with no selection; IsBuy is
        // reset separately in Init.
        SellList.Clear();
        Kernel<UIManager>.Instance().CloseWindow(m_name);
    }

    /// <summary>
    /// 请求转换商品类型
    /// </summary>
    /// <param name="type"></param>
    public void SwapShopType(int type)
    {
        // The int from the UI maps to eShowType: 1 is weapon, 2 is armor, 3 is consumable.
        ItemType = (eShowType)type;
        InitGeneralItem();
    }

    /// <summary>
    ///  请求出售
    /// </summary>
    public void SellItemClick()
    {
        if (SellList.Count == 0)
        {
            MyDebug.Log("请选择要出售的道具");
            return;
        }

        List<NetworkManager.ShopSellItem> SellItem = new List<NetworkManager.ShopSellItem>();
        for (int i = 0; i < SellList.Count; i++)
        {
            // Ids whose item is no longer in the package are skipped.
            ItemBase temp = Map.master.GetPackage.GetItemBase(SellList[i]);
            if (temp != null)
            {
                // Sends the whole stack count of each chosen item.
                SellItem.Add(new NetworkManager.ShopSellItem(temp.instanceId, temp.count, temp.generalId));
            }
        }
        Kernel<NetworkManager>.Instance().Send_Shop_Sale(SellItem);
    }
    /// <summary>
    /// 清空出售
    /// </summary>
    public void ClearSellItem()
    {
        SellList.Clear();
        // InitShop redraws both rows, so the top row empties and no bag icon stays marked.
        InitShop();
        SetCurPrice = 0;
    }

    /// <summary>
    /// 初始化 商店
    /// </summary>
    void InitShop()
    {
        if (IsBuy)
        {
            CaozuoObj[0].SetActive(true);
            CaozuoObj[1].SetActive(false);
            InitBuyItem();
            InitGeneralItem();
        }
        else
        {
            CaozuoObj[0].SetActive(false);
            CaozuoObj[1].SetActive(true);
            InitSell();
            InitGeneralItem();
        }
    }
    /// <summary>
    /// 初始化 背包商品
    /// </summary>
    void InitGeneralItem()
    {
        // Icons are reused by position, and j counts the matching items. For example, with five
        // pooled icons and three matches, icons 0 to 2 are filled and icons 3 and 4 are reset with
        // id 0.
        List<ItemBase> AllItem = Sort();

        int j = 0;
        for (int i = 0; i < AllItem.Count; i++)
        {
            if (ItemIsType(AllItem[i]))
            {
                if (j >= mListBuyDetailedItemIcon.Count)
                {
                    // When more items match than there are icons, new icons are cloned from the
                    // template under the template's own parent.
                    GameObject IconObj = GameObject.Instantiate(mBuyDetailedItemObj.gameObject, mBuyDetailedItemObj.transform.parent);
                    mListBuyDetailedItemIcon.Add(IconObj.GetComponent<BuyDetailedItemIcon>());
                }
                mListBuyDetailedItemIcon[j].Init(IsBuy, AllItem[i].instanceId);
                if (IsBuy)
                {
                    // In buy mode the bag icons are display-only.
                    mListBuyDetailedItemIcon[j].ClickAction = null;
                }
                else
                {
                    mListBuyDetailedItemIcon[j].ClickAction = ChooseSellItem;
                    // After a redraw, restores the chosen look for items that are already in
                    // SellList.
                    if (SellList.Contains(mListBuyDetailedItemIcon[j].ItemId))
                    {
                        mListBuyDetailedItemIcon[j].SetChoose();
                    }
                }
                j++;
            }
        }
        for (; j < mListBuyDetailedItemIcon.Count; j++)
        {
            mListBuyDetailedItemIcon[j].Init(IsBuy, 0);
        }
    }

    /// <summary>
    /// 初始化 商店内容
    /// </summary>
    void InitBuyItem()
    {
        int i = 0;
        for (; i < mShopConf.SKUs.Count; i++)
        {
            // The head pool grows by cloning the template whenever the shop has more SKUs than
            // heads.
            if (i >= mListBuyItemHead.Count)
            {
                GameObject BuyHead = GameObject.Instantiate(mBuyItemHeadObj.gameObject, mBuyItemHeadObj.transform.parent);
                mListBuyItemHead.Add(BuyHead.GetComponent<BuyItemHead>());
            }

            mListBuyItemHead[i].Init(mShopConf.SKUs[i]);
            mListBuyItemHead[i].SetAction(AddItemToBuy);

        }
        // InitSell uses the same head pool, so rows past the SKU count may be left over from sell
        // mode; they are reset here with the parameterless Init.
        for (; i < mListBuyItemHead.Count; i++)
        {
            mListBuyItemHead[i].Init();
        }
    }

    /// <summary>
    /// 初始化 商店出售界面
    /// </summary>
    void InitSell()
    {
        int i = 0;
        // Shows each chosen sale item in the top row with no click action, and resets the heads
        // past the end of SellList.
        for (; i < SellList.Count; i++)
        {
            if (i >= mListBuyItemHead.Count)
            {
                GameObject BuyHead = GameObject.Instantiate(mBuyItemHeadObj.gameObject, mBuyItemHeadObj.transform.parent);
                mListBuyItemHead.Add(BuyHead.GetComponent<BuyItemHead>());
            }

            mListBuyItemHead[i].Init(SellList[i]);
            mListBuyItemHead[i].SetAction(null);
        }

        for (; i < mListBuyItemHead.Count; i++)
        {
            mListBuyItemHead[i].Init();
        }
    }

    /// <summary>
    /// 添加道具到选择界面
    /// </summary>
    /// <param name="buyitem"></param>
    void AddItemToBuy(BuyItemHead buyitem)
    {
        // Each click adds one unit; for example, a SKU priced 50 clicked twice adds 100 to
        // CurPrice.
        buyitem.AddCount(1);

        SetCurPrice = CurPrice + buyitem.GetItemConf().Price;
    }


    /// <summary>
    ///  排序类型
    /// </summary>
    /// <returns></returns>
    private List<ItemBase> Sort()
    {
        List<ItemBase> total = Map.master.GetPackage.GetItemList();

        // OrderBy builds a new sorted list. Case 2 and unknown values return the package list in
        // its own order.
        switch (ShowType)
        {
            case 0:
                return total.OrderBy(s => { return s.GetSellPrice; }).ToList();
            case 1:
                return total.OrderBy(s => { return s.GetHaveGeneralLv; }).ToList();
            case 2: return total;
        }

        return total;
    }

    /// <summary>
    /// 选择出售
    /// </summary>
    /// <param name="sellItem"></param>
    void ChooseSellItem(BuyDetailedItemIcon sellItem)
    {
        // SetChoose toggles the icon and returns true when the item is now chosen.
        bool Isadd = sellItem.SetChoose();

        if (Isadd)
        {
            // A duplicate add, or a remove of a missing id, only logs an error and leaves SellList
            // and the total unchanged.
            if (SellList.Contains(sellItem.ItemId))
            {
                MyDebug.LogError("数据错误，出售列表中有重复的Id-》" + sellItem.ItemId);
            }
            else
            {
                SellList.Add(sellItem.ItemId);
                SetCurPrice = CurPrice + sellItem.GetSellPrice();
            }
        }
        else
        {
            if (SellList.Contains(sellItem.ItemId))
            {
                SellList.Remove(sellItem.ItemId);
                SetCurPrice = CurPrice - sellItem.GetSellPrice();
            }
            else
            {
                MyDebug.LogError("数据错误，出售列表中没有当前的Id-》" + sellItem.ItemId);
            }
        }
        // Redraws the top row after every toggle so it matches SellList.
        InitSell();
    }

    bool ItemIsType(ItemBase item)
    {
        switch (ItemType)
        {
            case eShowType.Consume:
                // Consumables are matched by the base config's MainType being 2, and equipment by
                // its MainClassType. Any other ItemType value matches nothing.
                if (item.GetBaseConf.MainType == 2) { return true; }
                break;
            case eShowType.Weapon:
            case eShowType.Armor:
                if (item is ItemEquip && (item as ItemEquip).GetEquipConf.MainClassType == (int)ItemType) { return true; }
                break;
        }
        return false;
    }

}
