/*
 * Builds a dictionary from tile-attribute config rows keyed by ID during OnLoaded; GetValue reads
 * it back by ID.
 */
using UFramework;
using UnityEngine;
using System.Collections.Generic;

public class CFG_TileAttr_Loader : ConfigLoaderT<CFG_TileAttr_ARRAY>
{
    public static readonly string resName = typeof(CFG_TileAttr).Name;
    private Dictionary<int, CFG_TileAttr> m_valueDic = new Dictionary<int, CFG_TileAttr>();

    public CFG_TileAttr_Loader() : base() { }

    protected override void OnLoaded(CFG_TileAttr_ARRAY table)
    {
        for (int i = 0; i < table.Items.Count; ++i)
        {
            // Rows repeating an ID are logged and dropped, so the earliest row for each ID is the
            // one returned.
            if (m_valueDic.ContainsKey(table.Items[i].ID))
            {
                Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}", tableName, table.Items[i].ID));
                continue;
            }
            CFG_TileAttr item = table.Items[i];
            m_valueDic.Add(table.Items[i].ID, item);
        }


    }

    /// <summary>
    /// An unknown id logs an error and yields null, which callers have to test for.
    /// </summary>
    public CFG_TileAttr GetValue (int id)
    {
        if (m_valueDic.ContainsKey(id))
        {
            return m_valueDic[id];
        }
        
        Debug.LogError(string.Format("Failed to find value by id[{0}] in TileAttr.xls", id));
        return null;
	}
}
