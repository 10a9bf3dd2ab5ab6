/*
 * Record of one camp battle report: a time value, the hero id and nickname, a state byte and lost
 * resource amounts. The constructor sets all of them once, and the private setters keep them fixed
 * from outside.
 */
using System;
using UFramework;

public class CampBattleReport
{
    public CampBattleReport(Int64 time, Int64 heroId, string name, Byte state, int[] lostResources)
    {
        Timing = time;
        HeroId = heroId;
        HeroNickname = name;
        State = state;
        LostResoucre = lostResources;
    }

    public Int64 Timing { get; private set; }
    public Int64 HeroId { get; private set; }
    public string HeroNickname { get; private set; }
    public Byte State { get; private set; }
    public int[] LostResoucre { get; private set; }
}
