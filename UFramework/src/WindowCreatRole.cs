/*
 * Runs the role creation window. Choosing face, clothing, job and sex goes through setter
 * properties: face and clothing wrap within 0..2 and switch the matching GameObjects, while job
 * and sex reload PlayConf from the player config for that job and sex. UpdateModel rebuilds the
 * preview model from config, and SetSkin only changes its skin. EnterCreatClick writes the name,
 * config ID, clothing, face and sex into PackageBody and sends the create request. Awake closes
 * the window if roles already exist.
 */
using System;
using UFramework;
using UiExtComponent;
using UnityEngine;
using UnityEngine.UI;

public class WindowCreatRole : WindowBase
{
    public GameObject[] FaceObj;
    public GameObject[] Clothes;
    public GameObject[] JobMessage;
    public CreatRoleModel mModel;
    public BaseButtonGroup m_Group;
    private byte FaceId;
    private UInt16 ClothId;
    private int JobId;
    private GenderType SexId;
    private CFG_Player PlayConf;
    public InputField mInput;

    /// <summary>
    /// Wraps at both ends: 3 becomes 0 and -1 becomes 2. Setting the current value does nothing,
    /// including the GameObject toggles.
    /// </summary>
    private int SetFaceId
    {
        set
        {
            if (FaceId != value)
            {
                if (value >= 3)
                {
                    FaceId = 0;
                }
                else if (value < 0)
                {
                    FaceId = 2;
                }
                else
                {
                    FaceId = (byte)value;
                }

                // Only the FaceObj entry at FaceId is active; all others are hidden.
                for (int i = 0; i < FaceObj.Length; ++i)
                {
                    if (i == FaceId)
                    {
                        FaceObj[i].SetActive(true);
                    }
                    else
                    {
                        FaceObj[i].SetActive(false);
                    }
                }
            }
        }
    }
    private int SetClothId
    {
        set
        {
            // Same wrap as faces, e.g. ClothId 0 minus 1 gives -1, which becomes 2.
            if (ClothId != value)
            {
                if (value >= 3)
                {
                    ClothId = 0;
                }
                else if (value < 0)
                {
                    ClothId = 2;
                }
                else
                {
                    ClothId = (UInt16)value;
                }
                for (int i = 0; i < Clothes.Length; ++i)
                {
                    if (i == ClothId)
                    {
                        Clothes[i].SetActive(true);
                    }
                    else
                    {
                        Clothes[i].SetActive(false);
                    }
                }
            }
        }
    }
    private int SetJobId
    {
        set
        {
            if (JobId != value)
            {
                JobId = value;
                // The config is looked up with the current SexId, so job and sex together select
                // the player config.
                PlayConf = Kernel<ConfigLoaderManager>.Instance().GetPlayerConfig(JobId, (int)SexId);
                // Job ids 0, 5 and 3 each show one of the three info panels; any other id hides
                // all of them.
                JobMessage[0].SetActive(JobId == 0);
                JobMessage[1].SetActive(JobId == 5);
                JobMessage[2].SetActive(JobId == 3);
            }
        }
    }
    private GenderType SetSexId
    {
        set
        {
            if (SexId != value)
            {
                SexId = value;
                // The config is reloaded for the current job with the new sex.
                PlayConf = Kernel<ConfigLoaderManager>.Instance().GetPlayerConfig(JobId, (int)SexId);
            }
        }
    }

    private void UpdateModel()
    {
        // The config is looked up fresh from JobId and SexId instead of using PlayConf; the model
        // always uses grade 1.
        CFG_Player play = Kernel<ConfigLoaderManager>.Instance().GetPlayerConfig(JobId, (int)SexId);
        CFG_General gen = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(play.PlayerGeneralID);

        mModel.Init(transform.localScale,
            gen.GetResNameInWar(1), Helper.GetSkinName(ClothId, FaceId));
    }
    public void Awake()
    {
        Kernel<UIManager>.Instance().RegisterDefaultWindow(this);

        // This window is only for players with no roles; otherwise it closes itself.
        if (Kernel<WorldManager>.Instance().creatrole.GetCount() != 0)
        {
            Kernel<UIManager>.Instance().CloseWindow(m_name, false);
            return;
        }
        Init();
    }

