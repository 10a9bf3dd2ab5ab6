/*
 * Shows one general with head and job icons, name, index number, a death marker, and selected and
 * not-clickable overlays. Init reads the general from the master's dictionary by id, fills the
 * texts and markers, and preloads icons only when their resource names change. Update spawns each
 * icon as its loader finishes and applies the stored skin to a Spine head. SetState shows or hides
 * the blocking overlay with its message, and ButtonClick forwards to ClickAction only while that
 * overlay is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class DetailedBattleArrayIcon : MonoBehaviour {
	public UnityEngine.Transform IconParent;
	public Text GeneralName;
	public Text SerialNumber;
	public GameObject IsChoose;
    public UnityEngine.GameObject IsDie;
    public UnityEngine.GameObject NotClickObj;
    public UnityEngine.UI.Text NotClickText;
	
	
	public  Action<DetailedBattleArrayIcon> ClickAction;

	public UnityEngine.Transform JobIconParent;
	private string SkinName;
	private ulong m_Id;
	private GameObject Icon;
	private string IconName = string.Empty;
	private GameObject JobIcon;
	private string JobIconName = string.Empty;
	private PoolResLoadOperation IconLoader = null;
	private PoolResLoadOperation JobIconLoader = null;
	public ulong GetId {
		get { return m_Id; }
	}
	public void Init(ulong Id,bool IsSelete = true){
		m_Id = Id;
		GeneralLogic mGeneralLogic = Map.master.GetGeneralLogicDic.GetValueT (m_Id);
		// With no general for the id nothing is refreshed, although m_Id has already changed.
		if (mGeneralLogic != null) {
			UFramework.CFG_General mGenral=Kernel<ConfigLoaderManager>.Instance ().GetGeneralConfig(mGeneralLogic.TempletID);

			SkinName = Helper.GetSkinName(mGeneralLogic.ClothId,mGeneralLogic.FaceId);
			SerialNumber.text=mGeneralLogic.Index.ToString();
			
			if (!JobIconName.Equals(mGenral.GetJobResName(mGeneralLogic.Attr.Grade))) {
				JobIconName = mGenral.GetJobResName(mGeneralLogic.Attr.Grade);
				JobIconLoader = Kernel<MapPool>.Instance ().PreLoadTempRes (JobIconName);
				if (JobIcon != null) {
					Kernel<MapPool>.Instance ().DespawnObj (JobIcon.transform);
					JobIcon=null;
                }
            }

			// A NameId of -1 shows the master's own entity name; any other id is looked up as a
			// language string.
			GeneralName.text=mGenral.NameId==-1? Map.master.entityName:Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(mGenral.NameId);
			if (IconName != mGenral.GetHeadResName(mGeneralLogic.Attr.Grade)) {
				IconName = mGenral.GetHeadResName(mGeneralLogic.Attr.Grade);
				IconLoader = Kernel<MapPool>.Instance ().PreLoadTempRes (IconName);
				if (Icon != null) {
					Kernel<MapPool>.Instance ().DespawnObj (Icon.transform);
					Icon=null;
				}
			}
			
			IsDie.SetActive(mGeneralLogic.IsDead());
			// Every successful Init leaves the icon clickable with an empty message and
			// unselected, whatever state the caller set before.
			SetState(false);
			SetChoose(false);
		}
	}
    public void SetState(bool NotClick, string str = "")
    {
        NotClickObj.SetActive(NotClick);
        NotClickText.text = str;
    }

	void Update()
    {
        // The head and job loaders are polled independently, so either icon may appear first.
        if (IconLoader != null && IconLoader.IsDone())
        {
            IconLoader = null;
			Transform trans=Kernel<MapPool>.Instance().SpawnObj(IconName, IconParent);
			if(trans!=null){
				Icon=trans.gameObject;
				Icon.transform.localPosition=Vector3.zero;
				Icon.transform.localScale=new Vector3(1f,1f,1f);
				Icon.transform.localRotation=Quaternion.identity;
				Spine.Unity.SkeletonGraphic mSpine= trans.gameObject.GetComponent<Spine.Unity.SkeletonGraphic>();
				if(mSpine!=null&& !string.IsNullOrEmpty(SkinName))
					mSpine.Skeleton.SetSkin(SkinName);

			}
        }
		if (JobIconLoader != null && JobIconLoader.IsDone())
        {
            JobIconLoader = null;
			// Spawned under JobIconParent and reset to the parent's origin, unit scale and no
			// rotation.
			Transform trans=Kernel<MapPool>.Instance().SpawnObj(JobIconName, JobIconParent);
			if(trans!=null){
				JobIcon=trans.gameObject;
				JobIcon.transform.localPosition=Vector3.zero;
				JobIcon.transform.localScale=new Vector3(1f,1f,1f);
				JobIcon.transform.localRotation=Quaternion.identity;
			}
        }
	}

	public void SetChoose(bool IsChoosed){
		IsChoose.SetActive (IsChoosed);
	}
	public void ButtonClick()
    {
        if (ClickAction != null && !NotClickObj.activeSelf)
        {
            ClickAction(this);
        }
    }
}
