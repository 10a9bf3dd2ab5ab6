// Stand-in for Unity's UnityEngine.UI.ScrollRect: moves its content by drags and normalized positions and reports the moves.
// The content is taken as laid out from the view's top-left corner (anchored position 0 shows its top-left), the usual set-up.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] RectTransform m_Content;
        [SerializeField] bool m_Horizontal = true;
        [SerializeField] bool m_Vertical = true;
        [SerializeField] RectTransform m_Viewport;
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        bool m_Dragging;
        Vector2 m_PrevPosition, m_PrevContentSize, m_PrevViewSize;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
        public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
        public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        protected RectTransform viewRect { get { return m_Viewport != null ? m_Viewport : transform as RectTransform; } }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(GetNormalizedPosition(0), GetNormalizedPosition(1)); }
            set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
        }

        public float horizontalNormalizedPosition
        {
            get { return GetNormalizedPosition(0); }
            set { SetNormalizedPosition(value, 0); }
        }

        public float verticalNormalizedPosition
        {
            get { return GetNormalizedPosition(1); }
            set { SetNormalizedPosition(value, 1); }
        }

        // How much of the content on this axis lies outside the view.
        float HiddenLength(int axis)
        {
            Vector2 c = m_Content.rect.size, v = viewRect.rect.size;
            return axis == 0 ? c.x - v.x : c.y - v.y;
        }

        // The content's lower edge on this axis, in the view's frame (the view's lower edge is 0).
        float ContentMin(int axis)
        {
            Vector2 p = m_Content.anchoredPosition;
            return axis == 0 ? p.x : viewRect.rect.height - m_Content.rect.height + p.y;
        }

        float GetNormalizedPosition(int axis)
        {
            float hidden = HiddenLength(axis), min = ContentMin(axis);
            if (hidden <= 0f) return min < 0f ? 1f : 0f;
            return (0f - min) / hidden;
        }

        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            float move = -value * HiddenLength(axis) - ContentMin(axis);
            if (Mathf.Abs(move) <= 0.01f) return;
            Vector2 p = m_Content.anchoredPosition;
            if (axis == 0) p.x += move; else p.y += move;
            m_Content.anchoredPosition = p;
        }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            if (!m_Horizontal) position.x = m_Content.anchoredPosition.x;
            if (!m_Vertical) position.y = m_Content.anchoredPosition.y;
            if (position != m_Content.anchoredPosition) m_Content.anchoredPosition = position;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            m_Dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left) return;
            SetContentAnchoredPosition(m_Content.anchoredPosition + eventData.delta);
        }

        // Unity lets the content spring back into the view after a drag; here it is put back at once.
        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            m_Dragging = false;
            if (m_Horizontal) SetNormalizedPosition(Mathf.Clamp01(GetNormalizedPosition(0)), 0);
            if (m_Vertical) SetNormalizedPosition(Mathf.Clamp01(GetNormalizedPosition(1)), 1);
        }

        // onValueChanged reports the normalized position once a frame whenever the content moved or a size changed.
        protected virtual void LateUpdate()
        {
            if (m_Content == null) return;
            Vector2 position = m_Content.anchoredPosition, contentSize = m_Content.rect.size, viewSize = viewRect.rect.size;
            if (position == m_PrevPosition && contentSize == m_PrevContentSize && viewSize == m_PrevViewSize) return;
            m_PrevPosition = position;
            m_PrevContentSize = contentSize;
            m_PrevViewSize = viewSize;
            m_OnValueChanged.Invoke(normalizedPosition);
        }
    }
}
