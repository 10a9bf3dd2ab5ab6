/*
 * Turns a press held longer than KeepTime into a drag of this UI item; shorter presses pass their
 * drag events on to m_ScrollRect so the list still scrolls. OnPointerDown records the press time.
 * Once KeepTime has passed, Update sets IsDrag and the static ISINDRAG, disables the BaseButton,
 * fires StartDragAction and starts loading the icon named by SetIconName. When loading is done it
 * spawns that icon under the enclosing WindowBase and keeps it at the mouse. OnEndDrag, also
 * reached from OnPointerUp, despawns the icon and reports the source and target through EndAction
 * when the drop lands on another ItemForDrag.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UiExtComponent;

public class ItemForDrag : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler,IDragHandler, IEndDragHandler, IPointerExitHandler
{
    public Action<GameObject,GameObject> EndAction;//拖拽的原始物体 拖到的放置的UI位置
    public Action StartDragAction;
    public Action EndDragAction;
    /// <summary>
    /// Seconds the pointer must stay down before Update switches to drag mode; with 0.5, a press at
    /// Time.time 3.0 becomes a drag on the first frame after 3.5.
    /// </summary>
    public float KeepTime = 0.5f;
    /// <summary>
    /// Static flag shared by every ItemForDrag: set when a long-press drag starts, cleared on
    /// pointer down and at the end of a drag.
    /// </summary>
    public static bool ISINDRAG = false;
    /// <summary>
    /// Time.time of the pointer down, or -1 when no long press is being timed; Update only checks
    /// the timer while this is positive.
    /// </summary>
    float StarTime = -1;
    BaseButton mButton;
    GameObject IconModel;
    private string IconName = string.Empty;
    /// <summary>
    /// Pending preload of the icon resource; Update polls it and spawns the icon once it reports
    /// done.
    /// </summary>
    private PoolResLoadOperation IconLoader;
    /// <summary>
    /// True once the long press has elapsed for this item; while false, drag events go to
    /// m_ScrollRect instead.
    /// </summary>
    public bool IsDrag;
    public ScrollRect m_ScrollRect;
    public void OnBeginDrag(PointerEventData eventData)
    {
        // A drag already in progress blocks both the item drag and the forwarding to the scroll
        // view.
        if (ISINDRAG)
            return;
        if (IsDrag == true)
        {
            ISINDRAG = true;
          
        }
        else
        {
            // Short press: hand the gesture to the scroll view so the list scrolls as usual.
            m_ScrollRect.OnBeginDrag(eventData);
        }
           
    }

    public void OnDrag(PointerEventData eventData)
    {
       
        if (IsDrag == true && ISINDRAG)
        {
            // The icon may still be loading, in which case there is nothing to move yet.
            if (IconModel != null)
                IconModel.transform.position = Input.mousePosition;
        }
        else
        {
            MyDebug.Log("move");
            m_ScrollRect.OnDrag(eventData);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (IsDrag == true && ISINDRAG)
        {
            ISINDRAG = false;
            if (IconModel != null)
            {
                // Returns the floating icon to the pool; clearing the reference keeps Update and
                // OnDrag from moving a despawned object.
                Kernel<MapPool>.Instance().DespawnObj(IconModel.transform);
                IconModel = null;
            }
            if (eventData.pointerCurrentRaycast.gameObject != null)
            {
                // Only a drop on another ItemForDrag counts; the icon's Image has raycastTarget
                // off, so this raycast finds the item under the icon.
                if (eventData.pointerCurrentRaycast.gameObject.GetComponent<ItemForDrag>() != null)
                {
                    if (EndAction != null)
                    {
                        EndAction(gameObject, eventData.pointerCurrentRaycast.gameObject);
                    }
                }

            }
            if (EndDragAction != null)
            {
                EndDragAction();
            }
        }
        
        // Called in both modes so the scroll view always gets an end event, including the one sent
        // from OnPointerUp.
        m_ScrollRect.OnEndDrag(eventData);
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // Fetched on each press so a plain click gets the button re-enabled, and Update can
        // disable it if the press turns into a drag.
        mButton = gameObject.GetComponent<BaseButton>();
        if (mButton != null)
            mButton.enabled = true;
        IsDrag = false;
        ISINDRAG = false;
        StarTime = Time.time;

    }
    #region 鼠标action
    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving the item cancels the long-press timer so no drag starts.
        StarTime = -1;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        StarTime = -1;
       // Ends the drag on release even when no drag event arrived, for example when the long press
       // fired but the pointer never moved.
       OnEndDrag(eventData);
    }
    #endregion

    private void Update()
    {
        if (StarTime > 0 && Time.time - StarTime > KeepTime)
        {
            IsDrag = true;
            if (StartDragAction != null)
            {
                StartDragAction();
            }
            if (mButton != null)
                mButton.enabled = false;
            ISINDRAG = true;
            // Reset so the drag start runs only once per press.
            StarTime = -1;
            // With no icon name nothing is loaded and any leftover icon is despawned; the drag
            // still runs without a visual.
            if (IconName == string.Empty)
            {
                if (IconModel != null)
                {
                    Kernel<MapPool>.Instance().DespawnObj(IconModel.transform);
                    IconModel = null;
                }
                return;
            }
            IconLoader = Kernel<MapPool>.Instance().PreLoadTempRes(IconName);
            if (IconModel != null)
            {
                Kernel<MapPool>.Instance().DespawnObj(IconModel.transform);
                IconModel = null;
            }
        }
        if (IsDrag == true && ISINDRAG && IconModel != null)
        {
            IconModel.transform.position = Input.mousePosition;
        }
        // Once loading is done, the icon is spawned only if the drag is still active; otherwise
        // the loader is just dropped.
        if (IconLoader != null && IconLoader.IsDone())
        {
            IconLoader = null;
            if (!IsDrag || !ISINDRAG)
                return;
            // Parented to the enclosing WindowBase so the icon is placed within the same window as
            // this item.
            Transform parent = gameObject.GetComponentInParent<WindowBase>().transform;
            if (parent == null)
            {
                MyDebug.LogError("一个UI为什么会没有在windowbase上？");
                return;
            }
            Transform itemT = Kernel<MapPool>.Instance().SpawnObj(IconName, parent);
            if (itemT)
            {
                IconModel = itemT.gameObject;
                IconModel.transform.position = Input.mousePosition;
                IconModel.transform.localScale = new Vector3(1,1,1);
                IconModel.transform.localRotation = Quaternion.identity;
                IconModel.transform.position = Input.mousePosition;
                var iconModelIcon = IconModel.GetComponent<Image>();
                if (iconModelIcon != null)
                {
                    // Keeps the icon under the pointer from blocking the raycast that OnEndDrag
                    // uses to find the drop target.
                    iconModelIcon.raycastTarget = false;
                }
            }
        }
    }

    /// <summary>
    /// Sets the pool resource name used for the drag icon; an empty string means no icon.
    /// </summary>
    public void SetIconName(string str)
    {
        IconName = str;
    }
}
