/*
 * Indexes skill config rows by ID and, for each newly seen row, splits the semicolon-separated
 * attacker, defender and weapon effect strings into AtkEffectList, DefEffectList and
 * WeaponEffectList. GetValue then returns the row for an ID, or logs and returns null.
 */
using UFramework;
using UnityEngine;
using System.Collections.Generic;
using System;

public class CFG_Skill_Loader : ConfigLoaderT<CFG_Skill_ARRAY>
{
    public static readonly string resName = typeof(CFG_Skill).Name;
    private Dictionary<int, CFG_Skill> m_valueDic = new Dictionary<int, CFG_Skill>();

    public CFG_Skill_Loader() : base() { }

    protected override void OnLoaded(CFG_Skill_ARRAY table)
    {
        for (int i = 0; i < table.Items.Count; ++i)
        {
            // The duplicate check comes before parsing, so a repeated row's effect lists are left
            // untouched and the first row stays mapped.
            if (m_valueDic.ContainsKey(table.Items[i].ID))
            {
                Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}", tableName, table.Items[i].ID));
                continue;
            }
            
            // 解析攻击方特效路径
            string[] skillEffArr = table.Items[i].AtkEffect.Split(';');
            for (int j = 0; j < skillEffArr.Length; ++j)
            {
                table.Items[i].AtkEffectList.Add(skillEffArr[j]);
            }

            // 解析守方特效路径
            string[] skillDefArr = table.Items[i].DefEffect.Split(';');
            for (int j = 0; j < skillDefArr.Length; ++j)
            {
                table.Items[i].DefEffectList.Add(skillDefArr[j]);
            }

            // 解析武器特效路径
            string[] skillWeaponArr = table.Items[i].AtkWeaponEffect.Split(';');
            for (int j = 0; j < skillWeaponArr.Length; ++j)
            {
                table.Items[i].WeaponEffectList.Add(skillWeaponArr[j]);
            }

            CFG_Skill item = table.Items[i];
            m_valueDic.Add(table.Items[i].ID, item);
        }
    }

    public CFG_Skill GetValue (int id)
    {
        if (m_valueDic.ContainsKey(id))
        {
            return m_valueDic[id];
        }
        
        Debug.LogError(string.Format("Failed to find value by id[{0}] in Skill.xls", id));
        return null;
	}
}
