/*
 * Indexes reward config rows by ID when the table loads and hands them out by ID, with a logged
 * error and null for unknown IDs.
 */
using UFramework;
using UnityEngine;
using System.Collections.Generic;

public class CFG_Rewards_Loader : ConfigLoaderT<CFG_Rewards_ARRAY>
{
    public static readonly string resName = typeof(CFG_Rewards).Name;
    private Dictionary<int, CFG_Rewards> m_valueDic = new Dictionary<int, CFG_Rewards>();

    public CFG_Rewards_Loader() : base() { }

    protected override void OnLoaded(CFG_Rewards_ARRAY table)
    {
        for (int i = 0; i < table.Items.Count; ++i)
        {
            CFG_Rewards item = table.Items[i];
            // The first row for an ID is kept; later duplicates are reported through MyDebug
            // instead of Debug and are not stored.
            if (!m_valueDic.ContainsKey(item.ID))
            {
                m_valueDic.Add(item.ID, item);
            }
            else
            {
                MyDebug.LogError("出现重复的Id ->" + (item.ID));
            }
        }
    }

    public CFG_Rewards GetValue (int id)
    {
        if (m_valueDic.ContainsKey(id))
        {
            return m_valueDic[id];
        }
        
        Debug.LogError(string.Format("Failed to find value by id[{0}] in MissionReward.xls", id));
        return null;
	}
}
