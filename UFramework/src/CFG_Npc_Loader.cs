/*
 * Indexes NPC rows by ID and runs Init on each accepted row before storing it. A repeated ID is
 * logged and skipped untouched, and GetValue logs and returns null for an ID it does not hold.
 */
using System.Collections.Generic;
using UFramework;
using UnityEngine;

public class CFG_Npc_Loader : ConfigLoaderT<CFG_Npc_ARRAY>
{
	public static readonly string resName = "CFG_Npc";
	private Dictionary<int, CFG_Npc> m_valueDic = new Dictionary<int, CFG_Npc>();
	protected override void OnLoaded(CFG_Npc_ARRAY table)
	{
		for (int i = 0; i < table.Items.Count; i++)
		{
			if (m_valueDic.ContainsKey(table.Items[i].ID))
			{
				Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}", tableName, table.Items[i].ID));
				continue;
			}
			CFG_Npc config = table.Items[i];
			config.Init();
			m_valueDic.Add(table.Items[i].ID, config);
		}
	}
	public CFG_Npc GetValue(int id)
	{
		if (m_valueDic.ContainsKey(id))
			return m_valueDic[id];
		Debug.LogError(string.Format("Failed to find value by id[{0}] in Npc.xls", id));
		return null;
	}
}
