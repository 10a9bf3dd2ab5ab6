/*
 * Base for UI windows. It holds a state that moves Closed→Opening→Opened when a window enters and
 * Opened→Closing→Closed when it exits, along with the canvas sorting order and optional enter and
 * exit animation clips. Enter first runs BeforeEnter. For Common windows, BeforeEnter closes the
 * general windows that are not listed as coexisting and tells each open coexisting window, in both
 * directions, that they now share the screen. Enter and Exit then either play a clip or call
 * AfterEnter or AfterExit directly. When a clip plays, the state stays Opening or Closing until
 * AfterEnter or AfterExit is called. AfterExit tells coexisting windows that no longer have any
 * open partner to ExistAlone, runs the callbacks and deactivates the GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using UFramework;

/// <summary>
/// 窗口基类
/// </summary>
public abstract class WindowBase : MonoBehaviour
{
    /// <summary>
    /// Filled by AfterCreated. Both UpdateSortingOrder overloads write through it, so AfterCreated
    /// has to run first.
    /// </summary>
    public Canvas _canvas = null;

    public WindowSortOrderBase m_renderOrder;

    public string m_name = string.Empty;

    public Animation m_anim = null;

    /// <summary>
    /// Signed callbacks run on every enter or exit. The unsigned ones run once and are then
    /// cleared.
    /// </summary>
    public EnteredDeleget m_enteredCbSigned = null;

    public ExitedDeleget m_exitedCbSigned = null;

    public EnteredDeleget m_enteredCbUnSigned = null;

    public ExitedDeleget m_exitedCbUnSigned = null;

    //共存窗口的名字, 用于窗口关闭时检查它们是否可以轮替
    public List<string> m_coexistWindowsNames = new List<string>();

    protected WindowState _state = WindowState.Closed;

    public WindowState CurState
    {
        get { return _state; }
    }

    public WindowType m_windowTp = WindowType.Common;

    void OnDestroy()
    {
        // Only the signed callbacks are cleared here; the unsigned ones clear themselves after
        // they run.
        this.m_enteredCbSigned = null;
        this.m_exitedCbSigned = null;
    }

    public void AfterCreated()
    {
        this._canvas = this.GetComponent<Canvas>();
        if (this._canvas == null)
        {
            Debug.LogError("windows must have compoment Canvas.");
        }

        this.UpdateSortingOrder();
    }

    // When windows in without-stack mode coexist with other windows, this method will be invoked.
    public virtual void CoexistWithOtherWindow(string otherWindowName = "") { }

    // when windows in without-stack mode exist alone, this method will be invoked.
    public virtual void ExistAlone() { }

    public void UpdateSortingOrder()
    {
        // The enum value is cast to int to give the sorting order.
        this._canvas.sortingOrder = (int)this.m_renderOrder;
    }

    public void UpdateSortingOrder(int renderOrder)
    {
        this._canvas.sortingOrder = renderOrder;
    }

    /// <summary>
    /// The base accepts any arguments. Subclasses check them and return false to reject the open.
    /// </summary>
    public virtual bool Init(params object[] parms)
    {
        return true;
    }

    //父类先调用逻辑处理, 然后子类再调动父类的进一步处理
    public virtual void BeforeEnter()
    {
        // Only Common windows take part in the coexistence logic; other window types skip all of
        // it.
        if (this.m_windowTp == WindowType.Common)
        {
            UIManager uiMan = Kernel<UIManager>.Instance();

            //在界面打开前, 先通知非共存窗口退出(因为非共存窗口是不参与共存策略的)
            uiMan.CloseAllGeneralWindow(m_coexistWindowsNames.ToArray());

            //如果当前界面是普通界面, 则在打开前要通知已经打开的共存界面,
            //如果当前没有共存界面打开, 则要设置自己处于单独存在的状态
            bool exist = true;

            for (int i = 0; i < this.m_coexistWindowsNames.Count; ++i)
            {
                if (uiMan.IsWindowOpened(m_coexistWindowsNames[i]))
                {
                    WindowBase window = uiMan.GetWindow(m_coexistWindowsNames[i]);

                    exist = false;

                    // Both windows are notified, so each of them can adapt to the other.
                    this.CoexistWithOtherWindow(window.m_name);

                    window.CoexistWithOtherWindow(this.m_name);
                }
            }

            if (exist)
                this.ExistAlone();
        }
    }

    //父类先调用逻辑处理, 然后子类再调动父类的进一步处理
    public virtual void Enter(bool isPlayAnim = true)
    {
        // Coexistence is settled before the state becomes Opening.
        this.BeforeEnter();

        this._state = WindowState.Opening;
        // The clip plays only when isPlayAnim is true and the enter clip exists; otherwise the
        // window finishes entering at once.
        if (isPlayAnim == true && this.m_anim != null && this.m_anim.GetClip(UIManager.ANIM_NAME_ENTER) != null)
            this.m_anim.Play(UIManager.ANIM_NAME_ENTER);
        else
            this.AfterEnter();
    }

    //父类先调用逻辑处理, 然后子类再调动父类的进一步处理
    public virtual void Exit()
    {
        this._state = WindowState.Closing;

        // Exit takes no flag, so the exit clip always plays when it exists.
        if (this.m_anim != null && this.m_anim.GetClip(UIManager.ANIM_NAME_EXIT) != null)
            this.m_anim.Play(UIManager.ANIM_NAME_EXIT);
        else
            this.AfterExit();
    }

    //父类先调用逻辑处理, 然后子类再调动父类的进一步处理
    public virtual void AfterEnter()
    {
        this._state = WindowState.Opened;

        if (this.m_enteredCbSigned != null)
            this.m_enteredCbSigned(this);

        if (this.m_enteredCbUnSigned != null)
        {
            this.m_enteredCbUnSigned(this);
            // Cleared after the call, so a one-shot callback fires for one open only.
            this.m_enteredCbUnSigned = null;
        }
    }

    //父类先调用逻辑处理, 然后子类再调动父类的进一步处理
    public virtual void AfterExit()
    {
        UIManager uiMan = Kernel<UIManager>.Instance();

        this._state = WindowState.Closed;

        //检查自己打开时需要共存的那些窗口, 如果没有人依赖它们了, 则要告诉它们恢复正常(即从共存状态退出)
        for (int i = 0; i < this.m_coexistWindowsNames.Count; ++i)
        {
            // A coexisting window goes back to ExistAlone only when none of its own coexist names
            // is still reported open. For example, if A lists B and B lists A and C, then closing
            // A while C is closed (and A no longer reports open) sends B ExistAlone.
            if (uiMan.IsWindowOpened(m_coexistWindowsNames[i]))
            {
                WindowBase coexistWin = uiMan.GetWindow(m_coexistWindowsNames[i]);
                bool existOne = true;
                for (int j = 0; j < coexistWin.m_coexistWindowsNames.Count; ++j)
                {
                    if (uiMan.IsWindowOpened(coexistWin.m_coexistWindowsNames[j]))
                    {
                        existOne = false;
                        break;
                    }
                }

                if (existOne)
                    coexistWin.ExistAlone();
            }
        }

        if (this.m_exitedCbSigned != null)
            this.m_exitedCbSigned(this);

        if (this.m_exitedCbUnSigned != null)
        {
            this.m_exitedCbUnSigned(this);
            this.m_exitedCbUnSigned = null;
        }

        // Deactivation happens last, after all callbacks have run.
        this.gameObject.SetActive(false);
    }
}
