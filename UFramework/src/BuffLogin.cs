/*
 * Holds buffs in a MyDic keyed by each buff's InstanceId and Tid. It folds their effects into one
 * table of totals per effect type, in the shape BuffAttrs.SetEffectDic takes.
 */
using System;
using System.Collections.Generic;

public class BuffLogin
{
    public MyDic<ulong, int, Buff> mDic = new MyDic<ulong, int, Buff>(true);
    public static Action<ulong> OnChangeBuffAction;

    public BuffLogin()
    {
    }

    public void Add(Buff mbuff)
    {
        mDic.Add(mbuff.InstanceId, mbuff.Tid, mbuff);
    }

    public void Remove(ulong Id)
    {
        mDic.Rove(Id);
    }

    public void Remove(Buff mbuff)
    {
        Remove(mbuff.InstanceId);
    }

    /// <summary>
    /// Sums amounts per effect type across every buff from GetSortList. Example: one buff with
    /// (Atk, 10) and another with (Atk, 5), (Hit, 3) give {Atk: 15, Hit: 3}. With no buffs the
    /// table is empty.
    /// </summary>
    public Dictionary<eEffectType, int> GetDic()
    {
        List<Buff> List = mDic.GetSortList();
        Dictionary<eEffectType, int> Dic = new Dictionary<eEffectType, int>();
        for (int i = 0; i < List.Count; i++)
        {
            for (int j = 0; j < List[i].GetList.Count; j++)
            {
                if (Dic.ContainsKey(List[i].GetList[j].Key))
                {
                    Dic[List[i].GetList[j].Key] += List[i].GetList[j].Value;
                }
                else
                {
                    Dic.Add(List[i].GetList[j].Key, List[i].GetList[j].Value);
                }
            }
        }
        return Dic;
    }

    public void ReduceDuration()
    {
        
    }
}
