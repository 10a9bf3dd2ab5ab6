/*
 * Shows one reward slot: a count label and an icon chosen by reward type from the item, general or
 * other-item configs. Init works out the icon resource name and starts a pooled preload only when
 * that name changes. Update then polls the loader each frame and spawns the icon under IconParent
 * once loading is done. ChooseClick passes this slot and its transform to whatever handler the
 * owner put in ClickAction.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UFramework;

public class AwardHead : MonoBehaviour {
	public Transform IconParent;
	
	public Text Number;
	
	public Action<AwardHead,Transform> ClickAction;
	CFG_Rewards.Types.RewardConfig mReward;
	private GameObject Icon;
	private string IconName = string.Empty;
	private PoolResLoadOperation IconLoader;


	public void Init(CFG_Rewards.Types.RewardConfig data){
        gameObject.SetActive(true);
        mReward = data;
		// A count of exactly 1 hides the label, so only stacks show a number; a count of 0 or 5
		// both show their text.
		if (mReward.Count == 1) {
			Number.gameObject.SetActive (false);
		} else {
			Number.gameObject.SetActive (true);
			Number.text=mReward.Count.ToString();
		}
        switch ((eRewardType)mReward.Type)
        {
		case eRewardType.Item:
                CFG_Item Item = Kernel<ConfigLoaderManager>.Instance().GetItemConfig(mReward.TpId);
                // The same icon name keeps the spawned icon as it is. A new name starts a preload
                // and returns the old icon to the pool, and Update spawns the new one.
                if (!IconName.Equals(Item.IconRes))
                {
                    IconName = Item.IconRes;
                    IconLoader = Kernel<MapPool>.Instance().PreLoadTempRes(IconName);
                    if (Icon != null)
                    {
                        Kernel<MapPool>.Instance().DespawnObj(Icon.transform);
                        Icon = null;
                    }
                }
                break;
            case eRewardType.Fighter:
                CFG_General General = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(mReward.TpId);
                if (!IconName.Equals(General.GetHeadResName(1)))
                {
                    IconName = General.GetHeadResName(1);
                    IconLoader = Kernel<MapPool>.Instance().PreLoadTempRes(IconName);
                    if (Icon != null)
                    {
                        Kernel<MapPool>.Instance().DespawnObj(Icon.transform);
                        Icon = null;
                    }
                }
                break;

            default:
                CFG_OtherItem OtherItem = Kernel<ConfigLoaderManager>.Instance().GetOtherItem(mReward.Type, mReward.TpId);
				if(OtherItem==null){
					MyDebug.LogError("未找到这个物品");
                    // Returns before IconName or IconLoader change, so whatever icon was shown
                    // before stays in place.
                    return;
                }
                if (!IconName.Equals(OtherItem.ResIcon))
                {
                    IconName = OtherItem.ResIcon;
                    IconLoader = Kernel<MapPool>.Instance().PreLoadTempRes(IconName);
                    if (Icon != null)
                    {
                        Kernel<MapPool>.Instance().DespawnObj(Icon.transform);
                        Icon = null;
                    }
                }
                break;
        }
	}

	public void Init(int type,int Count,int Tid){
		// Reuses the held RewardConfig when there is one, so repeated calls write into the same
		// object before handing it to the config-based Init.
		if (mReward != null) {
			mReward.TpId=Tid;
			mReward.Count=Count;
			mReward.Type=type;
		}else{
			mReward=new CFG_Rewards.Types.RewardConfig();
			mReward.TpId=Tid;
			mReward.Count=Count;
			mReward.Type=type;
		}
		Init (mReward);
	}
	
	public void Update()
    {
        if (IconLoader != null && IconLoader.IsDone())
        {
            IconLoader = null;
			Transform trans=Kernel<MapPool>.Instance().SpawnObj(IconName, IconParent);
			if(trans!=null){
				Icon=trans.gameObject;
				Icon.transform.localPosition=Vector3.zero;
				Icon.transform.localScale=new Vector3(1f,1f,1f);
				Icon.transform.localRotation=Quaternion.identity;
			}
        }
    }

	public void ChooseClick(){
		if (ClickAction != null) {
			ClickAction(this,transform);
		}
    }
}
