/*
 * Shows a list of war stages as selectable tags and, for the selected stage, its cost, displayed
 * enemies, rewards, and either the challenge button or the first unmet opening condition. Init
 * takes a list of war config ids, reuses or creates one WarTag child per id, wires each tag's
 * click to switch the selection, and shows the first stage. ShowWarInfo fills the detail panel
 * from a war config. OnClickEnterWar checks the selection, the opening and living generals before
 * asking the war logic to start a PvE fight, and Exit destroys all tags.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UFramework;
using Spine.Unity;

using Object = UnityEngine.Object;

public class WindowWarsInfo : WindowBase {
    public Object m_warTagPfb;   //关卡标签的预制体
    WarTag _curSelectedWarTag;
    public Transform m_warTagContainer;
    public Text m_winConditionText;
    public Text m_challengeCostText;
    public List<IconHeadModel> m_enemyHeads = new List<IconHeadModel>();
    public List<AwardHead> m_rewardHeads = new List<AwardHead>();
    public GameObject m_challengeBtn;
    public Text m_openConditionTip;

    List<int> _warIds = new List<int>();
    //显示战斗相关的信息
    public override bool Init(params object[] parms) {
        _warIds.Clear();
        // Returns false without building tags when the first argument is missing or isn't a
        // List<int>.
        if(parms.Length == 0 || !(parms[0] is List<int>)) {
            MyDebug.LogError(string.Format("窗口[{0}]的参数必须是一个窗口ID列表!", m_name));
            return false;
        }
        // _warIds then refers to the caller's own list, so the Clear calls here and in Exit empty
        // that same list.
        _warIds = parms[0] as List<int>;
        for(int i=0; i<_warIds.Count; ++i) {
            int warCfgId = _warIds[i];
            var war = Kernel<ConfigLoaderManager>.Instance().GetWarConfig(warCfgId);
            WarTag warTag = null;
            if(war != null) {
                // A child at this index is reused when it already has a WarTag; otherwise it is
                // destroyed and replaced by a new prefab instance moved back to index i.
                if(i < m_warTagContainer.childCount) {
                    Transform child = m_warTagContainer.GetChild(i);
                    warTag = child.GetComponent<WarTag>();
                    if(warTag == null) {
                        Object.DestroyImmediate(child.gameObject);
                        GameObject go = Object.Instantiate(m_warTagPfb) as GameObject;
                        if(go != null) {
                            go.SetActive(true);
                            go.transform.SetParent(m_warTagContainer,true);
                            go.transform.localScale = Vector3.one;
                            // Setting the sibling index keeps the tag order matching the order of
                            // ids.
                            go.transform.SetSiblingIndex(i);
                            warTag = go.GetComponent<WarTag>();
                        }
                    }
                } else {
                    GameObject go = Object.Instantiate(m_warTagPfb) as GameObject;
                    if(go != null) {
                        go.SetActive(true);
                        go.transform.SetParent(m_warTagContainer,true);
                        go.transform.localScale = Vector3.one;
                        go.transform.SetSiblingIndex(i);
                        warTag = go.GetComponent<WarTag>();
                    }
                }
                warTag.Init(war, i == 0, false);
                // warTag is declared inside the loop, so each closure captures its own tag.
                // Clicking the tag that is already selected returns early; otherwise the previous
                // tag is deselected and the panel switches.
                warTag.OnClickListener = (CFG_War warCfg) => {
                    if(_curSelectedWarTag == warTag) {
                        return;
                    }
                    if(_curSelectedWarTag != null) {
                        _curSelectedWarTag.SetSelectState(false);
                    }
                    _curSelectedWarTag = warTag;
                    ShowWarInfo(warCfg);
                };
                if(i == 0) {    //默认选择第一个
                    ShowWarInfo(war);
                    _curSelectedWarTag = warTag;
                } else {
                    warTag.SetSelectState(false);
                }
            }
        }
        // There is no increment because DestroyImmediate removes the child at once and the next
        // one shifts down to index i; with 3 ids and 5 children, index 3 is destroyed twice.
        for(int i=_warIds.Count; i<m_warTagContainer.childCount; ) {
            Object.DestroyImmediate(m_warTagContainer.GetChild(i).gameObject);
        }
        // The base Init runs only after the tags are built, and its result becomes this method's
        // result.
        return base.Init(parms);
    }

    public void OnClickClose() {
        //关闭这个窗口
        var uiMgr = Kernel<UIManager>.Instance();
        if(uiMgr != null) {
            uiMgr.CloseWindow(m_name);
        }
    }
    public void OnClickEnterWar() {
        //进入战斗
        //这个地方使用Instance有可能会因为PvE中的map为null导致Instance抛异常, 因此绕开Instance
        if(_curSelectedWarTag == null || _curSelectedWarTag.WarCfgId == 0) {
            MyDebug.LogError("没有选择一个具体的关卡");
            return;
        }
        Master master = Map.master;
        if(master == null) {
            return;
        }
        if(!master.CheckWarOpened(_curSelectedWarTag.WarCfgId)) {
            MyDebug.LogError(string.Format("该关卡[{0}]尚未开启, 而且正常逻辑不会出现在这个函数中.", _curSelectedWarTag.WarCfgId));
            return;
        }
        // One living general anywhere in the squad is enough to enter.
        var curSquad = master.GetGeneralLogicDic.GetSortList();
        bool hasValidGeneral = false;
        for(int i=0; i<curSquad.Count; ++i) {
            if(!curSquad[i].IsDead()) {
                hasValidGeneral = true;
            }
        }
        if(!hasValidGeneral) {
            MyDebug.LogError("没有可以出战的武将!");
            return;
        }
        Kernel<WorldManager>.Instance().war.SendPveStartReq(_curSelectedWarTag.WarCfgId);
    }

    public override void AfterEnter(){
        base.AfterEnter(); 
    }
    public override void Exit() {
        base.Exit();
        // Destroys every tag with the same no-increment pattern as Init, so the next Init has to
        // create its tags from the prefab again.
        for(int i=0; i<m_warTagContainer.childCount; ) {
            Object.DestroyImmediate(m_warTagContainer.GetChild(i).gameObject);
        }
        _warIds.Clear();
    }

    void ShowWarInfo(CFG_War warCfg) {
        if(warCfg == null) {
            MyDebug.LogError("关卡配置不能为空!");
            return;
        }
        var configMgr = Kernel<ConfigLoaderManager>.Instance();
        //消耗
        if(m_challengeCostText != null) {
            m_challengeCostText.text = warCfg.ChallengeCost.ToString();
        }
        //敌人展显示
        for(int i=0; i<m_enemyHeads.Count; ++i) {
            if(m_enemyHeads[i] != null) {
				m_enemyHeads[i].transform.parent.gameObject.SetActive(false);
            }
            if(i < warCfg.DisplayedEnemyIds.Count) {
                int cid = warCfg.DisplayedEnemyIds[i];
                var general = configMgr.GetGeneralConfig(cid);
                if(general != null && m_enemyHeads[i] != null) {
					m_enemyHeads[i].transform.parent.gameObject.SetActive(true);
					m_enemyHeads[i].Init(general.GetHeadResName(1));
                }
            }
        }
        //奖励
		CFG_Rewards rewards = Kernel<ConfigLoaderManager> .Instance().GetRewards(warCfg.DisplayedRewardCfg);
        // Reward slots follow the same rule: hidden first, then shown and filled only for indexes
        // within the rewards list, and all left hidden when no rewards config is found.
        for(int i=0; i<m_rewardHeads.Count; ++i) {
            if(m_rewardHeads[i] != null) {
                m_rewardHeads[i].gameObject.SetActive(false);
            }
            if(rewards != null && i < rewards.Rewards.Count) {
                CFG_Rewards.Types.RewardConfig rewardConf = rewards.Rewards[i];
                if(rewardConf != null && m_rewardHeads[i] != null) {
                    m_rewardHeads[i].gameObject.SetActive(true);
                    m_rewardHeads[i].Init(rewardConf);
                }
            }
        }
        //挑战按钮
        if(Map.master != null) {
            bool isOpen = Map.master.CheckWarOpened(warCfg);
            if(m_challengeBtn != null) {
                m_challengeBtn.SetActive(isOpen);
            }
            //显示什么情况下可以挑战
            if(m_openConditionTip != null) {
                m_openConditionTip.gameObject.SetActive(isOpen == false);
                if(isOpen == false) {
                    // Only the first condition not yet met sets the tip, because the loop breaks
                    // after it; a condition type not handled below leaves the tip empty.
                    for(int i=0; i<warCfg.OpenConditionList.Count; ++i) {
                        CFG_War.OpenCondition cond = warCfg.OpenConditionList[i];
                        if(!Map.master.CheckWarOpenConditionReached(cond)) {
                            string strtip = string.Empty;
                            switch(cond.eType) {
                            case WarOpenType.Misson:
                                // Mission and previous-war conditions show those configs' names
                                // through the language table, while renown conditions show
                                // cond.value itself.
                                strtip = string.Format(configMgr.GetLanguageConfig(11400016), configMgr.GetLanguageConfig(configMgr.GetMissionConfig(cond.value).Name));
                                break;
                            case WarOpenType.RenownLv:
                                strtip = string.Format(configMgr.GetLanguageConfig(11400017), cond.value);
                                break;
                            case WarOpenType.PreWar:
                                strtip = string.Format(configMgr.GetLanguageConfig(11400018), configMgr.GetLanguageConfig(configMgr.GetWarConfig(cond.value).WarNameID));
                                break;
                            default:
                                break;
                            }
                            m_openConditionTip.text = strtip;
                            break;
                        }
                    }
                }
            }
        }
    }
}
