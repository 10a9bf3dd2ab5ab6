/*
 * Shows an item's icon, sell price and name, and reports its id through SellAction or TipAction
 * when the matching button is clicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UFramework;
public class SellHead : MonoBehaviour {
    public Action<ulong> SellAction;
    public Action<ulong> TipAction;
    public IconHeadModel mItemhead;
    public Text mItemName;
    public Text Sprice;
    ulong Id = 0;
    public void Init( ulong mId) {
        // Id is kept even when Map.master or the item is missing, so clicks still report it while
        // the texts keep their old values.
        Id = mId;
        if (Map.master != null) {
            var item= Map.master.GetPackage.GetItemBase(Id);
            if(item != null) {
                mItemhead.Init(item.GetBaseConf.IconRes);
                Sprice.text =item.GetSellPrice.ToString();
                mItemName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(item.GetBaseConf.NameId);
            }
        }
    }

    public void CloseSellClick() {
        if(SellAction != null) {
            SellAction(Id);
        }
    }
    public void TipClick() {
        if (TipAction != null) {
            TipAction(Id);
        }
    }
}
