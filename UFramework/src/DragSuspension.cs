/*
 * Calls SuspensionAction repeatedly while a drag hovers over this object. The first call comes
 * once the pointer has stayed longer than KeepSuspensionTime seconds, then one follows every
 * KeepSuspensionTime plus ContinuitySuspensionTime seconds. Enter and exit count only while
 * ItemForDrag.ISINDRAG is true, and each resets the timer.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class DragSuspension : MonoBehaviour, IPointerExitHandler, IPointerEnterHandler
{
    public float ContinuitySuspensionTime = 1f;
    public float KeepSuspensionTime = 0.5f;
    public Action<bool> SuspensionAction;
    /// <summary>
    /// Passed unchanged to SuspensionAction on every call.
    /// </summary>
    public bool IsNext = false;
    private float SuspensionTime = 0;
    private bool IsEnter = false;

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (ItemForDrag.ISINDRAG)
        {
            IsEnter = true;
            SuspensionTime = 0;
        }

    }
    public void OnPointerExit(PointerEventData eventData)
    {
        if (ItemForDrag.ISINDRAG)
        {
            IsEnter = false;
            SuspensionTime = 0;
        }
    }

    private void LateUpdate()
    {
        if (ItemForDrag.ISINDRAG && IsEnter)
        {
            SuspensionTime += Time.deltaTime;
            if (SuspensionTime > KeepSuspensionTime)
            {
                if (SuspensionAction != null)
                    SuspensionAction(IsNext);
                // Setting the timer negative adds the continuity delay. With 0.5 and 1, calls come
                // after about 0.5 s, 2 s and 3.5 s of hovering.
                SuspensionTime = -ContinuitySuspensionTime;
            }
        }
    }
}
