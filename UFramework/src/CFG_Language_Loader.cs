/*
 * Stores language rows by ID on load, so GetValue can fetch a row by its numeric ID. Duplicate IDs
 * are reported and ignored.
 */
using System.Collections.Generic;
using UFramework;
using UnityEngine;

public class CFG_Language_Loader : ConfigLoaderT<CFG_Language_ARRAY>
{
	public static readonly string resName = "CFG_Language";
	private Dictionary<int, CFG_Language> m_valueDic = new Dictionary<int, CFG_Language>();
	protected override void OnLoaded(CFG_Language_ARRAY table)
	{
		for (int i = 0; i < table.Items.Count; i++)
		{
			if (m_valueDic.ContainsKey(table.Items[i].ID))
			{
				Debug.LogErrorFormat (string.Format ("配置表[{0}]中配置了重复的数据！{1}", tableName, table.Items[i].ID));
				continue;
			}
			CFG_Language config = table.Items[i];
			m_valueDic.Add(table.Items[i].ID, config);
		}
	}
	public CFG_Language GetValue(int id)
	{
		if (m_valueDic.ContainsKey(id))
			return m_valueDic[id];
		// The miss message carries only the id, and the caller receives null.
		Debug.LogError(string.Format("Failed to find value by id[{0}]", id));
		return null;
	}
}
