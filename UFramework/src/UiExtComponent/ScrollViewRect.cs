/*
 * Vertical scroll bar whose handle mRect moves between StartPoint at the top and EndPoint at the
 * bottom of this rect. Changed maps a normalized position from ExtScrollView onto the handle.
 * Dragging moves the handle to the pointer and reports the matching normalized position through
 * Deviation.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UiExtComponent
{
	public class ScrollViewRect : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
	{
		public RectTransform mRect;

		public float ThePercentage;

		public float StartPoint;

		public float EndPoint;

		public float Lengh;

		public Canvas m_Canvas;

        public System.Action<Vector2> Deviation;
        private float Cheap;

		protected void Start()
		{
			Cheap = mRect.sizeDelta.y / 2;

			if (m_Canvas == null)
			{
				m_Canvas = transform.GetComponentInParent<Canvas>();
			}

			// Handle range is this rect's top and bottom edges inset by half the handle height; a
			// bar 400 high with a handle 40 high gives 180 to -180, so Lengh is 360.
			StartPoint = gameObject.GetComponent<RectTransform>().sizeDelta.y / 2 - mRect.sizeDelta.y / 2;
			EndPoint = -gameObject.GetComponent<RectTransform>().sizeDelta.y / 2 + mRect.sizeDelta.y / 2;
			Lengh = Mathf.Abs(StartPoint - EndPoint);

			mRect.anchoredPosition = new Vector2(mRect.anchoredPosition.x, StartPoint);
		}

		public void Changed(Vector2 v2)
		{
			float num = v2.y;
			if (num < 0)
			{
				num = 0;
			}
			else if (num > 1)
			{
				num = 1;
			}
			// A y of 1 puts the handle at StartPoint and 0 puts it at EndPoint; with the example
			// above, 0.5 gives 0.
			mRect.anchoredPosition = new Vector2(mRect.anchoredPosition.x, StartPoint - (1f - num) * Lengh);
		}

		#region Drag handlers
		public void OnBeginDrag(PointerEventData eventData)
		{
		}


		void IDragHandler.OnDrag(PointerEventData eventData)
		{
			Vector2 pos = Input.mousePosition;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, Input.mousePosition, m_Canvas.worldCamera, out pos);
			pos = new Vector2(pos.x, pos.y + StartPoint);
			if (pos.y > StartPoint)
			{
				pos.y = StartPoint;
			}
			if (pos.y < EndPoint)
			{
				pos.y = EndPoint;
			}
			mRect.anchoredPosition = new Vector2(mRect.anchoredPosition.x, pos.y);

            if(Deviation!=null)
            {
                // Inverse of Changed: a handle at 180 reports 1 and at -180 reports 0.
                Deviation(new Vector2(0f, -(-pos.y + StartPoint) / Lengh + 1f));
            }

		}


		void IEndDragHandler.OnEndDrag(PointerEventData eventData)
		{
		} 
		#endregion


	}

}
