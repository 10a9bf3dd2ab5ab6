/*
 * One item tile in a buy or sell list, wrapping a DetailedItemIcon. In sell mode it shows the
 * package sell price, forwards clicks to ClickAction and can be toggled as chosen; in buy mode the
 * price is hidden and clicks are not forwarded.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyDetailedItemIcon : MonoBehaviour {
	public ulong  ItemId {get;private set;}
	public System.Action<BuyDetailedItemIcon> ClickAction;
	public GameObject SellTitleObj;
	public Text SellpriceText;
	public DetailedItemIcon mDetailedItemIcon;
	int Price;

	bool IsBuy;
	bool IsChoose;

	void Awake(){
		mDetailedItemIcon.ClickAction = ButtonClick;
	}

	public void Init(bool buy,ulong Id = 0){
		ItemId = Id;
		// Id 0 hides the tile and leaves the other state as it was.
		if(ItemId == 0)
		{
			gameObject.SetActive(false);
			return;
		}
		gameObject.SetActive(true);
		SellTitleObj.SetActive(false);
		mDetailedItemIcon.Init(Id, 0);
		// Every shown tile starts unchosen.
		IsChoose = false;
		IsBuy = buy;
		if(!IsBuy)
		{
			SellpriceText.transform.parent.gameObject.SetActive(true);
			ItemBase itb=Map.master.GetPackage.GetItemBase(ItemId);
            // Price keeps its earlier value when the package has no such item.
            if (itb != null)
			{
				Price = itb.GetSellPrice;
				SellpriceText.text=Price.ToString();
			}
		}
		else{
			SellpriceText.transform.parent.gameObject.SetActive(false);
		}
	}

	void ButtonClick(ulong id, Transform tra){
		if(ClickAction != null && !IsBuy) ClickAction(this);

	}

	/// <summary>
	/// Flips the chosen state, shows SellTitleObj while chosen and returns the new state.
	/// </summary>
	public bool SetChoose(){
		IsChoose = !IsChoose;
		SellTitleObj.SetActive(IsChoose);
		return IsChoose;
	}

	public int GetSellPrice(){
		return Price;
	}
}
