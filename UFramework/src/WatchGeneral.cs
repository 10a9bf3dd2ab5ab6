/*
 * Drives a panel that lists the master's generals as detailed icons or compact heads, shows the
 * selected general's name, model, job icon and up to four carried items, and turns clicks on those
 * items into equip or use requests sent over the network. Init wires the item-slot clicks and
 * builds the list. ShowList picks the layout and rebuilds it through InitBigList or InitList, and
 * each rebuild ends by calling ChooseClick on the remembered ChooseId, or on the first entry if
 * that id is not found. ChooseClick moves the ChangeGeneralAction subscriptions from the old
 * general to the new one, so later changes to that general refresh both the slots and the list.
 * The job icon is requested in ChooseClick and placed by Update once the pooled load finishes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Linq;
using DG.Tweening;
using UFramework;

public class WatchGeneral : MonoBehaviour
{
	public DetailedGeneralIcon mDetailedGeneralIcon ;
	public UiExtComponent.BaseButtonGroup mDetailedGeneralIconParent ;
	public GameObject mDetailedObj ;
	public GeneralHead mGeneralHead ;
	public UiExtComponent.BaseButtonGroup mGeneralHeadParent ;
	public GameObject mObj ;
	public Text GeneralName ;
	/// <summary>
	/// Pooled detailed icons reused across rebuilds; entries beyond the current number of generals
	/// are hidden, not destroyed.
	/// </summary>
	private List<DetailedGeneralIcon> ObjList = new List<DetailedGeneralIcon>();
	private List<GeneralHead> ObjHeadList = new List<GeneralHead>();
	/// <summary>
	/// Item slots for the chosen general; UpdateItemInGeneral writes indices 0 to 3, so this array
	/// must hold at least four.
	/// </summary>
	public ItemInGeneral[] mItemInGeneral ;
	public GameObject DetailedButton;
	public GameObject SimplicityButton;	
	public Transform JobIconParent;
	public GameObject EquipmentButton;
	public GameObject ItemEquip ;
	public GameObject Itemdrug ;
	public GameObject ShowtypeObj ;

	public UIModel mModel ;
	/// <summary>
	/// Resource name of the job icon currently loaded or loading; ChooseClick compares against it
	/// so the icon is reloaded only when the grade-dependent name changes.
	/// </summary>
	string JobIconName = string.Empty;

	GameObject JobIcon;
	/// <summary>
	/// Pending pool load for the job icon; Update polls it each frame and clears it once the icon
	/// has been spawned.
	/// </summary>
	PoolResLoadOperation JobIconLoader = null;
	private bool IsShowDetailed = true;
	/// <summary>
	/// Sort key set by SwapShowtype: 0 sorts by Index, 1 by Translevel, 2 by job type (see
	/// GetSortList).
	/// </summary>
	private int showtypes = 0 ; 

	/// <summary>
	/// Instance id of the carried item last clicked; CloseEquipmentButton resets it to 0 after an
	/// equip or use attempt.
	/// </summary>
	private ulong ChooseItemId ; 
	private Master mMaster { get { return Map.master; } }


	/// <summary>
	/// Instance id of the selected general; 0 means none, which Reset and ChooseClick use to skip
	/// unsubscribing.
	/// </summary>
	public ulong ChooseId
	{
		get; private set ;
	}
	
	/// <summary>
	/// Handlers are assigned before ShowList so the slots filled by UpdateItemInGeneral respond to
	/// clicks, and the panel is activated before the list is rebuilt.
	/// </summary>
	public void Init ( )
	{
		for ( int i = 0 ; i< mItemInGeneral.Length ; i++)
		{
			mItemInGeneral[i].ClickAction = ChooseItemInGeneralClick ;
		}
		CloseEquipmentButton();
		gameObject.SetActive(true);
		ShowList();
		UpdateItemInGeneral();
	}

	/// <summary>
	/// Detaches both refresh handlers from the selected general so later changes no longer rebuild
	/// this panel, then clears the selection.
	/// </summary>
	public void Reset ()
	{
		if ( ChooseId != 0 )
		{
			GeneralLogic mGeneralLogic = mMaster.GetGeneralLogicDic.GetValueT (ChooseId);
			if ( mGeneralLogic != null )
			{
				mGeneralLogic.ChangeGeneralAction -= UpdateItemInGeneral ;
				mGeneralLogic.ChangeGeneralAction -= ShowList;
			}
		}
		ChooseId = 0 ;
	}
	
	public void OpenWatchItemClick ()
	{
		WindowGoods mWindowGoods = Kernel<UIManager>.Instance().GetWindow<WindowGoods>("WindowGoods");
		if(mWindowGoods != null && mWindowGoods.gameObject.activeSelf)
		{
			mWindowGoods.OpenTypeWindow(WindowGoods.OpenType.ItemType);
		}
	}

	/// <summary>
	/// Rebuilds only when the layout actually changes; true selects detailed icons and false
	/// selects compact heads.
	/// </summary>
	public void ShowDetailedClick ( bool bo )
	{
		if(IsShowDetailed != bo)
		{
			IsShowDetailed = bo ;
			ShowList ();
		}
	}

	public void SwapShowtype (int typeid)
	{
		MyDebug.Log(typeid);
		if( showtypes != typeid)
		{
			showtypes = typeid ;
			ShowList();
		}
	}

	public void OpenShowtypeClick ()
	{
		ShowtypeObj.SetActive(true);
	}

	public void CloseShowtypeClick ()
	{
		ShowtypeObj.SetActive(false);
	}

	public void CloseEquipmentClick ()
	{
		CloseEquipmentButton();
	}

	/// <summary>
	/// Equips ChooseItemId on the selected general. A weapon is sent only if the general's
	/// HoldWeapons bit mask shares a bit with the item's SubType and the item's TransLevel does not
	/// exceed the general's. Armor is sent without those checks. An item that is already equipped
	/// only logs a warning and keeps the selection.
	/// </summary>
	public void EquipmentClick ()
	{
		ItemBase mItemBase = mMaster.GetPackage.GetItemBase(ChooseItemId) ;
		if(!(mItemBase is ItemEquip))
			return ;

		ItemEquip mItemEquip = mItemBase as ItemEquip ;
		GeneralLogic mGeneralLogic = mMaster.GetGeneralLogicDic.GetValueT (ChooseId);
		if ( mGeneralLogic == null )
		{
			MyDebug.LogError("没有对应的武将");
			return ;
		}


		CFG_General mConfig = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(mGeneralLogic.TempletID);
		//武器
		if(mItemEquip.GetEquipConf.MainClassType == (int)EquipMainType.EquipMainTypeWeapon)
		{
			// For example, a HoldWeapons mask of 0b0110 accepts SubType 0b0100 because the AND is
			// nonzero, but rejects 0b0001.
			if(((uint)mConfig.HoldWeapons & mItemEquip.GetBaseConf.SubType) != 0 && mItemEquip.GetEquipConf.TransLevel <= mGeneralLogic.Attr.Translevel)
			{
				if(!mItemEquip.isEquip)
				{
					Kernel<NetworkManager>.Instance().Send_Item_Equip(ChooseId, ChooseItemId);
					CloseEquipmentButton();
					return ;
				}
				MyDebug.LogWarning("此装备已经装备");
			}
		}	
		//防具
		else if (mItemEquip.GetEquipConf.MainClassType == (int)EquipMainType.EquipMainTypeArmor)
		{
			if(!mItemEquip.isEquip)
			{
				Kernel<NetworkManager>.Instance().Send_Item_Equip(ChooseId, ChooseItemId);
				CloseEquipmentButton();
				return ;
			}
			MyDebug.LogWarning("此装备已经装备");
		}
		else
		{
			MyDebug.LogWarning("武将和武器不匹配");
		}
	}
	
	/// <summary>
	/// Applies a consumable to the selected general: a permanent potion is refused with a prompt
	/// for a dead general, a temporary potion only shows a prompt, and a relive stone is sent only
	/// for a dead general. The item selection is cleared afterwards.
	/// </summary>
	public void UseClick ()
	{
		ItemBase mItemBase = Map.master.GetPackage.GetItemsDic()[ChooseItemId]  ;
		GeneralLogic mGeneralLogic = Map.master.GetGeneralLogicDic.GetValueT(ChooseId)  ;
		
		if(mGeneralLogic == null || mItemBase == null)
		{
			MyDebug.LogError("没有找到对应的道具和武将");
			return ;
		}

		if(mItemBase.GetBaseConf.MainType == (int)EquipType.EmEquipTypeConsumablesItem)
		{
			switch((eItemSubType)mItemBase.GetBaseConf.SubType)
			{
			case eItemSubType.EmItemSubTypePermanentPotion:
				if(mGeneralLogic.IsDead())
				Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox",TipType.TipType_OneButton,Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400041),null,null);
				else
					Kernel<NetworkManager>.Instance().Send_Item_Use(ChooseId,ChooseItemId);
				break;
			case eItemSubType.EmItemSubTypeTemporaryPotion:
				Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox",TipType.TipType_OneButton,Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400042),null,null);
				break;
			case eItemSubType.EmItemSubTypeReliveStone:
				if(mGeneralLogic.IsDead())
					Kernel<NetworkManager>.Instance().Send_Item_Use(ChooseId,ChooseItemId);
				else
					Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox",TipType.TipType_OneButton,Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400043),null,null);
				break;
			}
		}

		CloseEquipmentButton();
	}
	
	/// <summary>
	/// Rebuilds the detailed layout from GetSortList. It copies the template only when the pool is
	/// too short and otherwise reuses existing icons. It records the index of the general matching
	/// ChooseId (0 if none), hides surplus pooled icons, then reselects that general and highlights
	/// its button.
	/// </summary>
	void InitBigList()
	{
		mObj.gameObject.SetActive(false);
		mDetailedObj.gameObject.SetActive(true);
		int CurrNum = 0 ;
		List<GeneralLogic> SortList = GetSortList();
		int i = 0 ;
		// i is declared outside the loop so the hiding loop below continues from the first unused
		// pool entry.
		for ( ; i< SortList.Count ; i++)
		{
			if(ObjList.Count <= i)
			{
				GameObject newObj = GameObject.Instantiate( this.mDetailedGeneralIcon.gameObject ,mDetailedGeneralIconParent.transform ) as GameObject ;
				DetailedGeneralIcon mDetailedGeneralIcon = newObj.GetComponent<DetailedGeneralIcon>();
				if(mDetailedGeneralIcon != null)
				{
					mDetailedGeneralIcon.gameObject.SetActive(true);
					mDetailedGeneralIcon.ClickAction = ChooseClick ;
					mDetailedGeneralIcon.Init(SortList[i].instanceId,true);
					mDetailedGeneralIcon.GetComponent<UiExtComponent.BaseButton>().group = mDetailedGeneralIconParent.GetComponent<UiExtComponent.BaseButtonGroup>();
					ObjList.Add(mDetailedGeneralIcon);
				}
			}
			else
			{
				ObjList[i].gameObject.SetActive(true);
				ObjList[i].Init(SortList[i].instanceId,true);
			}

			if(ChooseId == SortList[i].instanceId)
			{
				CurrNum = i ;
			}
		}

		for ( ; i< ObjList.Count ; i++)
		{
			ObjList[i].gameObject.SetActive(false);
		}
		// The reselection runs even when ChooseId is unchanged; ChooseClick removes the handlers
		// before adding them, so they are not stacked.
		ChooseClick(SortList[CurrNum].instanceId);
		mDetailedGeneralIconParent.SetTargetOn( ObjList[CurrNum].GetComponent<UiExtComponent.BaseButton>());
	}


	/// <summary>
	/// Same rebuild as InitBigList, but for the compact head layout, using ObjHeadList and the head
	/// template.
	/// </summary>
	void InitList()
	{
		mObj.gameObject.SetActive(true);
		mDetailedObj.gameObject.SetActive(false);
		int CurrNum = 0 ;
		List<GeneralLogic> SortList = GetSortList();
		int i = 0 ;
		for ( ; i< SortList.Count ; i++)
		{
			if(ObjHeadList.Count <= i)
			{
				GameObject newObj = GameObject.Instantiate( this.mGeneralHead.gameObject ,mGeneralHeadParent.transform ) as GameObject ;
				GeneralHead mGeneralHead = newObj.GetComponent<GeneralHead>();
				if(mGeneralHead != null)
				{
					mGeneralHead.gameObject.SetActive(true);
					mGeneralHead.ClickAction = ChooseClick ;
					mGeneralHead.Init(SortList[i].instanceId,true);
					mGeneralHead.GetComponent<UiExtComponent.BaseButton>().group = mGeneralHeadParent.GetComponent<UiExtComponent.BaseButtonGroup>();
					ObjHeadList.Add(mGeneralHead);
				}
			}
			else
			{
				ObjHeadList[i].gameObject.SetActive(true);
				ObjHeadList[i].Init(SortList[i].instanceId,true);
			}
			
			if(ChooseId == SortList[i].instanceId)
			{
				CurrNum = i ;
			}
		}
		
		for ( ; i< ObjHeadList.Count ; i++)
		{
			ObjHeadList[i].gameObject.SetActive(false);
		}
		ChooseClick(SortList[CurrNum].instanceId);
		mGeneralHeadParent.SetTargetOn( ObjHeadList[CurrNum].GetComponent<UiExtComponent.BaseButton>());
		
	}
	
	/// <summary>
	/// Switches the selection to Id. It unsubscribes the previous general's handlers, subscribes
	/// the new one's, and refreshes the name, 3D model, job icon and item slots. Removing before
	/// adding keeps the handlers from being added twice when Id equals the current ChooseId, which
	/// happens on every list rebuild.
	/// </summary>
	void ChooseClick (ulong Id)
	{
		if ( ChooseId != 0)
		{
			mMaster.GetGeneralLogicDic.GetValueT (ChooseId).ChangeGeneralAction -= UpdateItemInGeneral ;
			mMaster.GetGeneralLogicDic.GetValueT (ChooseId).ChangeGeneralAction -= ShowList;
		}

		// Previous selection, so the dead-general prompt appears only when a different general is
		// picked, not on each rebuild that reselects the same one.
		ulong mO = ChooseId ;

		ChooseId = Id ;
		GeneralLogic mGeneralLogic = mMaster.GetGeneralLogicDic.GetValueT (Id);
		if ( mGeneralLogic == null )
		{
			MyDebug.LogError("选择武将时 武将里面没有此Id的武将-->"+ Id);
			return ;
		}

		if(mGeneralLogic.IsDead() && mO != ChooseId)
		{
			ItemBase item = mGeneralLogic.GetHaveTypeItem(eItemSubType.EmItemSubTypeReliveStone);
			if(item != null)
			{
				// The confirm action of the two-button prompt sends a use request for the
				// general's relive stone, reading ChooseId when pressed rather than when the
				// prompt opened.
				Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox",TipType.TipType_TwoButton,Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400015),new System.Action(()=>
		    	{
					Kernel<NetworkManager>.Instance().Send_Item_Use(ChooseId,item.instanceId);
		   		})
				,null);
			}
			else
			{
				Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox",TipType.TipType_OneButton,Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400014),null,null);
			}
		}

		mGeneralLogic.ChangeGeneralAction += UpdateItemInGeneral;
		mGeneralLogic.ChangeGeneralAction += ShowList;
		CFG_General mConfig = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig( mGeneralLogic.TempletID );
		if ( mConfig != null )
		{ 
			// A NameId of -1 shows the master's own entity name instead of a language entry.
			GeneralName.text = (mConfig.NameId == -1 ?  Map.master.entityName : Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(mConfig.NameId));
			string modelName = mConfig.GetResNameInWar(mGeneralLogic.Attr.Grade);
			// The model takes the scale of the host window in use: the war-ready window while a
			// war is active, otherwise the goods window. The master's own general also gets its
			// cloth and face skin.
			if(Kernel<WorldManager>.Instance().war.isActive)
			{
				if(ChooseId == Map.master.GeneralId)
				{
					mModel.Init(Kernel<UIManager>.Instance().GetWindow<WindowWarReady>("WindowWarReady").transform.localScale,modelName,Helper.GetSkinName(Map.master.m_ClothId,Map.master.m_FaceId));
				}
				else
				{
					mModel.Init(Kernel<UIManager>.Instance().GetWindow<WindowWarReady>("WindowWarReady").transform.localScale,modelName);
				}

			}
			else
			{
				if(ChooseId == Map.master.GeneralId)
				{
					mModel.Init(Kernel<UIManager>.Instance().GetWindow<WindowGoods>("WindowGoods").transform.localScale,modelName,Helper.GetSkinName(Map.master.m_ClothId,Map.master.m_FaceId));
				}
				else
				{
					mModel.Init(Kernel<UIManager>.Instance().GetWindow<WindowGoods>("WindowGoods").transform.localScale,modelName);
				}
			}

			// The old pooled icon is returned right away, and the new one is spawned later in
			// Update when its load completes.
			if(!JobIconName.Equals(mConfig.GetJobResName(mGeneralLogic.Attr.Grade)))
			{
				JobIconName = mConfig.GetJobResName(mGeneralLogic.Attr.Grade);
				JobIconLoader = Kernel<MapPool>.Instance().PreLoadTempRes(JobIconName);
				if(JobIcon != null)
				{
					Kernel<MapPool>.Instance().DespawnObj(JobIcon.transform);
					JobIcon = null;
				}
			}
		}
		UpdateItemInGeneral();
	}
	
	/// <summary>
	/// Fills the four item slots from the general's carried items and blanks the rest with id 0. A
	/// slot's button is enabled only for an item that is neither equipped nor unusable by this
	/// general. For example, two carried items fill slots 0 and 1, while slots 2 and 3 get id 0 and
	/// disabled buttons.
	/// </summary>
	void UpdateItemInGeneral ()
	{
		GeneralLogic mGeneralLogic = mMaster.GetGeneralLogicDic.GetValueT (ChooseId);
		if ( mGeneralLogic != null )
		{
			List<ItemBase> mList = mGeneralLogic.GetUseItem();
			int i = 0 ;
			for ( ; i< mList.Count ; i++)
			{
				mItemInGeneral[i].Init(mList[i].instanceId);
				mItemInGeneral[i].SetBackGroud(!mList[i].IsUsed(mGeneralLogic));
				UiExtComponent.BaseButton t = mItemInGeneral[i].GetComponent<UiExtComponent.BaseButton>();
				if(mList[i].isEquip)
					t.enabled = false;
				else if(!mList[i].IsUsed(mGeneralLogic))
				{
					t.enabled = false;
				}
				else
				{
					t.enabled = true;
				}
			}
			for( ; i < 4 ; i++)
			{
				mItemInGeneral[i].Init(0UL);
				mItemInGeneral[i].SetBackGroud(false);

				UiExtComponent.BaseButton t = mItemInGeneral[i].GetComponent<UiExtComponent.BaseButton>();
				t.enabled = false;
			}
		}
		else
		{
			MyDebug.LogError("刷新武将武器 武将里面没有此Id的武将-->"+ ChooseId);
			return ;
		}
	}

	/// <summary>
	/// Polls the job icon load once per frame. When it completes, it spawns the icon under
	/// JobIconParent and resets its local transform so the pooled instance sits at the parent's
	/// origin at unit scale.
	/// </summary>
	void Update ()
	{

		if(JobIconLoader != null && JobIconLoader.IsDone())
		{
			JobIconLoader = null;
			Transform t = Kernel<MapPool>.Instance().SpawnObj(JobIconName,JobIconParent);
			if(t!= null)
			{
				JobIcon = t.gameObject ;
				JobIcon.transform.localPosition = Vector3.zero ;
				JobIcon.transform.localScale = new Vector3( 1,1,1 ) ;
				JobIcon.transform.localRotation = Quaternion.identity;
			}
		}
	}
	
	public void Close ()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Also registered as a change handler on the selected general, so any change to that general
	/// rebuilds the whole list and reselects it.
	/// </summary>
	void ShowList ()
	{
		if(IsShowDetailed)
		{
			InitBigList();
			DetailedButton.SetActive(true);
			SimplicityButton.SetActive(false);
		}else
		{
			InitList();
			DetailedButton.SetActive(false);
			SimplicityButton.SetActive(true);
		}
	}

	/// <summary>
	/// Id 0 marks an empty slot and is ignored. Equipment goes to EquipmentClick and consumables go
	/// to UseClick; books and other types do nothing.
	/// </summary>
	void ChooseItemInGeneralClick (ulong id ,Transform tra)
	{
		if(id == 0)
			return ;
		ChooseItemId = id ;
		ItemBase mItemBase = mMaster.GetPackage.GetItemBase(ChooseItemId) ;
		if(mItemBase != null)
		{
			if(mItemBase.GetBaseConf.MainType == (int)EquipType.EmEquipTypeEquipItem)
				EquipmentClick();
			else if ( mItemBase.GetBaseConf.MainType == (int)EquipType.EmEquipTypeConsumablesItem)
				UseClick();
			else if ( mItemBase.GetBaseConf.MainType == (int)EquipType.EmEquipTypeBook)
				return ;
		}
	}

	void CloseEquipmentButton ()
	{
		ChooseItemId = 0;
		EquipmentButton.SetActive(false);
	}

	/// <summary>
	/// OrderBy is a stable sort, so generals with equal keys keep the order that the dictionary's
	/// GetSortList returned.
	/// </summary>
	List<GeneralLogic> GetSortList ()
	{
		List<GeneralLogic> TestList = mMaster.GetGeneralLogicDic.GetSortList(); 
		switch(showtypes)
		{
		case 0 :
			return TestList.OrderBy(s => s.Index).ToList();
		case 1:
			return TestList.OrderBy(s => s.Attr.Translevel).ToList();
		case 2:
			return TestList.OrderBy( s => s.GetConf().JobType).ToList();
		default:
			break;
		}
		return null;
	}
}
