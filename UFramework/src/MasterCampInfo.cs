/*
 * Keeps one camp's state: level, report and rob counts, day values, a seconds timer and lost
 * resources. Setters replace single fields. The static pair packs a map template id and a cell
 * into a 64-bit instance id and reads the cell back. Update adds frame time to the timer.
 */
using System;
using UnityEngine;

public class MasterCampInfo
{
    public MasterCampInfo(UInt64 campsiteId, Byte campLv, Int16 reportCnt, Int32 robYMD, Int32 robCnt, Int32 recvYMD, Int32 campTimer, Int32[] lostRes)
    {
        CampsiteInsId = campsiteId;
        CampLv = campLv;
        ReportCnt = reportCnt;
        RobYMD = robYMD;
        RobCount = robCnt;
        RecvYMD = recvYMD;
        CampSecTimer = campTimer;
        LostResources = lostRes;

        // 更新上次刷新抢夺次数的时间
        if (RobYMD != Utility.GetCustomTimeValue()) {
            // The rob count passed in is kept only when RobYMD equals the current
            // Utility.GetCustomTimeValue(); otherwise it starts at 0.
            RobCount = 0;
        }
    }

    public static UInt64 MakeInstanceId(Int32 mapTId, XY xy)
    {
        // Bits 32-55 hold the low 24 bits of mapTId, bits 16-31 the low 16 bits of X and bits 0-15
        // the low 16 bits of Y, with a fixed tag above them.
        return (7ul << 56) | ((ulong)mapTId & 0xFFFFFF) << 32 | (((ulong)xy.X & 0xFFFF) << 16 | (ulong)xy.Y & 0xFFFF);
    }

    public static XY GetXyByInsId(UInt64 insId)
    {
        // Only X and Y are recovered, as values from 0 to 65535, so a coordinate of -1 comes back
        // as 65535.
        var x = (Int32)(insId >> 16) & 0xFFFF;
        var y = (Int32)insId & 0xFFFF;
        return new XY(x, y);
    }

    public UInt64 CampsiteInsId { get; private set; }
    public Byte CampLv { get; private set; }
    public Int32 RobYMD { get; private set; }
    public Int32 RobCount { get; private set; }
    public Int32 RecvYMD { get; private set; }
    public float CampSecTimer { get; private set; }
    public Int32[] LostResources { get; private set; }
    public Int16 ReportCnt { get; private set; }

    public void ResetCampingTimer(int campTimer)
    {
        CampSecTimer = campTimer;
    }

    public void AddNewReport()
    {
        ReportCnt++;
    }

    public void ResetBattlerReport(Int16 cnt)
    {
        ReportCnt = cnt;
    }

    public void ResetLostResources(Int32[] lostRes)
    {
    }

    public void ResetCampsiteInstanceId(UInt64 campsiteInstanceId)
    {
        CampsiteInsId = campsiteInstanceId;
    }

    public void ResetRobCount(Int32 robcnt)
    {
        RobCount = robcnt;
    }

    public void Update(float deltaTime)
    {
        CampSecTimer += deltaTime;
    }
}
