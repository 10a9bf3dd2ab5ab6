/*
 * Extends ScrollRect for a vertical grid list whose content holds a GridLayoutGroup. It keeps
 * m_list in step with the content's children, sizes the content from the count of active cells,
 * and links to a ScrollViewRect scroll bar. Start collects the existing children, sizes the
 * content and hooks OnValueChanged, which passes the normalized position to the bar; drags on the
 * bar set normalizedPosition back through Deviation. A drag that ends pulled past m_threshold
 * beyond the bottom or the top asks m_delegateTurnDown or m_delegateTurnUp whether to turn the
 * page, and a true answer resets the content to the top.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;


namespace UiExtComponent
{
	public class ExtScrollView:ScrollRect
    {
        public ExtScrollView() { }

        public delegate bool UpDelegate(ExtScrollView sv);

		public delegate bool DownDelegate(ExtScrollView sv);

		public ExtScrollView.UpDelegate m_delegateTurnUp;

        public ExtScrollView.DownDelegate m_delegateTurnDown;

        /// <summary>
        /// Overscroll, in normalized units, needed to trigger a page turn: with 0.3, a y at or
        /// below -0.3 or at or above 1.3.
        /// </summary>
        public float m_threshold = 0.3f;

        public ScrollViewRect m_ScrollViewRect;

        private Vector2 _curOffset = Vector2.zero;

        /// <summary>
        /// Can be set in the Inspector; otherwise Start takes it from content.
        /// </summary>
        [SerializeField]
        private GridLayoutGroup _group;

        public List<GameObject> m_list = new List<GameObject>();

        protected override void Start()
        {
            base.onValueChanged.AddListener(OnValueChanged);
            m_list.Clear();
            if (_group == null)
            {
                _group = content.GetComponent<GridLayoutGroup>();
            }
            // Children already in the grid are adopted so that m_list indices match sibling
            // indices.
            for (int i = 0; i < _group.transform.childCount; i++)
            {
                GameObject g = _group.transform.GetChild(i).gameObject;
                m_list.Add(g);
            }
            UpdateContentSize();

            if(m_ScrollViewRect !=null)
            {
                m_ScrollViewRect.Deviation = CallBackMoveBar;
            }
        }


		public void AppendChild(GameObject child)
        {
            child.transform.SetParent(content,false);
            child.transform.SetAsLastSibling();
            m_list.Add(child);
            UpdateContentSize();
            // New entries appear at the bottom, so the view follows them there.
            JumpToBottom();
        }

        public void InsertChild(GameObject child, int idx)
        {
            child.transform.SetParent(content, false);
            idx = Mathf.Max(idx, 0);
            // Clamped to 0 through childCount - 1 of the grid, so an out-of-range index lands at
            // one end.
            idx = Mathf.Min(idx, _group.transform.childCount-1);
            child.transform.SetSiblingIndex(idx);
            m_list.Insert(idx, child);
            UpdateContentSize();
        }

		public void RemoveLastChild()
        {
            if (_group.transform.childCount == 0)
            {
                MyDebug.LogWarning("no child can be removed in this content!!!!!!!!!!!!!!!");
                return;
            }
            RemoveChild(_group.transform.childCount - 1);
        }


		public void RemoveFirstChild()
        {
            if (_group.transform.childCount == 0)
            {
                Debug.LogWarning("no child can be removed in this content!!!!!!!!!!!!!!!");
                return;
            }
            RemoveChild(0);
        }

		public void RemoveChild(Transform childTrans)
		{
			// Finds the sibling index by identity; a transform that is not under content is
			// ignored.
			int idx = -1;
			for (int i = 0; i < content.transform.childCount; i++)
			{
				Transform tranxxx = content.transform.GetChild(i);
				if (tranxxx == childTrans)
				{
					idx = i;
					break;
				}
			}

			if (idx >= 0)
			{
				RemoveChild(idx);
			}
		}


		public void RemoveChild(int idx)
        {
            if (idx < 0 || idx >= _group.transform.childCount)
            {
                MyDebug.LogError(string.Format("wrong idx: {0} out of arr list, the child sum count is {1}",idx,_group.transform.childCount));
                return;
            }
            GameObject removed = content.transform.GetChild(idx).gameObject;
            // Detached first so the child count and the layout reflect the removal in this frame,
            // because Destroy waits until the end of the frame.
            removed.transform.SetParent(null, false);
            Destroy(removed);
            // m_list is kept parallel to the sibling order, so the same index is removed from it.
            m_list.RemoveAt(idx);
            UpdateContentSize();
        }

        void TurnToPrevPage(PointerEventData eventData)
        {
            if (m_delegateTurnUp != null && m_delegateTurnUp(this) == true)
            {
                // A true return means the page turned: the normal drag end runs, and then the
                // content is put back at the top.
                base.OnEndDrag(eventData);
                content.anchoredPosition = Vector2.zero;
            }
            else
            {
                base.OnEndDrag(eventData);
            }
        }

        void TurnToNextPage(PointerEventData eventData)
        {
            if (m_delegateTurnDown != null && m_delegateTurnDown(this) == true)
            {
                base.OnEndDrag(eventData);
                content.anchoredPosition = Vector2.zero;
            }
            else
            {
                base.OnEndDrag(eventData);
            }
        }

        void OnValueChanged(Vector2 offset)
        {
            _curOffset = offset;

            if (m_ScrollViewRect != null)
            {
                m_ScrollViewRect.Changed(_curOffset);
            }
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            if (_curOffset.y <= -m_threshold)
            {
                TurnToNextPage(eventData);
            }
            else if (_curOffset.y >= (m_threshold + 1))
            {
                TurnToPrevPage(eventData);
            }
            else
            {
                base.OnEndDrag(eventData);
            }
        }

        public void UpdateContentSize()
        {
            int colCnt = _group.constraintCount;
            int childCnt = 0;
            for (int idx = 0; idx < _group.transform.childCount; ++idx)
            {
                if (_group.transform.GetChild(idx).gameObject.activeSelf)
                {
                    childCnt += 1;
                }
            }
            
            // Height comes from rows of active cells: 7 active cells in 3 columns make 3 rows, and
            // with cell 100, spacing 10 and padding 5 + 5 the height is 10 + 110 * 3 - 10 = 330.
            float rowCnt = Mathf.Ceil((float)childCnt / colCnt);
            RectTransform selfRect = base.GetComponent<RectTransform>();
            // The width stays that of the scroll view itself.
            float width = selfRect.sizeDelta.x;
            float height = _group.padding.top + _group.padding.bottom + (_group.cellSize.y + _group.spacing.y) * rowCnt - _group.spacing.y;
            content.sizeDelta = new Vector2(width, height);
            // Content taller than the viewport is moved so its bottom lines up with the
            // viewport's; shorter content sits at zero.
            if (height > viewRect.rect.height)
            {
                SetContentAnchoredPosition(new Vector2(0, height - viewRect.rect.height));
            }
            else
            { 
                content.anchoredPosition = Vector2.zero;
            }
        }

        public void JumpToTop()
        {
            content.anchoredPosition = Vector2.zero;
        }

        public void JumpToBottom()
        {
            if (content.rect.height > viewRect.rect.height)
            {
                SetContentAnchoredPosition(new Vector2(0, content.rect.height - viewRect.rect.height));
            }
            else
            {
                SetContentAnchoredPosition(Vector2.zero);
            }
        }

        private void CallBackMoveBar(Vector2 v2)
        {
            // Setting the position raises onValueChanged, which moves the bar through Changed to
            // the same place again.
            normalizedPosition = v2;
        }

    }	
}
