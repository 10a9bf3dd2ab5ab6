/*
 * Snaps a ScrollRect on this object to whole pages and shows a page indicator and optional arrows.
 * Update counts pages as content size over view size, rounded up. It fills page with one
 * normalized start position per page and makes one Radio indicator per page from BallPfb; if that
 * ratio changes later, Init resets the count so the next frame rebuilds. Outside a drag, Update
 * eases the scroll position toward targethorizontal and refreshes the arrows. OnEndDrag picks the
 * page nearest the release point and MoveOtherPage steps one page from the arrows; both update
 * CurPage, the indicators and the target.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollPage : MonoBehaviour, IEndDragHandler,IBeginDragHandler {
    ScrollRect rect;    // 拖动的目标 ScrollRect
    List<float> page = new List<float>();//每一页的起始位置
    private List<Radio> mList = new List<Radio>();//View
    public Radio BallPfb; // 每页的 小圆点（Toggle） 
    public int CurPage { get; private set; }
    int Count; // 页面数量
    public float smooting = 4f; // 移动速度
    private float targethorizontal; // 目标页的normalizedPosition.x（竖直时为 1 - normalizedPosition.y）
    private bool isDrag; // 是否拖拽中
    public bool IsShowArrow;
    public GameObject Arrow;
    public DragSuspension Before;//向前箭头
    public DragSuspension After;//向后箭头
    void Start () {
        rect = transform.GetComponent<ScrollRect>();
        if(IsShowArrow)
        {
            Arrow.SetActive(true);
            // Both arrows call MoveOtherPage, whose argument picks the direction.
            Before.SuspensionAction = MoveOtherPage;
            After.SuspensionAction = MoveOtherPage;
        }
        Arrow.SetActive(IsShowArrow);
    }
    /// <summary>
    /// Setting Count to 0 makes the next Update recount the pages and rebuild the indicators.
    /// </summary>
    public void Init()
    {
        Count = 0;
        CurPage = 0;
    }
    void Update()
    {
        if (Count == 0)
        {
            page.Clear();
            if (rect.horizontal)
            {
                MyDebug.Log(rect.content.GetComponent<RectTransform>().sizeDelta.x);
                MyDebug.Log(rect.GetComponent<RectTransform>().sizeDelta.x);
                // The page count rounds up: content 1300 wide in a view 500 wide gives 2.6, so 3
                // pages.
                Count = Mathf.CeilToInt(rect.content.GetComponent<RectTransform>().sizeDelta.x / rect.GetComponent<RectTransform>().sizeDelta.x);
            }
            // Checked after the horizontal case, so a ScrollRect that scrolls both ways takes its
            // count from the height.
            if (rect.vertical)
            {
                Count = Mathf.CeilToInt(rect.content.GetComponent<RectTransform>().sizeDelta.y / rect.GetComponent<RectTransform>().sizeDelta.y);
            }
            for (int i = 0; i < Count; i++)
            {
                // Pages are spread evenly over 0 to 1: with 3 pages they start at 0, 0.5 and 1,
                // and a single page starts at 0.
                page.Add(Count > 1 ? (float)i / (float)(Count - 1) : 0f);
                // On the first page added, the view is aimed back at page 0, so every rebuild
                // returns to the start.
                if (page.Count == 1)
                {
                    CurPage = 0;
                    targethorizontal = page[0];
                }
            }
            //生成Count 个 Toggle
            if (BallPfb != null)
            {
                int Idx =0;
                for(;Idx< Count;Idx++)
                {
                    if (Idx > mList.Count - 1)
                    {
                        Transform pfbTran;
                        // BallPfb itself serves as the first indicator; further ones are clones
                        // under the same parent.
                        if (Idx == 0)
                        {
                            pfbTran = BallPfb.transform;
                        }
                        else
                        {
                            pfbTran = Instantiate(BallPfb, BallPfb.transform.parent).transform;
                        }
                        mList.Add(pfbTran.GetComponent<Radio>());
                    }
                    mList[Idx].transform.SetParent(BallPfb.transform.parent);
                    mList[Idx].gameObject.SetActive(true);
                    // The Radio receives 1 on the current page and 0 elsewhere, choosing which of
                    // its objects is shown.
                    mList[Idx].SetRadio(Idx == CurPage ? 1:0);
                }
                // Indicators beyond the page count are hidden and detached but stay in mList, so a
                // later rebuild can reuse them; BallPfb keeps its parent.
                for (; Idx < mList.Count; Idx++)
                {
                    mList[Idx].gameObject.SetActive(false);
                    if (mList[Idx] != BallPfb)
                    {
                        mList[Idx].transform.SetParent(null);
                    }
                }
            }
        }
        else
        {
            if (rect.horizontal)
            {
                // Recounting every frame catches content resized after setup and forces a rebuild.
                if (Count != Mathf.CeilToInt(rect.content.GetComponent<RectTransform>().sizeDelta.x / rect.GetComponent<RectTransform>().sizeDelta.x))
                {
                    Init();
                }
            }

            if (rect.vertical)
            {
                if (Count != Mathf.CeilToInt(rect.content.GetComponent<RectTransform>().sizeDelta.y / rect.GetComponent<RectTransform>().sizeDelta.y))
                {
                    Init();
                }
            }
        }
        if (!isDrag)
        {
            ShowArrow(); 
            // 拖拽中不插值，此时由拖拽接管
            if (rect.vertical)
            {
                // 竖直时 1 为顶部，第一页在顶部
                rect.verticalNormalizedPosition = Mathf.Lerp(rect.verticalNormalizedPosition, 1 - targethorizontal, Time.deltaTime * smooting);
            }
            else
            {
                // Lerp with Time.deltaTime * smooting closes a fixed share of the gap each frame,
                // about 4 * 0.016 = 6% at 60 fps, so the motion eases out.
                rect.horizontalNormalizedPosition = Mathf.Lerp(rect.horizontalNormalizedPosition, targethorizontal, Time.deltaTime * smooting);
            }
        }

    }
    public void OnBeginDrag(PointerEventData eventData)
    {
       isDrag = true;
    }

    // 拖拽结束时判断当前位置最近的页面
    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
        if (page.Count == 0)
        {
            return;
        }

        // Vertical positions are flipped so that 0 is the first page in both directions, matching
        // page.
        float pos = rect.vertical ? 1 - rect.verticalNormalizedPosition : rect.horizontalNormalizedPosition;

        // Linear search for the page start closest to the release position; on a tie the lower
        // index wins.
        int index = 0;
        float offset = Mathf.Abs(page[index] - pos);
        for (int i = 1; i < page.Count; i++)
        {
            float temp = Mathf.Abs(page[i] - pos);
            if (temp < offset)
            {
                index = i;
                offset = temp;
            }
        }
        CurPage = index;
        for (int Idx = 0; Idx < mList.Count;Idx++)
        {
            mList[Idx].SetRadio(Idx == CurPage ? 1 : 0);
        }
        targethorizontal = page[CurPage];
    }
    public void MoveOtherPage(bool IsNext)
    {
        if(IsNext)
        {
            // Clamped at the last page, and below at the first, so repeated presses stay at the
            // end.
            CurPage = CurPage == Count - 1 ? CurPage : CurPage + 1;
            for (int Idx = 0; Idx < mList.Count; Idx++)
            {
                mList[Idx].SetRadio(Idx == CurPage ? 1 : 0);
            }
            targethorizontal = page[CurPage];
        }
        else
        {
            CurPage = CurPage == 0 ? 0 : CurPage - 1;
            for (int Idx = 0; Idx < mList.Count; Idx++)
            {
                mList[Idx].SetRadio(Idx == CurPage ? 1 : 0);
            }
            targethorizontal = page[CurPage];
        }
    }
    /// <summary>
    /// 设置是否可进行拖拽切换页面
    /// </summary>
    /// <param name="DragMove"></param>
    public void SetIsDragMove(bool DragMove)
    {
        // Disabling the ScrollRect stops it from taking drags.
        rect.enabled = DragMove;
    }
    /// <summary>
    /// 设置箭头显影
    /// </summary>
    void ShowArrow()
    {
        if (IsShowArrow)
        {
            // Both arrows are hidden first, and each is shown again only if a page exists in its
            // direction.
            Before.gameObject.SetActive(false);
            After.gameObject.SetActive(false);
            if (CurPage > 0 && page.Count > 1)
            {
                Before.gameObject.SetActive(true);
            }
            if (CurPage < page.Count - 1 && page.Count > 1)
            {
                After.gameObject.SetActive(true);
            }
        }
    }
}
