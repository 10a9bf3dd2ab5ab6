/*
 * Lays out a vertical accordion of SideBarUnit children under this transform. One unit is tracked
 * as expanded, and its content pushes the units below it down. Units register through AddUnit,
 * which hooks their click event to OnClickUnit; a click folds the current unit at once and expands
 * the clicked one. An animated expand starts a coroutine that, one frame later, offsets the unit's
 * grid by its content height and sets IsMoving. Update then slides the grid toward TargetPos by
 * AnimSpeed per frame and relays out every unit, while folding has no animation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UiExtComponent
{
    /// <summary>
    /// 更多标签栏样式
    /// 主要包含以下功能:
    /// 1 slider 展开与收拢.
    /// 缩进是对比 上下级.
    /// 主要用法:
    /// 1.隐藏 成员唯一性 逻辑 全部关闭sideBar隐藏
    /// 2.selectChildBtn() 针对自身的节点 展开并选中隐藏
    /// 3.universeView 
    /// 
    /// 2016年11月30日17:54:10 修改Unit 的 Transisition 动画,以 localReaft上下移动 替代之前的unitSize变化
    /// </summary>
    public class SideBar : MonoBehaviour
    {
        public float AnimSpeed =1f;

        public bool IsMoving { get; private set; }

        public Vector2 m_unitSize = new Vector2(100, 100);
        /// <summary>
        /// 在普通状态下的间隔
        /// </summary>
        public Vector2 m_unitSpacing = Vector2.zero;
        /// <summary>
        /// 顶部 起始的padding
        /// </summary>
        public Vector2 m_unitPadding = Vector2.zero;
        [SerializeField]
        SideBarUnit _curExpandedUnit;
        public List<SideBarUnit> m_childUnits = new List<SideBarUnit>();

        private void Awake()
        {
            // Rebuilds the list from the children present at Awake, so whatever the inspector list
            // held is replaced by the actual hierarchy.
            m_childUnits.Clear();
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform tran = transform.GetChild(i);
                SideBarUnit unit = tran.GetComponent<SideBarUnit>();
                AddUnit(unit);
            }
        }
        /// <summary>
        /// 获取当前状态的unit
        /// </summary>
        /// <returns></returns>
        public SideBarUnit GetCurExpanedUnit() { return _curExpandedUnit; }

        /// <summary>
        /// 添加一个Unit
        /// </summary>
        /// <param name="tarUnit"></param>
        public void AddUnit(SideBarUnit tarUnit)
        {
            tarUnit.transform.SetParent(transform, false);
            tarUnit.SetSideBar(this);

            // Removing before adding keeps a single listener when the same unit is added more than
            // once.
            tarUnit.m_onClickLeft.m_OnClickEvent.RemoveListener(OnClickUnit);
            tarUnit.m_onClickLeft.m_OnClickEvent.AddListener(OnClickUnit);

            //传坐标有可能是在awake之前。所以要
            m_childUnits.Add(tarUnit);
            UpdateChildPosition();
        }

        public void RemoveUnit(SideBarUnit tarUnit, bool destroy = true)
        {
            // Detaching first matters because UpdateChildPosition walks transform children, and
            // Destroy only takes effect at the end of the frame.
            tarUnit.transform.SetParent(null, false);
            if (destroy)
            {
                GameObject.Destroy(tarUnit.gameObject);
            }
            m_childUnits.Remove(tarUnit);
            UpdateChildPosition();
        }

        public void RemoveAllUnit()
        {
            // Walks backward because each RemoveUnit call deletes from m_childUnits.
            for (int i = m_childUnits.Count - 1; i >= 0; --i)
            {
                RemoveUnit(m_childUnits[i], true);
            }
            _curExpandedUnit = null;

            //更新UI位置
            UpdateChildPosition();
        }
        /// <summary>
        /// 取消上一个Unit的 选中状态
        /// </summary>
        /// <param name="excludeBtn"></param>
        public void UnSelectLastBaseButton(BaseButton excludeBtn)
        {
            // Does nothing when the button is not inside a SideBarUnit; otherwise every other unit
            // turns all its members off.
            SideBarUnit unit = excludeBtn.GetComponentInParent<SideBarUnit>();
            if (unit != null)
            {
                for (int i = 0; i < m_childUnits.Count; i++)
                {
                    SideBarUnit element = m_childUnits[i];
                    if (element != unit)
                    {
                        element.SetAllMemberOff();
                    }
                }
            }
        }

        public void SelectChildBtn(BaseButton btn, bool anim = false)
        {
            SideBarUnit tarUnit = null;
            tarUnit = btn.GetComponentInParent<SideBarUnit>();
            if (tarUnit != null)
            {
                // If the button's unit is already the expanded one, it is not expanded again; only
                // the button is set on.
                if (_curExpandedUnit != null && _curExpandedUnit != tarUnit)
                {
                    _curExpandedUnit.SetAllMemberOff();
                    //收回去
                    Fold(_curExpandedUnit);
                    //更改选择
                    _curExpandedUnit.state = ButtonStateType.Normal;
                    Expand(tarUnit, anim);
                }
                else if (_curExpandedUnit == null)
                {
                    Expand(tarUnit, anim);
                }
                tarUnit.SetTargetOn(btn);
            }
        }

        /// <summary>
        /// 更新孩子节点的位置
        /// </summary>
        public void UpdateChildPosition()
        {
            // Example: padding.y 10, size.y 100, spacing.y 5, and the first unit expanded with
            // content height 200. The first unit sits at -10 and the second at -115 minus (200 -
            // grid y), so -115 while the grid starts at 200 and -315 once it reaches 0.
            Vector2 curPos = new Vector2(0, -m_unitPadding.y);//初始位置
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform tran = transform.GetChild(i);
                // Children without a SideBarUnit are still positioned, using the fixed unit
                // height.
                SideBarUnit unit = tran.GetComponent<SideBarUnit>();
                RectTransform trect = tran.GetComponent<RectTransform>();
                trect.anchoredPosition = curPos;
                //计算下一个的位置
                curPos.y -= m_unitSize.y + m_unitSpacing.y;
                if (unit == _curExpandedUnit)
                {
                    curPos.y -= unit.CurContentSize.y - unit.m_gridTrans.anchoredPosition.y ;
                }
            }
        }

        public void OnClickUnit(Object sender)
        {
            SideBarUnit unit = sender as SideBarUnit;
            // A unit whose animation state is already Expanded ignores the click. That state is
            // set only when an expand finishes, in ExpandInner's direct path or in Update.
            if (unit.m_curAnimState == SideBarUnitAnimState.Expanded)
            {
                return;
            }
            if (_curExpandedUnit != null)
            {
                Fold(_curExpandedUnit);
                _curExpandedUnit.state = ButtonStateType.Normal;
            }
            Expand(unit,true);
        }
        /// <summary>
        /// 直接根据指定孩子展开
        /// </summary>
        /// <param name="expandedUnit"></param>
        public void InitWithExpandUnit(SideBarUnit expandedUnit)
        {
            // Only the given unit is expanded, without animation; every other child is folded and
            // reset to Normal.
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform tran = transform.GetChild(i);
                SideBarUnit unit = tran.GetComponent<SideBarUnit>();
                if (unit != null)
                {
                    if (expandedUnit != unit)
                    {
                        Fold(unit);
                        unit.state = ButtonStateType.Normal;
                    }
                    else
                    {
                        Expand(unit,false);
                    }
                }
            }
        }

        /// <summary>
        /// 添加合适的孩子节点
        /// </summary>
        /// <param name="tarUnit"></param>
        /// <param name="childBtn"></param>
        /// <param name="isSelected"></param>
        public void AddChildToUnit(SideBarUnit tarUnit, BaseButton childBtn,bool isSelected = false)
        {
            if (tarUnit == null)
            {
                return;
            }
            // A unit without m_gridTrans silently gets no child.
            if (tarUnit.m_gridTrans != null)
            {
                tarUnit.AddChild(childBtn, isSelected);
            }
        }

        /// <summary>
        /// 清除指定父节点下的所有孩子节点
        /// </summary>
        /// <param name="tarUnit"></param>
        public void ClearChildInUnit(SideBarUnit tarUnit)
        {
            if (tarUnit == null)
            {
                return;
            }
            if (tarUnit.m_gridTrans != null)
            {
                tarUnit.ClearAllChildren();
            }
        }
        /// <summary>
        /// 根据指定父InsKey 节点添加到孩子节点
        /// </summary>
        /// <param name="unitKey"></param>
        /// <param name="childTag"></param>
        /// <param name="isSelected"></param>
        public void AddChildToUnit(int unitKey, BaseButton childTag, bool isSelected = false)
        {
            //这里如果通过id来找的话 那么 那么enum 名称一致要保证
            SideBarUnit unit = null;
            // Takes the first unit with a matching m_insKey; if none is found, it only logs an
            // error.
            for (int i = 0; i < m_childUnits.Count; i++)
            {
                SideBarUnit element = m_childUnits[i];
                if (element.m_insKey == unitKey)
                {
                    unit = element;
                    break;
                }
            }
            if (unit == null)
            {
                MyDebug.LogError(string.Format("没有找到指定InsKey[{0}]的SideBarUni", unitKey));
                return;
            }
            AddChildToUnit(unit, childTag, isSelected);
        }

        //--工具函数
        /// <summary>
        /// 展开某个节点
        /// 注意切换的时候收回上次的Expended
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="anim"></param>
        public void Expand(SideBarUnit unit, bool anim = true)
        {
            // ExpandInner runs as a coroutine, so with animation the grid offset and IsMoving are
            // set only after one frame.
            StartCoroutine(ExpandInner(unit, anim));
        }
        public void Fold(SideBarUnit unit)
        {
            FoldInner(unit);
        }

        /// <summary>
        /// 展开子节点的协同
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="anim"></param>
        /// <returns></returns>
        IEnumerator<SideBarUnit> ExpandInner(SideBarUnit unit, bool anim)
        {
            //打开内容窗口
            unit.m_contentViewWindow.gameObject.SetActive(true);
            if (anim)
            {
                unit.TargetState = SideBarUnitAnimState.Expanded;
                unit.state = ButtonStateType.Selected;
                _curExpandedUnit = unit;
                // Waits one frame before the grid is offset; the enumerator's element type plays
                // no part, and StartCoroutine accepts it as a plain enumerator.
                yield return null;
                //重新定位
                unit.m_gridTrans.anchoredPosition = new Vector2(0, unit.CurContentSize.y);
                // With the grid starting at CurContentSize.y and TargetPos at zero, the content
                // slides in while the gap below the unit grows from 0 to its full height.
                unit.TargetPos = Vector2.zero;
                IsMoving = true;
            }
            else
            {
                //直接设定孩子的位置
                unit.m_gridTrans.anchoredPosition = Vector2.zero;
                // Without animation the grid is placed at rest, the state is committed and the
                // layout is updated at once.
                unit.m_curAnimState = SideBarUnitAnimState.Expanded;
                IsMoving = false;
                unit.state = ButtonStateType.Selected;
                _curExpandedUnit = unit;
                UpdateChildPosition();
            }
        }

        void FoldInner(SideBarUnit unit)
        {
            // A unit whose content window is already hidden is left untouched.
            if (!unit.m_contentViewWindow.gameObject.activeSelf)
            {
                return;
            }

            unit.TargetState = SideBarUnitAnimState.Folded;
            // Folding is immediate: the target and current states both become Folded.
            unit.m_curAnimState = unit.TargetState;
            IsMoving = false;
            unit.m_contentViewWindow.gameObject.SetActive(false);
            // Parking the grid at CurContentSize.y matches the start point that an animated expand
            // uses.
            unit.m_gridTrans.anchoredPosition = new Vector2(0, unit.CurContentSize.y);
        }

        private void Update()
        {
            if (IsMoving && _curExpandedUnit != null)
            {
                RectTransform trans = _curExpandedUnit.m_gridTrans;

                // Steps are AnimSpeed units per frame, not scaled by time; within one step the
                // grid snaps to TargetPos and the unit takes its TargetState. With AnimSpeed 1 and
                // content height 200, the slide takes 200 frames.
                if (Mathf.Abs((_curExpandedUnit.TargetPos - trans.anchoredPosition).y) <= AnimSpeed)
                {
                    trans.anchoredPosition = _curExpandedUnit.TargetPos;
                    _curExpandedUnit.m_curAnimState = _curExpandedUnit.TargetState;
                    IsMoving = false;
                }
                else
                {
                    trans.anchoredPosition += new Vector2(0, _curExpandedUnit.TargetPos.y < trans.anchoredPosition.y ? -AnimSpeed : AnimSpeed);
                }
                // Relays out every moving frame so the units below follow the sliding grid.
                UpdateChildPosition();
            }
        }
    }
}
