/*
 * Drives the tavern recruit window for the one pub id passed to Init. Init picks the special or
 * ordinary layout from the master's Sundry data, shows the currency and price, and subscribes to
 * currency refresh and recruit countdown events; Exit removes both subscriptions. BuyClick sends a
 * free or paid open request, and ShowAward then fills the reward panel and plays a Spine animation
 * whose "show" event makes the hero appear. SetFreeTime keeps the free button gray and unclickable
 * while the group's countdown runs, and restores it when the countdown reaches zero.
 */
using System.Collections.Generic;
using Google.Protobuf.Collections;
using Spine.Unity;
using UFramework;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WindowPub : WindowBase
{
    public Transform CurrencyParent; //挂载货币 的父节点

    public CurrencyTitle title; // 货币显示 起预设

    public GameObject[] CountryImage;//国家名称图片数组

    public Text Price;//酒肆的买入价格

    public GameObject Special;// 特殊酒肆
    public GameObject Ordinary;//普通酒肆 

    public Text Free;//免费后的倒计时

    public IconHeadModel mIconHeadModel;//点击购买展示英雄

    public PubForGeneral[] ShowGeneral;//显示英雄的预制


    public GameObject AwardObj; // 展示获得的英雄的父节点
    public List<Text> Attr; // 英雄属性
    public PubForGeneral AwardGeneral; // 购买获得中间展示的英雄形象
    public Text AwardPrice; // 购买的道具的价格
    public Image FreeImage; // 免费图片

    public GameObject IsItemObj;
    public Text GeneralDes;
    public SkeletonGraphic mEffect; // spine 动画
    private int PubId; // 当前酒肆的Id

    private CurrencyTitle TitleObj; // 实例化的货币显示
    /// <summary>
    /// Starts at -1, so the first countdown value received always counts as a change. SetFreeTime
    /// compares new values against it to skip repeated ones.
    /// </summary>
    private int mCountDown = -1; // 记录上次刷新时间
    /// <summary>
    /// Holds the indices into the ordinary pub's GeneralIds that are already shown, so the same
    /// hero is not shown twice.
    /// </summary>
    private List<int> mList = new List<int>();

    #region Sundry 数据

    Sundry GetMasterSundry
    {
        get
        {
            // Returns null when there is no master, so callers get no Sundry data until one
            // exists.
            if (Map.master == null) return null;
            return Map.master.m_Sundry;
        }
    }

    #endregion
    public override bool Init(params object[] parms)
    {
        // Exactly one argument is expected, the pub id, which is read below as an int.
        if (parms.Length != 1)
        {
            MyDebug.LogError("传入的参数不正确 ->酒肆的Id");
            return false;
        }
        PubId = (int)parms[0];

        //判断此处是否是特殊酒肆
        SpecialPub Conf = GetMasterSundry.GetSpecialPub(PubId);
        // If this id has a special-pub entry, the special layout is used. Otherwise up to three
        // random heroes from the config are shown.
        if (Conf != null) ShowSpecial();
        else ShowOrdinary();

        // The currency title is created once from the prefab under CurrencyParent. It is reused
        // when the window opens again.
        if (TitleObj == null)//实例化货币预设
        {
            GameObject temp = GameObject.Instantiate(title.gameObject, CurrencyParent);
            temp.transform.localPosition = Vector3.zero;
            TitleObj = temp.GetComponent<CurrencyTitle>();
        }
        if (TitleObj != null) TitleObj.UpdateSelf();
        // Exit removes this handler and the countdown handler below, so each opening is paired
        // with one removal.
        Map.master.GetCurrency.RefreshAction += TitleObj.UpdateSelf;
        ShowOther();

        AwardObj.SetActive(false);
        Map.master.m_Sundry.RecruitCountDownCallBack += SetFreeTime;
        return base.Init(parms);
    }

    public override void Exit()
    {
        Map.master.m_Sundry.RecruitCountDownCallBack -= SetFreeTime;
        Map.master.GetCurrency.RefreshAction -= TitleObj.UpdateSelf;
        base.Exit();
    }

    /// <summary>
    /// 展示剩下的一些影响
    /// </summary>
    private void ShowOther()
    {
        CFG_Pub PubConf = Kernel<ConfigLoaderManager>.Instance().GetPubConfig(PubId);

        PubTeam teamConf = Map.master.m_Sundry.GetPubTeam(PubConf.GrpId);
        // The price is set on both the pub panel and the award panel before the group check, so it
        // appears even when the group info is missing.
        Price.text = PubConf.Cv.ToString();
        AwardPrice.text = PubConf.Cv.ToString();

        if (teamConf == null)
        {
            MyDebug.LogError("没有当前的分组信息");
            return;
        }

        /*显示当前的免费*/

        for (int i = 0; i < CountryImage.Length; i++)
        {
            // Only the country image whose index equals NameImageId stays active; for example,
            // NameImageId 2 shows the third image.
            CountryImage[i].SetActive(i == PubConf.NameImageId);
        }
        // Pushes the group's current remaining seconds through the same path as the Sundry
        // callback, so the button starts in the right state.
        SetFreeTime(teamConf.TimeOutSec, PubConf.GrpId);
    }
    /// <summary>
    /// 设置倒计时
    /// </summary>
    /// <param name="CountDown"></param>
    /// <param name="TeamId"></param>
    private void SetFreeTime(int CountDown, int TeamId)
    {
        CFG_Pub PubConf = Kernel<ConfigLoaderManager>.Instance().GetPubConfig(PubId);
        PubTeam teamConf = Map.master.m_Sundry.GetPubTeam(PubConf.GrpId);

        // The callback fires for every pub group, and events for other groups are ignored.
        if (TeamId == PubConf.GrpId)
        {
            if (mCountDown != CountDown && CountDown != 0)
            {
                // Only a move from 0, or from the initial -1, to a running timer grays the image
                // and blocks clicks; later ticks only update the text. For example, -1 then 3600
                // grays it, 3599 changes only the text, and 0 restores it.
                if (mCountDown <= 0)
                {
                    FreeImage.raycastTarget = false;
                    FreeImage.material.SetFloat("_GrayScale", 1);
                }

                mCountDown = CountDown;
                // How the remaining seconds are formatted is left to Utility.GetCountDown, called
                // with 2 as its second argument.
                Free.text = Utility.GetCountDown(mCountDown, 2);
            }
            else if (mCountDown != CountDown && CountDown == 0)
            {
                // Zero means the free pull is available. The text switches to a language entry,
                // and the image becomes clickable and loses its gray.
                mCountDown = CountDown;
                Free.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400020);
                FreeImage.raycastTarget = true;
                FreeImage.material.SetFloat("_GrayScale", 0);
            }
        }
    }

    /// <summary>
    ///  显示特殊酒肆
    /// </summary>
    public void ShowSpecial()
    {
        Special.SetActive(true);
        Ordinary.SetActive(false);

        SpecialPub Cofn = GetMasterSundry.GetSpecialPub(PubId);
        if (Cofn != null)
        {
            for (int i = 0; i < Cofn.SpecialGeneral.Count; i++)
            {
                // If there are more special heroes than ShowGeneral slots, an error is logged and
                // filling stops; the slots already filled stay shown.
                if (i == ShowGeneral.Length)
                {
                    MyDebug.LogError("发现严重的数据问题--->内存中的展示英雄超过预制中的展示英雄");
                    return;
                }
                ShowGeneral[i].Init(Cofn.SpecialGeneral[i], true);
            }
        }
    }
    /// <summary>
    /// 显示普通
    /// </summary>
    private void ShowOrdinary()
    {
        mList.Clear();
        Special.SetActive(false);
        Ordinary.SetActive(true);

        CFG_Pub Conf = Kernel<ConfigLoaderManager>.Instance().GetPubConfig(PubId);

        // Picks up to three distinct random indices: with five ids it shows three different ones,
        // and with two it shows both in random order. A repeated index undoes the step with i--
        // and draws again, so the loop ends once enough distinct indices are found.
        for (int i = 0; i < 3 && i < Conf.GeneralIds.Count; i++)
        {
            int index = UnityEngine.Random.Range(0, Conf.GeneralIds.Count);

            if (mList.Contains(index))
            {
                i--;
            }
            else
            {
                mList.Add(index);
                ShowGeneral[i].Init(Conf.GeneralIds[index], false);
            }
        }
    }
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void CloseClick()
    {
        Kernel<UIManager>.Instance().CloseWindow(m_name);
    }


    /// <summary>
    ///  购买
    /// </summary>
    public void BuyClick(bool IsFree)
    {
        // Any hero from an earlier award is hidden before a new request is sent.
        AwardGeneral.MoveIn(false); // 英雄消失
        if (IsFree)
        {
            // Free pulls skip the local currency check.
            Kernel<NetworkManager>.Instance().Send_Pub_Open(PubId, ePubExtractType.Free);
            return;
        }

        CFG_Pub PubConf = Kernel<ConfigLoaderManager>.Instance().GetPubConfig(PubId);
        // Paid pulls check the config's currency type Ct and amount Cv. If there is not enough, a
        // one-button prompt opens instead of a request.
        if (Map.master.GetCurrency.MoneyIsEnough((eCurrencyType)PubConf.Ct, PubConf.Cv))// 货币足够
        {
            Kernel<NetworkManager>.Instance().Send_Pub_Open(PubId, ePubExtractType.Acer);
        }
        else
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400021), null, null);
        }
    }
    /// <summary>
    /// 展示英雄
    /// </summary>
    /// <param name="IsItem"></param>
    /// <param name="IsNb"></param>
    /// <param name="Tid"></param>
    public void ShowAward(bool IsItem, bool IsNb, int Tid)
    {
        AwardObj.SetActive(true);

        // Attr must hold at least nine Text entries, filled in the order written below.
        AwardGeneral.Init(Tid, IsNb);

        CFG_General conf = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(Tid);
        Attr[0].text = conf.Hp.ToString();
        Attr[1].text = conf.Power.ToString();
        Attr[2].text = conf.Technique.ToString();
        Attr[3].text = conf.Speed.ToString();
        Attr[4].text = conf.Lucky.ToString();
        Attr[5].text = conf.Garrison.ToString();
        Attr[6].text = conf.MagicAgainest.ToString();
        Attr[7].text = conf.Physical.ToString();
        Attr[8].text = conf.MoveAbility.ToString();

        IsItemObj.SetActive(IsItem);
        GeneralDes.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(conf.DesId);

        mEffect.gameObject.SetActive(true);
        // Each SetAnimation call returns a new track entry, so the handler is attached to this
        // playback only. The hero appears when the animation raises its "show" event.
        mEffect.AnimationState.SetAnimation(0, "animation", false).Event += SpineEvent;
    }
    /// <summary>
    /// 关闭 获得界面
    /// </summary>
    public void CloseAward()
    {
        AwardObj.SetActive(false);
        // Closing hides the panel and moves the hero out, so the next award starts hidden.
        AwardGeneral.MoveIn(false); // 英雄消失
    }

    /// <summary>
    /// 英雄展示动画 事件回调
    /// </summary>
    /// <param name="trackEntry"></param>
    /// <param name="e"></param>
    void SpineEvent(Spine.TrackEntry trackEntry, Spine.Event e)
    {

        // Only the "show" event is handled; other event names are ignored.
        switch (e.Data.Name)
        {
            case "show":
                MyDebug.Log("展示一个英雄");
                AwardGeneral.MoveIn(true);
                break;
        }
    }
}
