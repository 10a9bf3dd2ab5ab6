/*
 * A sidebar header button that owns a grid of child buttons and fits its content window to them.
 * Awake finds or creates the child BaseButtonGroup, caches the RectTransform, finds the parent
 * SideBar, and then sizes the content. AddChild and ClearAllChildren change the grid, resize it
 * through AdaptionContentSize, and ask the SideBar to lay out again only while this unit is the
 * one it reports as expanded. The pointer handlers drive the inherited button state. They treat
 * "selected" as "this is the SideBar's expanded unit", not as a stored flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

namespace UiExtComponent
{
    /// <summary>
    /// sideBarUnit 逻辑处理
    /// </summary>
    public class SideBarUnit : BaseButton
    {
        /// <summary>
        /// Only its RectTransform is used: AdaptionContentSize gives it the same size as the grid,
        /// so the visible window always matches the content.
        /// </summary>
        public Mask m_contentViewWindow;
        /// <summary>
        /// Its padding, cell size, spacing and the child count of its own transform are the inputs
        /// of the size calculation. AddChild parents to m_gridTrans, so the size follows added
        /// children only when both point at the same object.
        /// </summary>
        public GridLayoutGroup m_contentGridLayOut;
        public RectTransform m_gridTrans;

        public BaseButtonGroup m_childGroup;

        /// <summary>
        /// Hidden but serialized, and rebuilt from the grid on every AdaptionContentSize call, so
        /// any value saved in the scene is overwritten in Awake.
        /// </summary>
        [SerializeField, HideInInspector]
        Vector2 _curContentSize = Vector2.zero;

        /// <summary>
        /// Set in Awake from the nearest SideBar above this object if left empty, or by SetSideBar.
        /// Every null check on it below treats a missing bar as "not expanded".
        /// </summary>
        [SerializeField, HideInInspector]
        private SideBar _bar;

        [SerializeField, HideInInspector]
        public SideBarUnitAnimState m_curAnimState;
        RectTransform _trans;

        [HideInInspector]
        public Vector2 TargetPos = Vector2.zero;
        [HideInInspector]
        public SideBarUnitAnimState TargetState = SideBarUnitAnimState.Expanded;

        public Vector2 CurContentSize { get { return this._curContentSize; } }

        /// <summary>
        /// The order matters: the child group must exist before AddChild assigns it to children,
        /// and the size is computed last. m_contentGridLayOut and m_contentViewWindow have to be
        /// assigned, because AdaptionContentSize dereferences both without checks.
        /// </summary>
        private void Awake()
        {
            if (m_childGroup == null && m_gridTrans != null)
            {
                m_childGroup = this.m_gridTrans.gameObject.AddComponent<BaseButtonGroup>();
            }
            if (_trans == null)
            { 
                _trans = GetComponent<RectTransform>();
            }
            if (_bar == null)
            { 
                _bar = GetComponentInParent<SideBar>();
                if (_bar == null)
                {
                    MyDebug.LogError("SideBarUnit 父节点 没有发现 sidebar 脚本");
                }
            }
            this.m_selectStateEnable = true;
            AdaptionContentSize();
        }

        public void SetSideBar(SideBar bar)
        {
            // The bar is stored before reparenting, and worldPositionStays is false, so the unit
            // keeps its local layout values under the new parent.
            _bar = bar;
            transform.SetParent(bar.transform, false);
        }

        /// <summary>
        /// 将自适应调整写成函数,用的时候手动调整或者Awake直接判断
        /// </summary>
        public void AdaptionContentSize()
        {
            // Height is one column of cells. For example, top and bottom padding 10, cell height
            // 40, spacing 5 and three children give 10 + 10 + (40 + 5) * 2 + 40 = 150. With zero
            // children, Max(0, -1) and the conditional leave only the 20 of padding.
            _curContentSize = new Vector2();
            _curContentSize.y = m_contentGridLayOut.padding.top + //top padding
                m_contentGridLayOut.padding.bottom + //bot padding
                    (m_contentGridLayOut.cellSize.y + m_contentGridLayOut.spacing.y) * Mathf.Max(0, m_contentGridLayOut.transform.childCount - 1) +//spacing
                    (m_contentGridLayOut.transform.childCount > 0 ? m_contentGridLayOut.cellSize.y : 0f);//one cell

            // Width holds exactly one cell plus horizontal padding, whatever the grid's column
            // settings are.
            _curContentSize.x = m_contentGridLayOut.padding.left + m_contentGridLayOut.padding.right + m_contentGridLayOut.cellSize.x;

            var tarTrans = m_contentGridLayOut.GetComponent<RectTransform>();
            tarTrans.sizeDelta = _curContentSize;

            // The mask window gets the identical size, so an expanded unit shows the whole list
            // without scrolling.
            var contentViewTrans = m_contentViewWindow.GetComponent<RectTransform>();
            contentViewTrans.sizeDelta = _curContentSize;
        }

        /// <summary>
        /// Only the Disabled state blocks pointer handling; every other state, Selected included,
        /// lets events through.
        /// </summary>
        protected override bool IsEventEnable()
        {
            if (this.state == ButtonStateType.Disabled)
            {
                return false;
            }
            return true;
        }

        public void SetTargetOn(BaseButton childBtn)
        {
            // The group is looked up lazily, because AddChild can run before Awake or on a unit
            // whose m_gridTrans was not set. Without a group, the call logs and does nothing.
            if (this.m_childGroup == null)
            {
                this.m_childGroup = GetComponentInChildren<BaseButtonGroup>();
                if (this.m_childGroup == null)
                {
                    MyDebug.LogError("该SideBarUnit 并没有添加 BaseButtonGroup 脚本");
                    return;
                }
            }
            this.m_childGroup.SetTargetOn(childBtn);
        }

        public void SetAllMemberOff()
        {
            if (this.m_childGroup == null)
            {
                this.m_childGroup = GetComponentInChildren<BaseButtonGroup>();
                if (this.m_childGroup == null)
                {
                    MyDebug.LogError("该SideBarUnit 并没有添加 BaseButtonGroup 脚本");
                    return;
                }
            }
            this.m_childGroup.SetAllMemberOff();
        }

        /// <summary>
        /// The child is parented first so the size recount includes it, and its group is set before
        /// selection so SetTargetOn works on a group that already knows the child.
        /// </summary>
        public void AddChild(BaseButton childBtn, bool isSelected = false)
        {
            childBtn.transform.SetParent(m_gridTrans, false);
            childBtn.group = this.m_childGroup;

            this.AdaptionContentSize();
            if (isSelected)
            {
                this.SetTargetOn(childBtn);
            }
            else
            {
                // Unselected children are forced off explicitly, so a child prefab saved in a
                // selected state does not show as selected.
                childBtn.SetSelectedState(false);
            }
            // Only the expanded unit changes the sidebar's layout, so only then does the bar have
            // to move the units below it.
            if (_bar && _bar.GetCurExpanedUnit() == this)
            {
                _bar.UpdateChildPosition();
            }
        }

        public void ClearAllChildren()
        {
            // Children are collected before DetachChildren, because afterwards m_gridTrans no
            // longer lists them. Detaching makes childCount drop to zero at once, while Destroy
            // only takes effect at the end of the frame, so the resize below already sees an empty
            // grid.
            List<GameObject> gameObjList = new List<GameObject>();
            for (int i = 0; i < m_gridTrans.childCount; i++)
            {
                gameObjList.Add(m_gridTrans.GetChild(i).gameObject);
            }
            m_gridTrans.DetachChildren();
            for (int i = 0; i < gameObjList.Count; ++i)
            {
                GameObject.Destroy(gameObjList[i]);
            }
            this.AdaptionContentSize();
            if (_bar && _bar.GetCurExpanedUnit() == this)
            {
                _bar.UpdateChildPosition();
            }
        }

        /// <summary>
        /// Click clears the pressed flag and raises the left-click event with this unit, but leaves
        /// the visual state to OnPointerUp.
        /// </summary>
        public override void OnPointerClick(PointerEventData eventData)
        {
            if (IsEventEnable() && eventData.button == PointerEventData.InputButton.Left)
            {
                _isPointerDown = false;
                m_onClickLeft.m_OnClickEvent.Invoke(this);
            }
        }
        public override void OnPointerUp(PointerEventData eventData)
        {
            if (IsEventEnable() && eventData.button == PointerEventData.InputButton.Left)
            {
                _isPointerDown = false;
                bool isSelected = _bar != null && _bar.GetCurExpanedUnit() == this;

                // Release shows Selected only when the bar currently has this unit expanded; a
                // unit with no bar always returns to Normal.
                SetState(isSelected ? ButtonStateType.Selected : ButtonStateType.Normal);
            }
        }
        public override void OnPointerDown(PointerEventData eventData)
        {
            if (IsEventEnable() && eventData.button == PointerEventData.InputButton.Left)
            {
                _isPointerDown = true;
                SetState(ButtonStateType.Pressed);
            }
        }

        /// <summary>
        /// 鼠标进入
        /// </summary>
        /// <param name="eventData"></param>
        public override void OnPointerEnter(PointerEventData eventData)
        {
            // While Pressed nothing changes, so the pressed look survives enter and exit events.
            // Re-entering with the button still held shows Pressed again; plain hovering shows
            // HighLighted.
            if (IsEventEnable() && state != ButtonStateType.Pressed)//防止质感丢失
            {
                if (_isPointerDown)
                {
                    SetState(ButtonStateType.Pressed);
                }
                else
                {
                    SetState(ButtonStateType.HighLighted);
                }
            }
        }
        /// <summary>
        /// 鼠标离开
        /// </summary>
        /// <param name="eventData"></param>
        public override void OnPointerExit(PointerEventData eventData)
        {
            if (IsEventEnable() && state != ButtonStateType.Pressed)//防止质感丢失
            {
                // Reached only when the state is not Pressed. A still-held pointer leaves the unit
                // highlighted, while a released one falls back to Selected or Normal by the same
                // expanded-unit test as OnPointerUp.
                if (_isPointerDown)//点击过之后后
                {
                    SetState(ButtonStateType.HighLighted);
                }
                else
                {
                    bool isSelected = _bar != null && _bar.GetCurExpanedUnit() == this; 
                    SetState(isSelected ? ButtonStateType.Selected : ButtonStateType.Normal);
                }
            }
        }
    }
}