    public override bool Init(params object[] parms)
    {
        base.Init(parms);

        m_Group.SetTargetOn(0);
        // JobId defaults to 0, so on first Init this call changes nothing and PlayConf stays null
        // until the check below.
        SwapJobClick(0);

        // The model is first built 0.1 s later.
        Invoke("UpdateModel", 0.1f);

        if (PlayConf == null)
        {
            PlayConf = Kernel<ConfigLoaderManager>.Instance().GetPlayerConfig(JobId, (int)SexId);
        }

        RandomNmaeClick();
        return true;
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
    public void EnterCreatClick()
    {
        // A name containing a bad word shows a prompt; an empty name is silently ignored.
        if (!Kernel<ConfigLoaderManager>.Instance().HasBadWord(mInput.text))
        {
            if (mInput.text != string.Empty)
            {
                PackageBody.Reset();
                // Packet field order: name (fixed NAME_LEN), PlayConf.ID, clothing as ushort, face
                // as byte, sex as byte.
                PackageBody.WriteString(mInput.text, StringLeng.NAME_LEN);
                PackageBody.WriteInt(PlayConf.ID);
                PackageBody.WriteUshort(ClothId);
                PackageBody.WriteByte(FaceId);
                PackageBody.WriteByte((byte)SexId);
                Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmRoleCreateReq);
            }
        }
        else
        {
            Kernel<UIManager>.Instance().OpenWindow(
                "WindowPromptBox",
                TipType.TipType_OneButton,
                Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400005),
                null,
                null
            );
        }
    }
    public void SwapFaceClick(bool IsNext)
    {
        if (IsNext)
        {
            // The arithmetic is done in int, so 0 - 1 gives -1 and the setter wraps it to 2.
            SetFaceId = FaceId + 1;
        }
        else
        {
            SetFaceId = FaceId - 1;
        }
        // Only the skin is swapped; the model is not rebuilt.
        mModel.SetSkin(Helper.GetSkinName(ClothId, FaceId));
    }
    public void SwapClothClick(bool IsNext)
    {
        if (IsNext)
        {
            SetClothId = ClothId + 1;
        }
        else
        {
            SetClothId = ClothId - 1;
        }
        mModel.SetSkin(Helper.GetSkinName(ClothId, FaceId));
    }
    public void SwapJobClick(int Jobtype)
    {
        // Changing job resets clothing and face to 0, then rebuilds the model with the new config.
        if (JobId != Jobtype)
        {
            SetJobId = Jobtype;
            SetClothId = 0;
            SetFaceId = 0;
            UpdateModel();
        }
    }
    public void SwapSexClick(int Sex)
    {
        // Changing sex resets clothing and face like a job change, because the player config
        // depends on both.
        if ((int)SexId != Sex)
        {
            SetSexId = (GenderType)Sex;
            SetClothId = 0;
            SetFaceId = 0;
            UpdateModel();
        }
    }
    public void BackClick()
    {
        // With no roles, going back is refused and only a log line is written.
        if (Kernel<WorldManager>.Instance().creatrole.GetCount() == 0)
        {
            MyDebug.Log("请创建一个新的角色，---》需要弹出一个提示框");
            return;
        }
        Kernel<UIManager>.Instance().OpenWindow("WindowChoose");
        Kernel<UIManager>.Instance().CloseWindow(m_name, false);
    }

    public void RandomNmaeClick()
    {
        // Fills the name box with a random name from config; Init calls it too.
        mInput.text = Kernel<ConfigLoaderManager>.Instance().GetRandomNameConfig();
    }

    public void RandomSkin()
    {
        // Random.Range with ints excludes the upper bound, so each value is 0, 1 or 2.
        SetClothId = UnityEngine.Random.Range(0, 3);
        SetFaceId = UnityEngine.Random.Range(0, 3);
        

        mModel.SetSkin(Helper.GetSkinName(ClothId, FaceId));
    }
}
