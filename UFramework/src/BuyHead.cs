/*
 * Shows one shop SKU: the item icon and name from the item config, a currency icon looked up by
 * MoneyType, and the price. Its buttons pass the stored SKU to BuyAction or TipAction when those
 * are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyHead : MonoBehaviour {
	public System.Action<UFramework.CFG_Shop.Types.SKU> BuyAction;

	public System.Action<UFramework.CFG_Shop.Types.SKU> TipAction;

	public IconHeadModel mItemhead;
	public IconHeadModel mCurHead;
	public Text mItemName;
	public Text Sprice;

	public UFramework.CFG_Shop.Types.SKU mConf;

	public void Init(UFramework.CFG_Shop.Types.SKU Conf){
		mConf = Conf;

		UFramework.CFG_Item mConfItem = Kernel<ConfigLoaderManager>.Instance().GetItemConfig(mConf.ItemId);
		
		// Without an item config the icon and name are skipped, but the price is still shown.
		if(mConfItem != null)
			mItemhead.Init(mConfItem.IconRes);
		
		UFramework.CFG_OtherItem mOtherItem = Kernel<ConfigLoaderManager>.Instance().GetOtherItem(1,Conf.MoneyType);
		
		
		if(mOtherItem!=null)
			mCurHead.Init(mOtherItem.ResIcon);
		
		if(mConfItem != null)
			mItemName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(mConfItem.NameId);

		Sprice.text = mConf.Price.ToString();
	}

	public void OpenBuyClick(){
		if(BuyAction != null)
			BuyAction(mConf);
	}
	public void TipClick(){
		if(TipAction != null)
			TipAction(mConf);
	}
}
