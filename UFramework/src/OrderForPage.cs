/*
 * Shows one page of up to mMaxCount general heads following starIndex, creating them on demand
 * with a drag component tied to the enclosing ScrollRect. Each shown head gets its index, a head
 * icon chosen by the general's grade and the drag callbacks passed to Init. Clicking a head opens
 * the general's pokedex window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UFramework;

public class OrderForPage : MonoBehaviour {
    List<OrderGeneralHead> mHeadList = new List<OrderGeneralHead>();

    public int mMaxCount;
    public Transform mTra;
    public OrderGeneralHead mOrderGeneralHead;
    /// <summary>
    /// Slot i looks up key starIndex + 1 + i cast to ushort, so starIndex 10 with mMaxCount 5
    /// queries 11 to 15. A slot with no general is hidden if its head was created before.
    /// </summary>
    public void Init(int starIndex , Action starAction = null, Action endAction = null) {
        for (int i = 0; i < mMaxCount; i++) {
            var gen = Map.master.GetGeneralLogicDic.GetValueT((ushort)(starIndex + 1 + i));
            if (gen != null) {
                if(mHeadList.Count <= i) {
                    var obj = Instantiate(mOrderGeneralHead, mTra);
                    var f = obj.gameObject.AddComponent<ItemForDrag>();
                    f.m_ScrollRect = GetComponentInParent<UnityEngine.UI.ScrollRect>();
                    mHeadList.Add(obj.GetComponent<OrderGeneralHead>());
                    obj.GetComponent<OrderGeneralHead>().ClickAction = OpenPokedex;
                }
                mHeadList[i].gameObject.SetActive(true);
                // The index passed on is 1-based across pages: i + starIndex + 1.
                mHeadList[i].Init(gen.instanceId, i + starIndex + 1);
                mHeadList[i].GetComponent<ItemForDrag>().SetIconName(gen.GetConf().GetHeadResName(gen.Attr.Grade));
                // Drag callbacks are set on every Init, so heads reused by a later page run that
                // page's actions.
                mHeadList[i].GetComponent<ItemForDrag>().StartDragAction = starAction;
                mHeadList[i].GetComponent<ItemForDrag>().EndDragAction = endAction;
                mHeadList[i].GetComponent<ItemForDrag>().EndAction = Swap;
            } else {
                if(mHeadList.Count > i) {
                    mHeadList[i].gameObject.SetActive(false);
                }
            }
        }
    }

    void Swap(GameObject oldObj, GameObject newObj) {
        var Old = oldObj.GetComponent<OrderGeneralHead>();
        var New = newObj.GetComponent<OrderGeneralHead>();
        if (Old == null || New == null) {
            return;
        }
        if(Old.m_Index != New.m_Index && Old.m_Index != 1 && New.m_Index != 1) {
        }
    }
    /// <summary>
    /// Index must name an already created head and GeneraIndex an existing general key; the head is
    /// rebound while its drag start and end actions stay as they were.
    /// </summary>
    public void UpdateIcon(int Index,ushort GeneraIndex) {
        GeneralLogic gen = Map.master.GetGeneralLogicDic.GetValueT(GeneraIndex); 
        mHeadList[Index].gameObject.SetActive(true);
        mHeadList[Index].Init(gen.instanceId, GeneraIndex);
        mHeadList[Index].GetComponent<ItemForDrag>().SetIconName(gen.GetConf().GetHeadResName(gen.Attr.Grade));
        mHeadList[Index].GetComponent<ItemForDrag>().EndAction = Swap;
    }
    /// <summary>
    /// Covers every created head, including hidden ones.
    /// </summary>
    public void SetAllIconActive(bool IsActive) {
        for (int i = 0; i < mHeadList.Count; i++) {
            mHeadList[i].IconParent.gameObject.SetActive(IsActive);
            mHeadList[i].JobIconParent.gameObject.SetActive(IsActive);
        }
    }
    void OpenPokedex(ulong Id ) {
        Kernel<UIManager>.Instance().OpenWindow("WindowGeneralPokedex", Id);
    }
}
