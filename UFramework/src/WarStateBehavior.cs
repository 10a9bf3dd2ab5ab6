/*
 * Base for MonoBehaviours that track an InnerState during a war and reach the current War through
 * WorldManager; subclasses supply Enter and Exit.
 */
using UnityEngine;

public abstract class WarStateBehavior : MonoBehaviour
{
    public enum InnerState
    {
        None = 0,

        LoadingNewResource,     // 加载新的资源
        WatiForEnemyReady,      // 等待战斗双方同时准备好

        Fight,                  // 比试中
        Move,                   // 移动中

        PlayRoundAnim,          // 播放回合动画 

        CameraAnim,             // 镜头动画
        UIAnim,                 // UI动画

        PauseAnim,              // 暂停所有动画，恢复动画时需要地方重新接管继续动作

    }

    public InnerState CurState { get; protected set; }

    public virtual void SwitchState(InnerState state)
    {
        if (CurState == state)
            return;

        CurState = state;
    }

    /// <summary>
    /// Read on every access, so it follows whichever War the WorldManager holds at that moment.
    /// </summary>
    public War mWar
    {
        get { return Kernel<WorldManager>.Instance().war; }
    }

    public abstract void Enter(params object[] args);
    public abstract void Exit();
}
