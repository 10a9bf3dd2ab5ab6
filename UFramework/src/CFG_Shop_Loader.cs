/*
 * Turns the shop config rows into an ID-keyed dictionary when OnLoaded runs and answers GetValue
 * with the matching row, or with null plus a logged error when the ID is unknown.
 */
using UFramework;
using UnityEngine;
using System.Collections.Generic;

public class CFG_Shop_Loader : ConfigLoaderT<CFG_Shop_ARRAY>
{
    public static readonly string resName = typeof(CFG_Shop).Name;
    private Dictionary<int, CFG_Shop> m_valueDic = new Dictionary<int, CFG_Shop>();

    public CFG_Shop_Loader() : base() { }

    protected override void OnLoaded(CFG_Shop_ARRAY table)
    {
        for (int i = 0; i < table.Items.Count; ++i)
        {
            // Only the first row per ID is kept; each later duplicate is logged and skipped,
            // leaving the earlier entry in place.
            if (m_valueDic.ContainsKey(table.Items[i].ID))
            {
                Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}", tableName, table.Items[i].ID));
                continue;
            }
            CFG_Shop item = table.Items[i];
            m_valueDic.Add(table.Items[i].ID, item);
        }


    }

    public CFG_Shop GetValue (int id)
    {
        if (m_valueDic.ContainsKey(id))
        {
            return m_valueDic[id];
        }
        
        Debug.LogError(string.Format("Failed to find value by id[{0}] in Shop.xls", id));
        return null;
	}
}
