/*
 * Indexes general rows by ID and calls Init on each accepted row before storing it. It then
 * exposes a list of all stored rows through AllGeneralList. A duplicate ID is logged and skipped
 * before Init runs, so only the first row for an ID is initialized.
 */
using System.Collections.Generic;
using UFramework;
using UnityEngine;

public class CFG_General_Loader : ConfigLoaderT<CFG_General_ARRAY>
{
	public static readonly string resName = "CFG_General";
	private Dictionary<int, CFG_General> m_valueDic = new Dictionary<int, CFG_General>();
	/// <summary>
	/// Null until OnLoaded finishes; it is assigned only after the list is complete.
	/// </summary>
	public List<CFG_General> AllGeneralList { get; private set; }
	protected override void OnLoaded(CFG_General_ARRAY table)
	{
		for (int i = 0; i < table.Items.Count; i++)
		{
			if (m_valueDic.ContainsKey(table.Items[i].ID))
			{
				Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}", tableName, table.Items[i].ID));
				continue;
			}
			CFG_General config = table.Items[i];
			config.Init();
			m_valueDic.Add(table.Items[i].ID, config);
		}

		List<CFG_General> list = new List<CFG_General>();
		foreach (var item in m_valueDic.Values)
		{
			list.Add(item);
		}
		AllGeneralList = list;
	}
	public CFG_General GetValue(int id)
	{
		if (m_valueDic.ContainsKey(id))
			return m_valueDic[id];
		Debug.LogError(string.Format("Failed to find value by id[{0}] in General.xls", id));
		return null;
	}
}
