/*
 * Shows the generals as pages of reorderable icons in one of two scroll views, big or small, with
 * a currency title instantiated once above them. Each page is an OrderForPage given its starting
 * index and drag-start and drag-end callbacks. Those callbacks hide and restore the icons on every
 * page of the visible view. ShowType picks which view and page pool each method uses, and SwapIcon
 * maps 1-based general indices to a page and a slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UFramework;

public class WindowGeneralsOrder : WindowBase
{
    //有关货币的Titile
    public CurrencyTitle title;
    //用来存储新产生的Title
    public Transform CurrencyParent;
    //大小图切换按钮
    public Radio mSwapTitle;
    //使用普通Scroll组件使用的Transform
    public ScrollPage mSmallScroll;
    //使用普通Scroll组件使用的排序图标
    public OrderForPage mSmallPage;
    //使用无限Scroll组件使用的Transform
    public ScrollPage mBigScroll;
    //使用无限Scroll组件使用的排序图标
    public OrderForPage mBigPage;

    //切换普通Scroll&无限Scroll
    private Boolean ShowType = false;
    //产生的Title
    private CurrencyTitle TitleObj;

    private List<OrderForPage> mSmallList = new List<OrderForPage>();

    private List<OrderForPage> mBigList = new List<OrderForPage>();

    public override bool Init(params object[] parms)
    {
        // The title copy is created only on the first Init and refreshed on every later one.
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
        
        base.Init(parms);
        InitGeneralList();
        return true;
    }
    //初始化武将列表
    private void InitGeneralList()
    {
        if (!ShowType)
        {
            mBigScroll.gameObject.SetActive(true);
            mSmallScroll.gameObject.SetActive(false);
            InitBig();
        }
        else
        {
            mBigScroll.gameObject.SetActive(false);
            mSmallScroll.gameObject.SetActive(true);
            InitSmall();
        }
    }
    //初始化小图Scroll
    private void InitSmall()
    {
        // Pages are added until their combined capacity covers the general count. For example, 20
        // generals with 8 per page build pages starting at 0, 8 and 16, leaving count at 24; with
        // no generals no page is shown. Leftover pooled pages are then hidden.
        int count = 0;
        int j = 0;
        for (; count < Map.master.GetGeneralLogicDic.Count(); j++)
        {
            if (mSmallList.Count <= j)
            {
                OrderForPage mPage = GameObject.Instantiate(mSmallPage, mSmallPage.transform.parent);
                mSmallList.Add(mPage.GetComponent<OrderForPage>());
            }
            mSmallList[j].gameObject.SetActive(true);
            mSmallList[j].Init(count, StarDragStar, EndDragStar);
            count += mSmallList[j].mMaxCount;
        }
        for (; j < mSmallList.Count; j++)
        {
            mSmallList[j].gameObject.SetActive(false);
        }
        mSmallScroll.Init();
    }
    //初始化大图Scroll
    private void InitBig()
    {
        // Same paging as InitSmall, using the big prefab and its own pool.
        int count = 0;
        int j = 0;
        for (; count < Map.master.GetGeneralLogicDic.Count(); j++)
        {
            if (mBigList.Count <= j)
            {
                OrderForPage mPage = GameObject.Instantiate(mBigPage, mBigPage.transform.parent);
                mBigList.Add(mPage.GetComponent<OrderForPage>());
            }
            mBigList[j].gameObject.SetActive(true);
            mBigList[j].Init(count, StarDragStar, EndDragStar);
            count += mBigList[j].mMaxCount;
        }
        for (; j < mBigList.Count; j++)
        {
            mBigList[j].gameObject.SetActive(false);
        }
        mBigScroll.Init();
    }
    //交换
    public void SwapIcon(int Index1, int Index2)
    {
        if(!ShowType)
        {
            // Indices are 1-based and the page size is taken from the first page. With 8 per page,
            // index 8 gives 8 % 8 - 1 = -1, which wraps to slot 7 of page 0, and index 9 maps to
            // page 1 slot 0.
            int id = (Index1 - 1) / mBigList[0].mMaxCount;
            mBigList[id].UpdateIcon(Index1 % mBigList[0].mMaxCount - 1 == -1 ? mBigList[0].mMaxCount - 1 : Index1 % mBigList[0].mMaxCount - 1, (ushort)Index1);
            id = (Index2 - 1) / mBigList[0].mMaxCount;
            mBigList[id].UpdateIcon(Index2 % mBigList[0].mMaxCount - 1 == -1 ? mBigList[0].mMaxCount - 1 : Index2 % mBigList[0].mMaxCount - 1, (ushort)Index2);
        }
        else
        {
            // The small view gets the same page and slot directly from (index - 1) divided by, and
            // taken modulo, the page size.
            int id = (Index1 - 1) / mSmallList[0].mMaxCount;
            mSmallList[id].UpdateIcon((Index1 - 1) % mSmallList[0].mMaxCount, (ushort)Index1);
            id = (Index2 - 1) / mSmallList[0].mMaxCount;
            mSmallList[id].UpdateIcon((Index2 - 1) % mSmallList[0].mMaxCount, (ushort)Index2);
        }
    }
    //交换切换 小图 or 大图
    public void SwapTitleClick(int count)
    {
        // Radio option 0 selects the small view and option 1 the big one. With ShowType false and
        // count 0 the values differ, so ShowType becomes true and InitSmall runs.
        if (ShowType != (count == 0))
        {
            ShowType = !ShowType;
            InitGeneralList();
            mSwapTitle.SetRadio(count);
        }
    }
    //关闭界面
    public void CloseClick()
    {
        // Leaving opens the gate window instead of calling CloseWindow.
        Kernel<UIManager>.Instance().OpenWindow("WindowGate");
    }
    //开始拖动
    private void StarDragStar()
    {
        // Only the pages of the visible view are touched, matching the pool that InitGeneralList
        // filled.
        if (!ShowType)
        {
            for (int i = 0; i < mBigList.Count; i++)
            {
                mBigList[i].SetAllIconActive(false);
            }
        }
        else
        {
            for (int i = 0; i < mSmallList.Count; i++)
            {
                mSmallList[i].SetAllIconActive(false);
            }
        }
    }
    //拖动结束
    private void EndDragStar()
    {
        if (!ShowType)
        {
            for (int i = 0; i < mBigList.Count; i++)
            {
                mBigList[i].SetAllIconActive(true);
            }
        }
        else
        {
            for (int i = 0; i < mSmallList.Count; i++)
            {
                mSmallList[i].SetAllIconActive(true);
            }
        }
    }

}
