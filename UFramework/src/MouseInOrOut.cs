/*
 * Forwards pointer enter and exit events on this UI object to MoveInAction and MoveOutAction,
 * doing nothing when a callback is unset.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class MouseInOrOut : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    public Action MoveInAction;
    public Action MoveOutAction;
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (MoveInAction != null)
            MoveInAction();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (MoveOutAction != null)
            MoveOutAction();
    }
}
