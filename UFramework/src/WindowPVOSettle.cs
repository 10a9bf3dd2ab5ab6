/*
 * Shows the result of a finished battle with a win or fail logo and a single row of resource
 * rewards. Init stores the result type and the reward, and Enter lays them out. A click anywhere
 * on the window leaves the current war, or just closes the window when no war exists.
 */
using System;
using System.Collections.Generic;
using UFramework;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// 关卡结算界面类

public class WindowPVOSettle : WindowBase, IPointerClickHandler
{
    /// <summary>
    /// 胜利的图标
    /// </summary>
    public GameObject m_winLogo;

    /// <summary>
    /// 失败的图标
    /// </summary>
    public GameObject m_failLogo;

    /// <summary>
    /// 通关奖励
    /// </summary>
    public GameObject mRewardRoot;
    /// <summary>
    /// Slot pool filled from index 0. Only PassAcer (shown as food), copper, ore and spirit of jade
    /// appear here, with no item list and no wood.
    /// </summary>
    public List<AwardHead> mRewardItems = new List<AwardHead>();


    /// <summary>
    /// 战斗结果类型
    /// </summary>
    private WarResultType _resultTp;

    /// <summary>
    /// 战斗奖励
    /// </summary>
    private War.WarReward _reward;

    public override bool Init(params object[] parms)
    {
        if (parms.Length == 0)
        {
            MyDebug.LogError(string.Format("关卡结算界面[{0}]初始化时传入的参数格式有误!", m_name));
            return false;
        }

        _resultTp = (WarResultType)parms[0];
        _reward = (War.WarReward)parms[1];

        return true;
    }

    public override void Enter(bool isPlayAnim = true)
    {
        base.Enter(isPlayAnim);

        // A win shows the win logo and the reward root; any other result shows only the fail logo
        // and hides the rewards.
        if (_resultTp == WarResultType.Perfect || _resultTp == WarResultType.Win)
        {
            m_winLogo.SetActive(true);
            m_failLogo.SetActive(false);
            mRewardRoot.SetActive(true);

            //设置通关奖励
            int i = 0;
            // Each positive amount takes the next slot in order while slots remain. Example:
            // PassAcer 0, PassCopper 30 and PassOre 10 with 3 slots give copper in slot 0 and ore
            // in slot 1, and slot 2 is hidden.
            if (_reward.PassAcer > 0 && i < mRewardItems.Count)
            {
                AwardHead award = mRewardItems[i++];
                if (award != null)
                {
                    award.gameObject.SetActive(true);
                    award.Init((int)AWARD_TYPE.RESOURCE, (int)_reward.PassAcer, (int)DataResouceType.DataResouceType_Food);
                }
            }
            if (_reward.PassCopper > 0 && i < mRewardItems.Count)
            {
                AwardHead award = mRewardItems[i++];
                if (award != null)
                {
                    award.gameObject.SetActive(true);
                    award.Init((int)AWARD_TYPE.RESOURCE, (int)_reward.PassCopper, (int)DataResouceType.DataResouceType_None);
                }
            }
            if (_reward.PassOre > 0 && i < mRewardItems.Count)
            {
                AwardHead award = mRewardItems[i++];
                if (award != null)
                {
                    award.gameObject.SetActive(true);
                    award.Init((int)AWARD_TYPE.RESOURCE, (int)_reward.PassOre, (int)DataResouceType.DataResouceType_Irom);
                }
            }
            if (_reward.PassSpiritOfJade > 0 && i < mRewardItems.Count)
            {
                AwardHead award = mRewardItems[i++];
                if (award != null)
                {
                    award.gameObject.SetActive(true);
                    award.Init((int)AWARD_TYPE.RESOURCE, (int)_reward.PassSpiritOfJade, (int)DataResouceType.DataResouceType_Zbean);
                }
            }
            // Unused slots are hidden and null entries are skipped, so slots from an earlier Enter
            // do not stay visible.
            for (; i < mRewardItems.Count; i++)
            {
                AwardHead award = mRewardItems[i];
                if (award == null)
                {
                    continue;
                }
                award.gameObject.SetActive(false);
            }
        }
        else
        {
            m_winLogo.SetActive(false);
            mRewardRoot.SetActive(false);
            m_failLogo.SetActive(true);
        }

        return;
    }

    /// <summary>
    /// 继续游戏
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        // Leave is called on the current war. The window closes itself only when no WorldManager
        // or war is found.
        WorldManager world = Kernel<WorldManager>.Instance();
        if (world == null)
        {
            Kernel<UIManager>.Instance().CloseWindow(m_name, false);
            return;
        }
        War war = world.war;
        if (war == null)
        {
            Kernel<UIManager>.Instance().CloseWindow(m_name, false);
            return;
        }
        war.Leave();
    }
}
