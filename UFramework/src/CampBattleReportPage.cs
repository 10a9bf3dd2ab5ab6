/*
 * Shows the camp battle report list as a sub page of the camp window. Enter asks the server for
 * the report history and subscribes to two events: the history response rebuilds the whole list
 * through UpdateList, and each pushed single report is added at the top through AddReport. Exit
 * removes both handlers, so a hidden page stops reacting. _currentUnitList holds the spawned row
 * components in the same order as their children under mContainer, which lets UpdateList reuse
 * rows by index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CampBattleReportPage : CampSubPage
{
    public Transform mContainer;
    public UnityEngine.Object mUnitpfb;

    /// <summary>
    /// Row components in on-screen order; index 0 is the top child of mContainer.
    /// </summary>
    List<CampBattleReportUnit> _currentUnitList = new List<CampBattleReportUnit>();
    
    public override void Enter()
    {
        base.Enter();
        
        var networkMgr = Kernel<NetworkManager>.Instance();
        if (networkMgr != null)
        {
            //拉取战报
            networkMgr.SendCampBattleReportViewReq();
            
            networkMgr.OnCampBattleReportResSuccessed += UpdateList;
            networkMgr.OnCampBattleReportSync += AddReport;
        }
    }

    public override void Exit()
    {
        base.Exit();

        var networkMgr = Kernel<NetworkManager>.Instance();
        if (networkMgr != null)
        {
            networkMgr.OnCampBattleReportResSuccessed -= UpdateList;
            networkMgr.OnCampBattleReportSync -= AddReport;
        }
    }

    public void OnClickBack()
    {
        if (_windowCamp != null)
        {
            _windowCamp.SwitchSubPage(WindowCamp.eSubPage.MAIN);
        }
    }

    void AddReport(CampBattleReport newReport)
    {
        if (mContainer == null)
        {
            return;
        }

        if (mUnitpfb != null)
        {
            var tempObj = Instantiate(mUnitpfb) as GameObject;
            tempObj.SetActive(true);
            tempObj.transform.SetParent(mContainer);
            // Moving the new row to the first sibling and inserting it at index 0 together keep
            // the newest report on top and the list order matched to the child order.
            tempObj.transform.SetAsFirstSibling();
            var unitComp = tempObj.GetComponent<CampBattleReportUnit>();
            if (unitComp != null)
            {
                unitComp.Init(newReport);
                _currentUnitList.Insert(0, unitComp);
            }
        }
    }
    
    //历史列表
    void UpdateList(List<CampBattleReport> infoList)
    {
        if (mContainer == null)
        {
            return;
        }

        //已经实例化的复用
        int i = 0;
        // i advances only when a row is kept, because RemoveAt shifts the next row into slot i.
        // Example: 5 rows and 3 reports re-bind rows 0 to 2, then destroy rows 3 and 4. Rows whose
        // objects are already destroyed compare equal to null and are dropped without taking a
        // report.
        while (i < _currentUnitList.Count)
        {
            var unit = _currentUnitList[i];
            if (unit != null)
            {
                if (i < infoList.Count)
                {
                    unit.Init(infoList[i]);
                    ++i;
                }
                else
                {
                    DestroyImmediate(unit.gameObject);
                    _currentUnitList.RemoveAt(i);
                }
            }
            else
            {
                _currentUnitList.RemoveAt(i);
            }
        }

        //多余的实例化
        for (int j = _currentUnitList.Count; j < infoList.Count; ++j)
        {
            if (mUnitpfb != null)
            {
                var tempObj = Instantiate(mUnitpfb) as GameObject;
                tempObj.SetActive(true);
                tempObj.transform.SetParent(mContainer);
                var unitComp = tempObj.GetComponent<CampBattleReportUnit>();
                if (unitComp != null)
                {
                    unitComp.Init(infoList[j]);
                    _currentUnitList.Add(unitComp);
                }
            }
        }
    }
}
