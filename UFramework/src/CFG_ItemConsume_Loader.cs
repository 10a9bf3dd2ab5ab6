/*
 * Indexes item-consume rows by Id once the table loads, and logs and skips any repeated Id so the
 * first row stays. GetValue returns the stored row, or logs an error and returns null for an
 * unknown Id, so callers must check for null.
 */
using System.Collections.Generic;
using UFramework;
using UnityEngine;

public class CFG_ItemConsume_Loader : ConfigLoaderT<CFG_ItemConsume_ARRAY>
{
	public static readonly string resName = "CFG_ItemConsume";
	private Dictionary<int, CFG_ItemConsume> m_valueDic = new Dictionary<int, CFG_ItemConsume>();
	protected override void OnLoaded(CFG_ItemConsume_ARRAY table)
	{
		for (int i = 0; i < table.Items.Count; i++)
		{
			if (m_valueDic.ContainsKey(table.Items[i].Id))
			{
				Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}", tableName, table.Items[i].Id));
				continue;
			}
			CFG_ItemConsume config = table.Items[i];
			m_valueDic.Add(table.Items[i].Id, config);
		}
	}

	public CFG_ItemConsume GetValue(int id)
	{
		if (m_valueDic.ContainsKey(id))
			return m_valueDic[id];
		Debug.LogError(string.Format("Failed to find value by id[{0}] in CFG_ItemConsume.xls", id));
		return null;
	}
}
