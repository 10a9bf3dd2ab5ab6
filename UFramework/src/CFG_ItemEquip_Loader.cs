/*
 * Keeps equipment rows in a dictionary keyed by Id, filled once in OnLoaded and read by GetValue.
 */
using System.Collections.Generic;
using UFramework;
using UnityEngine;

public class CFG_ItemEquip_Loader : ConfigLoaderT<CFG_ItemEquip_ARRAY>
{
	public static readonly string resName = "CFG_ItemEquip";
	private Dictionary<int, CFG_ItemEquip> m_valueDic = new Dictionary<int, CFG_ItemEquip>();
	protected override void OnLoaded(CFG_ItemEquip_ARRAY table)
	{
		for (int i = 0; i < table.Items.Count; i++)
		{
			// Checking first avoids the exception Dictionary.Add throws on a duplicate key; the
			// duplicate is only logged.
			if (m_valueDic.ContainsKey(table.Items[i].Id))
			{
				Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}", tableName, table.Items[i].Id));
				continue;
			}
			CFG_ItemEquip config = table.Items[i];
			m_valueDic.Add(table.Items[i].Id, config);
		}
	}

	/// <summary>
	/// Returns null after logging when Id is absent.
	/// </summary>
	public CFG_ItemEquip GetValue(int Id)
	{
		if (m_valueDic.ContainsKey(Id))
			return m_valueDic[Id];
		Debug.LogError(string.Format("Failed to find value by Id[{0}] in CFG_ItemEquip.xls", Id));
		return null;
	}
}
