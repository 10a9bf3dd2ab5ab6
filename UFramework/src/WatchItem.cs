/*
 * Shows the package items for one general and lets the player hand items to that general or take
 * them back, sending dispense and confiscate requests over the network. Init selects the general,
 * moves the general's ChangeGeneralAction and the package's ItemChangeAction subscriptions onto
 * this panel, and draws both the carried-item slots and the package list. The package list is
 * filtered by item category and by whether a general holds the item, and is laid out as detailed
 * icons or compact heads from reusable pools. NextGeneral steps through generals by Index,
 * wrapping at both ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Linq;
using DG.Tweening;
using UFramework;
public class WatchItem : MonoBehaviour 
{

	public ItemInGeneral [] mItemInGeneral ;
	public  DetailedItemIcon  mDetailedItemIcon ;
	public UiExtComponent.BaseButtonGroup mDetailedItemIconParent ;
	public  ItemHead mItemHead ;
	public UiExtComponent.BaseButtonGroup mItemHeadParent ;
	public  Transform [] ButtonParent ;
	public GameObject DetailedButton;
	public GameObject SimpleButton;
	public GameObject ShowButton;
	public IconHeadModel mGeneralHead ;
	public Text GeneralName ;
	/// <summary>
	/// Instance id of the general whose items are shown; it stays 0 until Init receives a nonzero
	/// id, and Close uses it to detach handlers.
	/// </summary>
	private ulong m_Id;
	private ulong m_itemid ;
	private ulong m_ItemInPackage ;
	/// <summary>
	/// Ownership filter used by ItemIsShow: 0 shows all items, 1 shows items held by a general, 2
	/// shows unheld items.
	/// </summary>
	private int ShowTypeid = 0 ;
	
	private List<DetailedItemIcon> ItemList = new List<DetailedItemIcon>();
	private List<ItemHead> ItemsimpleList = new List<ItemHead>();


	/// <summary>
	/// Category filter used by ItemIsType; SwapItemTitleClick sets it from the enum's integer
	/// value.
	/// </summary>
	private eShowType type = eShowType.Weapon  ;
	private bool IsDetailed = true ;
	
	public enum eShowType
	{
		Weapon =1,
		Armor =2,
		Consume =3 ,
	}


	private Master mMaster { get { return Map.master ; } }
	
	/// <summary>
	/// Clicking one of the general's carried-item slots asks the server to take that item back from
	/// the general.
	/// </summary>
	public void HandInClick ( ulong itemid ,Transform tra)
	{
		Kernel<NetworkManager>.Instance().Send_Item_Confiscate(m_Id,itemid);
	}
	
	/// <summary>
	/// Asks the server to move an item to the shown general, passing the item's current holder as
	/// the source. It refuses with a prompt when the general already carries four items or already
	/// holds this item.
	/// </summary>
	public void CarryClick ( ulong itemid ,Transform tra)
	{
		GeneralLogic mGeneralLogic = mMaster.GetGeneralLogicDic.GetValueT (m_Id);
		if(mGeneralLogic != null && mGeneralLogic.GetUseItem().Count >= 4)
		{
			Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox",TipType.TipType_OneButton,Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400047),null,null);
			return;
		}

		ItemBase mItemBase = mMaster.GetPackage.GetItemBase(itemid);
		if(mItemBase != null)
		{
			if(mItemBase.generalId == m_Id)
			{
				Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox",TipType.TipType_OneButton,Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400048),null,null);
				return ;
			}
			Kernel<NetworkManager>.Instance().Send_Item_Dispense(m_Id, mItemBase.generalId, itemid);
		}
		else
		{
			MyDebug.LogWarning("没有此装备，装备错误");
		}
	}
	
	public void Close ()
	{
		if(m_Id != 0)
		{
			GeneralLogic mGeneralLogic = mMaster.GetGeneralLogicDic.GetValueT (m_Id);
			if ( mGeneralLogic != null )
				mGeneralLogic.ChangeGeneralAction -= UpdateItemInGeneral;
			mMaster.GetPackage.ItemChangeAction -= UpdateItem;
		}
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Old subscriptions are removed before m_Id changes so they come off the previous general.
	/// ItemChangeAction is removed and then re-added so that repeated Init calls do not stack
	/// handlers. With id 0, only the layout buttons are updated.
	/// </summary>
	public void Init ( ulong id)
	{
		DetailedButton.SetActive(IsDetailed);
		SimpleButton.SetActive(!IsDetailed);
		if(id == 0)
			return ;

		for ( int i = 0 ; i< mItemInGeneral.Length ; i++)
		{
			mItemInGeneral[i].ClickAction = HandInClick ;
		}

		if(m_Id != 0)
		{
			GeneralLogic oldLogic = mMaster.GetGeneralLogicDic.GetValueT(m_Id);
			if(oldLogic != null)
				oldLogic.ChangeGeneralAction -= UpdateItemInGeneral;
		}
		mMaster.GetPackage.ItemChangeAction -= UpdateItem;
		m_Id = id ;
		GeneralLogic mGeneralLogic = mMaster.GetGeneralLogicDic.GetValueT(m_Id);
		if ( mGeneralLogic == null )
		{
			MyDebug.LogError("武将里面没有此Id的武将-->"+ mMaster.GeneralId);
			return ;
		}

		mGeneralLogic.ChangeGeneralAction += UpdateItemInGeneral;
		mMaster.GetPackage.ItemChangeAction +=UpdateItem; 
		mGeneralHead.Init(mGeneralLogic.GetConf().GetTalkRes(mGeneralLogic.Attr.Grade,mGeneralLogic.FaceId));
		GeneralName.text = mGeneralLogic.GetGeneralName(); 
		gameObject.SetActive(true);
		UpdateItem();
		UpdateItemInGeneral();
	}

	public void SwapItemTitleClick ( int data)
	{
		if((int)type != data)
		{
			type = (eShowType)data ;
			UpdateItem ();
		}
	}
	
	public void CloseItemInPackageClick ()
	{
		m_itemid = 0 ;
		m_ItemInPackage = 0 ;
	}

	public void CloseGeneralForItem ()
	{
		m_itemid = 0 ;
		m_ItemInPackage = 0 ;
	}

	public void ChooseNextGeneral ( bool IsNext)
	{
		NextGeneral(IsNext);
	}

	public void CloseShowButtonClick()
	{
		ShowButton.SetActive(false);
	}
	
	public void OpenShowButtonClick ()
	{
		ShowButton.SetActive(true);
	}

	public void SwapShowTypeClick (bool bo)
	{
		IsDetailed = bo ;
		UpdateItem();
		DetailedButton.SetActive(IsDetailed);
		SimpleButton.SetActive(!IsDetailed);
	}

	/// <summary>
	/// The list is redrawn even when the filter value is unchanged.
	/// </summary>
	public void ShowTypeClick (int typeid)
	{
		if(ShowTypeid != typeid)
		{
			ShowTypeid = typeid ;
		}
		UpdateItem();
	}
	
	/// <summary>
	/// Fills the four carried-item slots in order and blanks the rest with id 0; the slot buttons
	/// are neither enabled nor disabled here.
	/// </summary>
	void UpdateItemInGeneral ()
	{
		GeneralLogic mGeneralLogic = mMaster.GetGeneralLogicDic.GetValueT(m_Id);
		if ( mGeneralLogic != null )
		{
			List<ItemBase> mList = mGeneralLogic.GetUseItem();
			int i = 0 ;
			for ( ; i< mList.Count ; i++)
			{
				mItemInGeneral[i].Init(mList[i].instanceId);
				mItemInGeneral[i].SetBackGroud(!mList[i].IsUsed(mGeneralLogic));
			}
			for( ; i < 4 ; i++)
			{
				mItemInGeneral[i].Init(0UL);
				mItemInGeneral[i].SetBackGroud(false);
			}
		}
	}
	
	void UpdateItem ()
	{
		if(IsDetailed)
			UpdateDetailedItem();
		else
			UpdateSimple();
	}

	/// <summary>
	/// Lists package items with the ones usable by the general first (OrderByDescending on a bool
	/// puts true first), skipping items that fail the category or ownership filter. ShowNumber
	/// counts the skipped items, so i - ShowNumber is the next pool slot to fill, and the tail loop
	/// hides the remaining pooled icons. Example: with items A, B and C where B is filtered out, A
	/// goes to slot 0, C to slot 1, and slots 2 and up are hidden.
	/// </summary>
	void UpdateDetailedItem ()
	{
		List<ItemBase> mList = mMaster.GetPackage.GetItemList();
		GeneralLogic Generaldata = mMaster.GetGeneralLogicDic.GetValueT(m_Id);
		mList =mList.OrderByDescending (s => s.IsUsed(Generaldata)).ToList();
		int i = 0 ;
		int ShowNumber = 0 ;
		for ( ; i< mList.Count ; i++)
		{
			ItemBase mBase = mList[i];
			if(ItemIsType(mBase))
			{
				if( ItemIsShow(mBase,Generaldata))
				{
					if(ItemList.Count <= i)
					{
						GameObject newObj = GameObject.Instantiate( this.mDetailedItemIcon.gameObject ,mDetailedItemIconParent.transform ) as GameObject ;
						DetailedItemIcon mDetailedItemIcon = newObj.GetComponent<DetailedItemIcon>();
						if(mDetailedItemIcon != null)
						{
							mDetailedItemIcon.gameObject.SetActive(true);
							mDetailedItemIcon.ClickAction = CarryClick ;
							mDetailedItemIcon.GetComponent<UiExtComponent.BaseButton>().group = mDetailedItemIconParent.GetComponent<UiExtComponent.BaseButtonGroup>();
							ItemList.Add(mDetailedItemIcon);
						}
					}
					ItemList[i-ShowNumber].gameObject.SetActive(true);
					ItemList[i-ShowNumber].Init(mBase.instanceId,m_Id);
					ItemList[i-ShowNumber].SetBackGroud(!mBase.IsUsed(Generaldata));
				}else{ShowNumber++;}
			}
			else{ShowNumber++;}
		}
		for ( ; i-ShowNumber< ItemList.Count ; i++)
		{
			ItemList[i-ShowNumber].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Same filtering and pool reuse as UpdateDetailedItem, but for the compact layout and in the
	/// package's own order, without sorting by usability.
	/// </summary>
	void UpdateSimple ()
	{
		List<ItemBase> mList = mMaster.GetPackage.GetItemList();
		GeneralLogic Generaldata = mMaster.GetGeneralLogicDic.GetValueT(m_Id);
		int i = 0 ;
		int ShowNumber = 0 ;
		for ( ; i< mList.Count ; i++)
		{
			ItemBase mBase = mList[i];
			if(ItemIsType(mBase))
			{
				if( ItemIsShow(mBase,Generaldata))
				{
					if(ItemsimpleList.Count <= i)
					{
						GameObject newObj = GameObject.Instantiate( mItemHead.gameObject ,mItemHeadParent.transform ) as GameObject ;
						ItemHead mIT = newObj.GetComponent<ItemHead>();
						if(mIT != null)
						{
							mIT.gameObject.SetActive(true);
							mIT.ClickAction = CarryClick ;
							mIT.GetComponent<UiExtComponent.BaseButton>().group = mItemHeadParent.GetComponent<UiExtComponent.BaseButtonGroup>();
							ItemsimpleList.Add(mIT);
						}
					}
					ItemsimpleList[i-ShowNumber].gameObject.SetActive(true);
					ItemsimpleList[i-ShowNumber].Init(mBase.instanceId,m_Id);
					ItemsimpleList[i-ShowNumber].SetIsUse(!mBase.IsUsed(Generaldata));
				}else
					ShowNumber++;
			}
			else{ShowNumber++;}
		}
		for ( ; i-ShowNumber< ItemsimpleList.Count ; i++)
		{
			ItemsimpleList[i-ShowNumber].gameObject.SetActive(false);
		}
	}
	

	
	/// <summary>
	/// Moves to the general whose Index is one above or one below the current one, looked up with
	/// the Index cast to ushort. It wraps from an Index equal to the dictionary's count back to 1,
	/// and from 1 to the count. Init then redraws everything for that general.
	/// </summary>
	void NextGeneral ( bool IsNext)
	{
		GeneralLogic Generaldata = mMaster.GetGeneralLogicDic.GetValueT(m_Id);
		if(IsNext)
		{
			if(Generaldata.Index < mMaster.GetGeneralLogicDic.Count())
			{
				GeneralLogic nextdata = mMaster.GetGeneralLogicDic.GetValueT((ushort)(Generaldata.Index+1));
				mGeneralHead .Init(nextdata.GetConf().GetTalkRes(nextdata.Attr.Grade,nextdata.FaceId));
				GeneralName.text = nextdata.GetGeneralName();
				Init(nextdata.instanceId);
			}else
			{
				GeneralLogic nextdata = mMaster.GetGeneralLogicDic.GetValueT((ushort)1);
				mGeneralHead .Init(nextdata.GetConf().GetTalkRes(nextdata.Attr.Grade,nextdata.FaceId));
				GeneralName.text = nextdata.GetGeneralName();
				Init(nextdata.instanceId);
			}
			return ;
		}

		if(!IsNext)
		{
			if(Generaldata.Index > 1)
			{
				GeneralLogic nextdata = mMaster.GetGeneralLogicDic.GetValueT((ushort)(Generaldata.Index -1));
				mGeneralHead.Init(nextdata.GetConf().GetTalkRes(nextdata.Attr.Grade,nextdata.FaceId));
				GeneralName.text = nextdata.GetGeneralName();
			
				Init(nextdata.instanceId);
			}else
			{
				GeneralLogic nextdata = mMaster.GetGeneralLogicDic.GetValueT((ushort)mMaster.GetGeneralLogicDic.Count());
				mGeneralHead.Init(nextdata.GetConf().GetTalkRes(nextdata.Attr.Grade,nextdata.FaceId));
				GeneralName.text = nextdata.GetGeneralName();
				
				Init(nextdata.instanceId);
			}
			return ;
		}
	}

	/// <summary>
	/// A generalId of 0 marks an item that no general holds; any ShowTypeid other than 0, 1 or 2
	/// hides every item.
	/// </summary>
	bool ItemIsShow ( ItemBase mitem ,GeneralLogic mGeneralLogic)
	{
		switch( ShowTypeid)
		{
		case 0:
			return true;
		case 1:
			if(mitem.generalId != 0)
				return true;
			break;
		case 2:
			if(mitem.generalId ==0)
				return true;
			break;
		}
		return false;
	}

	/// <summary>
	/// An item passes only when it matches the selected category. Consumables are matched by base
	/// MainType; weapons and armor must be an ItemEquip with the matching MainClassType.
	/// </summary>
	bool ItemIsType ( ItemBase item)
	{
		switch(type)
		{
		case eShowType.Consume:
			if(item.GetBaseConf.MainType == (int)EquipType.EmEquipTypeConsumablesItem)
			{
				return true;
			}
			else
				break;
		case eShowType.Weapon:
		    if(item is ItemEquip)
		    {
				if((item as ItemEquip).GetEquipConf.MainClassType == (int)EquipMainType.EquipMainTypeWeapon)
			    	return true;
			    else
				    break;
			}
		    else
				break;
		case eShowType.Armor:
		    if(item is ItemEquip)
		    {
			    if((item as ItemEquip).GetEquipConf.MainClassType == (int)EquipMainType.EquipMainTypeArmor)
			    	return true;
			    else
				    break;
		    }
		    else
				break;
		}
		return false;
	}
}
