/*
 * Runs the role selection window as a three-slot carousel over ChooseTitle. LeftId, MiddleId and
 * RightId hold the index of the slot currently in each position. Awake closes the window when no
 * roles exist; otherwise Init schedules ShowModel, which fills the slots from creatrole in
 * SortRole order and empties the rest. Clicking a side slot rotates the slots with DOTween, and
 * NoClickMask blocks input until MoveOver. Enter and delete write the middle slot's role id into
 * PackageBody and send it to the game server; DeleteCallBack then clears slots whose role is gone.
 */
using System;
using DG.Tweening;
using UFramework;
using UnityEngine;

public class WindowChoose : WindowBase
{
    private int LeftId;
    private int MiddleId;
    private int RightId;
    private bool IsHaveRole = true;
    /// <summary>
    /// Maps role index to slot index: role 0 goes to slot 1, role 1 to slot 0, role 2 to slot 2.
    /// </summary>
    readonly int[] SortRole = new[]
    {
        1,
        0,
        2
    };
    public Transform[] ChooseTitle;
    public GameObject NoClickMask;
    public GameObject DeleteButton;

    public void Awake()
    {
        Kernel<UIManager>.Instance().RegisterDefaultWindow(this);
        // The window only stays open when at least one role exists; creation is handled by
        // WindowCreatRole.
        if (Kernel<WorldManager>.Instance().creatrole.GetCount() == 0)
        {
            Kernel<UIManager>.Instance().CloseWindow(m_name, false);
            return;
        }

        Init();
        // Starting layout: slot 0 in the middle, slot 1 on the left, slot 2 on the right.
        LeftId = 1;
        MiddleId = 0;
        RightId = 2;
        ChooseTitle[MiddleId].GetComponent<ChooseRoleHead>().SetBack(true);
        ChooseTitle[LeftId].GetComponent<ChooseRoleHead>().SetBack(false);
        ChooseTitle[RightId].GetComponent<ChooseRoleHead>().SetBack(false);
    }

    public override bool Init(params object[] parms)
    {
        base.Init(parms);
        // The slots are filled slightly later, not during Init.
        Invoke("ShowModel", 0.01F);
        return true;
    }

    void ShowModel()
    {
        // IsHaveRole starts true and is set false after the first fill, so later ShowModel calls
        // on this instance do nothing.
        if (IsHaveRole)
        {
            int i = 0;
            for (; i < Kernel<WorldManager>.Instance().creatrole.GetCount(); i++)
            {
                ChooseTitle[SortRole[i]].GetComponent<ChooseRoleHead>().Init(Kernel<WorldManager>.Instance().creatrole.GetRoleInfo(i));
                IsHaveRole = true;
            }
            // i keeps counting from the number of roles, so ChooseTitle can have at most as many
            // entries as SortRole (three).
            for (; i < ChooseTitle.Length; i++)
            {
                ChooseTitle[SortRole[i]].GetComponent<ChooseRoleHead>().Init(null);
            }
            NoClickMask.SetActive(false);
            // Role 0 sits in slot 1, which starts on the left, so ChooseClick(1) runs MoveRight
            // and brings the first role to the middle.
            ChooseClick(1);
            IsHaveRole = false;
        }
    }

    public override void Exit()
    {
        base.Exit();
    }

    private void OnDestroy()
    {
        UIManager mUI = Kernel<UIManager>.Instance();
        if (null != mUI)
        {
            mUI.DestroyWindow(m_name);
        }
    }

