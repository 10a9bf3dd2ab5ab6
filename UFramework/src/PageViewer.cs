/*
 * Pages through a row of child objects, placed side by side under m_containerTrans and viewed by
 * an orthographic camera shown through m_rawimage, by dragging or by calls. _referX holds the
 * scroll offset in RawImage pixels; drags and DOTween tweens change it, and each frame Update
 * converts it to world units through _ratio. On drag end, ScrollToNext or ScrollToPrev,
 * ScrollInner tweens _referX to a page boundary in 0.5 s and then invokes _afterScrollListener
 * with the page index, which also updates CurDisplayedIdx. Awake sets _viewWidth and _ratio, so it
 * must run before any paging.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PageViewer : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler
{

	public Transform m_containerTrans;

	public Camera m_camera;

	public RawImage m_rawimage;

	public int CurDisplayedIdx => _curDisplayedIdx;

    public bool m_CanDrag = false;

	public int UnitCnt;

	public float m_unitOffset;

	private float _ratio;

	private float _referX;

	private float _tarX;

	private Tweener _tweener;

	private System.Action<int> _afterScrollListener;

	private int _curDisplayedIdx;

	private float _viewWidth=480;

    public bool IsElasticity = true;

    private void Awake()
	{
		_viewWidth = m_rawimage.rectTransform.sizeDelta.x;
		// Pixels to world units: one page of _viewWidth pixels maps to one camera width (2 *
		// orthographicSize) plus m_unitOffset, the same spacing AppendChild uses; for example
		// orthographicSize 5, offset 2 and width 480 give 12/480 = 0.025.
		_ratio = (m_camera.orthographicSize*2+m_unitOffset) / _viewWidth;
		
		_referX = 0;

		// Built-in listener that keeps _curDisplayedIdx in step with the page last reached.
		_afterScrollListener += (idx) =>
		{
			_curDisplayedIdx = idx;
		};
	}

	public void AppendChild(GameObject child)
	{
		int childCnt = m_containerTrans.childCount;
		child.transform.SetParent(m_containerTrans,false);
		// Each child sits one camera width plus m_unitOffset to the right of the previous one, so
		// the n-th is at n times that spacing.
		child.transform.localPosition = new Vector3(childCnt * (m_camera.orthographicSize * 2 + m_unitOffset), 0,0);
		child.transform.localScale = Vector3.one;
		++UnitCnt;
	}

	public void RemoveAllChildren()
	{
		for (int idx = m_containerTrans.childCount-1; idx >= 0; --idx)
		{
			var childTrans = m_containerTrans.GetChild(idx);
			// Detached before Destroy so childCount drops at once, because Destroy only takes
			// effect at the end of the frame.
			childTrans.SetParent(null, false);
			UnityEngine.Object.Destroy(childTrans.gameObject);
		}

		UnitCnt = 0;
		_curDisplayedIdx = 0;
	}

	public GameObject GetChild(int idx)
	{
		if (idx < m_containerTrans.childCount)
		{
			return m_containerTrans.GetChild(idx).gameObject;
		}

		MyDebug.LogError($"PageViewer 调用函数GetChild时 索引越界:[{idx}]");
		return null;
	}
	
	/// <summary>
	/// 每次移动到正确的单元后调用
	/// </summary>
	/// <param name="cb"></param>
	public void RegisterStopedCallBack(System.Action<int> cb)
	{
		if (cb == null)
		{
			MyDebug.LogError("注册停止回调时, 回调函数不能为null!!");
			return;
		}
		this._afterScrollListener += cb;
	}

	public void UnRegisterStopedCallBack(System.Action<int> cb)
	{
		if (cb == null)
		{
			MyDebug.LogError("注销停止回调时, 回调函数不能为null!!");
			return;
		}
		this._afterScrollListener -= cb;
	}

	public void JumpTorUnit(int idx)
	{
		if (UnitCnt == 0)
		{
			return;
		}

		// Pages lie at 0, -480, -960 and so on in pixels; Update is called directly so the
		// container moves in this frame rather than the next.
		_referX = -idx*_viewWidth;
		Update();

		_afterScrollListener.Invoke(idx);
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
        if (!m_CanDrag)
            return;
		if (_tweener != null||UnitCnt==0)
		{
			_tweener.Kill();
			_tweener = null;
		}

		_referX += eventData.delta.x;
	}

	public void ScrollToNext()
	{
		if (_curDisplayedIdx == UnitCnt-1||UnitCnt==0)
		{
			return;
		}

		var tarIdx = _curDisplayedIdx + 1;
		ScrollInner(tarIdx, -tarIdx * _viewWidth);
	}

	public void ScrollToPrev()
	{
		if (_curDisplayedIdx == 0||UnitCnt==0)
		{
			return;
		}
		
		var tarIdx = _curDisplayedIdx - 1;
		ScrollInner(tarIdx, -tarIdx * _viewWidth);
	}
	
	public void OnDrag(PointerEventData eventData)
	{
        if (!m_CanDrag || UnitCnt == 0)
            return;
        // With IsElasticity the offset may overshoot by two pages on the left and by one page past
        // the last page on the right; without it, dragging stays between the first and the last
        // page.
        float maxLeftBorder = IsElasticity ? (2 * _viewWidth) : 0;
        float maxRightBorder = IsElasticity? -(UnitCnt) * _viewWidth:-(UnitCnt-1) * _viewWidth;
		_referX += eventData.delta.x;

		if (_referX >= maxLeftBorder)
		{
			_referX = maxLeftBorder;
		}
		else if(_referX <= maxRightBorder)
		{
			_referX = maxRightBorder;
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
        if (!m_CanDrag || UnitCnt == 0)
            return;
        _referX += eventData.delta.x;

		// Snapping works on the absolute offset and then restores the sign. With width 480 and
		// _referX -1100: v is 1100, currentPartial 2 and remainPartial 140, which is at most 240,
		// so the target is -960 and page 2; at -1300 the remainder of 340 selects page 3 at -1440.
		float v = Mathf.Abs(_referX);
		float negative = v / _referX;
		
		int currentPartial = (int)(v / _viewWidth);
		float remainPartial = v - currentPartial * _viewWidth;

		int tarIdx = currentPartial;
		
		// Overshoot on either side snaps back to the first or the last page.
		if (_referX >= 0)
		{
			_tarX = 0;
			tarIdx = 0;
		}
		else if(_referX <= - (UnitCnt-1) * _viewWidth)
		{
			_tarX = -(UnitCnt - 1) * _viewWidth;
			tarIdx = UnitCnt - 1;
		}
		else if (remainPartial <= _viewWidth * 0.5f)
		{
			_tarX = negative * (currentPartial * _viewWidth);
			tarIdx = currentPartial;
		}
		else
		{
			_tarX = negative * (currentPartial + 1) * _viewWidth;
			tarIdx = currentPartial + 1;
		}
	
		ScrollInner(tarIdx, _tarX);
	}

	void ScrollInner(int tarIdx, float tarX)
	{
		if (UnitCnt == 0)
		{
			return;
		}
		if (_tweener != null)
		{
			_tweener.Kill();
			_tweener = null;
		}
		// The tween animates _referX itself and Update then moves the container, so any earlier
		// tween is killed first to keep two tweens from writing the same value.
		_tweener = DOTween.To((val) => { _referX = val; }, _referX, tarX, 0.5f);
		_tweener.OnComplete(() =>
		{
			_tweener = null;
			// tarIdx is captured by the closure, so listeners get the page this tween was started
			// for.
			_afterScrollListener.Invoke(tarIdx);
		});
	}

	void Update()
	{
		var pos = m_containerTrans.localPosition;
		pos.x = _referX * _ratio;
		m_containerTrans.localPosition = pos;
	}
}
