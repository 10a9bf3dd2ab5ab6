/*
 * Lists camp entries by keeping one CampListUnit per CampFullInfo. Init requires a
 * List<CampFullInfo> as the first parameter and passes it to UpdateList. UpdateList reuses
 * existing units, destroys surplus ones and instantiates mUnitpfb under mContainer for the
 * remaining entries. Entering the window also closes WindowMapMain.
 */
using System;
using System.Collections.Generic;
using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class WindowCampList : WindowBase {

    public Transform mContainer;
    public UnityEngine.Object mUnitpfb;

    private List<CampListUnit> _currentUnitList = new List<CampListUnit>();

    public override bool Init(params object[] parms)
    {
        if (!base.Init(parms))
        {
            return false;
        }

        if (parms.Length < 1 || !(parms[0] is List<CampFullInfo>))
        {
            MyDebug.LogError(string.Format("打开窗口[{0}]必须传入参数: 营帐详细信息列表", m_name));
            return false;
        }

        List<CampFullInfo> infoList = parms[0] as List<CampFullInfo>;

        UpdateList(infoList);

        return true;
    }

    public override void Enter(bool isPlayAnim = true)
    {
        base.Enter(isPlayAnim);

        // 关闭主城界面
        UIManager ui = Kernel<UIManager>.Instance();
        if (ui != null)
        {
            ui.CloseWindow("WindowMapMain");
        }
    }

    public void OnClickClose()
    {
        Kernel<UIManager>.Instance().CloseWindow(m_name);
    }

    public void UpdateList(List<CampFullInfo> infoList)
    {
        if (mContainer == null)
        {
            return;
        }

        // i only advances when a unit is reused; a removal shifts the next unit into slot i. E.g.
        // 5 units and 3 infos: units 0 to 2 are re-initialised, then units 3 and 4 are destroyed
        // and removed.
        for (int i = 0;i < _currentUnitList.Count;)
        {
            CampListUnit unit = _currentUnitList[i];
            if (unit != null)
            {
                if (i < infoList.Count)
                {
                    unit.Init(infoList[i]);
                    ++i;
                }
                else
                {
                    GameObject.DestroyImmediate(unit.gameObject);
                    _currentUnitList.RemoveAt(i); 
                }
            }
            else
            {
                // Null entries are dropped without advancing i, so later units move down and are
                // matched to earlier infos.
                _currentUnitList.RemoveAt(i);
            }
        }

        // Starts at the count of units kept above, so with 3 units and 5 infos only infos 3 and 4
        // get new units.
        for (int i = _currentUnitList.Count;i < infoList.Count;++i)
        {
            if (mUnitpfb != null)
            {
                GameObject obj = GameObject.Instantiate(mUnitpfb) as GameObject;
                obj.SetActive(true);
                obj.transform.SetParent(mContainer);
                obj.transform.localScale = Vector3.one;
                CampListUnit unit = obj.GetComponent<CampListUnit>();
                if (unit != null)
                {
                    unit.Init(infoList[i]);
                    _currentUnitList.Add(unit);
                }
            }
        }
    }


}
