/*
 * Indexes formation rows by Id when the table loads. It keeps a dictionary for lookup by Id and a
 * list in table order for listing them all. A duplicate Id is logged and skipped, so the first row
 * with that Id is the one kept.
 */
using System.Collections.Generic;
using UFramework;
using UnityEngine;

public class CFG_Formation_Loader : ConfigLoaderT<CFG_Formation_ARRAY>
{
	public static readonly string resName = "CFG_Formation";
	private Dictionary<int, CFG_Formation> m_valueDic = new Dictionary<int, CFG_Formation>();
	private List<CFG_Formation> m_valueList = new List<CFG_Formation>();
	protected override void OnLoaded(CFG_Formation_ARRAY table)
	{
		for (int i = 0; i < table.Items.Count; i++)
		{
			if (m_valueDic.ContainsKey(table.Items[i].Id))
			{
				Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}", tableName, table.Items[i].Id));
				continue;
			}
			CFG_Formation config = table.Items[i];
			m_valueDic.Add(table.Items[i].Id, config);
			m_valueList.Add(config);
		}
	}

	public CFG_Formation GetValue(int id)
	{
		if (m_valueDic.ContainsKey(id))
			return m_valueDic[id];
		Debug.LogError(string.Format("Failed to find value by id[{0}] in Formation.xls", id));
		return null;
	}

	/// <summary>
	/// Returns the loader's own list, not a copy, so a caller that adds or removes entries changes
	/// what later calls see.
	/// </summary>
	public List<CFG_Formation> GetAllFormation()
	{
		return m_valueList;
	}
}
