/*
 * Shows a click marker. Awake starts an async load of the marker prefab. Update polls that load,
 * instantiates the prefab as a child, keeps its Radio and resets the marker to None. ShowType
 * switches the Radio and moves the marker, and the no-point style switches itself to None after
 * CloseTime seconds.
 */
using UnityEngine;

public class MousePoint : MonoBehaviour
{  
    Radio mRadio;

    /// <summary>
    /// Seconds a MoveNoPoint marker stays up before Update switches it to None.
    /// </summary>
    const float CloseTime = 1;
    
    bool IsNoPoint;
    float OpenTime;

    AssetBundleLoadAssetOperation m_bodyLoadOperation;

    public MousePoint()
    {

    }

    public void Awake()
    {
        m_bodyLoadOperation = Kernel<AssetBundleManager>.Instance().LoadAssetAsync("MousePoint", typeof(UnityEngine.Object));
        if (m_bodyLoadOperation == null)
        {
            MyDebug.LogError(string.Format("加载精灵失败！资源名为:[{0}]", "MousePoint"));
            return;
        }
    }

    public void ShowType(PointType type, Vector3 v3)
    {
        mRadio.SetRadio((int)type);

        switch (type)
        {
            case PointType.MoveNoPoint:
                transform.position = v3;
                IsNoPoint = true;
                // Restarts the timer, so each new no-point marker gets the full CloseTime.
                OpenTime = 0;
                break;

            case PointType.MovePoint:
                transform.position = v3;
                IsNoPoint = false;
                break;

            case PointType.None:
                IsNoPoint = false;
                break;
        }
    }

    void Update()
    {
        if (IsNoPoint)
        {
            OpenTime += Time.deltaTime;

            if (CloseTime <= OpenTime)
            {
                ShowType(PointType.None, transform.position);
            }
        }

        // Polled every frame. Once the load is done the operation is cleared, so the prefab is
        // instantiated only once.
        if (m_bodyLoadOperation != null && m_bodyLoadOperation.IsDone())
        {
            UnityEngine.Object prefab = m_bodyLoadOperation.GetAsset<UnityEngine.Object>();
            GameObject point = Instantiate(prefab) as GameObject;

            point.transform.SetParent(transform);

            mRadio = point.GetComponent<Radio>();

            //加载成功
            m_bodyLoadOperation = null;

            ShowType(PointType.None, transform.position);
        }
    }
}
