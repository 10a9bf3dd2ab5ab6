/*
 * Hosts two tabs, a general browser and an item view, and State records which one is open.
 * OpenTypeWindow inits one tab, closes the other and passes the browser's chosen general to the
 * item view. Back from the item tab returns to the generals, and back from the generals opens the
 * gate window.
 */
using UnityEngine;
using UFramework;

public class WindowGoods : WindowBase
{
    //用来存储新产生的Title的节点
    public Transform CurrencyParent;
    //有关货币的Title
    public CurrencyTitle title;
    //产生的Title
    private CurrencyTitle TitleObj;

    public OpenType State = OpenType.GeneralType;

    public WatchGeneral WatchGeneralWindow;
    public WatchItem WatchItemWindow;
    public override bool Init(params object[] parms)
    {
        base.Init(parms);
        if (null == TitleObj)
        {
            GameObject obj = GameObject.Instantiate(title.gameObject, CurrencyParent);
            obj.transform.localPosition = Vector3.zero;
            TitleObj = obj.GetComponent<CurrencyTitle>();
        }
        if (null != TitleObj)
        {
            TitleObj.UpdateSelf();
        }

        // Resetting the browser first means each opening starts on the generals tab in its reset
        // state.
        WatchGeneralWindow.Reset();
        OpenTypeWindow(OpenType.GeneralType);
            

        return true;
    }
    //返回按钮
    public void BackClick()
    {
        switch(State)
        {
            case OpenType.GeneralType:
                Kernel<UIManager>.Instance().OpenWindow("WindowGate");
                break;
            case OpenType.ItemType:
                OpenTypeWindow(OpenType.GeneralType);
                break;
        }
    }
    //打开主要分页窗口
    public void OpenTypeWindow(OpenType type )
    {
        State = type;
        switch (State)
        {
            case OpenType.GeneralType:
                WatchGeneralWindow.Init();
                WatchItemWindow.Close();
                break;
            case OpenType.ItemType:
                WatchItemWindow.Init(WatchGeneralWindow.ChooseId);
                WatchGeneralWindow.Close();
                break;
        }
    }


    public enum OpenType
    {
        GeneralType,
        ItemType
    }
}
