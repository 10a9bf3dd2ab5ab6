/*
 * A paged tutorial window. Init takes a guide type, a close callback and a flag that says whether
 * closing marks the guide finished. ShowWindow redraws the previous and next buttons, the page
 * markers, the current-page indicator and the image from ChoosePage. NextClick moves between
 * pages, and moving past the last page closes the window through CloseClick. MaxPageCount is
 * indexed by the integer value of the guide type.
 */
using UnityEngine;
using System;


/// <summary>
/// 新手引导界面
/// </summary>

public class WindowNoviceGuidance : WindowBase
{
    /// <summary>
    /// 总共几级
    /// </summary>
    public int[] MaxPageCount;


    public GameObject BeforeBtn;
    public GameObject AfterBtn;


    public IconHeadModel mImage;

    /// <summary>
    /// 关闭回调
    /// </summary>
    System.Action CloseAction;

    /// <summary>
    /// 引导类型
    /// </summary>
    GuidType mType;
    /// <summary>
    /// 当前是第几页
    /// </summary>
    int ChoosePage;

    /// <summary>
    /// One marker per possible page. The current-page indicator is reparented under the marker of
    /// the current page.
    /// </summary>
    public GameObject[] AllCountPage;//每个页面的页码Prefab

    public Transform ChoosePageTra;


    /// <summary>
    /// When true, closing records the guide as finished through Guidance.OverGuid.
    /// </summary>
    bool IsClose = true;



    public override bool Init(params object[] parms)
    {
        // Parameters must be, in order, a GuidType, a System.Action (may be null) and a bool; the
        // casts below throw on other types.
        if (parms.Length != 3)
        {
            MyDebug.LogError("传入的结构不正确-----> GuidType 引导类型 -----> 完成回调事件---->自动结束引导 ");
            return false;
        }
        // Every open starts at the first page.
        ChoosePage = 0;
        mType = (GuidType)parms[0];
        CloseAction = (System.Action)parms[1];
        IsClose = (bool)parms[2];


        ShowWindow();
        return true;
    }


    #region 新手引导


    /// <summary>
    /// 展示界面
    ///根据页面 设置不同图片，展示不同界面
    /// </summary>
    void ShowWindow()
    {
        //隐藏 前一页还是 下一页
        if (ChoosePage == 0 && BeforeBtn.activeSelf)
        {
            BeforeBtn.SetActive(false);
        }
        else if (ChoosePage != 0 && !BeforeBtn.activeSelf)
        {
            BeforeBtn.SetActive(true);
        }

        // The next button hides on the last page. With MaxPageCount[type] = 3, pages run 0..2 and
        // the button hides on page 2.
        if (ChoosePage == MaxPageCount[(int)mType] - 1)
        {
            AfterBtn.SetActive(false);
        }
        else
        {
            AfterBtn.SetActive(true);
        }

        //设置页码
        SetPage();

        // The image key is the enum name plus the page, for example "GuidType_Shop_1".
        mImage.Init(mType.ToString() + ChoosePage.ToString());

        for (int i = 0; i < AllCountPage.Length;i++ )
        {
            // Only the first MaxPageCount[type] markers show. With 3 pages and 5 markers, markers
            // 0..2 show.
            AllCountPage[i].SetActive(i < MaxPageCount[(int)mType]);
        }
    }


    /// <summary>
    /// 下一页
    /// </summary>

    public void NextClick(bool IsNext)
    {
        if (IsNext)
        {
            // Moving next from the last page closes the window instead of going forward.
            if (ChoosePage + 1 == MaxPageCount[(int)mType])
            {
                CloseClick();
            }
            else
            {
                ChoosePage++;
                ShowWindow();
            }
        }
        else
        {
            // Moving back from page 0 does nothing.
            if (ChoosePage != 0)
            {
                ChoosePage--;
                ShowWindow();
            }            
        }
    }


    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void CloseClick()
    {


        if (CloseAction != null)
        {
            CloseAction();
            // Cleared after it runs, so the callback fires only once even if CloseClick runs
            // again.
            CloseAction = null;
        }
        // Clears the image before the window closes.
        mImage.Init(string.Empty);
        if (IsClose)
            Guidance.OverGuid(mType, Map.master.instanceId);
        Kernel<UIManager>.Instance().CloseWindow(m_name, false);

    }

    /// <summary>
    /// 设置页面
    /// </summary>
    void SetPage()
    {
        //方部
        ChoosePageTra.SetParent(AllCountPage[ChoosePage].transform);

        //校准
        ChoosePageTra.localPosition = Vector3.zero;
    }
    #endregion
}
