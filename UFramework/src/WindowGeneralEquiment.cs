/*
 * Runs the general-equipment screen. It shows a sorted list of general icons, the selected
 * general's model, stars, job icon and carried items, and on the right either an attribute panel
 * or the bag item list. Init builds or reuses pooled icons, selects the first general and
 * subscribes to package, currency, item-list and per-general change events, and Exit removes the
 * same handlers. ChooseId is the shared selection that the button handlers read. IsOpenItem
 * decides whether clicking a carried item opens its tip or sends a confiscate request.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UFramework;
using UiExtComponent;
using System.Globalization;

public class WindowGeneralEquiment : WindowBase
{
    //武将头像
    public GeneralIcon mGeneralHeadPfb;
    //道具头像
    public ItemHead mItemHeadPfb;
    //武将面板
    public Transform mContent;
    //职业图标
    public IconHeadModel mJob;
    //3D职业武将名
    public Text mGeneralName;
    //点击武将模型
    public CreatRoleModel mModel;
    //武将星级
    public GameObject[] mStar;
    //道具栏
    public Transform[] ItemTra;
    //武将属性窗口
    public GeneralAttrWindow mGeneralAttrWindow;
    //道具列表窗口
    public ItemListWindow mItemListWindow;
    //背包道具&武将属性切换开关
    public Radio mRight;
    //武将列表排序方式切换开关
    public Radio mBtn;
    //眼睛
    public Text mAcer;
    //铜钱
    public Text mCopper;
    //玉魄
    public Text mSpiritOfJade;
    public BaseButtonGroup mBaseButtonGroup;

    //当前选中武将的Id
    private ulong ChooseId;
    //当选中的道具Id
    private ulong ChooseItemId;
    //当前打开的窗口
    private RightType IsOpenItem = RightType.Attr;
    //武将头像列表
    private List<GeneralIcon> mGeneraList = new List<GeneralIcon>();
    //道具头像列表
    private List<ItemHead> mHaveItemList = new List<ItemHead>();
    //武将列表的排序类型
    private Boolean IsShowJobSort = true;

    public override bool Init(params object[] parms)
    {
        base.Init(parms);

        List<GeneralLogic> mData = GetGeneralSort();

        SetInfo();
        CurrencyCallBack();

        Map.master.GetPackage.ItemChangeAction += ItemChangeCallBack;

        Map.master.GetCurrency.RefreshAction += CurrencyCallBack;

        mItemListWindow.ChooseItemAction += ChooseItemPackage;

        // Icons are pooled: a new one is instantiated only when there are more generals than
        // icons, and existing ones are re-initialised. Surplus icons are hidden by the loop below,
        // so 5 generals with a pool of 7 leave icons 5 and 6 inactive.
        for (int i = 0; i < mData.Count; i++)
        {
            if (i >= mGeneraList.Count)
            {
                GeneralIcon mGeneralIcon = GameObject.Instantiate(mGeneralHeadPfb, mContent);
                mGeneraList.Add(mGeneralIcon);
                mGeneralIcon.LongClickAction = ChooseGeneralCallBack;

                //初始化按钮组
                mGeneralIcon.GetComponentInChildren<BaseButton>().group = mBaseButtonGroup;
                //设置按钮的初始状态为normal
                mGeneralIcon.GetComponentInChildren<BaseButton>().state = ButtonStateType.Normal;
            }
            mGeneraList[i].gameObject.SetActive(true);
            mGeneraList[i].Init(mData[i].instanceId,-1);
            if (i == 0)
            {
                // Runs before the button is highlighted so that the model, item slots and
                // attribute panel show the first sorted general; it does nothing if that general
                // is already ChooseId.
                ChooseGeneralCallBack(mData[i].instanceId,null);
                //设置默认选择的武将并刷新
                mBaseButtonGroup.SetTargetOn( mGeneraList[i].GetComponentInChildren<BaseButton>());
			}

			mData[i].ChangeGeneralAction += GeneralChangeCallBack;
            mData[i].ChangeGeneralAction += UpdateHaveItem;
        }
        for (int i = mData.Count; i < mGeneraList.Count; i++)
            mGeneraList[i].gameObject.SetActive(false);

        mGeneralAttrWindow.ClickSkillAction = ClickSkillCallBack;


        return true;
    }
    
    public override void Exit()
    {
        // Uses the same lookup as Init so that the same GeneralLogic objects lose their handlers;
        // removing a handler that was never added leaves a C# event unchanged.
        List<GeneralLogic> mData = GetGeneralSort();
        for (int i = 0; i < mData.Count; i++)
        {
            mData[i].ChangeGeneralAction -= GeneralChangeCallBack;
            mData[i].ChangeGeneralAction -= UpdateHaveItem;
        }

        Map.master.GetPackage.ItemChangeAction -= ItemChangeCallBack;
        Map.master.GetCurrency.RefreshAction -= CurrencyCallBack;
        mItemListWindow.ChooseItemAction -= ChooseItemPackage;
        base.Exit();
    }
    //更新武将列表
    public void UpdateGeneralList()
    {
        // Uses the same pooling as Init but leaves the selection alone. Handlers are removed
        // before being re-added, so a general subscribed in Init still ends with one subscription
        // per handler rather than two.
        List<GeneralLogic> mData = GetGeneralSort();
        for (int i = 0; i < mData.Count; i++)
        {
            if (i >= mGeneraList.Count)
            {
                GeneralIcon mGeneralIcon = GameObject.Instantiate(mGeneralHeadPfb, mContent);
                mGeneraList.Add(mGeneralIcon);
                mGeneralIcon.LongClickAction = ChooseGeneralCallBack;
                mGeneralIcon.GetComponentInChildren<BaseButton>().group = mBaseButtonGroup;
                mGeneralIcon.GetComponentInChildren<BaseButton>().state = ButtonStateType.Normal;
            }
            mGeneraList[i].gameObject.SetActive(true);
            mGeneraList[i].Init(mData[i].instanceId,-1);
            mData[i].ChangeGeneralAction -= GeneralChangeCallBack;
            mData[i].ChangeGeneralAction -= UpdateHaveItem;
            mData[i].ChangeGeneralAction += GeneralChangeCallBack;
            mData[i].ChangeGeneralAction += UpdateHaveItem;
        }
        for (int i = mData.Count; i < mGeneraList.Count; i++)
            mGeneraList[i].gameObject.SetActive(false);
    }

    //更新已有的道具
    private void UpdateHaveItem()
    {
        // When ChooseId matches no general, for example 0 after closing, the carried-item icons
        // keep their previous state.
        GeneralLogic mData = Map.master.GetGeneralLogicDic.GetValueT(ChooseId);
        if (mData != null)
        {
            List<ItemBase> item = mData.GetUseItem();
            int i = 0;
            for (; i < item.Count; i++)
            {
                if (i >= mHaveItemList.Count)
                {
                    // Item i is parented under slot ItemTra[i], so the item count has to stay
                    // within ItemTra.Length; once created, an icon stays in that slot and is
                    // reused for later generals.
                    ItemHead IconItem = GameObject.Instantiate(mItemHeadPfb, ItemTra[i]);
                    mHaveItemList.Add(IconItem);
                    mHaveItemList[i].SetUseObjUseFlag(true);
                    mHaveItemList[i].ClickAction = ChooseHaveItemCallBack;
                }
                mHaveItemList[i].gameObject.SetActive(true);
                mHaveItemList[i].Init(item[i].instanceId, item[i].generalId);
            }
            // Continues from the item count so that only leftover icons are hidden: 2 items with 4
            // pooled icons hide icons 2 and 3.
            for (; i < mHaveItemList.Count; i++)
            {
                mHaveItemList[i].gameObject.SetActive(false);
            }
        }
    }
    //选中武将回调，假如是未选中武将，首次选中也使用次回调
    private void ChooseGeneralCallBack(UInt64 Id,Transform tra)
    {
        if (ChooseId != Id)
        {
            ChooseId = Id;
            //更新3D模型
            GeneralLogic mData = Map.master.GetGeneralLogicDic.GetValueT(ChooseId);
            if (null != mData)
            {
                mJob.Init(mData.GetConf().GetJobResName(mData.Attr.Grade));
                mGeneralName.text = mData.GetGeneralName();
                mModel.Init(transform.localScale, mData.GetConf().GetResNameInWar(mData.Attr.Grade),
                    Helper.GetSkinName(mData.ClothId, mData.FaceId));
                // Star i is shown when i is below the configured star count, so Star = 3 with five
                // star objects lights the first three.
                for (int i = 0; i < mStar.Length; i++)
                {
                    mStar[i].SetActive(i < mData.GetConf().Star);
                }
            }
            // Runs even when the general lookup fails, so the item slots and attribute panel still
            // follow the new ChooseId.
            UpdateHaveItem();
            mGeneralAttrWindow.Init(ChooseId);
        }
    }
    //打开选中道具的属性窗口
    private void ChooseHaveItemCallBack(UInt64 Id, Transform tra)
    {
        // With the attribute panel open, a carried item opens its tip; with the bag list open, the
        // same click sends Send_Item_Confiscate for the selected general and that item.
        if (IsOpenItem == RightType.Attr)
        {
            ChooseItemId = Id;
            Kernel<UIManager>.Instance().OpenWindow("WindowItemTip", ChooseItemId, ChooseId, true, true); 
        }
        else
            Kernel<NetworkManager>.Instance().Send_Item_Confiscate(ChooseId, Id);
    }
    //返回当前武将列表正确的排序方式
    private List<GeneralLogic> GetGeneralSort()
    {
        // LINQ OrderBy and OrderByDescending are stable, so generals with equal job type or star
        // count keep the order returned by GetSortList.
        List<GeneralLogic> mData = Map.master.GetGeneralLogicDic.GetSortList();
        if (IsShowJobSort)
            return mData.OrderBy(s => s.GetConf().JobType).ToList();
        else
            return mData.OrderByDescending(s => s.GetConf().Star).ToList();

    }
    //武将变化
    private void GeneralChangeCallBack()
    {
        //更新属性
        mGeneralAttrWindow.Init(ChooseId);
        for (int i = 0; i < mGeneraList.Count; i++)
        {
            mGeneraList[i].UpdateMyself();
        }
    }
    //更新开关状态
    private void SetInfo()
    {
        mRight.SetRadio((int)IsOpenItem);
        mBtn.SetRadio(IsShowJobSort ? 0 : 1);
    }
    //道具发生变化
    private void ItemChangeCallBack()
    {
        //更新身上带着的道具
        UpdateHaveItem();
        //如果此时是道具列表打开则刷新列表
        if(IsOpenItem == RightType.Item)
            mItemListWindow.Init();

	}
    //货币刷新
    private void CurrencyCallBack()
    {
        // Subscribed to the currency refresh event and also called once in Init, so the three
        // labels are filled before the first change.
        CurrencyLogic mCC = Map.master.GetCurrency;
        mAcer.text = mCC.m_Acer.ToString();
        mCopper.text = mCC.m_Copper.ToString();
        mSpiritOfJade .text = mCC.m_SpiritOfJade.ToString();
    }
    //道具点击
    private void ChooseItemPackage(ulong Id)
    {
        // Fired by the bag list; the tip gets the item and the selected general, with both flags
        // true so that comparison and action buttons can appear.
        ChooseItemId = Id;
        Kernel<UIManager>.Instance().OpenWindow("WindowItemTip", ChooseItemId, ChooseId, true, true);
    }
    //技能点击 
    private void ClickSkillCallBack(int Tid,bool IsActive)
    {
        Kernel<UIManager>.Instance().OpenWindow("WindowSkillTip",Tid, IsActive, ChooseId);
    }
    //点击按钮
    public void OpenItemPackageClick()
    {
        IsOpenItem = RightType.Item;
        SetInfo();
        mItemListWindow.Init();
    }
    //武将升级
    public void LevelUpClick()
    {
        GeneralLogic mGL = Map.master.GetGeneralLogicDic.GetValueT(ChooseId);
        if (null == mGL)
        {
            MyDebug.LogError("武将里面没有此Id的武将-->" + ChooseId);
            return;
            
        }
        CFG_LevelUpGeneral mLUC = Kernel<ConfigLoaderManager>.Instance().GetLevelUpGeneral(mGL.Attr.Level);
        if (null == mLUC)
            MyDebug.LogError("英雄等级超出限制+"+ mGL.Attr.Level);
        // The copper cost is the missing experience times a float parsed from game config 9005
        // with the invariant culture, truncated to int. For example, needing 1200 - 200 = 1000 exp
        // with a value of 1.5 costs 1500 copper. The request is sent only if that much copper is
        // held; otherwise a one-button prompt opens.
        if(Map.master.GetCurrency.MoneyIsEnough(eCurrencyType.Copper,(int)((mGL.GetUpLevelExp() - mGL.Attr.Exp) * float.Parse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(9005).StrValue, CultureInfo.InvariantCulture))))
            Kernel<NetworkManager>.Instance().Send_Fighter_LevelUp(ChooseId);
        else
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400123), null, null);
    }
    //武将进阶
    public void GradeUpClick()
    {
        GeneralLogic mGL = Map.master.GetGeneralLogicDic.GetValueT(ChooseId);
        if (null != mGL)
        {
            CFG_General mCFG = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(mGL.TempletID);
            if(null != mCFG)
            {
                // The grade cost is GetGradeCount(0) SpiritOfJade from the template config; a
                // missing general or config makes the click do nothing.
                if(Map.master.GetCurrency.MoneyIsEnough(eCurrencyType.SpiritOfJade,mCFG.GetGradeCount(0)))
                    Kernel<NetworkManager>.Instance().Send_Fighter_Grade_Level(ChooseId);
                else
                    Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400037), null, null);
            }
        }
    }
    //武将转生
    public void TransUpClick()
    {
        GeneralLogic mGL = Map.master.GetGeneralLogicDic.GetValueT(ChooseId);
        if (null != mGL)
        {
            CFG_General mCFG = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(mGL.TempletID);
            if (null != mCFG)
            {
                // TransITemCount is indexed by the current Translevel, so Translevel 2 reads the
                // third entry; the array needs an entry for each reachable level.
                if (Map.master.GetCurrency.MoneyIsEnough(eCurrencyType.SpiritOfJade, mCFG.TransITemCount[(int)mGL.Attr.Translevel]))
                    Kernel<NetworkManager>.Instance().Send_Fighter_Trans_Level(ChooseId);
                else
                    Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400037), null, null);
            }
        }
    }

    //尝试播放升级经验变化
    public void TryLevelShowAnimation(LevelUpChangeAttr data)
    {
        // The attribute window opens only when PlayAddExp invokes this callback.
        mGeneralAttrWindow.PlayAddExp(delegate ()
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowGeneraAttribute", data, null,0);
        });
    }
    //回到武将属性信息
    public void OpenMsgInfoClick()
    {
        IsOpenItem = RightType.Attr;
        SetInfo();
        mGeneralAttrWindow.Init(ChooseId);
    }
    //关闭窗口
    public void CloseClick()
    {
        // Resetting the selection and panel state before closing means the next Init reselects the
        // first general and starts on the attribute panel.
        ChooseId = 0;
        IsOpenItem = RightType.Attr;
        SetInfo();
        Kernel<UIManager>.Instance().CloseWindow(m_name, false);
    }
    //交换武将列表排序方式
    public void SwapGeneralListSort(bool IsJob)
    {
        if(IsShowJobSort != IsJob)
        {
            IsShowJobSort = IsJob;
            UpdateGeneralList();
        }
    }
    enum RightType
    {
        Attr,   //属性窗口
        Item    //道具窗口
    }
}
