/*
 * Data holder extending EntityParam with one general's ids, name, attributes, skill id lists,
 * items and looks.
 */
using System.Collections.Generic;

public class GeneralParam : EntityParam
{
    public int templateID;
    public ulong heroId;
    public string heroName;
    public GeneralAttrs attrs;

    // 主动技能表
    public List<int> activeSkillTIds;
    // 被动技能表
    public List<int> passiveSkillTIds;
    /// <summary>
    /// Starts as an empty list, unlike the two skill lists, which stay null until set.
    /// </summary>
    public List<ItemBase> Items = new List<ItemBase>();
    public short faceId, clothId;
    public bool IsReinforcements = false;
}
