/*
 * Fills a general card from either a live general, by instance id, or a config template id alone,
 * showing head, job, name, level and stars. Init(UInt64) records the id and calls Init(int) with
 * the template, so head and job use the general's grade, then overwrites level and name with live
 * values. GneralClick reports the instance id and the template id to whichever callbacks are set.
 */
using System;
using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class GeneralIcon : MonoBehaviour
{
    public Action<UInt64, Transform> LongClickAction;
    public Action<int, Transform> IntClickAction;
    public IconHeadModel mHead;
    public IconHeadModel mJob;
    public Text mName;
    public Text mLv;
    public GameObject[] mStar;
    public GameObject IsInTeam;

    /// <summary>
    /// Instance id kept from the last Init(UInt64). When it is 0, Init(int) uses grade-0 head art
    /// and grade-1 job art.
    /// </summary>
    UInt64 mId;
    int mTid;

    public void Init(UInt64 Id, int TeamId = -1)
    {
        mId = Id;
        IsInTeam.SetActive(false);
       if(Map.master!=null)
        {
            GeneralLogic data = Map.master.GetGeneralLogicDic.GetValueT(Id);
            if (data != null)
            {
                // Runs before the live values below, because Init(int) writes level 1 and the
                // config name, which the next two lines then replace.
                Init(data.TempletID);
                mLv.text = data.Attr.Level.ToString();
                mName.text = data.GetGeneralName();
            }
            // A TeamId of -1 skips the team check. Otherwise the in-team marker lights if this id
            // appears among that team's member ids.
            if (TeamId != -1)
            {
                UInt64[] Ids = Map.master.GetTeamLogic.GetTeams(TeamId);
                for (int i = 0;i< Ids.Length;i++)
                {
                    if (Ids[i] == mId)
                    {
                        IsInTeam.SetActive(true);
                    }
                }
            }
        }
    }

    public void Init(int Tid)
    {
        mTid = Tid;
        CFG_General data = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(Tid);
        if (data != null)
        {
            if (mId == 0)
            {
                mHead.Init(data.GetHeadResName(0));
                mJob.Init(data.GetJobResName(1));
            }
            else
            {
                GeneralLogic Gdata = Map.master.GetGeneralLogicDic.GetValueT(mId);
                if (Gdata != null)
                {
                    mHead.Init(data.GetHeadResName(Gdata.Attr.Grade));
                    mJob.Init(data.GetJobResName(Gdata.Attr.Grade));
                }
            }
            
            for (int i = 0; i < mStar.Length; i++)
            {
                // Shows star slots below the config star count, for example Star 3 with five slots
                // lights the first three.
                mStar[i].SetActive(i < data.Star);
            }
            mLv.text = "1";
            // A NameId of -1 leaves the current name text as it is.
            if (data.NameId != -1)
            {
                mName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(data.NameId);
            }

        }
    }

    public void UpdateMyself()
    {
        if(mId!=0)
        {
            GeneralLogic data = Map.master.GetGeneralLogicDic.GetValueT(mId);
            if (data == null)
                return;
            mLv.text = data.Attr.Level.ToString();
            // Refreshes only level and head; name, job and stars stay as last set.
            mHead.Init(data.GetConf().GetHeadResName(data.Attr.Grade));
        }
    }

    public void GneralClick()
    {
        if (LongClickAction != null)
            LongClickAction.Invoke(mId, transform);
        if (IntClickAction != null)
            IntClickAction.Invoke(mTid, transform);
    }
}
