/*
 * Places an NPC's name label over its map point and shows a task marker for that NPC. Init stores
 * the NPC's template id, point, camera and localized name, then hooks ShowTask to the master's
 * task callback; Remove unhooks it. MyUpdate finds a camera if one is missing, and otherwise
 * projects the point to the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapNpcHead : MonoBehaviour
{
    public Text mHeadName;
    private Camera mCamera;
    private Transform tra;
    private int Id;

    /// <summary>
    /// Markers indexed by the state that GetState returns for this NPC.
    /// </summary>
    public GameObject[] TaskTitle;

    public void Init(NpcInMap npc, Camera m_Camera)
    {
        Id = npc.m_NpcTid;
        tra = npc.Point;
        mCamera = m_Camera;
        mHeadName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(npc.Cfg.NameId);

        // The master's task object holds this delegate until Remove takes it off again.
        Map.master.GetTask.TaskCallBack += ShowTask;
        ShowTask();
    }

    /// <summary>
    /// On the call that finds the camera, the label is not moved; positioning starts on the next
    /// call.
    /// </summary>
    public void MyUpdate()
    {
        //查找video摄像机
        if (mCamera == null)
        {
            CameraController tCameraController = GameObject.FindObjectOfType<CameraController>();
            if (tCameraController != null)
            {
                mCamera = tCameraController.gameObject.GetComponent<Camera>();
            }
        }
        else
        {
            //将传入的坐标转为屏幕坐标
            this.transform.position = mCamera.WorldToScreenPoint(tra.position);
        }
    }

    public bool IsEqual(int npcid)
    {
        return Id == npcid;
    }
    void ShowTask()
    {
        for (int i = 0; i < TaskTitle.Length; i++)
        {
            TaskTitle[i].SetActive(false);
        }
        int rest = Map.master.GetTask.GetState(Id);
        // -1 leaves every marker off. Any other value is used directly as an index, so it must be
        // below TaskTitle.Length.
        if (rest != -1)
        {
            TaskTitle[rest].SetActive(true);
        }
    }
    public void Remove()
    {
        Map.master.GetTask.TaskCallBack -= ShowTask;
    }
}
