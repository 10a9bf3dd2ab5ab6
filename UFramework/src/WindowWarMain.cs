/*
 * The battle HUD window. Enter subscribes handlers to events on the current War, and also to the
 * general-info, PK and cure events when the war's state is WarStartState. Exit removes the same
 * handlers. The handlers show the round-switch animation, the side timers, the general info, the
 * PK and cure panels, and the tile attributes. Update counts down the click cooldowns. It also
 * checks whether the round animation has stopped, and if so hides it, shows the round-time object
 * and returns the war's inner state to None. Public click methods switch auto battle and the
 * danger-field display on and off, and send give-up-round or surrender requests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UFramework;
using UiExtComponent;



public class WindowWarMain : WindowBase
{
    /// <summary>
    /// 显示回合操作对象(列表) [攻击方和防御方]
    /// </summary>
    public List<GameObject> mRoundSwitchObjs = new List<GameObject>();

    /// <summary>
    /// Index 0 and 1 pair with the same indices in mRoundSwitchObjs.
    /// </summary>
    public List<Text> mRoundTexts = new List<Text>();

    /// <summary>
    /// 计时器根节点
    /// </summary>
    public GameObject mTimerRoot;

    public GameObject m_timeRoundObj;

    /// <summary>
    /// Set by RoundSwitchListener and cleared by Update when the clip stops; while it is non-null,
    /// a round animation is pending.
    /// </summary>
    private Animation _curRoundAnimation;

    /// <summary>
    /// 鼠标悬浮的时候的武将信息信息
    /// </summary>
    public List<WarGeneralInfoUnit> GeneralInfoUnit = new List<WarGeneralInfoUnit>();

    public BaseButton mSurrenderBtn;
    public BaseButton mGiveupBtn;

    public WarGeneralPKInfoUnit GeneralPKInfoUnit;

    public WarGeneralCureInfoUnit GeneralCureInfoUnit;

    public GameObject mBottomBtnRoot;


    /// <summary>
    /// 危险区按钮
    /// </summary>
    public GameObject mDangerBtnRoot;

    /// <summary>
    /// 放弃当前回合
    /// </summary>
    public GameObject mGiveupCurrentRoundBtnRoot;

    /// <summary>
    /// Seconds of cooldown left. Update counts down to 0, and a click is accepted only when the
    /// value is 0 or less.
    /// </summary>
    private float _surrendClickTimmer = 0f;

    //放弃当前回合Tmr
    private float _roundGiveupClickTimmer = 0f;


    /// <summary>
    /// 蓝方回合计时器
    /// </summary>
    public Text RoundBlueTimerText;
    /// <summary>
    /// 红方回合计时器
    /// </summary>
    public Text RoundRedTimerText;

    /// <summary>
    /// 距离获胜条件还有几回合
    /// </summary>
    public Text RoundSurplusText;

    /// <summary>
    /// 获胜条件根节点
    /// </summary>
    public GameObject WinConditionRoot;


    /// <summary>
    /// 胜负条件描述
    /// </summary>
    public Text WinConditionDescText;

    /// <summary>
    /// 是否显示危险区
    /// </summary>
    private bool _isShowDangerField = false;
    /// <summary>
    /// 显示危险区按键
    /// </summary>
    public GameObject ShowDangerFieldBtn;
    /// <summary>
    /// 关闭显示危险区按键
    /// </summary>
    public GameObject CloseDangerFieldBtn;
    /// <summary>
    /// 开启自动战斗按钮
    /// </summary>
    public GameObject OpenAutoBattleCheckBtn;
    /// <summary>
    /// 关闭自动战斗按钮
    /// </summary>
    public GameObject CloseAutoBattleCheckBtn;


    /// <summary>
    /// Raised by the danger-field buttons; the window draws no danger field itself.
    /// </summary>
    public Action OnDangerFieldDisplayShowed;
    public Action OnDangerFieldDisplayHide;






    public TileAttrs mTileAttrs;



    /// <summary>
    /// Copied from War.IsAutoModel on Enter. It keeps the auto-battle buttons from firing twice.
    /// </summary>
    private bool _isAuto = false;

    public override void Enter(bool isPlayAnim = true)
    {
        // The base runs first, so coexistence handling and the state change happen before any
        // subscription.
        base.Enter(isPlayAnim);

        War war = Kernel<WorldManager>.Instance().war;

        // The info listeners are attached only if the state is WarStartState at Enter. Exit
        // detaches them only if the state is still WarStartState then.
        if (war.StateBehavior is WarStartState)
        {
            WarStartState warStartState = war.StateBehavior as WarStartState;

            warStartState.ShowGeneralInfoListener += SetGeneralInfo;

            warStartState.HideGeneralInfoListener += ClearGeneralInfo;

            warStartState.ShowCureInfoListener += ShowCureInfo;

            warStartState.HideCureInfoListener += HideCureInfo;


            warStartState.ShowCureInfoListener2 += ShowCureInfo2;

            warStartState.ShowPKInfoListener += ShowPKInfo;

            warStartState.HidePKInfoListener += HidePKInfo;

        }

        HideTileAttr();
        // Each += here is matched by a -= in Exit. Without the matching removal, reopening the
        // window would run a handler twice.
        war.PlayRoundAnimDelegate += RoundSwitchListener;
        war.DispatchShowTileAttrMsg += ShowTileAttr;
        war.DispatchHideTileAttrMsg += HideTileAttr;
        war.UpdateTimerListener += UpdateTimer;
        // Surrender and give-up are disabled when there is no master or the master is neither side
        // A nor side B.
        if (Map.master == null || (Map.master.instanceId != war.HeroInstanceId_A && Map.master.instanceId != war.HeroInstanceId_B))
        {
            mSurrenderBtn.state = ButtonStateType.Disabled;
            mGiveupBtn.state = ButtonStateType.Disabled;
        }
        else
        {
            mSurrenderBtn.state = ButtonStateType.Normal;
            mGiveupBtn.state = ButtonStateType.Normal;
        }


        for (int i = 0; i < GeneralInfoUnit.Count; i++)
        {
            GeneralInfoUnit[i].gameObject.SetActive(false);
        }

        RoundBlueTimerText.gameObject.SetActive(false);
        RoundRedTimerText.gameObject.SetActive(false);


        _isAuto = War.IsAutoModel;

        if (OpenAutoBattleCheckBtn != null)
        {
            OpenAutoBattleCheckBtn.SetActive(!_isAuto);
        }

        if (CloseAutoBattleCheckBtn != null)
        {
            CloseAutoBattleCheckBtn.SetActive(_isAuto);
        }


        if (ShowDangerFieldBtn != null)
        {
            ShowDangerFieldBtn.SetActive(!_isShowDangerField);
        }

        if (CloseDangerFieldBtn != null)
        {
            CloseDangerFieldBtn.SetActive(_isShowDangerField);
        }




        // Cooldowns start at zero on each open, so the first click is accepted at once.
        _surrendClickTimmer = 0;


        _roundGiveupClickTimmer = 0;
        ClearGeneralInfo();
        HidePKInfo();

        if (m_timeRoundObj != null)
        {
            // The round-time object stays hidden before the first round (CurRound 0).
            m_timeRoundObj.SetActive(war.CurRound != 0);
        }

        mDangerBtnRoot.SetActive(!War.IsAutoModel);
        mGiveupCurrentRoundBtnRoot.SetActive(!War.IsAutoModel);


        // Rounds are counted in pairs, starting from 1. CurRound 0, 1 and 2 give 1, 3 and 4 give
        // 2, and 5 gives 3.
        uint killTimer = war.CurRound >= 2 ? war.CurRound % 2 != 0 ? war.CurRound / 2 + 1 : war.CurRound / 2 : 1;

        // Integer division, so a MaxRound of 21 gives 10.
        int maxKillTimer = war.WarTemplet.MaxRound / 2;

        if (RoundSurplusText != null)
        {
            // An int minus a uint is computed as long, so the remainder shows as a plain number;
            // with max 10 and killTimer 3 it shows 7.
            RoundSurplusText.text = string.Format(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11000004), maxKillTimer - killTimer, maxKillTimer + "");
        }



        if (mTimerRoot != null)
        {
            // The timer shows only in wars that are not PvE.
            mTimerRoot.SetActive(war.WarTp != WarType.Pve);
        }


        if (WinConditionRoot != null)
        {
            WinConditionRoot.SetActive(true);
        }


        if (WinConditionDescText != null)
        {
            // Wars that are not PvE always use the round format. A PvE war uses the kill-count
            // format only when WinConditionRound is 0 and WinConditionKillFighter is non-zero, and
            // the round format otherwise.
            if (war.WarTp != WarType.Pve)
            {
                WinConditionDescText.text = string.Format(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11590014), maxKillTimer);
            }
            else if (war.WarTemplet.WinConditionRound != 0)
            {
                WinConditionDescText.text = string.Format(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11590014), maxKillTimer);
            }
            else if (war.WarTemplet.WinConditionKillFighter != 0)
            {
                WinConditionDescText.text = string.Format(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11590015), war.WarTemplet.WinConditionKillFighter);
            }
            else
            {
                WinConditionDescText.text = string.Format(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11590014), maxKillTimer);
            }
        }
    }

    public override void Exit()
    {
        // Removes the same handlers Enter added, so a later Enter does not add them a second time.
        base.Exit();
        War war = Kernel<WorldManager>.Instance().war;

        war.PlayRoundAnimDelegate -= RoundSwitchListener;
        war.UpdateTimerListener -= UpdateTimer;

        war.DispatchShowTileAttrMsg -= ShowTileAttr;
        war.DispatchHideTileAttrMsg -= HideTileAttr;

        if (war.StateBehavior is WarStartState)
        {
            WarStartState warStartState = war.StateBehavior as WarStartState;
            warStartState.ShowGeneralInfoListener -= SetGeneralInfo;
            warStartState.HideGeneralInfoListener -= ClearGeneralInfo;


            warStartState.ShowPKInfoListener -= ShowPKInfo;

            warStartState.HidePKInfoListener -= HidePKInfo;

            warStartState.ShowCureInfoListener -= ShowCureInfo;

            warStartState.ShowCureInfoListener2 -= ShowCureInfo2;

            warStartState.HideCureInfoListener -= HideCureInfo;
        }
    }

    void Update()
    {
        // The cooldown is clamped at 0, so the <= 0 checks in the click handlers pass.
        if (_roundGiveupClickTimmer > 0)
        {
            _roundGiveupClickTimmer -= Time.deltaTime;
            if (_roundGiveupClickTimmer < 0)
            {
                _roundGiveupClickTimmer = 0;
            }
        }

        if (_surrendClickTimmer > 0)
        {
            _surrendClickTimmer -= Time.deltaTime;

            if (_surrendClickTimmer < 0)
            {
                _surrendClickTimmer = 0;
            }
        }



        // Update runs every frame, even when no war exists, so both lookups can be missing.
        WorldManager worldManager = Kernel<WorldManager>.Instance();

        if (worldManager == null)
        {
            return;
        }

        War war = worldManager.war;


        if (war == null)
        {
            return;
        }






        // The end of the clip is polled here because RoundSwitchListener only starts it. Returning
        // to InnerState.None undoes the PlayRoundAnim state set when the clip started.
        if (_curRoundAnimation != null && !_curRoundAnimation.isPlaying)
        {
            _curRoundAnimation.gameObject.SetActive(false);
            _curRoundAnimation = null;
            if (m_timeRoundObj != null)
            {
                m_timeRoundObj.SetActive(true);
            }


            war.StateBehavior.SwitchState(WarStateBehavior.InnerState.None);
        }

    }


    private void ClearGeneralInfo()
    {
        if (GeneralInfoUnit == null || GeneralInfoUnit.Count == 0)
        {
            return;
        }

        for (int i = 0; i < GeneralInfoUnit.Count; i++)
        {
            GeneralInfoUnit[i].gameObject.SetActive(false);
        }
    }


    private void UpdateTimer(float timer, int round)
    {
        // Odd rounds use the blue timer and even rounds the red one; round 3 is blue and round 4
        // is red.
        bool isBlue = round % 2 == 0 ? false : true;

        Text timerText = isBlue ? RoundBlueTimerText : RoundRedTimerText;

        RoundBlueTimerText.gameObject.SetActive(isBlue);
        RoundRedTimerText.gameObject.SetActive(!isBlue);
        // Negative values are clamped to 0 and then rounded up, so 2.1 shows "3" and -0.5 shows
        // "0".
        timer = Mathf.Max(0f, timer);
        timerText.text = Mathf.CeilToInt(timer).ToString();
    }

    private void SetGeneralInfo(General general, SlotAttrs additionalAttr)
    {
        War war = Kernel<WorldManager>.Instance().war;

        if (GeneralInfoUnit == null || GeneralInfoUnit.Count == 0)
        {
            return;
        }

        for (int i = 0; i < GeneralInfoUnit.Count; i++)
        {
            GeneralInfoUnit[i].gameObject.SetActive(false);
        }

        // Side A uses entry 0 and side B entry 1, so the list needs at least two entries. A
        // general from neither side leaves every entry hidden.
        GeneralInfoUnit[0].gameObject.SetActive(general.HeroInstanceId == war.HeroInstanceId_A);
        GeneralInfoUnit[1].gameObject.SetActive(general.HeroInstanceId == war.HeroInstanceId_B);

        if (general.HeroInstanceId == war.HeroInstanceId_A)
        {
            GeneralInfoUnit[0].SetGeneralLogicInfo(general, additionalAttr);
        }
        else if (general.HeroInstanceId == war.HeroInstanceId_B)
        {
            GeneralInfoUnit[1].SetGeneralLogicInfo(general, additionalAttr);
        }
    }

    private void ShowPKInfo(General generalA, SlotAttrs additionalAttrLeft, General generalB, SlotAttrs additionalAttrRight)
    {
        if (GeneralPKInfoUnit != null)
        {
            // Showing the PK panel hides the bottom buttons; HidePKInfo shows them again.
            GeneralPKInfoUnit.gameObject.SetActive(true);

            GeneralPKInfoUnit.SetPKGenerals(generalA, additionalAttrLeft, generalB, additionalAttrRight);
        }

        if (mBottomBtnRoot != null)
        {
            mBottomBtnRoot.SetActive(false);
        }
    }

    private void HidePKInfo()
    {
        if (GeneralPKInfoUnit != null)
        {
            GeneralPKInfoUnit.ClearInfos();

            GeneralPKInfoUnit.gameObject.SetActive(false);
        }

        if (mBottomBtnRoot != null)
        {
            mBottomBtnRoot.SetActive(true);
        }
    }

    private void ShowCureInfo(General generalA, SlotAttrs additionalAttrLeft, General generalB, SlotAttrs additionalAttrRight)
    {
        if (GeneralCureInfoUnit != null)
        {
            GeneralCureInfoUnit.gameObject.SetActive(true);

            // The operator id passed is generalA's instance id.
            GeneralCureInfoUnit.SetCureGenerals(
                generalA.instanceId,
                generalA, additionalAttrLeft,
                generalB, additionalAttrRight);
        }

        if (mBottomBtnRoot != null)
        {
            mBottomBtnRoot.SetActive(false);
        }
    }

    private void ShowCureInfo2(ulong operatorInsId, General generalA, General generalB)
    {
        if (GeneralCureInfoUnit != null)
        {
            GeneralCureInfoUnit.gameObject.SetActive(true);

            // The tile attributes come from each general's current tile, not from passed values.
            GeneralCureInfoUnit.SetCureGenerals(operatorInsId, generalA, generalA.GetCurentTileAttr(), generalB, generalB.GetCurentTileAttr());
        }

        if (mBottomBtnRoot != null)
        {
            mBottomBtnRoot.SetActive(false);
        }
    }

    private void HideCureInfo()
    {
        if (GeneralCureInfoUnit != null)
        {
            GeneralCureInfoUnit.ClearInfos();
            GeneralCureInfoUnit.gameObject.SetActive(false);
        }

        if (mBottomBtnRoot != null)
        {
            mBottomBtnRoot.SetActive(true);
        }
    }


    private void RoundSwitchListener()
    {
        War war = Kernel<WorldManager>.Instance().war;

        // With fewer than two switch objects nothing changes, not even the remaining-round text.
        if (mRoundSwitchObjs.Count < 2)
        {
            return;
        }

        uint curround = war.CurRound;

        ulong curOperatorInsId = war.CurOperatorInsId;

        uint killTimer = curround >= 2 ? curround % 2 != 0 ? curround / 2 + 1 : curround / 2 : 1;

        int maxKillTimer = war.WarTemplet.MaxRound / 2;

        if (RoundSurplusText != null)
        {
            RoundSurplusText.text = string.Format(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11000004), maxKillTimer - killTimer, maxKillTimer + "");
        }

        GameObject obj = null;


        // When the local master takes part, object 0 means the master's own turn. Otherwise object
        // 0 means side A's turn.
        if (Map.master != null && (Map.master.instanceId == war.HeroInstanceId_A || Map.master.instanceId == war.HeroInstanceId_B))
        {
            obj = Map.master.instanceId == curOperatorInsId ?
        mRoundSwitchObjs[0] : mRoundSwitchObjs[1];
        }
        else
        {
            obj = war.HeroInstanceId_A == curOperatorInsId ?
        mRoundSwitchObjs[0] : mRoundSwitchObjs[1];
        }

        if (obj == null)
        {
            return;
        }

        Animation animation = obj.GetComponent<Animation>();

        if (animation == null)
        {
            return;
        }

        // Give-up is enabled only on the master's own turn. On other turns the tile panel is also
        // hidden.
        if (Map.master != null && Map.master.instanceId == curOperatorInsId)
        {
            mGiveupBtn.state = ButtonStateType.Normal;
        }
        else
        {
            mGiveupBtn.state = ButtonStateType.Disabled;
            HideTileAttr();
        }

        obj.SetActive(true);

        // The war enters PlayRoundAnim before the clip starts; Update switches it back to None
        // when the clip stops.
        war.StateBehavior.SwitchState(WarStateBehavior.InnerState.PlayRoundAnim);

        animation.Play();
        _curRoundAnimation = animation;



        // The round text is skipped when there are fewer than two texts, but the animation still
        // plays.
        if (mRoundTexts.Count < 2)
        {
            return;
        }

        Text roundText = obj == mRoundSwitchObjs[0] ?
            mRoundTexts[0] : mRoundTexts[1];

        // Shows killTimer, the paired round number, not the raw CurRound.
        roundText.text = string.Format(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11000001), killTimer);
    }


    private void HideTileAttr()
    {
        if (mTileAttrs != null)
        {
            mTileAttrs.gameObject.SetActive(false);
        }
    }

    private void ShowTileAttr(SlotAttrs attr)
    {
        if (mTileAttrs != null)
        {
            mTileAttrs.gameObject.SetActive(true);
            mTileAttrs.UpdateAttrs(attr);
        }
    }

    public void OnClickAutoFight()
    {
        // Ignores repeat clicks. Turning auto on also hides the danger-field and give-up roots.
        if (_isAuto)
        {
            return;
        }

        _isAuto = true;
        OpenAutoBattleCheckBtn.SetActive(!_isAuto);
        CloseAutoBattleCheckBtn.SetActive(_isAuto);

        mDangerBtnRoot.SetActive(false);
        mGiveupCurrentRoundBtnRoot.SetActive(false);

        // Tells the war the new mode after the buttons have been updated.
        Kernel<WorldManager>.Instance().war.SetAutoMode(_isAuto);
    }

    public void OnClickCloseAutoFight()
    {
        if (!_isAuto)
        {
            return;
        }

        _isAuto = false;
        OpenAutoBattleCheckBtn.SetActive(!_isAuto);
        CloseAutoBattleCheckBtn.SetActive(_isAuto);

        mDangerBtnRoot.SetActive(true);

        mGiveupCurrentRoundBtnRoot.SetActive(true);

        Kernel<WorldManager>.Instance().war.SetAutoMode(_isAuto);
    }


    public void OnClickShowDangerField()
    {
        if (_isShowDangerField)
        {
            return;
        }


        _isShowDangerField = true;
        ShowDangerFieldBtn.SetActive(!_isShowDangerField);
        CloseDangerFieldBtn.SetActive(_isShowDangerField);

        //显示危险区
        if (OnDangerFieldDisplayShowed != null)
        {
            OnDangerFieldDisplayShowed();
        }

    }

    public void OnClickCloseDangerField()
    {
        if (!_isShowDangerField)
        {
            return;
        }


        _isShowDangerField = false;
        ShowDangerFieldBtn.SetActive(!_isShowDangerField);
        CloseDangerFieldBtn.SetActive(_isShowDangerField);


        if (OnDangerFieldDisplayHide != null)
        {
            OnDangerFieldDisplayHide();
        }


    }

    /// <summary>
    /// 放弃当前回合
    /// </summary>
    public void OnClickGiveupRound()
    {
        // The 1 second cooldown is set before the checks below, so a click that is ignored still
        // starts the cooldown.
        if (_roundGiveupClickTimmer <= 0f)
        {
            _roundGiveupClickTimmer = 1f;

            WorldManager worldManager = Kernel<WorldManager>.Instance();

            if (worldManager == null)
            {
                return;
            }

            War war = worldManager.war;

            if (war == null)
            {
                return;
            }

            // Before the first round (CurRound 0) no request is sent.
            if (war.CurRound == 0)
            {
                return;
            }
            war.SendWarRoundGiveupReq(war.CurRound);
        }
    }

    public void OnClickSurrender()
    {
        if (_surrendClickTimmer <= 0f)
        {
            // Uses the same 1 second cooldown pattern as giving up a round, with its own timer.
            _surrendClickTimmer = 1f;

            WorldManager worldManager = Kernel<WorldManager>.Instance();

            if (worldManager == null)
            {
                return;
            }

            War war = worldManager.war;

            if (war == null)
            {
                return;
            }

            if (war.CurRound == 0)
            {
                return;
            }
            war.SendWarSurrenderReq();
        }
    }
}
