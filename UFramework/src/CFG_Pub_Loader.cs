/*
 * Maps pub config rows by their Id property in OnLoaded and returns a row by id from GetValue, or
 * null with a logged error if none matched.
 */
using UFramework;
using UnityEngine;
using System.Collections.Generic;

public class CFG_Pub_Loader : ConfigLoaderT<CFG_Pub_ARRAY>
{
    public static readonly string resName = typeof(CFG_Pub).Name;
    private Dictionary<int, CFG_Pub> m_valueDic = new Dictionary<int, CFG_Pub>();

    public CFG_Pub_Loader() : base() { }

    protected override void OnLoaded(CFG_Pub_ARRAY table)
    {
        for (int i = 0; i < table.Items.Count; ++i)
        {
            // This table keys on Id rather than ID; a repeated Id is logged and its later rows are
            // dropped.
            if (m_valueDic.ContainsKey(table.Items[i].Id))
            {
                Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}", tableName, table.Items[i].Id));
                continue;
            }
            CFG_Pub item = table.Items[i];
            m_valueDic.Add(table.Items[i].Id, item);
        }


    }

    public CFG_Pub GetValue (int id)
    {
        if (m_valueDic.ContainsKey(id))
        {
            return m_valueDic[id];
        }
        
        Debug.LogError(string.Format("Failed to find value by id[{0}] in Map.xls", id));
        return null;
	}
}
