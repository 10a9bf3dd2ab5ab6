/*
 * A shop tile that shows either a SKU at its shop price or a package item at its sell price, and
 * counts how many the player picks. Init with no arguments hides it and drops its data and
 * callback. Clicks reach the callback set with SetAction.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyItemHead : MonoBehaviour {
	public GameObject mCountBackObj;
	public Text BuyCountTtex;
	public Text mSellPriceText;
	public ItemInGeneral mItemInGeneral;

	UFramework.CFG_Shop.Types.SKU mConf;
	int BuyCount;
	ulong ItemId;
	System.Action<BuyItemHead> ClickAction;

	bool IsBuy = true;

	void Awake(){
		mItemInGeneral.ClickAction = ButtonClick;
	}

	public void Init(UFramework.CFG_Shop.Types.SKU conf){
		gameObject.SetActive (true);
		// ItemId is left unchanged; only the SKU and its price are taken.
		mConf = conf;
		mItemInGeneral.Init(mConf.ItemId);
		BuyCount = 0;
		mCountBackObj.SetActive(false);
		mSellPriceText.text = mConf.Price.ToString();
	}

	public void Init(ulong id){
		gameObject.SetActive (true);
		// mConf is left unchanged, so GetItemConf still returns any SKU set earlier.
		ItemId = id;
		ItemBase itb = Map.master.GetPackage.GetItemBase(ItemId);
		BuyCount = 0;
		mCountBackObj.SetActive(false);
		// When the package lacks the item, the icon and price text keep what they showed before.
		if(itb != null)
		{
			mItemInGeneral.Init(ItemId);
			mSellPriceText.text = itb.GetSellPrice.ToString();
		}
	}

	public void Init(){
		mConf = null;
		BuyCount = 0;
		ItemId = 0;
		gameObject.SetActive(false);
		ClickAction = null;
	}

	public void SetAction(System.Action<BuyItemHead> action){
		ClickAction = action;
	}
	
	void ButtonClick(ulong id, Transform tra){
		if(ClickAction != null) ClickAction(this);
	}

	/// <summary>
	/// Takes negative counts too; the badge shows only while the total is above 0, so AddCount(2)
	/// then AddCount(-2) hides it.
	/// </summary>
	public void AddCount(int Count){
		BuyCount += Count;
		BuyCountTtex.text = BuyCount.ToString();
		mCountBackObj.SetActive(BuyCount>0);
	}
	
	/// <summary>
	/// The count text is left as is; the next AddCount rewrites it.
	/// </summary>
	public void ClearCount(){
		BuyCount = 0;
		mCountBackObj.SetActive(false);
	}
	
	public int GetBuyCount(){
		return BuyCount;
	}

	public UFramework.CFG_Shop.Types.SKU GetItemConf(){
		return mConf;
	}
}
