/*
 * Stores five fixed teams of five general ids each, plus the index of the active team. Filling a
 * team or switching the active index raises TeamCallBack. CurTeams returns the active team's array
 * itself, not a copy.
 */
using System;
using System.Collections.Generic;

public class TeamLogic
{
    private int Active;
    public Action TeamCallBack;
    private ulong[] Team1 = new ulong[5];
    private ulong[] Team2 = new ulong[5];
    private ulong[] Team3 = new ulong[5];
    private ulong[] Team4 = new ulong[5];
    private ulong[] Team5 = new ulong[5];

    public ulong[] GetTeams(int TeamId)
    {
        // Any id outside 0 to 4 falls back to the first team.
        switch (TeamId)
        {
            case 0:
                return Team1;
            case 1:
                return Team2;
            case 2:
                return Team3;
            case 3:
                return Team4;
            case 4:
                return Team5;
            default:
                return Team1;
        }
    }

    public ulong[] CurTeams()
    {
        return GetTeams(Active);
    }

    public void SetTeam(int TeamId,List<ulong> mList)
    {
        if (mList.Count > StringLeng.MAX_GROUP_FIGHTER_NUMBER)
        {
            MyDebug.LogError("队伍人数上限为5人");
            return;
        }
        ulong[] Teams = GetTeams(TeamId);
        for (int i = 0; i < Teams.Length; i++)
        {
            // Fills slots in list order and clears the rest to 0, so [7, 9] gives [7, 9, 0, 0, 0].
            // Longer lists are rejected above with a log.
            Teams[i] = i < mList.Count ? mList[i] : 0;
        }
        if (TeamCallBack != null)
        {
            TeamCallBack();
        }
    }

    public int ActiveId
    {
        get { return Active; }
        set {
            // Only a real change raises the callback, while SetTeam raises it every time.
            if (Active != value)
            {
                Active = value;
                if (TeamCallBack != null)
                {
                    TeamCallBack();
                }
            }
            
        }
    }
}
