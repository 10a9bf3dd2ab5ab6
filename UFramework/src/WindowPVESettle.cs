/*
 * Shows the result of a finished battle. Init stores the result type and the reward passed in by
 * whoever opens the window, and Enter turns them into a title state and up to two rows of reward
 * slots. The pass row is always filled on a win. When GetFirst finds any first-clear reward, a
 * second row is filled too, and the pass row moves to a different anchor. Clicking anywhere on the
 * window leaves the current war through WorldManager, while OnClickChallengeAgain checks a cost
 * against the war config and restarts the same war. Init must run before Enter, because Enter
 * reads only the two fields Init sets.
 */
using System;
using System.Collections.Generic;
using UFramework;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// 关卡结算界面类

public class WindowPVESettle : WindowBase, IPointerClickHandler
{
    /// <summary>
    /// Two-state title: index 0 is shown for a Failed or unset result, and index 1 for every other
    /// result type.
    /// </summary>
    public Radio m_Title;

    /// <summary>
    /// 战斗结果类型
    /// </summary>
    private WarResultType _resultTp;

    /// <summary>
    /// 战斗奖励
    /// </summary>
    private War.WarReward _reward;

    /// <summary>
    /// 通关奖励
    /// </summary>
    public GameObject m_passRewardRoot;
    /// <summary>
    /// Shown only when GetFirst finds first-clear rewards; otherwise Enter hides it and moves
    /// m_passRewardRoot to NoFirst.
    /// </summary>
    public GameObject m_passFirstRewardRoot;
    /// <summary>
    /// Anchor whose localPosition is copied onto m_passRewardRoot when first-clear rewards exist;
    /// NoFirst is the anchor used when they do not.
    /// </summary>
    public Transform First;
    public Transform NoFirst;

    /// <summary>
    /// Fixed pool of slots, filled in order from index 0. Slots beyond the rewards are hidden, and
    /// rewards beyond the slot count are not shown. Null entries are skipped.
    /// </summary>
    public List<AwardHead> m_passItems = new List<AwardHead>();
    public List<AwardHead> m_passFirstItems = new List<AwardHead>();


