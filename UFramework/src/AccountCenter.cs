/*
 * Hosts the account pages and keeps at most one of them open. Each page is reached by its
 * ChildPageTp value, which is also its index in mPages. Awake hands every page this centre, the
 * Enter overloads show the centre and switch pages, and Exit closes both the centre and the open
 * page.
 */
using System.Collections.Generic;
using UFramework;
using UnityEngine;

public class AccountCenter : MonoBehaviour
{
    public enum ChildPageTp
    {
        Main = 0,
        Register = 1,
        AccountSign = 2,
        AccountBind = 3,
    }

    public AccountCenterPageBase CurrentPage { get; private set; }

    /// <summary>
    /// Order must match ChildPageTp: Main at index 0 through AccountBind at index 3, because Switch
    /// indexes this list by the enum value.
    /// </summary>
    public List<AccountCenterPageBase> mPages = new List<AccountCenterPageBase>();
    readonly ChildPageTp DEFAULT_PAGE_TYPE = ChildPageTp.Main;

    void Awake()
    {
        for (int i = 0; i < mPages.Count; ++i)
        {
            mPages[i].Init(this);
        }
    }

    public void Enter(ChildPageTp tp)
    {
        gameObject.SetActive(true);
        Switch(tp);
    }

    public void Enter()
    {
        gameObject.SetActive(true);
        Switch(DEFAULT_PAGE_TYPE);
    }

    public void Exit()
    {
        gameObject.SetActive(false);
        if (CurrentPage != null)
        {
            CurrentPage.Exit();
        }

        // Clearing this means the next Enter re-enters a page even if it is the same type.
        CurrentPage = null;
    }

    public void Switch(ChildPageTp tp)
    {
        // Switching to the page already open does nothing, so that page is not entered twice.
        if (CurrentPage != null && CurrentPage.PageTp != tp)
        {
            CurrentPage.Exit();
        }
        else if (CurrentPage != null && CurrentPage.PageTp == tp)
        {
            return;
        }

        int index = (int)tp;
        CurrentPage = mPages[index];
        CurrentPage.Enter();
    }
}
