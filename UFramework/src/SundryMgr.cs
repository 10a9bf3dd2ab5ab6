/*
 * Keeps tavern recruitment data in memory and counts it down. Callers add PubTeam and SpecialPub
 * entries through AddTeamPub and AddSpecialPub and must call MyUpdate every frame. Once a second
 * it lowers each team's TimeOutSec and reports each change through RecruitCountDownCallBack. It
 * also lowers each special tavern's OverTime and drops entries that reach zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 花里胡哨的数据
/// </summary>
public class Sundry
{
    private List<PubTeam> mPubTeam = new List<PubTeam>();
    private List<SpecialPub> mSpecialPub = new List<SpecialPub>();
    
    private readonly float ExecutionTimeInterval = 1;
    private float mTimer;

    /// <summary>
    /// Called with the seconds left and the team's GrpId after each decrement, including the one
    /// that reaches 0.
    /// </summary>
    public Action<int,int> RecruitCountDownCallBack;

    public Sundry()
    {
        mTimer = ExecutionTimeInterval;
    }

    /// <summary>
    /// 获取酒馆(特殊)数据
    /// </summary>
    /// <param name="Id"></param>
    /// <returns></returns>
    public SpecialPub GetSpecialPub(int Id)
    {
        // Linear search returning the first match, so duplicates added later are never returned.
        for (int i = 0; i < mSpecialPub.Count; i++)
        {
            if (mSpecialPub[i].SpecialPubId==Id)
            {
                return mSpecialPub[i];
            }
        }
        return null;
    }
    
    /// <summary>
    /// 获取酒馆(普通)数据
    /// </summary>
    /// <param name="TeamId"></param>
    public PubTeam GetPubTeam(int TeamId)
    {
        for (int i = 0; i < mPubTeam.Count; i++)
        {
            if (mPubTeam[i].GrpId==TeamId)
            {
                return mPubTeam[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 每秒更新一次倒计时
    /// </summary>
    public void MyUpdate()
    {
        // Time accumulates per frame; on expiry the timer resets to a full second rather than
        // carrying the overshoot.
        mTimer -= Time.deltaTime;
        if (mTimer < 0)
        {
            for (int i = 0; i < mPubTeam.Count; i++)
            {
                // Teams at 0 are skipped, so a countdown from 3 ticks 2, 1, 0 and then stops.
                if (mPubTeam[i].TimeOutSec != 0)
                {
                    mPubTeam[i].TimeOutSec--;
                    if (RecruitCountDownCallBack != null)
                        RecruitCountDownCallBack(mPubTeam[i].TimeOutSec, mPubTeam[i].GrpId);
                }
            }

            for (int i = 0; i < mSpecialPub.Count; i++)
            {
                // An entry with OverTime 1 drops to 0 and is removed on this tick; one added with
                // 0 goes to -1 and is removed on the first tick.
                mSpecialPub[i].OverTime--;
                if (mSpecialPub[i].OverTime <= 0)
                {
                    mSpecialPub.RemoveAt(i);
                    // Stepping back keeps the element that slid into slot i from being skipped.
                    i--;
                }
            }

            mTimer = ExecutionTimeInterval;
        }
    }

    /// <summary>
    /// 发送请求时将数据添加到其中
    /// </summary>
    /// <param name="specialPub"></param>
    public void AddSpecialPub(SpecialPub specialPub,bool IsClear=false)
    {
        // IsClear replaces the whole list with this one entry; otherwise entries accumulate,
        // duplicates included.
        if (IsClear)
            mSpecialPub.Clear();

            mSpecialPub.Add(specialPub);
    }
    
    /// <summary>
    /// 发送请求时将数据添加到其中
    /// </summary>
    /// <param name="Team"></param>
    public void AddTeamPub(PubTeam Team,bool IsClear=false)
    {
        if (IsClear)
            mPubTeam.Clear();
            
            mPubTeam.Add(Team);
    }
}

/// <summary>
/// 特殊酒馆数据
/// </summary>
public class SpecialPub
{
    /// <summary>
    /// 酒馆Id
    /// </summary>
    public int SpecialPubId;
    
    /// <summary>
    /// 人物Id的集合
    /// </summary>
    public List<int> SpecialGeneral=new List<int>();
    
    /// <summary>
    /// 结束时间
    /// (还剩余的秒数)
    /// </summary>
    public int OverTime;

    /// <summary>
    /// 移除数据
    /// </summary>
    public void Remove()
    {
        SpecialPubId = 0;
        SpecialGeneral.Clear();
        OverTime = 0;
    }
}

/// <summary>
/// 分队，副将数据
/// </summary>
public class PubTeam
{
    /// <summary>
    /// 分队Id
    /// </summary>
    public int GrpId;
    /// <summary>
    /// 倒计时
    /// </summary>
    public int TimeOutSec;
}
