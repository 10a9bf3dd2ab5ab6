/*
 * Drives a pre-battle screen where the player picks which generals go into battle. Init fills
 * MaxFighterCnt slots in _selectGeneralList, either with the first living generals or from an
 * existing WarReadyState. It records each slot's board position in _generalPosList and then builds
 * the scrolling roster. Clicking a roster unit adds it to the first empty slot or removes it, and
 * a card's take-off callback also removes it; both paths keep the card row and the roster
 * selection flags in step. OnClickAdjustComplete hands the slots and positions back to the state
 * machine and hides the screen.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UFramework;

public class FightGeneralChoose : MonoBehaviour
{
    public GameObject m_sv_1;
    public GameObject m_sv_2;
    public Transform m_svContent_1;
    public Transform m_svContent_2;
    public Object m_headPrefab_1;
    public Object m_headPrefab_2;

    /// <summary>
    /// Roster ordering: 0 keeps GetSortList order, 1 sorts by Translevel and 2 by JobType. It is
    /// remembered so that switching the view reapplies it.
    /// </summary>
    private int _sortTp = 0;
    /// <summary>
    /// Which scroll view is in use: 0 selects m_sv_1, m_svContent_1 and m_headPrefab_1, and 1
    /// selects the second set.
    /// </summary>
    private int _viewTp = 0;
    public GameObject m_foldedBtn;
    public GameObject m_expandedBtn;
    public GameObject m_bottomPanel;

    public List<GeneralCard> m_cardList = new List<GeneralCard>();
    /// <summary>
    /// One entry per battle slot, MaxFighterCnt of them once Init has run. Null marks an empty
    /// slot, and index i matches m_cardList[i].
    /// </summary>
    private List<GeneralLogic> _selectGeneralList = new List<GeneralLogic>();
    public WarReadyState _stateMachine                            = null;
    /// <summary>
    /// Board position key per card index, -1 when unplaced; passed to SyncFightGeneral alongside
    /// the slots.
    /// </summary>
    private List<int> _generalPosList = new List<int>();

    /// <summary>
    /// Pass a null stateMachine to auto-fill slots from the player's living generals. When
    /// Map.master is null, only the modes and the state machine are reset.
    /// </summary>
    public void Init(WarReadyState stateMachine, int warTId)
    {
        _viewTp = 0;
        _sortTp = 0;
        _stateMachine = stateMachine;

        Master player = Map.master;
        if (player == null)
        {
            return;
        }
        CFG_War warConf = Kernel<ConfigLoaderManager>.Instance().GetWarConfig(warTId);

        // Both lists are rebuilt rather than cleared, so each Init starts from a blank selection.
        _generalPosList = new List<int>();
        _selectGeneralList = new List<GeneralLogic>();
        for (int i = 0; i < m_cardList.Count; ++i)
        {
            _generalPosList.Add(-1);
        }
        List<GeneralLogic> generalList = new List<GeneralLogic>();
        if (stateMachine == null)
        {
            generalList = player.GetGeneralLogicDic.GetSortList();
            if (warConf == null)
            {
                MyDebug.LogError(string.Format("打开出站武将选择界面时, 没有找到对应的战棋配置[{0}]", warTId));
                return;
            }
            // j is shared across slots, so each living general fills at most one slot. For
            // example, sorted [A dead, B, C] with MaxFighterCnt 3 gives [B, C, null].
            int j = 0;
            for (int i = 0; i < warConf.MaxFighterCnt; ++i)
            {
                _selectGeneralList.Add(null);

                for (; j < generalList.Count; ++j)
                {
                    var general = generalList[j];
                    if (general.IsDead() == false)
                    {
                        _selectGeneralList[i] = general;
                        ++j;
                        break;
                    }
                }
            }
        }
        else
        {
            // Slots beyond the state machine's m_fightGenerals, or holding null, stay empty. The
            // others are resolved to this player's GeneralLogic by instance id.
            for (int i = 0; i < warConf.MaxFighterCnt; ++i)
            {
                if (i >= stateMachine.m_fightGenerals.Count ||
                stateMachine.m_fightGenerals[i] == null)
                {
                    _selectGeneralList.Add(null);
                    continue;
                }
                var general=player.GetGeneralLogicDic.GetValueT(stateMachine.m_fightGenerals[i].instanceId);
                _selectGeneralList.Add(general);
            }
            // Maps each placed entity back to the slot holding the same instance id and stores its
            // position key there; entities with no matching slot are skipped.
            using (var enumerator = stateMachine.m_posGeneralDic.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<int, Entity> kv = enumerator.Current;
                    if (kv.Value == null)
                    {
                        continue;
                    }
                    int idx = _selectGeneralList.FindIndex(a => (a != null && a.instanceId == kv.Value.instanceId));
                    if (idx >= 0)
                    {
                        _generalPosList[idx] = kv.Key;
                    }
                }
            }
        }

        // Cards at or past MaxFighterCnt are locked. Each card gets TakeOff, so removing a general
        // from a card updates the slots.
        for (int i = 0; i < m_cardList.Count; ++i)
        {
            GeneralCard card = m_cardList[i];
            card.TakeOffDelegate = TakeOff;
            card.SetLockState(i >= warConf.MaxFighterCnt);
            if (i < _selectGeneralList.Count)
            {
                card.SetGeneral(_selectGeneralList[i]);
            }
            else
            {
                card.SetGeneral(null);
            }
        }

        // In the state-machine path generalList is still empty here, so this call clears the
        // roster; UpdateSortSv then rebuilds it from a freshly read list.
        UpdateViewSv(_viewTp, generalList);
        UpdateSortSv(_sortTp);
    }

    /// <summary>
    /// Shows only the scroll view for viewTp and repopulates it in the current sort order.
    /// </summary>
    private void SetViewTp(int viewTp)
    {
        _viewTp = viewTp;
        m_sv_1.gameObject.SetActive(viewTp == 0);
        m_sv_2.gameObject.SetActive(viewTp == 1);
        UpdateSortSv(_sortTp);
    }

    /// <summary>
    /// Reuses the container's existing children in place, destroys those that are surplus or lack a
    /// GeneralChooseUnitBase, then instantiates headPrefab for the rest. A null list leaves the
    /// view untouched.
    /// </summary>
    private void UpdateViewSv(int viewTp, List<GeneralLogic> generalList)
    {
        if (generalList == null)
        {
            return;
        }

        Transform svContent = viewTp == 0 ? m_svContent_1 : m_svContent_2;
        Object headPrefab = viewTp == 0 ? m_headPrefab_1 : m_headPrefab_2;

        int i = 0;
        // i advances only when a child is kept; DestroyImmediate removes the child at once, so the
        // same index then points at the next child. For example, 5 children and 3 generals keeps
        // children 0 to 2 and destroys the other two.
        while (i < svContent.childCount)
        {
            Transform childTraf = svContent.GetChild(i);
            GeneralChooseUnitBase generalChooseUnit = childTraf.GetComponent<GeneralChooseUnitBase>();
            if (i >= generalList.Count)
            {
                GameObject.DestroyImmediate(childTraf.gameObject);
            }
            else if (generalChooseUnit == null)
            {
                GameObject.DestroyImmediate(childTraf.gameObject);
            }
            else
            {
                GeneralLogic general = generalList[i];
                // The sort number is 1-based, and the unit starts selected when its general
                // already occupies a slot.
                generalChooseUnit.Init(general.instanceId, i + 1, _selectGeneralList.Contains(general));
                generalChooseUnit.OnClickDelegate = OnClickUnit;
                ++i;
            }
        }

        // Adds only the shortfall, starting at the current child count.
        for (int j = svContent.childCount; j < generalList.Count; ++j)
        {
            GameObject childObj = Instantiate(headPrefab) as GameObject;
            childObj.transform.SetParent(svContent, false);
            GeneralChooseUnitBase generalChooseUnit = childObj.GetComponent<GeneralChooseUnitBase>();
            GeneralLogic general = generalList[j];
            generalChooseUnit.Init(general.instanceId, j + 1, _selectGeneralList.Contains(general));
            generalChooseUnit.OnClickDelegate = OnClickUnit;
        }
    }

    /// <summary>
    /// Reads a fresh list on each call. For 1 and 2 it sorts descending by Translevel or JobType;
    /// List.Sort is not stable, so generals with equal keys may change order between calls. Other
    /// values keep GetSortList order.
    /// </summary>
    private void UpdateSortSv(int sortTp)
    {
        Master player = Map.master;
        if (player == null)
        {
            return;
        }
        List<GeneralLogic> generalList = player.GetGeneralLogicDic.GetSortList();
        if (sortTp == 1)
        {
            generalList.Sort(delegate (GeneralLogic generalA, GeneralLogic generalB)
            {
                if (generalA.Attr.Translevel == generalB.Attr.Translevel)
                {
                    return 0;
                }
                else if (generalA.Attr.Translevel > generalB.Attr.Translevel)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            });
        }
        else if (sortTp == 2)
        {
            generalList.Sort(delegate (GeneralLogic generalA, GeneralLogic generalB)
            {
                if (generalA.GetConf().JobType == generalB.GetConf().JobType)
                {
                    return 0;
                }
                else if (generalA.GetConf().JobType > generalB.GetConf().JobType)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            });
        }
        UpdateViewSv(_viewTp, generalList);
    }

    /// <summary>
    /// Showing the panel also shows the folded button and hides the expanded one, and hiding it
    /// does the reverse; unassigned objects are skipped.
    /// </summary>
    public void OnClickSetBottomPanelViewable(bool viewable)
    {
        if (m_bottomPanel != null)
        {
            m_bottomPanel.SetActive(viewable);
        }

        if (m_foldedBtn != null)
        {
            m_foldedBtn.SetActive(viewable);
        }

        if (m_expandedBtn != null)
        {
            m_expandedBtn.SetActive(!viewable);
        }
    }

    public void OnClickViewBtn(int viewTp)
    {
        SetViewTp(viewTp);
    }

    /// <summary>
    /// These callbacks act only when a toggle is switched on, so the off event from the previously
    /// active toggle does not cause a second rebuild.
    /// </summary>
    public void OnSortToggle1ValueChanged(bool changed)
    {
        if (changed)
        {
            _sortTp = 0;
            UpdateSortSv(0);
        }
    }
    public void OnSortToggle2ValueChanged(bool changed)
    {
        if (changed)
        {
            _sortTp = 1;
            UpdateSortSv(1);
        }
    }
    public void OnSortToggle3ValueChanged(bool changed)
    {
        if (changed)
        {
            _sortTp = 2;
            UpdateSortSv(2);
        }
    }

    /// <summary>
    /// Frees the first slot holding this general and empties its card, then clears the selection
    /// flag on matching units in the visible roster. A general found in no slot changes nothing,
    /// and _generalPosList is left as it is.
    /// </summary>
    private void TakeOff(GeneralLogic general)
    {
        if (general == null)
        {
            MyDebug.LogError("不能下阵一个空武将");
            return;
        }
        int idx = -1;
        for (int i = 0; i < _selectGeneralList.Count; ++i)
        {
            if (_selectGeneralList[i] == general)
            {
                _selectGeneralList[i] = null;
                m_cardList[i].SetGeneral(null);
                idx = i;
                break;
            }
        }

        if (idx == -1)
        {
            return;
        }

        Transform svContent = _viewTp == 0 ? m_svContent_1 : m_svContent_2;
        for (int i = 0; i < svContent.childCount; ++i)
        {
            Transform childTraf = svContent.GetChild(i);
            GeneralChooseUnitBase generalChooseUnit = childTraf.GetComponent<GeneralChooseUnitBase>();
            if (generalChooseUnit.CurGeneral == general)
            {
                generalChooseUnit.SetSelectState(false);
            }
        }
    }
    /// <summary>
    /// Puts the general in the first empty slot, unlocking and filling that card, and marks
    /// matching roster units selected. When every slot is filled, nothing changes.
    /// </summary>
    private void TakeOn(GeneralLogic general)
    {
        if (general == null)
        {
            MyDebug.LogError("不能上阵一个空武将");
            return;
        }
        int idx = -1;
        for (int i = 0; i < _selectGeneralList.Count; ++i)
        {
            if (_selectGeneralList[i] == null)
            {
                _selectGeneralList[i] = general;
                m_cardList[i].SetLockState(false);
                m_cardList[i].SetGeneral(general);
                idx = i;
                break;
            }
        }

        if (idx == -1)
        {
            return;
        }

        Transform svContent = _viewTp == 0 ? m_svContent_1 : m_svContent_2;
        for (int i = 0; i < svContent.childCount; ++i)
        {
            Transform childTraf = svContent.GetChild(i);
            GeneralChooseUnitBase generalChooseUnit = childTraf.GetComponent<GeneralChooseUnitBase>();
            if (generalChooseUnit.CurGeneral == general)
            {
                generalChooseUnit.SetSelectState(true);
            }
        }
    }

    /// <summary>
    /// Dead generals cannot be toggled; a click removes a slotted general or adds an unslotted one.
    /// </summary>
    private void OnClickUnit(GeneralLogic general)
    {
        if (general.IsDead())
        {
            return;
        }
        if (_selectGeneralList.Contains(general))
        {
            TakeOff(general);
        }
        else
        {
            TakeOn(general);
        }
    }

    /// <summary>
    /// Refuses to finish with every slot empty. Without a state machine, the selection is not
    /// handed anywhere before the screen hides.
    /// </summary>
    public void OnClickAdjustComplete()
    {
        if (_selectGeneralList.TrueForAll(a => a == null))
        {
            MyDebug.LogError("至少得有一名武将上阵!");
            return;
        }

        if (_stateMachine != null)
        {
            _stateMachine.SyncFightGeneral(_selectGeneralList, _generalPosList);
        }
        gameObject.SetActive(false);
    }
}
