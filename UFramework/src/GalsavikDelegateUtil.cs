/*
 * Declares callback signatures: one takes a string, the other a GameObject with optional pointer
 * event data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GalsavikDelegateUtil
{
    public delegate void StringDelegate(string arg);

    public delegate void VoidDelegate(GameObject go, PointerEventData eventData = null);

}
