/*
 * Hub window that shows the master's name, level, battle model and job icon, with buttons that
 * open other windows by name. The job icon loads asynchronously: when the job resource name
 * changes, Init starts a preload and returns any old icon to the pool, and Update spawns the new
 * icon once the loader reports done. Init returns false when the master's general id is missing
 * from the general dictionary.
 */
using UnityEngine;
using UnityEngine.UI;
using UFramework;
public class WindowGate : WindowBase
{
    /// <summary>
    /// Name of the job icon currently shown or loading. Init compares against it to skip reloading
    /// the same icon.
    /// </summary>
    string JobIconName = string.Empty;

    public Text MasterName, MasterLevel;
    public Transform JobIconParent, CurrencyParent;
    public CurrencyTitle title;
    public UIModel mModel;

    GameObject JobIcon;
    /// <summary>
    /// Non-null while a load is pending. Update clears it on completion, so each load spawns at
    /// most one icon.
    /// </summary>
    PoolResLoadOperation JobIconLoader;
    private CurrencyTitle TitleObj;

    private Master mMaster
    {
        get
        {
            return Map.master;
        }
    }
    public override bool Init(params object[] parms)
    {
        base.Init(parms);

        // The title is created once per window instance; later Init calls only refresh it.
        if (TitleObj == null)
        {
            GameObject tempObj = Instantiate(title.gameObject, CurrencyParent);
            tempObj.transform.localPosition = Vector3.zero;
            TitleObj = tempObj.GetComponent<CurrencyTitle>();
        }
        if (TitleObj != null)
        {
            TitleObj.UpdateSelf();
        }

        if (mMaster != null)
        {
            MasterName.text = mMaster.entityName;
            MasterLevel.text = mMaster.m_MasterLevel.ToString();
            GeneralLogic tempGeneral = mMaster.GetGeneralLogicDic.GetValueT(mMaster.GeneralId);
            if (tempGeneral == null)
            {
                MyDebug.LogError("武将里面没有此Id的武将-->" + mMaster.GeneralId);
                return false;
            }
            CFG_General mCFG_General = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(tempGeneral.TempletID);
            if (mCFG_General != null)
            {
                string tempString = mCFG_General.GetResNameInWar(tempGeneral.Attr.Grade);
                // The model resource depends on the general's grade, and the skin is built from
                // the master's cloth and face ids.
                mModel.Init(transform.localScale, tempString, Helper.GetSkinName(Map.master.m_ClothId, Map.master.m_FaceId));
                if (!JobIconName.Equals(mCFG_General.GetJobResName(tempGeneral.Attr.Grade)))
                {
                    JobIconName = mCFG_General.GetJobResName(tempGeneral.Attr.Grade);
                    JobIconLoader = Kernel<MapPool>.Instance().PreLoadTempRes(JobIconName);
                    if (JobIcon != null)
                    {
                        // The previous icon goes back to the pool now, and its replacement appears
                        // only when Update sees the new load finish.
                        Kernel<MapPool>.Instance().DespawnObj(JobIcon.transform);
                        JobIcon = null;
                    }
                }
            }
        }
        return true;
    }
    void Update()
    {
        // Polled every frame until the preload reports done.
        if (JobIconLoader != null && JobIconLoader.IsDone())
        {
            JobIconLoader = null;
            Transform tempTranform = Kernel<MapPool>.Instance().SpawnObj(JobIconName, JobIconParent);
            if (tempTranform != null)
            {
                JobIcon = tempTranform.gameObject;
                // Local position, scale and rotation are all reset so the icon sits at the
                // parent's origin.
                JobIcon.transform.localPosition = Vector3.zero;
                JobIcon.transform.localScale = new Vector3(1, 1, 1);
                JobIcon.transform.localRotation = Quaternion.identity;
            }
        }
    }


    public void ArticleAdjustmentClick()
    {
        Kernel<UIManager>.Instance().OpenWindow("WindowGoods");
    }
    public void OpenGeneralClick()
    {
        Kernel<UIManager>.Instance().OpenWindow("WindowGeneral");
    }
    public void OpenFormationClick()
    {
        Kernel<UIManager>.Instance().OpenWindow("WindowBattleArray");
    }
    public void CloseClick()
    {
        // Closes this window by its own registered name.
        Kernel<UIManager>.Instance().CloseWindow(m_name, false);
    }
    public void NotOpenClick()
    {
        // Opens a one-button prompt showing the not-yet-open message, with no callbacks passed.
        Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, "此功能暂未开放", null, null);
    }
    public void OpsenOrderGeneralClick()
    {
        Kernel<UIManager>.Instance().OpenWindow("WindowGeneralsOrder");
    }

    public void OnClickGeneralHandbook()
    {
        Kernel<UIManager>.Instance().OpenWindow("WindowGeneralsHandbook");
    }
}
