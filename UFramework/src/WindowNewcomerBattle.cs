/*
 * Runs the novice battle tutorial: first a move guide, then an attack guide. CheckGuide runs on
 * Init and again on each round animation while the war is in Start. It opens at most one guide; if
 * neither applies, it hides both UI roots. Opening a guide pauses war animation and opens
 * WindowNoviceGuidance with a callback. That callback resumes the war, shows the guide UI,
 * subscribes one listener and draws the guide route. The listener closes the guide when its goal
 * is met, ending the guide and clearing the route. The static sGuideState tracks which guide is
 * active. Exit unsubscribes everything and resets it.
 */
using System;
using UFramework;
using UnityEngine;
/// <summary>
/// 新手引导战斗
/// </summary>
public class WindowNewcomerBattle : WindowBase
{

  


    public GameObject MoveUIRoot;
    public GameObject AtkUIRoot;

    public static int sGuideState = 0;//0:默认;1.移动引导中;2.攻击引导中
    public override void Exit()
    {
        base.Exit();
        // Removing a handler that was never added is a no-op, so Exit can drop all three whichever
        // guide ran.
        Kernel<WorldManager>.Instance().war.PlayRoundAnimDelegate -= PlayRoundAnimDelegate;
        Kernel<WorldManager>.Instance().war.OnEntityMoved -= WarMoveActionListener;
        Kernel<WorldManager>.Instance().war.OnGeneralAtk -= WarAtkActionListener;
        sGuideState = 0;
    }
    public override bool Init(params object[] parms)
    {
        base.Init(parms);
      
        CheckGuide();//首次进入，检测引导
        // Subscribed after the first check so later round animations trigger a recheck.
        Kernel<WorldManager>.Instance().war.PlayRoundAnimDelegate += PlayRoundAnimDelegate;
        return true;
    }

    void PlayRoundAnimDelegate()
    {
        War war = Kernel<WorldManager>.Instance().war;
        if (war.CurState == War.emWarState.Start)
        {
            CheckGuide();
        }
    }



    private void CheckGuide()
    {
        War war = Kernel<WorldManager>.Instance().war;
        General g = Kernel<WorldManager>.Instance().war.GetEntity<General>(Map.master.GeneralId);
        //先移动引导，后攻击引导

        bool moveGuide = war.CurOperatorInsId == Map.master.instanceId && Guidance.IsPlayGuid(GuidType.GuidType_Move_, Map.master.instanceId, Map.master.m_MasterLevel) && g != null
            && g.GetXY() != new XY(5, 4);

        // The move guide needs the player's turn, an unfinished move guide, and the master general
        // present but not on (5,4). The attack guide needs the same turn and general, an
        // unfinished attack guide and no move guide. Move is therefore always offered first.
        bool atkGuide = war.CurOperatorInsId == Map.master.instanceId && !moveGuide && Guidance.IsPlayGuid(GuidType.GuidType_Atk_, Map.master.instanceId, Map.master.m_MasterLevel) && g != null;
        if (moveGuide)
        {
            OpenMoveGuide();
        }
        else if (atkGuide)
        {
            OpenAtkGuide();
        }
        else
        {
            MoveUIRoot.SetActive(false);
            AtkUIRoot.SetActive(false);
        }

    }

    private void OpenMoveGuide()
    {
        sGuideState = 1;

        Kernel<WorldManager>.Instance().war.StateBehavior.SwitchState(WarStateBehavior.InnerState.PauseAnim);
        Kernel<UIManager>.Instance().OpenWindow("WindowNoviceGuidance", GuidType.GuidType_Move_, new Action(() =>//移动引导文字
        {
            Kernel<WorldManager>.Instance().war.StateBehavior.SwitchState(WarStateBehavior.InnerState.None);
            MoveUIRoot.SetActive(true);
            //先打开移动UI引导界面
            Kernel<WorldManager>.Instance().war.OnEntityMoved -= WarMoveActionListener;
            // Removing before adding keeps a single subscription even if the guide is opened more
            // than once.
            Kernel<WorldManager>.Instance().war.OnEntityMoved += WarMoveActionListener;
            ((WarStartState)(Kernel<WorldManager>.Instance().war.StateBehavior)).DrawGuideRoute();

        }), false);
    }
    private void CloseMoveGuide()
    {
        MoveUIRoot.SetActive(false);
        sGuideState = 0;
        Guidance.OverGuid(GuidType.GuidType_Move_, Map.master.instanceId);
        Kernel<WorldManager>.Instance().war.OnEntityMoved -= WarMoveActionListener;
        ((WarStartState)(Kernel<WorldManager>.Instance().war.StateBehavior)).ClearRoute();
    }

    private void OpenAtkGuide()
    {
        sGuideState = 2;
        Kernel<WorldManager>.Instance().war.StateBehavior.SwitchState(WarStateBehavior.InnerState.PauseAnim);
        Kernel<UIManager>.Instance().OpenWindow("WindowNoviceGuidance", GuidType.GuidType_Atk_, new Action(() =>
        {
            //先打开攻击引导文字
            AtkUIRoot.SetActive(true);
            Kernel<WorldManager>.Instance().war.StateBehavior.SwitchState(WarStateBehavior.InnerState.None);
            Kernel<WorldManager>.Instance().war.OnGeneralAtk -= WarAtkActionListener;
            Kernel<WorldManager>.Instance().war.OnGeneralAtk += WarAtkActionListener;
            ((WarStartState)(Kernel<WorldManager>.Instance().war.StateBehavior)).DrawGuideRoute();

        }), false);
    }



    private void CloseAtkGuide()
    {
        AtkUIRoot.SetActive(false);
        sGuideState = 0;
        Guidance.OverGuid(GuidType.GuidType_Atk_, Map.master.instanceId);
        Kernel<WorldManager>.Instance().war.OnGeneralAtk -= WarAtkActionListener;
        ((WarStartState)(Kernel<WorldManager>.Instance().war.StateBehavior)).ClearRoute();
        // Finishing the attack guide switches the battle to auto mode.
        Kernel<WorldManager>.Instance().war.SetAutoMode(true);
    }

    //第1场战斗引导
    //@一个移动格子结束监听
    private void WarMoveActionListener(Entity entity)
    {
        General g = entity as General;
        if (g != null)
        {
            War war = Kernel<WorldManager>.Instance().war;
            XY xy = entity.GetXY();
            // Only the master's own general reaching (5,4) completes the move guide. Other
            // entities and other cells are ignored.
            if (g.instanceId == Map.master.GeneralId && xy == new XY(5, 4))
            {
                CloseMoveGuide();
            }
        }
    }
    public void WarAtkActionListener(ulong atkGeneralInstanceId, ulong tarGeneralInstanceId)
    {
        War war = Kernel<WorldManager>.Instance().war;
        General targetGen = war.GetEntity<General>(tarGeneralInstanceId);
        // The attack guide ends only when the master's general attacks a general whose config ID
        // matches the guide's target.
        if (atkGeneralInstanceId == Map.master.GeneralId && targetGen != null && targetGen.GetConf().ID == Guidance.ATK_GUID_TARGET_GENERAL_TID)
        {
            CloseAtkGuide();
        }
    }
}
