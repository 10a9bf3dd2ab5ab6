/*
 * Stores rows by Id, adding a row only when its Id is new and otherwise logging the duplicate, so
 * the first row for each Id is kept. The duplicate message names the table by resName. GetValue
 * takes the Id under the parameter name type and returns null after logging when it is missing.
 */
using System.Collections.Generic;
using UFramework;
using UnityEngine;

public class CFG_OtherItem_Loader : ConfigLoaderT<CFG_OtherItem_ARRAY>
{
	public static readonly string resName = "CFG_OtherItem";
	private Dictionary<int, CFG_OtherItem> m_valueDic = new Dictionary<int, CFG_OtherItem>();
	protected override void OnLoaded(CFG_OtherItem_ARRAY table)
	{
		for (int i = 0; i < table.Items.Count; i++)
		{
			CFG_OtherItem config = table.Items[i];
			if (!m_valueDic.ContainsKey(config.Id))
				m_valueDic.Add(config.Id, config);
			else
				Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}", resName, config.Id));
		}
	}

	public CFG_OtherItem GetValue(int type)
	{
		if (m_valueDic.ContainsKey(type))
			return m_valueDic[type];
		Debug.LogError(string.Format("Failed to find value by id[{0}] in OtherItem.xls", type));
		return null;
	}
}
