/*
 * Keys player level-up rows by Level, so GetValue(lv) returns that level's row. Repeated levels
 * are logged and skipped, and a level with no row logs an error and returns null.
 */
using System.Collections.Generic;
using UFramework;
using UnityEngine;

public class CFG_LevelUpPlayer_Loader : ConfigLoaderT<CFG_LevelUpPlayer_ARRAY>
{
	public static readonly string resName = "CFG_LevelUpPlayer";
	private Dictionary<int, CFG_LevelUpPlayer> m_valueDic = new Dictionary<int, CFG_LevelUpPlayer>();
	protected override void OnLoaded(CFG_LevelUpPlayer_ARRAY table)
	{
		for (int i = 0; i < table.Items.Count; i++)
		{
			if (m_valueDic.ContainsKey(table.Items[i].Level))
			{
				Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}", tableName, table.Items[i].Level));
				continue;
			}
			CFG_LevelUpPlayer config = table.Items[i];
			m_valueDic.Add(table.Items[i].Level, config);
		}
	}
	public CFG_LevelUpPlayer GetValue(int lv)
	{
		if (m_valueDic.ContainsKey(lv))
			return m_valueDic[lv];
		Debug.LogError(string.Format("Failed to find value by id[{0}] in CFG_LevelUpPlayer.xls", lv));
		return null;
	}
}