    public void ChooseClick(int id)
    {
        // The old middle loses its background at once; MoveOver gives the new middle its
        // background.
        ChooseTitle[MiddleId].GetComponent<ChooseRoleHead>().SetBack(false);
        // Only a side slot starts a rotation; the id is compared against the current positions,
        // not fixed slots.
        if (LeftId == id)
        {
            MoveRight();
        }
        else if (RightId == id)
        {
            MoveLeft();
        }
        DeleteButton.SetActive(false);
        NoClickMask.SetActive(true);
    }
    public void EnterInClick()
    {
        PackageBody.Reset();
        // The id of the middle slot is sent; an empty slot sends 0.
        PackageBody.WriteUlong(ChooseTitle[MiddleId].GetComponent<ChooseRoleHead>().GetRoleId());
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmRoleSelectReq);
    }
    public void DeleteClick()
    {
        // An empty slot (id 0) cannot be deleted.
        if (ChooseTitle[MiddleId].GetComponent<ChooseRoleHead>().GetRoleId() == 0)
        {
            return;
        }
        NoClickMask.SetActive(true);

        // The confirm button runs DeleteReady and cancel runs NotDelete; the role name is
        // formatted into the question.
        Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_TwoButton, 
            string.Format(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400004), 
            ChooseTitle[MiddleId].GetComponent<ChooseRoleHead>().GetRoleName()), 
            new Action(DeleteReady), new Action(NotDelete));
    }
    public void CreatRole()
    {
        Kernel<UIManager>.Instance().OpenWindow("WindowCreatRole");
        Kernel<UIManager>.Instance().CloseWindow("WindowChoose", false);
    }

    public void DeleteCallBack(bool IsOK)
    {
        if (IsOK)
        {
            // Any filled slot whose role is no longer in creatrole's list becomes an empty
            // create-hero slot.
            for (int i = 0; i < ChooseTitle.Length; i++)
            {
                if (ChooseTitle[i].GetComponent<ChooseRoleHead>().GetRoleId() == 0)
                    continue;
                if (!Kernel<WorldManager>.Instance().creatrole.RoleInList(ChooseTitle[i].GetComponent<ChooseRoleHead>().GetRoleId()))
                {
                    ChooseTitle[i].GetComponent<ChooseRoleHead>().Init(null);
                }
            }
            DeleteButton.SetActive(false);
            ChooseTitle[MiddleId].GetComponent<ChooseRoleHead>().SetBack(false);
        }
        NoClickMask.SetActive(false);
    }
    void DeleteReady()
    {
        PackageBody.Reset();
        PackageBody.WriteUlong(ChooseTitle[MiddleId].GetComponent<ChooseRoleHead>().GetRoleId());
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmRoleDeleteReq);
    }
    void NotDelete()
    {
        NoClickMask.SetActive(false);
    }
    void MoveLeft()
    {
        // The slot travelling from left to right is moved to the bottom of the draw order, so it
        // passes behind the others.
        ChooseTitle[LeftId].SetAsFirstSibling();
        Vector3 Mid = ChooseTitle[MiddleId].position;
        Vector3 Left = ChooseTitle[LeftId].position;
        Vector3 Right = ChooseTitle[RightId].position;
        // Target positions are read before any tween starts, so each slot moves to another slot's
        // old place.
        ChooseTitle[RightId].DOMove(Mid, 0.6F);
        ChooseTitle[MiddleId].DOMove(Left, 0.6F);
        ChooseTitle[LeftId].DOMove(Right, 1F);
        ChooseTitle[RightId].DOScale(new Vector3(1F, 1F), 0.6F);
        // MoveOver fires when the 0.6 s scale finishes, while the back slot's 1 s move is still
        // running.
        ChooseTitle[MiddleId].DOScale(new Vector3(0.8F, 0.8F), 0.6F).onComplete = MoveOver;
        // The indices rotate to match, e.g. (L1, M0, R2) becomes (L0, M2, R1).
        int ID = MiddleId;
        MiddleId = RightId;
        RightId = LeftId;
        LeftId = ID;
    }
    void MoveRight()
    {
        // Mirror of MoveLeft: the slot going from right to left is drawn first, behind the others.
        ChooseTitle[RightId].SetAsFirstSibling();

        Vector3 Mid = ChooseTitle[MiddleId].position;
        Vector3 Left = ChooseTitle[LeftId].position;
        Vector3 Right = ChooseTitle[RightId].position;
        ChooseTitle[LeftId].DOMove(Mid, 0.6F);
        ChooseTitle[MiddleId].DOMove(Right, 0.6F);
        ChooseTitle[RightId].DOMove(Left, 1F);
        ChooseTitle[LeftId].DOScale(new Vector3(1F, 1F), 0.6F);
        ChooseTitle[MiddleId].DOScale(new Vector3(0.8F, 0.8F), 0.6F).onComplete = MoveOver;
        int ID = MiddleId;
        // e.g. (L1, M0, R2) becomes (L2, M1, R0), putting slot 1 in the middle.
        MiddleId = LeftId;
        LeftId = RightId;
        RightId = ID;
    }

    void MoveOver()
    {
        // Input is unlocked and the delete button shown only after the rotation finishes.
        NoClickMask.SetActive(false);
        DeleteButton.SetActive(true);
        ChooseTitle[MiddleId].GetComponent<ChooseRoleHead>().SetBack(true);
    }
}
