/*
 * Handles a transfer gate on the map. Each frame it checks whether the master is within 0.7 units.
 * During automatic mission travel, it then either opens the gate window or sends the change-map
 * request. Apart from that, SetActive arms the gate, and OnMasterEnterGate fires when the master
 * arrives in range with this gate as the click target. The gate ignores direction changes and
 * draws on the Ground sorting layer.
 */
using UnityEngine;
using UFramework;
using System;

public class GateSprite : MapSprite
{
    public static Action<TransGate> OnMasterEnterGate = null;
    private bool IsEntered = false;
    private bool IsActiveAction = false;

    private bool EnterRange()
    {
        return Vector2.Distance(GetPosition(), Map.master.GetPosition())<=0.7f;
    }

    /// <summary>
    /// Returns itself unchanged, so the gate never turns.
    /// </summary>
    public override WorldSprite SetDirection(DirectionType dirTp)
    {
        return this;
    }

    protected override void Update()
    {
        base.Update();

        var result = EnterRange();


        Mission task = Map.master.GetTask.GetMission(Map.master.IsAutoMissonId);
        // Acts only during auto travel (a nonzero mission id) and while the master is in range.
        if (Map.master.IsAutoMissonId!=0&&result)
        {
            Entity en = Kernel<WorldManager>.Instance().map.GetEntity(entityID);
            if (en is TransGate)
            {
                TransGate gate = en as TransGate;
                // At the mission's tracking gate, the window opens and pathfinding stops;
                // returning here skips the click handling for this frame.
                if (gate.TransGateconf.ID== task.GetConf.TrackingGateId)
                {
                    Kernel<UIManager>.Instance().OpenWindow("WindowTransGate", new object[] { gate });
                    Map.master.StopAutoPathfinding();
                    return;
                }
                else if(gate.TransGateconf.ID == Map.master.AutoGate)
                {
                    // At the master's AutoGate, the map change is attempted; without a config for
                    // the target map, nothing more happens this frame.
                    Map.master.StopActiveMove();
                    int targetMap = gate.TransGateconf.TargetMapId;
                    CFG_Map conf = Kernel<ConfigLoaderManager>.Instance().GetMapConfig(targetMap);
                    if (conf==null)
                    {
                        return;
                    }
                    int visit = conf.VisistCondition;

                    // A nonzero VisistCondition must be in PassedWarSet. If it is not, the gate
                    // window, when open, shows language entry 11400122 and pathfinding stops.
                    if (visit!=0&&!Map.master.PassedWarSet.Contains((uint)visit))
                    {

                        var gateWindow = Kernel<UIManager>.Instance().GetWindow<WindowTransGate>("WindowTransGate");
                        if (gateWindow != null)
                        {
                            var lanConf = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400122);
                            gateWindow.SetTalk(lanConf);
                        }
                        Map.master.StopAutoPathfinding();

                        return;
                    }
                    // The request body is the target map id as a uint, then the target x and y as
                    // floats, sent as NmChangeMapReq.
                    PackageBody.Reset();
                    PackageBody.WriteUint((uint)targetMap);
                    PackageBody.WriteFloat(gate.TransGateconf.TargetPos.x);
                    PackageBody.WriteFloat(gate.TransGateconf.TargetPos.y);
                    Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmChangeMapReq);
                    
                    // No return follows, so the click handling below still runs this frame.
                    Map.master.Transmission();
                }
            }
        }

        if (IsEntered==result&&!IsActiveAction)
        {
            return;
        }

        // Leaving range only resets the flags; unlike entry, no event fires.
        if (IsEntered && IsEntered != result)
        {
            IsEntered = result;
            IsActiveAction = false;

            return;
        }

        IsEntered = result;
        if (Map.master.clickTarget != null && IsEntered && Map.master.clickTarget.instanceId==entityID&& IsActiveAction)
        {
            IsActiveAction = false;
            // With no handler the click is disarmed, but the click target stays set.
            if (OnMasterEnterGate != null)
            {
                Map.master.clickTarget = null;
                var ent = Kernel<WorldManager>.Instance().map.GetEntity(entityID);
                if (ent is TransGate)
                {
                    Map.master.StopActiveMove();
                    Map.master.clickTarget = null;
                    OnMasterEnterGate(ent as TransGate);
                }
                else
                {
                    MyDebug.LogError("这个不是传送门");
                }
            }
        }
    }

    protected override string SortingLyrName
    {
        get
        {
            return "Ground";
        }
    }
    public void SetActive()
    {
        IsActiveAction = true;
    }
}