    public override bool Init(params object[] parms)
    {
        // An empty array is rejected with a logged error and false. Otherwise parms[0] must be a
        // WarResultType and parms[1] a War.WarReward or null, or the casts throw.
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

        // Example: Win or Perfect selects 1; Failed, or a result left at its default value,
        // selects 0.
        m_Title.SetRadio(_resultTp == WarResultType.Failed || _resultTp == default(WarResultType) ? 0 : 1);

        // Only winning results touch the reward slots; for any other result the slots and roots
        // keep whatever active state they already had.
        if (_resultTp == WarResultType.Perfect || _resultTp == WarResultType.Win)
        {
            if (_reward != null)
            {
                //设置通关奖励
                int index = 0;
                // Item rewards come first, one slot each. A null slot still uses up its index, so
                // the item at that index is not shown. The loop stops early when the slots run
                // out, which leaves index at the slot count, so the resource blocks below add
                // nothing.
                for (; index < _reward.PassRewards.Count; index++)
                {
                    if (index >= m_passItems.Count)
                    {
                        break;
                    }

                    AwardHead award = m_passItems[index];
                    if (award == null)
                    {
                        continue;
                    }
                    award.gameObject.SetActive(true);

                    War.WarRewardItem reward = _reward.PassRewards[index];
                    award.Init((int)AWARD_TYPE.ITEM, (int)reward.ItemCount, (int)reward.ItemTemplateID);
                }                
                // Each resource block takes the next free slot only when its amount is positive
                // and a slot remains, in the fixed order wood, acer, copper, ore, spirit of jade.
                // Example: 2 items, PassWood 100, PassOre 50 and 5 slots give items in slots 0 and
                // 1, wood in 2 and ore in 3, and slot 4 is hidden.
                if (_reward.PassWood > 0 && index < m_passItems.Count)
                {
                    AwardHead award = m_passItems[index++];
                    if (award != null)
                    {
                        award.gameObject.SetActive(true);
                        award.Init((int)AWARD_TYPE.RESOURCE, (int)_reward.PassWood, (int)DataResouceType.DataResouceType_Wood);
                    }
                }
                if (_reward.PassAcer > 0 && index < m_passItems.Count)
                {
                    AwardHead award = m_passItems[index++];
                    if (award != null)
                    {
                        award.gameObject.SetActive(true);
                        award.Init((int)AWARD_TYPE.RESOURCE, (int)_reward.PassAcer, (int)DataResouceType.DataResouceType_Food);
                    }
                }
                if (_reward.PassCopper > 0 && index < m_passItems.Count)
                {
                    AwardHead award = m_passItems[index++];
                    if (award != null)
                    {
                        award.gameObject.SetActive(true);
                        // Copper is passed with DataResouceType_None as its resource type.
                        award.Init((int)AWARD_TYPE.RESOURCE, (int)_reward.PassCopper, (int)DataResouceType.DataResouceType_None);
                    }
                }
                if (_reward.PassOre > 0 && index < m_passItems.Count)
                {
                    AwardHead award = m_passItems[index++];
                    if (award != null)
                    {
                        award.gameObject.SetActive(true);
                        award.Init((int)AWARD_TYPE.RESOURCE, (int)_reward.PassOre, (int)DataResouceType.DataResouceType_Irom);
                    }
                }
                if (_reward.PassSpiritOfJade > 0 && index < m_passItems.Count)
                {
                    AwardHead award = m_passItems[index++];
                    if (award != null)
                    {
                        award.gameObject.SetActive(true);
                        award.Init((int)AWARD_TYPE.RESOURCE, (int)_reward.PassSpiritOfJade, (int)DataResouceType.DataResouceType_Zbean);
                    }
                }
                // Hides the unused tail, so slots shown by an earlier Enter with more rewards do
                // not stay visible.
                for (; index < m_passItems.Count; index++)
                {
                    AwardHead award = m_passItems[index];
                    if (award == null)
                    {
                        continue;
                    }
                    award.gameObject.SetActive(false);
                }


                // GetFirst dereferences _reward, which is why it runs only inside the null check
                // above.
                if (!GetFirst())
                {
                    m_passFirstRewardRoot.SetActive(false);
                    m_passRewardRoot.transform.localPosition = NoFirst.localPosition;
                }
                else
                {
                    m_passRewardRoot.transform.localPosition = First.localPosition;
                    m_passFirstRewardRoot.SetActive(true);

                    //设置首通奖励
                    index = 0;
                    for (; index < _reward.PassFirstRewards.Count; index++)
                    {
                        if (index >= m_passFirstItems.Count)
                        {
                            break;
                        }

                        AwardHead award = m_passFirstItems[index];
                        if (award == null)
                        {
                            continue;
                        }
                        award.gameObject.SetActive(true);

                        War.WarRewardItem reward = _reward.PassFirstRewards[index];
                        award.Init((int)AWARD_TYPE.ITEM, (int)reward.ItemCount, (int)reward.ItemTemplateID);
                    }
                    if (_reward.PassFirstWood > 0 && index < m_passFirstItems.Count)
                    {
                        AwardHead award = m_passFirstItems[index++];
                        if (award != null)
                        {
                            award.gameObject.SetActive(true);
                            award.Init((int)AWARD_TYPE.RESOURCE, (int)_reward.PassFirstWood, (int)DataResouceType.DataResouceType_Wood);
                        }
                    }
                    if (_reward.PassFirstAcer > 0 && index < m_passFirstItems.Count)
                    {
                        AwardHead award = m_passFirstItems[index++];
                        if (award != null)
                        {
                            award.gameObject.SetActive(true);
                            award.Init((int)AWARD_TYPE.RESOURCE, (int)_reward.PassFirstAcer, (int)DataResouceType.DataResouceType_Food);
                        }
                    }
                    if (_reward.PassFirstCopper > 0 && index < m_passFirstItems.Count)
                    {
                        AwardHead award = m_passFirstItems[index++];
                        if (award != null)
                        {
                            award.gameObject.SetActive(true);
                            award.Init((int)AWARD_TYPE.RESOURCE, (int)_reward.PassFirstCopper, (int)DataResouceType.DataResouceType_None);
                        }
                    }
                    if (_reward.PassFirstOre > 0 && index < m_passFirstItems.Count)
                    {
                        AwardHead award = m_passFirstItems[index++];
                        if (award != null)
                        {
                            award.gameObject.SetActive(true);
                            award.Init((int)AWARD_TYPE.RESOURCE, (int)_reward.PassFirstOre, (int)DataResouceType.DataResouceType_Irom);
                        }
                    }
                    if (_reward.PassFirstSpiritOfJade > 0 && index < m_passFirstItems.Count)
                    {
                        AwardHead award = m_passFirstItems[index++];
                        if (award != null)
                        {
                            award.gameObject.SetActive(true);
                            award.Init((int)AWARD_TYPE.RESOURCE, (int)_reward.PassFirstSpiritOfJade, (int)DataResouceType.DataResouceType_Zbean);
                        }
                    }
                    for (; index < m_passFirstItems.Count; index++)
                    {
                        AwardHead award = m_passFirstItems[index];
                        if (award == null)
                        {
                            continue;
                        }
                        award.gameObject.SetActive(false);
                    }

                }
            }
        }

        return;
    }

    /// <summary>
    /// 首通奖励是否有
    /// </summary>
    bool GetFirst()
    {
        // Returns true when any first-clear amount is nonzero or the first-clear item list has
        // entries; _reward must be non-null.
        if (_reward.PassFirstAcer == 0 &&
                _reward.PassFirstCopper == 0 &&
                _reward.PassFirstOre == 0 &&
                _reward.PassFirstRewards.Count == 0 &&
                _reward.PassFirstSpiritOfJade == 0 &&
                _reward.PassFirstWood == 0)
        {
            return false;
        }

        return true;
    }


    /// <summary>
    /// 再次挑战
    /// </summary>
    public void OnClickChallengeAgain()
    {
        // Reads the current war from WorldManager, so a war must still be loaded. A missing config
        // skips the cost check entirely.
        CFG_War war = Kernel<ConfigLoaderManager>.Instance().GetWarConfig(Kernel<WorldManager>.Instance().war.WarTemplet.WarID);
        // If m_phy is below ChallengeCost, a one-button prompt opens and this window stays open
        // with the war untouched.
        if (war != null && Map.master.m_phy < war.ChallengeCost)
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400031), null, null);
            return;
        }

        // Closes the window first, then clears the current war's entities and asks for the same
        // WarID to start again.
        Kernel<UIManager>.Instance().CloseWindow(m_name, false);

        War curWar = Kernel<WorldManager>.Instance().war;
        curWar.ClearAllEntities();
        curWar.SendPveStartReq(curWar.WarTemplet.WarID);

        return;
    }

    /// <summary>
    /// 继续游戏
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        // Without a WorldManager or a war there is nothing to leave, so the window closes itself.
        // With a war, Leave is called and this window is not closed here.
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
