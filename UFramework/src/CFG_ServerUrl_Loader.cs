/*
 * Keeps the server-URL config rows in a dictionary keyed by ID, filled in OnLoaded, and returns
 * the row for an ID or null after logging a miss.
 */
using UFramework;
using UnityEngine;
using System.Collections.Generic;

public class CFG_ServerUrl_Loader : ConfigLoaderT<CFG_ServerUrl_ARRAY>
{
    public static readonly string resName = typeof(CFG_ServerUrl).Name;
    private Dictionary<int, CFG_ServerUrl> m_valueDic = new Dictionary<int, CFG_ServerUrl>();

    public CFG_ServerUrl_Loader() : base() { }

    protected override void OnLoaded(CFG_ServerUrl_ARRAY table)
    {
        for (int i = 0; i < table.Items.Count; ++i)
        {
            if (m_valueDic.ContainsKey(table.Items[i].ID))
            {
                Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}", tableName, table.Items[i].ID));
                continue;
            }
            CFG_ServerUrl item = table.Items[i];
            m_valueDic.Add(table.Items[i].ID, item);
        }


    }

    /// <summary>
    /// Checks ContainsKey before indexing so an absent id yields null instead of an exception;
    /// callers must test the result before using it.
    /// </summary>
    public CFG_ServerUrl GetValue (int id)
    {
        if (m_valueDic.ContainsKey(id))
        {
            return m_valueDic[id];
        }
        
        Debug.LogError(string.Format("Failed to find value by id[{0}] in ServerUrl.xls", id));
        return null;
	}
}
