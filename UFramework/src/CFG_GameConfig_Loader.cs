/*
 * Loads game config rows by Id and parses the comma-separated StrValue of selected rows into
 * square relationship matrices: 4x4 for elements, 7x7 for jobs and 6x6 for weapons. OnLoaded picks
 * the matrix and row from the entry's Id, AddArray fills that row, and the three getters read one
 * cell by casting both enum arguments to indices. A matrix row stays null until the entry for that
 * row has loaded.
 */
using System;
using System.Collections.Generic;
using UFramework;
using UnityEngine;

public class CFG_GameConfig_Loader : ConfigLoaderT<CFG_GameConfig_ARRAY>
{
	public static readonly string resName = "CFG_GameConfig";
	private Dictionary<int, CFG_GameConfig> m_valueDic = new Dictionary<int, CFG_GameConfig>();

	private int[][] elementArray = new int[4][];
	private int[][] JobArray = new int[7][];
	private int[][] WeaponArray = new int[6][];

	protected override void OnLoaded(CFG_GameConfig_ARRAY table)
	{
		for (int i = 0; i < table.Items.Count; i++)
		{
			if (m_valueDic.ContainsKey(table.Items[i].Id))
			{
				Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}", tableName, table.Items[i].Id));
				continue;
			}
			CFG_GameConfig config = table.Items[i];
			m_valueDic.Add(table.Items[i].Id, config);

			// Ids that match no case here are only stored in the dictionary.
			switch ((eGameConfig)config.Id)
			{
				case eGameConfig.GameConfigRestraintElement0:
					AddArray(0, ref elementArray, config.StrValue);
					break;
				case eGameConfig.GameConfigRestraintElement1:
					AddArray(1, ref elementArray, config.StrValue);
					break;
				case eGameConfig.GameConfigRestraintElement2:
					AddArray(2, ref elementArray, config.StrValue);
					break;
				case eGameConfig.GameConfigRestraintElement3:
					AddArray(3, ref elementArray, config.StrValue);
					break;

				case eGameConfig.GameConfigRestraintWeapon0:
					AddArray(0, ref WeaponArray, config.StrValue);
					break;
				case eGameConfig.GameConfigRestraintWeapon1:
					AddArray(1, ref WeaponArray, config.StrValue);
					break;
				case eGameConfig.GameConfigRestraintWeapon2:
					AddArray(2, ref WeaponArray, config.StrValue);
					break;
				case eGameConfig.GameConfigRestraintWeapon3:
					AddArray(3, ref WeaponArray, config.StrValue);
					break;
				case eGameConfig.GameConfigRestraintWeapon4:
					AddArray(4, ref WeaponArray, config.StrValue);
					break;
				case eGameConfig.GameConfigRestraintWeapon5:
					AddArray(5, ref WeaponArray, config.StrValue);
					break;
				// Job entries count from 1 while rows start at 0, so Job1 fills row 0 and Job7
				// fills row 6.
				case eGameConfig.GameConfigRestraintJob1:
					AddArray(0, ref JobArray, config.StrValue);
					break;
				case eGameConfig.GameConfigRestraintJob2:
					AddArray(1, ref JobArray, config.StrValue);
					break;
				case eGameConfig.GameConfigRestraintJob3:
					AddArray(2, ref JobArray, config.StrValue);
					break;
				case eGameConfig.GameConfigRestraintJob4:
					AddArray(3, ref JobArray, config.StrValue);
					break;
				case eGameConfig.GameConfigRestraintJob5:
					AddArray(4, ref JobArray, config.StrValue);
					break;
				case eGameConfig.GameConfigRestraintJob6:
					AddArray(5, ref JobArray, config.StrValue);
					break;
				case eGameConfig.GameConfigRestraintJob7:
					AddArray(6, ref JobArray, config.StrValue);
					break;
			}
		}
	}

	/// <summary>
	/// count is the row index, and the call does nothing when it is out of range; the row gets as
	/// many columns as the matrix has rows. Example: elementArray, count 2 and "1,0,-1,0" give row
	/// 2 = [1,0,-1,0], so element types 2 and 2 then yield -1. Parts beyond the row length are
	/// ignored; too few parts, or a part that is not an integer, throws.
	/// </summary>
	void AddArray(int count, ref int[][] array, string str)
	{
		if (array.Length <= count)
			return;
		string[] strs = str.Split(new char[] { ',' });
		array[count] = new int[array.Length];
		for (int i = 0; i < array.Length; i++)
			array[count][i] = int.Parse(strs[i]);
    }

	/// <summary>
	/// Returns null after logging when the id is missing.
	/// </summary>
	public CFG_GameConfig GetValue(int id)
	{
		if (m_valueDic.ContainsKey(id))
				return m_valueDic[id];
		Debug.LogError(string.Format("Failed to find value by id[{0}] in CFG_GameConfig.xls", id));
		return null;
	}

	public int GetElementRelationship(eElementType type1, eElementType type2)
	{
		// Negative arguments give 0; otherwise the result is the cell at row type1, column type2.
		if ((int)type1 < 0 || (int)type2 < 0 || (int)type1 >= 100 || (int)type2 >= 100)
			return 0;
		return elementArray[(int)type1][(int)type2];
	}

	public int GetJobRelationship(eGeneralJobType type1, eGeneralJobType type2)
	{
		if ((int)type1 < 0 || (int)type2 < 0 || (int)type1 >= 100 || (int)type2 >= 100)
			return 0;
		return JobArray[(int)type1][(int)type2];
	}

	public int GetWeaponRelationship(eEquipSubClassType type1, eEquipSubClassType type2)
	{
		return WeaponArray[(int)type1][(int)type2];
	}
}
