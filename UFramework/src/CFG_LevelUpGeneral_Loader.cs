/*
 * Indexes general level-up rows by Level. In the same pass it records the levels flagged by
 * IsGrade and IsTransform, so they can be read without scanning the table.
 */
using System.Collections.Generic;
using UFramework;
using UnityEngine;

public class CFG_LevelUpGeneral_Loader : ConfigLoaderT<CFG_LevelUpGeneral_ARRAY>
{
	public static readonly string resName = "CFG_LevelUpGeneral";
	private Dictionary<int, CFG_LevelUpGeneral> m_valueDic = new Dictionary<int, CFG_LevelUpGeneral>();
	/// <summary>
	/// Holds the Level of the last accepted row with IsGrade == 1, and stays 0 if no row has the
	/// flag; TransformLevel follows the same rule for IsTransform.
	/// </summary>
	private int GradeLevel;
    private int TransformLevel;

	protected override void OnLoaded(CFG_LevelUpGeneral_ARRAY table)
	{
		for (int i = 0; i < table.Items.Count; i++)
		{
			if (m_valueDic.ContainsKey(table.Items[i].Level))
			{
				Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}", tableName, table.Items[i].Level));
				continue;
			}
			// The flags are checked after the duplicate test, so a repeated Level never changes
			// either value. Example: levels 10 and 20 both flagged give GradeLevel 20.
			if (table.Items[i].IsGrade == 1)
				GradeLevel = table.Items[i].Level;

			if (table.Items[i].IsTransform == 1)
				TransformLevel = table.Items[i].Level;

			CFG_LevelUpGeneral config = table.Items[i];
			m_valueDic.Add(table.Items[i].Level, config);
		}
	}

	public CFG_LevelUpGeneral GetValue(int lv)
	{
		if (m_valueDic.ContainsKey(lv))
			return m_valueDic[lv];
		Debug.LogError(string.Format("Failed to find value by id[{0}] in CFG_LevelUpGeneral.xls", lv));
		return null;
	}

	public int GetGradeLevel()
	{
		return GradeLevel;
	}
	public int GetTransformLevel()
	{
		return TransformLevel;
	}
    		
}
