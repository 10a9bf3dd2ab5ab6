/*
 * Builds and highlights the server list. Enter matches the pooled SeverUnit rows to
 * login.mServerList: it drops destroyed rows, destroys extras, creates missing rows from mUnitPfb,
 * then initialises each row with its server. Enter also resets _serverNum, so the next Update
 * differs from login.GetServerNum and SelectServer moves the highlight tag onto the matching row.
 * A SeverUnit click changes the login's server number, and Update detects that change the same
 * way.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UFramework;

public class ServerListCompoment : MonoBehaviour
{
    public RectTransform mSelectTag;

    public Transform mListContainer;

    public Object mUnitPfb;

    List<SeverUnit> mUnitList = new List<SeverUnit>();

    /// <summary>
    /// -1 means no highlight has been applied yet; Update calls SelectServer whenever this differs
    /// from the login's current server number.
    /// </summary>
    int _serverNum = -1;

    public void Enter()
    {
        Login login = Kernel<WorldManager>.Instance().login;
        List<ServerInfo> serverList = login.mServerList;
        int serverNum = login.GetServerNum();


        if (null != mSelectTag)
        {
            mSelectTag.gameObject.SetActive(false);
        }

        // A Unity object that has been destroyed compares equal to null, so those rows are
        // removed; i only advances when nothing was removed.
        for (int i = 0; i < mUnitList.Count; )
        {
            if (null == mUnitList[i])
            {
                mUnitList.RemoveAt(i);
            }
            else
            {
                ++i;
            }
        }

        //删除
        for (int i = serverList.Count; i < mUnitList.Count; )
        {
            SeverUnit unit = mUnitList[i];
            if (null != unit)
            {
                // DestroyImmediate removes the row right away, before the list is rebuilt.
                GameObject.DestroyImmediate(unit.gameObject);
            }
            mUnitList.RemoveAt(i);
        }

        //新增
        for (int i = mUnitList.Count; i < serverList.Count; ++i)
        {
            // The prefab must be a GameObject carrying a SeverUnit, because its component is added
            // to the list.
            GameObject go = Instantiate(mUnitPfb) as GameObject;
            go.SetActive(true);
            // Passing false keeps the prefab's local layout values under the container.
            go.transform.SetParent(mListContainer, false);
            go.transform.localScale = Vector3.one;
            mUnitList.Add(go.GetComponent<SeverUnit>());
        }

        //设置
        for (int i = 0; i < serverList.Count; ++i )
        {
            // After the two loops above, mUnitList has exactly serverList.Count entries, so
            // indexes match.
            SeverUnit unit = mUnitList[i];
            ServerInfo info = serverList[i];
            unit.Init(info);
            unit.gameObject.SetActive(true);
        }
        _serverNum = -1;
    }

    public void Exit()
    {
        gameObject.SetActive(false);
    }

    void SelectServer()
    {
        int serverNum = Kernel<WorldManager>.Instance().login.GetServerNum();
        // Stored first, so Update stops calling this until the login's number changes again.
        _serverNum = serverNum;
        if (null != mSelectTag)
        {
            mSelectTag.gameObject.SetActive(false);
        }
        for (int i = 0; i < mUnitList.Count; ++i)
        {
            SeverUnit unit = mUnitList[i];
            // Rows are matched by server number, not by position; the first match wins.
            if (null != unit && unit.Info.Num == serverNum)
            {
                if (null != mSelectTag)
                {
                    mSelectTag.gameObject.SetActive(true);
                    // The tag takes the row's anchored position, and its scale is reset after
                    // reparenting effects.
                    mSelectTag.anchoredPosition = unit.GetComponent<RectTransform>().anchoredPosition;
                    mSelectTag.transform.localScale = Vector3.one;
                }
                break;
            }
        }
    }

    public void OnClickEmptyField()
    {
        Exit();
    }

    void Update()
    {
        // Guards against running before the kernel's WorldManager or its login exist.
        if (null == Kernel<WorldManager>.Instance()) return;

        Login login = Kernel<WorldManager>.Instance().login;
        if (null == login ) return;

        if (_serverNum != login.GetServerNum())
        {
            SelectServer();
        }
    }
}
