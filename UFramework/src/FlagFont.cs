/*
 * Makes this object's renderer draw on the same sorting layer and sorting order as its parent's
 * renderer; Start applies this once, and Adjust can be called again whenever the parent's values
 * change.
 */
using UnityEngine;

public class FlagFont : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Adjust();
    }

    /// <summary>
    /// 调整该标记组件页面关系
    /// </summary>
    public void Adjust()
    {
        Transform obj_parent = transform.parent;
        var renderer_parent = obj_parent.GetComponent<Renderer>();
        var renderer = GetComponent<Renderer>();

        renderer.sortingLayerID = renderer_parent.sortingLayerID;
        renderer.sortingOrder = renderer_parent.sortingOrder;
    }
}
