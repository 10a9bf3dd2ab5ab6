/*
 * World state for the fight scene and its fight animations. Enter loads the Fight level through
 * AssetBundleManager, expects experience messages, and clears the playing flag. PlayFight opens
 * WindowFight or reuses the open one, while CalcFightFlow needs WindowFastFight to be open
 * already. Both record the attacker of the first animation. When an animation ends, OverCallBack
 * fires AnimationOver and clears the ids. If experience is expected, it first waits for a queued
 * message from SetGetExp, and Update retries every frame while IsCallBack is set. Leave unloads
 * the scene, clears FightPool and resets the callback state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// 战斗界面
/// </summary>
public class Fight : World
{
    /// <summary>
    /// 播放剩下动画回调
    /// </summary>
    public System.Action    AnimationOver;
    public string           fightSceneName { get; private set; }
    public AssetBundleLoadOperation fightSceneLoader { get; private set; }

    /// <summary>
    /// Cleared to 0 together with AttackGeneralId when the finish callback completes.
    /// </summary>
    public ulong            deadGeneralId { get; set; }

    public ulong            AttackGeneralId { get; private set; }

    /// <summary>
    /// 动画是否在播放,用于快进
    /// </summary>
    public bool             IsPlaying { get; private set; }
    private bool IsHaveExp = false;//是否有经验

    /// <summary>
    /// Each entry stands for one received experience message, and each completed OverCallBack
    /// consumes one of them.
    /// </summary>
    public Queue<bool> IsGetExpMsg = new Queue<bool>();

    /// <summary>
    /// While this is true, Update calls OverCallBack every frame until the finish can complete.
    /// </summary>
    private bool IsCallBack=false;

    public Fight(WorldManager worldMgr) : base(worldMgr) { }

    /// <summary>
    /// Trace: the animation ends with an empty queue, so IsCallBack stays true and Update retries.
    /// When SetGetExp enqueues, the next retry dequeues one entry, fires AnimationOver, clears the
    /// ids and stops the retries.
    /// </summary>
    public void OverCallBack()
    {
        IsPlaying = false;
        IsCallBack = true;
        if (IsHaveExp == true)
        {
            bool IsSend = false;
            if(IsGetExpMsg.Count!=0)
            {
                IsGetExpMsg.Dequeue();
                IsSend = true;
            }
            if(IsSend==true)
            {
                if (AnimationOver != null)
                    AnimationOver();
                deadGeneralId = 0;
                AttackGeneralId = 0;
                IsSend = false;
                IsCallBack = false;
            }
        }
        else
        {
            if (AnimationOver != null)
                AnimationOver();
            deadGeneralId = 0;
            AttackGeneralId = 0;
            IsCallBack = false;
        }
    }


    public void SetGetExp()
    {
        IsGetExpMsg.Enqueue(true);
    }


    public override void Enter(int id)
    {
        base.Enter(id);
        // Enter marks every fight as expecting experience, so each finish waits for a queued
        // message.
        IsHaveExp = true;
        MyDebug.Log("Fight Enter.");


        IsPlaying = false;
        // The loader is kept until Update sees it done, so a non-null value means the Fight level
        // is still loading.
        fightSceneLoader = Kernel<AssetBundleManager>.Instance().LoadLevelAsync("Fight", true, true);
    }

    public void PlayFight(ulong rightid, ulong leftid, bool IsFar, List<FightAnimation> mAnimations)
    {
        // mAnimations must hold at least one entry, because the attacker is taken from the first
        // animation.
        AttackGeneralId = mAnimations[0].AtkId;
        WindowFight tmp = Kernel<UIManager>.Instance().GetWindow<WindowFight>("WindowFight");
        // A missing or hidden window is opened with the fight arguments; a visible one is given
        // the new fight directly.
        if (tmp == null || tmp.gameObject.activeSelf == false) {
            Kernel<UIManager>.Instance().OpenWindow("WindowFight", new object[] { rightid, leftid, IsFar, mAnimations });
            IsPlaying = true;
        }
        else {
            tmp.OpenFight(rightid, leftid, IsFar, mAnimations);
            IsPlaying = true;
        }
    }

    /// <summary>
    /// 开始攻击流程
    /// </summary>
    /// <param name="rightid"></param>
    /// <param name="leftid"></param>
    /// <param name="mAnimations"></param>
    public void CalcFightFlow(ulong rightid, ulong leftid, List<FightAnimation> mAnimations)
    {
        // As in PlayFight, the list must not be empty.
        AttackGeneralId = mAnimations[0].AtkId;
        WindowFastFight tmp = Kernel<UIManager>.Instance().GetWindow<WindowFastFight>("WindowFastFight");
        // This path only logs when the fast fight window is not showing, and IsPlaying stays
        // unchanged.
        if (tmp == null || tmp.gameObject.activeSelf == false) {
            MyDebug.LogError("流程错误，这个UI需要先行打开");
        }
        else {
            tmp.PlayFastFight(rightid, leftid, mAnimations);
            IsPlaying = true;
        }
    }

    public override void Leave()
    {
        MyDebug.Log("Fight Leave.");

        // The scene unload starts before base.Leave and before the FightPool cleanup.
        SceneManager.UnloadSceneAsync("Fight");

        base.Leave();

        Kernel<FightPool>.Instance().UnloadAllTempRes();
        Kernel<FightPool>.Instance().DespawnAllCommonIns();

        AnimationOver = null;
        IsPlaying = false;
        IsCallBack = false;
        // Experience messages left unused are dropped, so the next fight starts with an empty
        // queue.
        IsGetExpMsg.Clear();
    }

    public override void Update()
    {
        base.Update();

        if (fightSceneLoader != null && fightSceneLoader.IsDone())
        {
            fightSceneLoader = null;
        }

        // Retries a finish that is still waiting for an experience message.
        if (IsCallBack == true)
        {
            OverCallBack();
        }
    }
}
