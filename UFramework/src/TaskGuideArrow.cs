/*
 * Turns a guide arrow toward the next place the master must reach for the tracked mission.
 * InitTask hooks the master's task changes and sets the current map id and then the tracked
 * mission id. Both setters read the mission config and ask TaskGuide.GetNextGateId for a route
 * step, and SetNewTarGet turns that step into NextPoint and IsShow. MyUpdate syncs the arrow's
 * visibility and hides it near the target; otherwise it rotates the arrow along the direction from
 * the name point to NextPoint. OnDestroy removes the task hook.
 */
using UnityEngine;
using UnityEngine.UI;
using UFramework;

public class TaskGuideArrow : MonoBehaviour
{
    public Transform mArrow;
    public Text mDistance;

    private Camera mCamera;
    private Transform tra;

    /// <summary>
    /// Map the route starts from; SetMapId ignores a value equal to the current one.
    /// </summary>
    private int MapId;
    /// <summary>
    /// Tracked mission id, where 0 means none.
    /// </summary>
    int TaskTargetId;

    bool IsShow = false;

    /// <summary>
    /// Target in world units: the mission's coordinates or a transfer gate's position.
    /// </summary>
    Vector2 NextPoint;

    /// <summary>
    /// Kept so the task hook can be removed on a later InitTask or on destroy.
    /// </summary>
    Master mTaskHero;

    /// <summary>
    /// Write-only. On a real change it recomputes the route for the tracked mission. An unfinished
    /// mission routes to TrackingId and a completed one to FinishTrackingId, and a non-positive map
    /// or tracking id hides the arrow.
    /// </summary>
    public int SetMapId
    {
        set
        {
            if (MapId == value)
            {
                return;
            }
            else
            {
                MapId = value;
            }
            // With no mission tracked, the arrow just stays hidden.
            if (TaskTargetId != 0)
            {
                CFG_Mission missionData = Kernel<ConfigLoaderManager>.Instance().GetMissionConfig(TaskTargetId);
                if (!Map.master.GetTask.GetMission(TaskTargetId).IsComplete)
                {
                    if (MapId <= 0 || missionData.TrackingId <= 0)
                    {
                        IsShow = false;
                        return;
                    }
                    int gate = TaskGuide.GetNextGateId(MapId, missionData.TrackingId);
                    SetNewTarGet(gate);
                }
                else
                {
                    if (MapId <= 0 || missionData.FinishTrackingId <= 0)
                    {
                        IsShow = false;
                        return;
                    }
                    int gate = TaskGuide.GetNextGateId(MapId, missionData.FinishTrackingId);
                    SetNewTarGet(gate);
                }
            }
            else
            {
                IsShow = false;
            }
        }
    }

