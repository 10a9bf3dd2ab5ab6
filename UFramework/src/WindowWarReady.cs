/*
 * Runs the war preparation window around a WarReadyState passed in when it opens. After entering,
 * an optional intro animation holds the state in UIAnim; Update polls for the intro's end, returns
 * the war's ready state to None and shows the other controls. Starting the battle packs the chosen
 * generals and their positions into a request, moves the state to WatiForEnemyReady and shows the
 * waiting overlay, whose label Update refreshes from the state's timer.
 */
using System.Collections.Generic;
using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class WindowWarReady : WindowBase {
    public GameObject OtherCompoment;
    public GameObject LTBtnRoot_1;
    public GameObject LTBtnRoot_2;
    public GameObject mWaitingRoot;
    public Text mWaitingTimer;
    public Animation BeginAnimation = null;

    /// <summary>
    /// State passed as the first Init parameter; the stand-position buttons and the timer do
    /// nothing while it is null.
    /// </summary>
    private WarReadyState _warReadyStateMachine;
    private bool _isPlaying;

		//调整武将
		public FightGeneralChoose FightGeneralChoseCompoment;
    //替换装备
    public SwapItemForGeneral SwapGeneralItemCompoment;
		public WindowWarReady(){
		}

    public override bool Init(params object[] parms) {
        if (parms.Length == 0) {
            return false;
        }
        // The cast throws if the first item is of another type; a null item is rejected with an
        // error and false.
        _warReadyStateMachine = (WarReadyState)parms[0];
        if (_warReadyStateMachine == null) {
            MyDebug.LogError(string.Format("打开窗口[{0}]的第一个参数应该是WarReadyState的引用", m_name));
            return false;
        }
        // Reopening the window while already waiting for the enemy restores the waiting overlay;
        // any other state hides it.
        if (_warReadyStateMachine.CurState == WarStateBehavior.InnerState.WatiForEnemyReady) {
            SetReady();
        } else {
            ClearReady();
        }
        return base.Init(parms);
    }

    public override void Enter(bool isPlayAnim = true) {
        // Entering hides the other components; only the end of the intro animation in Update shows
        // them again.
        LTBtnRoot_1.SetActive(true);
        LTBtnRoot_2.SetActive(false);
        OtherCompoment.SetActive(false);
        base.Enter(isPlayAnim);
    }

    public override void AfterEnter() {
        base.AfterEnter();
        _isPlaying = false;
        if (BeginAnimation != null) {
            _isPlaying = true;
            BeginAnimation.Play();
            if (_warReadyStateMachine != null) {
                _warReadyStateMachine.SwitchState(WarStateBehavior.InnerState.UIAnim);
                OtherCompoment.SetActive(false);
            }
        }
    }

    public void SetReady() {
        if (mWaitingRoot != null) {
            mWaitingRoot.SetActive(true);
        }
    }

    public void ClearReady() {
        if (mWaitingRoot != null) {
            mWaitingRoot.SetActive(false);
        }
    }

    public void Update() {
        if (mWaitingTimer != null && _warReadyStateMachine != null) {
            // The countdown shows the timer truncated to a whole number, so 9.7 shows as 9.
            mWaitingTimer.text = ((int)_warReadyStateMachine.CurTimer).ToString();
        }
        // Detects the end of the intro by polling isPlaying. The war's current state is looked up
        // again rather than reusing the cached one, and it is changed only if it is still a ready
        // state.
        if (_isPlaying && BeginAnimation != null && !BeginAnimation.isPlaying) {
            _isPlaying = false;
            WorldManager w = Kernel<WorldManager>.Instance();
            if (w != null) {
                War war = w.war;
                if (war != null) {
                    WarStateBehavior wsb = war.StateBehavior;
                    if (wsb is WarReadyState) {
                        WarReadyState wrs = wsb as WarReadyState;
                        wrs.SwitchState(WarStateBehavior.InnerState.None);
                        OtherCompoment.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 开始战斗
    /// </summary>
    public void OnClickStartBattle() {
        WorldManager w = Kernel<WorldManager>.Instance();
        if (w == null) {
            return;
        }
        War war = w.war;
        if (war == null) {
            return;
        }
        WarStateBehavior wsb = war.StateBehavior;
        if (wsb != null && wsb is WarReadyState) {
            WarReadyState wrs = wsb as WarReadyState;
            List<General> generals = wrs.m_fightGenerals;
            // Empty slots are removed walking backwards, so RemoveAt does not shift entries that
            // have not been checked yet.
            for (int i = generals.Count - 1; i >= 0; i--) {
                if (generals[i] == null) {
                    generals.RemoveAt(i);
                }
            }
            if (generals.Count == 0) {
                MyDebug.Log("必须有武将上阵才能开始战斗!");
                return;
            }
            // Body layout: the general count, then StringLeng.MAX_FIGHTERS_INWAR slots of instance
            // id, X and Y. Slots past the last general are written as zeros, so with two generals
            // every later slot holds three zero values.
            PackageBody.Reset();
            PackageBody.WriteUint((uint)generals.Count);
            for (int i = 0; i < StringLeng.MAX_FIGHTERS_INWAR; i++) {
                if (i < generals.Count) {
                    General g = generals[i];
                    XY xy = g.GetXY();
                    PackageBody.WriteUlong(g.instanceId);
                    PackageBody.WriteUint((uint)xy.X);
                    PackageBody.WriteUint((uint)xy.Y);
                } else {
                    PackageBody.WriteUlong(0);
                    PackageBody.WriteUint(0);
                    PackageBody.WriteUint(0);
                }
            }
            // After sending, the state waits for the enemy and the waiting overlay is shown.
            Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmWarPreparedReq);
            wrs.SwitchState(WarStateBehavior.InnerState.WatiForEnemyReady);
            MyDebug.Log("已经发送了战棋准备完成的请求");
            SetReady();
        }
    }

    public void OnClickAdjustFightGeneral() {
		if (FightGeneralChoseCompoment != null) {
			FightGeneralChoseCompoment.gameObject.SetActive(true);
			// The chooser is initialized with the ready state and the current war template's id.
			FightGeneralChoseCompoment.Init(_warReadyStateMachine, Kernel<WorldManager>.Instance().war.WarTemplet.WarID);
		}
    }

    public void OnClickAdjustItem() {
        if (SwapGeneralItemCompoment != null) {
            SwapGeneralItemCompoment.gameObject.SetActive(true);
			SwapGeneralItemCompoment.Init();
		}
    }

    public void OnClickLeaveWar() {
        if (Kernel<WorldManager>.Instance() != null && Kernel<WorldManager>.Instance().war != null) {
            Kernel<WorldManager>.Instance().war.SendWarSurrenderReq();
        }
    }

    //开启调整站位功能
    public void OnClickAdjustStandPosition() {
        if (_warReadyStateMachine != null) {
            // Stand-position editing swaps the visible button group and sets the state's
            // CanAdjustStandPosition flag; cancelling does the reverse.
            LTBtnRoot_2.SetActive(true);
            LTBtnRoot_1.SetActive(false);
            _warReadyStateMachine.CanAdjustStandPosition = true;
        }
    }

    //关闭调整站位功能
    public void OnClickCancleAdjustStandPosition() {
        if (_warReadyStateMachine != null) {
            LTBtnRoot_1.SetActive(true);
            LTBtnRoot_2.SetActive(false);
            _warReadyStateMachine.CanAdjustStandPosition = false;
        }
    }
}
