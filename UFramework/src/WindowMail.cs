/*
 * Lists the player's mails as clickable heads and shows the selected mail's content and rewards.
 * Init reuses or clones MailHead items for the sorted mail list and selects the first mail. The
 * SetId setter fills the message and AwardHead slots, and GetAwardClick sends a receive request
 * for the current id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WindowMail : WindowBase {
	public MailHead mPfb;
	public Text mMsg;
    public List<AwardHead> mAwad;
	private int CurId=-1;
	private List<MailHead> mMailList=new List<MailHead>();
	
	int SetId {
		set{
			// Assigning the id that is already current does nothing, so the same selection is not
			// redrawn twice.
			if (CurId != value) {
				CurId = value;
				if(CurId==0){
					mMsg.text = string.Empty;
                    for (int i = 0; i < mAwad.Count; i++)
                    {
                        mAwad[i].gameObject.SetActive(false);
                    }
					return;
				}
				Mail mMail=Map.master.GetMail.GetMail(CurId);
				if(mMail==null){
					MyDebug.LogError("选择了一个空文件");
					return;
				}
				mMsg.text = mMail.Content;
                int index = 0;
                // A mail must not carry more rewards than mAwad has slots, since each reward
                // indexes mAwad directly; leftover slots are hidden below.
                for (; index < mMail.WardList.Count; index++)
                {
                    mAwad[index].gameObject.SetActive(true);
                    mAwad[index].Init((int)mMail.WardList[index].mType, mMail.WardList[index].mCount, mMail.WardList[index].mTpId);
                }
                for (; index < mAwad.Count; index++)
                {
                    mAwad[index].gameObject.SetActive(false);
                }
            }
		}
	}
	public override bool Init(params object[] parms)
    {
        base.Init(parms);
        List<Mail> mMailList1 = Map.master.GetMail.GetSortMailList();
        int index = 0;
		// Resetting to 0 first clears the panel and makes the later assignment of the first mail's
		// id always refresh, even when it matches the previous selection.
		SetId = 0;
        if (mMailList1 != null)
        {
            for (; index < mMailList1.Count; index++)
            {
				if (mMailList.Count <= index)
                {
					// Extra heads are cloned beside the prefab and wired to ChooseClick once; on
					// later opens they are reused and surplus ones are hidden.
					mMailList.Add((MailHead)Instantiate(mPfb,mPfb.transform.parent));
					mMailList[index].ClickAction=ChooseClick;
                }
				mMailList[index].gameObject.SetActive (true);
				mMailList[index].Init(mMailList1[index].Id);
				if(index==0)
					SetId=mMailList1[index].Id;
            }
            for (; index < mMailList.Count; index++)
            {
                mMailList[index].gameObject.SetActive(false);
            }
        }
        return true;
    }
	/// <summary>
	/// 更新当前选中邮件头
	/// </summary>
    public void UpdateHead()
    {
        if (CurId != -1)
        {
            Mail mMail = Map.master.GetMail.GetMail(CurId);
			if(mMail !=null){
				for(int i=0;i<mMailList.Count;i++){
					if(mMailList[i].Tid==mMail.Id){
						mMailList[i].Init(mMail.Id);
					}
				}
			}
        }
    }

	public void CloseClick(){
		Kernel<UIManager>.Instance ().CloseWindow (m_name);
	}
	void ChooseClick(MailHead hea, Transform tra)
    {
        SetId = hea.Tid;
    }

    public void GetAwardClick()
    {
		PackageBody.Reset ();
		PackageBody.WriteInt(CurId);
		Kernel<NetworkManager> .Instance().SendToGame((ushort)Protocol.NmMailRecvReq);
    }
}
