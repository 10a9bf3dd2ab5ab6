/*
 * Indexes player config rows by ID and, while loading, splits each row's comma-separated
 * HeadIconRes into its m_playerHeadRes list. Rows are fetched either by ID or as the first match
 * for a job and sex. Both lookups log an error and return null on a miss.
 */
using System;
using System.Collections.Generic;
using UFramework;
using UnityEngine;

public class CFG_Player_Loader : ConfigLoaderT<CFG_Player_ARRAY>
{
    public static readonly string resName = typeof(CFG_Player).Name;
    private Dictionary<int, CFG_Player> m_valueDic = new Dictionary<int, CFG_Player>();

    public CFG_Player_Loader() : base() { }

    protected override void OnLoaded(CFG_Player_ARRAY table)
    {
        for (int i = 0; i < table.Items.Count; ++i)
        {
            if (m_valueDic.ContainsKey(table.Items[i].ID))
            {
                Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}", tableName, table.Items[i].ID));
                continue;
            }
            CFG_Player item = table.Items[i];
            // A HeadIconRes that is the literal "null" or empty leaves m_playerHeadRes empty;
            // otherwise "a,b" adds "a" and "b", and a trailing comma adds an empty entry.
            if (!item.HeadIconRes.Equals("null")&&!string.IsNullOrEmpty(item.HeadIconRes))
            {
                string[] itemIcons = item.HeadIconRes.Split(',');
                for (int j = 0; j < itemIcons.Length; ++j)
                {
                    item.m_playerHeadRes.Add(itemIcons[j]);
                }
            }
            m_valueDic.Add(table.Items[i].ID, item);
        }


    }

    public CFG_Player GetValue (int id)
    {
        if (m_valueDic.ContainsKey(id))
        {
            return m_valueDic[id];
        }
        
        Debug.LogError(string.Format("Failed to find value by id[{0}] in Player.xls", id));
        return null;
	}

    /// <summary>
    /// Scans every row linearly; when several rows share job and sex, the first one met in
    /// dictionary enumeration order is returned.
    /// </summary>
    public CFG_Player GetValue(int job, int Sex)
    {
        foreach (var item in m_valueDic.Values)
        {
            if(item.Job==job&&item.Sex==Sex)
                return item;
        }
        
        Debug.LogError(string.Format("Failed to find value by job[{0}], Sex[{1}]   in Player.xls",job , Sex));
        return null;
    }
}
