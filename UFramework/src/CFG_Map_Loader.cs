/*
 * Indexes map rows by MapID as the table loads, keeping the first row for any repeated MapID and
 * logging the rest. GetValue looks up a map by MapID and returns null after logging when none
 * matches.
 */
using System.Collections.Generic;
using UFramework;
using UnityEngine;

public class CFG_Map_Loader : ConfigLoaderT<CFG_Map_ARRAY>
{
	public static readonly string resName = "CFG_Map";
	private Dictionary<int, CFG_Map> m_valueDic = new Dictionary<int, CFG_Map>();
	protected override void OnLoaded(CFG_Map_ARRAY table)
	{
		for (int i = 0; i < table.Items.Count; i++)
		{
			if (m_valueDic.ContainsKey(table.Items[i].MapID))
			{
				Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}", tableName, table.Items[i].MapID));
				continue;
			}
			CFG_Map config = table.Items[i];
			m_valueDic.Add(table.Items[i].MapID, config);
		}
	}

	public CFG_Map GetValue(int id)
	{
		if (m_valueDic.ContainsKey(id))
			return m_valueDic[id];
		Debug.LogError(string.Format("Failed to find value by id[{0}] in Map.xls", id));
		return null;
	}
}
