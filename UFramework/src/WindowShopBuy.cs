/*
 * Shows a single-item shop with one BuyHead per SKU in a radio button group; the first SKU is
 * selected when the window opens. Choosing a SKU through OpenBuyTip resets the count to 1 and
 * fills the detail panel with the icon, texts, unit price and total, and FixCount then moves the
 * count between 1 and 10. BuyThisClick checks the chosen currency against price times count and
 * sends one purchase entry. The owned-currency labels follow RefreshAction, which is subscribed in
 * Init and removed in Exit.
 */
using System.Collections.Generic;
using System.Text;
using UFramework;
using UiExtComponent;
using UnityEngine;
using UnityEngine.UI;

public class WindowShopBuy : WindowBase
{
    #region 商店购买的界面

    public IconHeadModel BuyIconHead; // IconHead
    public Text mBuyName; // 商品名称
    public Text mBuyType; // 商品类型
    public Text mBuyDes; // 商品的简介
    public Text mBuyUse; // 商品的职业
    public Text mCount; // 数量

    public Text mAcer; // 拥有的酒
    public Text mCopper; // 拥有的铜钱
    public Text mSpiritOfJade; // 拥有的玉魂
    public BaseButtonGroup mGroup; // 按钮组件

    public IconHeadModel BuyUnitPriceHead; // 购买的单价货币类型
    public Text BuyUnitPriceCount; // 购买的单价数量

    public IconHeadModel BuyAllPriceHead; // 购买总价的 Icon
    public Text BuyAllPriceCount; // 购买的总价数量

    public BuyHead mBuyHeadPfb;//商店中的商品预制

    int ShopId; // 商店的Id

    CFG_Shop mShopConf;//当前商店配置
    /// <summary>
    /// Set by OpenBuyTip. InitButTip, FixCount and BuyThisClick all read it, so a SKU must be
    /// chosen before they run.
    /// </summary>
    CFG_Shop.Types.SKU mChoose = null; //当前选择的商品
    List<BuyHead> mBuyHead = new List<BuyHead>(); // 商品组

    #endregion



    /// <summary>
    /// FixCount keeps this between 1 and 10, and it resets to 1 whenever a SKU is chosen.
    /// </summary>
    int BuyCount = 1;//选择的道具数量

    public override bool Init(params object[] parms)
    {
        //此处需要传入参数 
        if (parms.Length != 1)
        {
            MyDebug.LogError("传入的参数错误    商店的Id");
            return false;
        }
        base.Init(parms);

        ShopId = (int)parms[0];
        mShopConf = Kernel<ConfigLoaderManager>.Instance().GetShopConfig(ShopId);
        // Fills the currency labels once now; the subscription below keeps them current
        // afterwards.
        CurrencyCallBack();
        Map.master.GetCurrency.RefreshAction += CurrencyCallBack;
        InitList();
        return true;
    }

    public override void Exit()
    {
        base.Exit();
        Map.master.GetCurrency.RefreshAction -= CurrencyCallBack;
    }

