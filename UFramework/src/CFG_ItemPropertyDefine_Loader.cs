/*
 * Loads item property definitions into a dictionary keyed by Id when the table arrives, then
 * answers lookups by Id through GetValue. A row whose Id already appeared is logged and dropped,
 * so the earliest row wins.
 */
using System.Collections.Generic;
using UFramework;
using UnityEngine;

public class CFG_ItemPropertyDefine_Loader : ConfigLoaderT<CFG_ItemPropertyDefine_ARRAY>
{
	public static readonly string resName = "CFG_ItemPropertyDefine";
	private Dictionary<int, CFG_ItemPropertyDefine> m_valueDic = new Dictionary<int, CFG_ItemPropertyDefine>();
	protected override void OnLoaded(CFG_ItemPropertyDefine_ARRAY table)
	{
		for (int i = 0; i < table.Items.Count; i++)
		{
			if (m_valueDic.ContainsKey(table.Items[i].Id))
			{
				Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}", tableName, table.Items[i].Id));
				continue;
			}
			CFG_ItemPropertyDefine config = table.Items[i];
			m_valueDic.Add(table.Items[i].Id, config);
		}
	}

	/// <summary>
	/// An unknown id produces a logged error and a null result, which callers need to handle.
	/// </summary>
	public CFG_ItemPropertyDefine GetValue(int id)
	{
		if (m_valueDic.ContainsKey(id))
			return m_valueDic[id];
		Debug.LogError(string.Format("Failed to find value by id[{0}] in CFG_ItemPropertyDefine.xls", id));
		return null;
	}
}