    /// <summary>
    /// Stores the mission id and always recomputes the route, even when the id is unchanged. A
    /// mission missing from the master's task list takes the completed branch and routes to
    /// FinishTrackingId.
    /// </summary>
    int SetTaskMapId
    {
        set
        {
            TaskTargetId = value;
            if (TaskTargetId == 0)
            {
                IsShow = false;
                return;
            }
            CFG_Mission missionData = Kernel<ConfigLoaderManager>.Instance().GetMissionConfig(TaskTargetId);
            if (Map.master != null)
            {
                if (Map.master.GetTask.GetMission(TaskTargetId) != null && !Map.master.GetTask.GetMission(TaskTargetId).IsComplete)
                {
                    if (MapId <= 0 || missionData.TrackingId <= 0)
                    {
                        IsShow = false;
                        return;
                    }
                    int gate = TaskGuide.GetNextGateId(MapId, missionData.TrackingId);
                    SetNewTarGet(gate);
                }
                else
                {
                    if (MapId <= 0 || missionData.FinishTrackingId <= 0)
                    {
                        IsShow = false;
                        return;
                    }
                    int gate = TaskGuide.GetNextGateId(MapId, missionData.FinishTrackingId);
                    SetNewTarGet(gate);
                }
            }
        }
    }
    /// <summary>
    /// The gate value decides the target. 0 uses the mission's own coordinates for its current
    /// state. -1 hides the arrow. Any other value is looked up as a transfer gate config whose
    /// GatePos becomes NextPoint.
    /// </summary>
    void SetNewTarGet(int gate)
    {
        switch (gate)
        {
            case 0:
                {

                    IsShow = true;
                    CFG_Mission missionData = Kernel<ConfigLoaderManager>.Instance().GetMissionConfig(TaskTargetId);
                    if (Map.master != null && Map.master.GetTask.GetMission(TaskTargetId) != null)
                    {
                        if (!Map.master.GetTask.GetMission(TaskTargetId).IsComplete)
                        {
                            NextPoint = new Vector2(missionData.TrackingX, missionData.TrackingY);
                        }
                        else
                        {
                            NextPoint = new Vector2(missionData.FinishTrackingX, missionData.FinishTrackingY);
                        }
                    }
                }
                break;
            case -1:
                {

                    IsShow = false;
                }
                break;
            default:
                {
                    IsShow = true;
                    CFG_TransferGate gateConfig = Kernel<ConfigLoaderManager>.Instance().GetTransfergateConfig(gate);
                    NextPoint = gateConfig.GatePos;
                }
                break;
        }
    }
    /// <summary>
    /// The distance text is always hidden. A previous hero's hook is removed before the new one is
    /// added, so repeated calls do not subscribe twice.
    /// </summary>
    public void InitTask(Entity mEntity)
    {
        mDistance.gameObject.SetActive(false);
        if (mEntity is Master)
        {
            Master mHero = mEntity as Master;
            if (mTaskHero != null)
            {
                mTaskHero.GetTask.TaskCallBack -= TaskCallBack;
            }
            mHero.GetTask.TaskCallBack += TaskCallBack;
            mTaskHero = mHero;
            if (mHero != null)
            {
                tra = mHero.GetNamePoint();
                // MapId must be set before the mission id, because the mission setter needs it to
                // compute the route.
                this.SetMapId = Kernel<WorldManager>.Instance().map.mapConfig.MapID;
                Mission mission = mHero.GetTask.GetPointMission();
                if (mission != null)
                {
                    this.SetTaskMapId = mission.MissionId;
                }
                else
                {
                    this.SetTaskMapId = 0;
                }
            }
        }
    }
    /// <summary>
    /// Re-reads the pointed mission from Map.master and re-runs the mission setter.
    /// </summary>
    void TaskCallBack()
    {
        Mission mission = Map.master.GetTask.GetPointMission();
        if (mission != null)
        {
            this.SetTaskMapId = mission.MissionId;
        }
        else
        {
            this.SetTaskMapId = 0;
        }
    }
    void OnDestroy()
    {
        if (mTaskHero != null)
        {
            mTaskHero.GetTask.TaskCallBack -= TaskCallBack;
            mTaskHero = null;
        }
    }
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
        // The arrow's active state follows IsShow before the distance check can override it for
        // this pass.
        if (mArrow.gameObject.activeSelf != IsShow)
        {
            mArrow.gameObject.SetActive(IsShow);
        }
        if (tra == null && Map.master != null)
        {
            tra = Map.master.GetNamePoint();
        }
        if (IsShow)
        {

            // Distance is measured in x and y only. Example: NextPoint (10,5) with the name point
            // at (10,4.2) is 0.8 away, so the arrow is hidden.
            if (tra == null || Vector2.Distance(NextPoint, tra.position) <= 0.9)
            {
                mArrow.gameObject.SetActive(false);
                return;
            }
            else if (tra != null && mCamera != null)
            {
                mArrow.gameObject.SetActive(true);
                // Only the z angle changes, taken from the rotation that maps up onto Dir.
                // Example: Dir (1,0) gives z 270. The camera is only required to exist here and is
                // not used for the angle.
                var Dir = (NextPoint - (Vector2)tra.position).normalized;
                mArrow.eulerAngles = new Vector3(
                    mArrow.eulerAngles.x,
                    mArrow.eulerAngles.y,
                    Quaternion.FromToRotation(Vector2.up, Dir).eulerAngles.z);
            }
        }
    }
}