    /// <summary>
    /// 初始化 商品列表
    /// </summary>
    void InitList()
    {
        int i = 0;
        for (; i < mShopConf.SKUs.Count; i++)
        {
            if (i >= mBuyHead.Count)
            {
                // Heads are created only when the pool is short. Each new head is activated, wired
                // to OpenBuyTip and OpenItemTip, and joined to mGroup so that only one is selected
                // at a time.
                BuyHead buyHead = GameObject.Instantiate(mBuyHeadPfb, mBuyHeadPfb.transform.parent);
                buyHead.gameObject.SetActive(true);
                BaseButton button = buyHead.GetComponent<BaseButton>();// 开启单选
                BuyHead head = buyHead.GetComponent<BuyHead>();
                head.BuyAction = OpenBuyTip;// 打开购买
                head.TipAction = OpenItemTip;// 打开详细
                mBuyHead.Add(head);
                button.group = mGroup;
            }
            mBuyHead[i].Init(mShopConf.SKUs[i]);
            // The first SKU is selected and shown every time the list is built, so reopening the
            // window resets both the choice and the count.
            if (i == 0)
            {
                mGroup.SetTargetOn(mBuyHead[0].GetComponent<BaseButton>());
                OpenBuyTip(mBuyHead[0].mConf);
            }

        }
        // Heads beyond the SKU count are hidden rather than destroyed.
        for (; i < mBuyHead.Count; i++)
        {
            mBuyHead[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    ///  关闭本界面
    /// </summary>
    public void CloseClick()
    {
        Kernel<UIManager>.Instance().CloseWindow(m_name);
    }

    /// <summary>
    /// 打开物品详情
    /// </summary>
    /// <param name="item"></param>
    void OpenItemTip(CFG_Shop.Types.SKU item)
    {
        Kernel<UIManager>.Instance().OpenWindow("WindowItemTip", item.ItemId);
    }
    /// <summary>
    /// 打开购买详情
    /// </summary>
    /// <param name="item"></param>
    void OpenBuyTip(CFG_Shop.Types.SKU item)
    {
        mChoose = item;
        BuyCount = 1;
        InitButTip();
    }

    /// <summary>
    /// 初始化底部购买Tip
    /// </summary>
    void InitButTip()
    {
        CFG_Item config = Kernel<ConfigLoaderManager>.Instance().GetItemConfig(mChoose.ItemId);
        BuyIconHead.Init(config.IconRes);
        mBuyName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(config.NameId);
        // One StringBuilder is reused, and Remove(0, Length) empties it between the three
        // formatted labels so their texts do not run together.
        StringBuilder sber = new StringBuilder();
        mBuyType.text = sber.AppendFormat(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400054), //{0}类型
            Kernel<ConfigLoaderManager>.Instance().GetLanguageItemTypeConfig(config.SubType)).ToString();
        sber.Remove(0, sber.Length);
        mBuyDes.text = sber.AppendFormat(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400055), // 简介{0}
            Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(config.DescId)).ToString();
        sber.Remove(0, sber.Length);
        mBuyUse.text = sber.AppendFormat(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400056),// 使用条件{0}
            Kernel<ConfigLoaderManager>.Instance().GetLanguageJobConfig(config.UseJob)).ToString();


        // The currency icon for both price fields is looked up by MoneyType, with 1 as the first
        // argument.
        CFG_OtherItem conf = Kernel<ConfigLoaderManager>.Instance().GetOtherItem(1, mChoose.MoneyType);
        BuyUnitPriceHead.Init(conf.ResIcon);
        BuyAllPriceHead.Init(conf.ResIcon);


        mCount.text = BuyCount.ToString();
        BuyUnitPriceCount.text = mChoose.Price.ToString();
        // The total is the unit price times the count; for example, 30 × 4 = 120.
        BuyAllPriceCount.text = (mChoose.Price * BuyCount).ToString();
    }

    /// <summary>
    /// 初始化货币拥有量
    /// </summary>
    void CurrencyCallBack()
    {
        CurrencyLogic logic = Map.master.GetCurrency;
        mAcer.text = logic.m_Acer.ToString();
        mCopper.text = logic.m_Copper.ToString();
        mSpiritOfJade.text = logic.m_SpiritOfJade.ToString();

    }

    /// <summary>
    ///  购买按钮
    /// </summary>
    public void BuyThisClick()
    {
        // The check uses the full total. If there is not enough, the prompt inserts the currency's
        // localized name and nothing is sent.
        if (!Map.master.GetCurrency.MoneyIsEnough((eCurrencyType)mChoose.MoneyType, mChoose.Price * BuyCount))
        {
            CFG_OtherItem otherItem = Kernel<ConfigLoaderManager>.Instance().GetOtherItem(1, mChoose.MoneyType);
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, string.Format(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400069), Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(otherItem.ItemName)), null, null);
            return;
        }

        List<NetworkManager.ShopBuyItem> listbuyItem = new List<NetworkManager.ShopBuyItem>();
        // A single entry carries the item id, stack size, money type as a byte, unit price and
        // count.
        NetworkManager.ShopBuyItem BuyItemTemp = new NetworkManager.ShopBuyItem(mChoose.ItemId, mChoose.Cnt, (byte)mChoose.MoneyType, mChoose.Price, BuyCount);
        listbuyItem.Add(BuyItemTemp);
        Kernel<NetworkManager>.Instance().Send_Shop_Buy(ShopId, listbuyItem);
    }

    /// <summary>
    /// 切换购买
    /// </summary>
    public void BuyConnet()
    {
        // Resets the count for the current SKU and redraws the panel.
        BuyCount = 1;
        InitButTip();
    }

    /// <summary>
    ///  购买数量修改
    /// </summary>
    /// <param name="IsAdd">true 增  false 减少</param>

    public void FixCount(bool IsAdd)
    {
        if (IsAdd)
        {
            // Increments stop at 10 and decrements stop at 1. Only the count and total labels
            // change.
            if (BuyCount == 10) { return; }
            BuyCount++;
        }
        else
        {
            if (BuyCount == 1) { return; }
            BuyCount--;
        }

        mCount.text = BuyCount.ToString();
        BuyAllPriceCount.text = (mChoose.Price * BuyCount).ToString();

    }
}
