/*
 * Owns the config table loaders and answers the game's config lookups. LoadConfig creates a loader,
 * starts its load and returns it, so Main can yield on it until the table is parsed. ConfigLoader
 * does not poll its own request, so Update calls Update on every loader still loading, each frame.
 * The getters pass each lookup on to the loader of its table. The word lists for attributes, jobs
 * and item types are rows of the language table, at a fixed base id plus the enum value.
 */
using System;
using System.Collections.Generic;
using UFramework;

public class ConfigLoaderManager : Kernel<ConfigLoaderManager>
{
    /// <summary> Language ids of attribute names: LANGUAGE_ATTR + BaseAttrType. </summary>
    public const int LANGUAGE_ATTR = 11200000;
    /// <summary> Language ids of job names: LANGUAGE_JOB + eGeneralJobType. </summary>
    public const int LANGUAGE_JOB = 11201000;
    /// <summary> Language ids of item type names: LANGUAGE_ITEM_SUB + eItemSubType (bit flags up to 1 << 22). </summary>
    public const int LANGUAGE_ITEM_SUB = 12000000;

    private Dictionary<Type, ConfigLoader> m_loaders = new Dictionary<Type, ConfigLoader>();
    private List<ConfigLoader> m_loading = new List<ConfigLoader>();

    public T LoadConfig<T>(string resName) where T : ConfigLoader, new()
    {
        T loader = new T();
        m_loaders[typeof(T)] = loader;
        m_loading.Add(loader);
        loader.Load(resName);
        return loader;
    }

    void Update()
    {
        for (int i = 0; i < m_loading.Count;)
        {
            m_loading[i].Update();
            if (m_loading[i].isLoaded)
                m_loading.RemoveAt(i);
            else
                i++;
        }
    }

    private T GetLoader<T>() where T : ConfigLoader
    {
        ConfigLoader loader;
        m_loaders.TryGetValue(typeof(T), out loader);
        return loader as T;
    }

    public string GetLanguageConfig(int id)
    {
        CFG_Language config = GetLoader<CFG_Language_Loader>().GetValue(id);
        return config != null ? config.Text : string.Empty;
    }

    public string GetLanguageAttrConfig(int attrType)
    {
        return GetLanguageConfig(LANGUAGE_ATTR + attrType);
    }

    public string GetLanguageJobConfig(int job)
    {
        return GetLanguageConfig(LANGUAGE_JOB + job);
    }

    public string GetLanguageItemSubConfig(int subType)
    {
        return GetLanguageConfig(LANGUAGE_ITEM_SUB + subType);
    }

    public string GetLanguageItemTypeConfig(int subType)
    {
        // Its callers pass CFG_Item.SubType too, so it names the same rows.
        return GetLanguageConfig(LANGUAGE_ITEM_SUB + subType);
    }

    public CFG_Map GetMapConfig(int id) { return GetLoader<CFG_Map_Loader>().GetValue(id); }

    public CFG_Campsite GetCampsiteConfig(int lv) { return GetLoader<CFG_Campsite_Loader>().GetValue(lv); }

    public CFG_War GetWarConfig(int id) { return GetLoader<CFG_War_Loader>().GetValue(id); }

    public CFG_Player GetPlayerConfig(int id) { return GetLoader<CFG_Player_Loader>().GetValue(id); }

    public CFG_Player GetPlayerConfig(int job, int sex) { return GetLoader<CFG_Player_Loader>().GetValue(job, sex); }

    public CFG_General GetGeneralConfig(int id) { return GetLoader<CFG_General_Loader>().GetValue(id); }

    public List<CFG_General> GetAllGeneralConfig() { return GetLoader<CFG_General_Loader>().AllGeneralList; }

    public CFG_TransferGate GetTransfergateConfig(int id) { return GetLoader<CFG_TransferGate_Loader>().GetValue(id); }

    public List<CFG_TransferGate> GetMapAllGate(int mapId) { return GetLoader<CFG_TransferGate_Loader>().GetMapAllGate(mapId); }

    public CFG_Skill GetActiveSkillConfig(int id) { return GetLoader<CFG_Skill_Loader>().GetValue(id); }

    public CFG_ServerUrl GetServerUrlConfig(int id) { return GetLoader<CFG_ServerUrl_Loader>().GetValue(id); }

    public CFG_Item GetItemConfig(int id) { return GetLoader<CFG_Item_Loader>().GetValue(id); }

    public CFG_ItemConsume GetItemConsumeConfig(int id) { return GetLoader<CFG_ItemConsume_Loader>().GetValue(id); }

    public CFG_ItemEquip GetItemEquipConfig(int id) { return GetLoader<CFG_ItemEquip_Loader>().GetValue(id); }

    public CFG_GameConfig GetGameConfig(int id) { return GetLoader<CFG_GameConfig_Loader>().GetValue(id); }

    public int GetElementRelationship(eElementType type1, eElementType type2) { return GetLoader<CFG_GameConfig_Loader>().GetElementRelationship(type1, type2); }

    public int GetJobRelationship(eGeneralJobType type1, eGeneralJobType type2) { return GetLoader<CFG_GameConfig_Loader>().GetJobRelationship(type1, type2); }

    public int GetWeaponRelationship(eEquipSubClassType type1, eEquipSubClassType type2) { return GetLoader<CFG_GameConfig_Loader>().GetWeaponRelationship(type1, type2); }

    public CFG_LevelUpGeneral GetLevelUpGeneral(int lv) { return GetLoader<CFG_LevelUpGeneral_Loader>().GetValue(lv); }

    public int GetGradeLevel() { return GetLoader<CFG_LevelUpGeneral_Loader>().GetGradeLevel(); }

    public int GetTransformLevel() { return GetLoader<CFG_LevelUpGeneral_Loader>().GetTransformLevel(); }

    public CFG_LevelUpPlayer GetLevelUpPlayer(int lv) { return GetLoader<CFG_LevelUpPlayer_Loader>().GetValue(lv); }

    public CFG_Npc GetNpcConfig(int id) { return GetLoader<CFG_Npc_Loader>().GetValue(id); }

    public CFG_Mission GetMissionConfig(int id) { return GetLoader<CFG_Mission_Loader>().GetValue(id); }

    public CFG_Rewards GetRewards(int id) { return GetLoader<CFG_Rewards_Loader>().GetValue(id); }

    /// <summary>
    /// A reward or price that is not a bag item, such as a currency: type is its eRewardType and id
    /// its value within that type (the eCurrencyType of a currency). The table has one row per
    /// such thing, keyed by that id.
    /// </summary>
    public CFG_OtherItem GetOtherItem(int type, int id) { return GetLoader<CFG_OtherItem_Loader>().GetValue(id); }

    public CFG_AI GetAIConfig(int id) { return GetLoader<CFG_AI_Loader>().GetValue(id); }

    public CFG_Shop GetShopConfig(int id) { return GetLoader<CFG_Shop_Loader>().GetValue(id); }

    public string GetRandomNameConfig() { return GetLoader<CFG_RandomName_Loader>().GetValue(); }

    public bool HasBadWord(string str) { return GetLoader<CFG_MaskWord_Loader>().HasBadWord(str); }

    public string Filter(string str) { return GetLoader<CFG_MaskWord_Loader>().Filter(str); }

    public CFG_Pub GetPubConfig(int id) { return GetLoader<CFG_Pub_Loader>().GetValue(id); }

    public CFG_Formation GetFormationConfig(int id) { return GetLoader<CFG_Formation_Loader>().GetValue(id); }

    public List<CFG_Formation> GetAllFormationConfig() { return GetLoader<CFG_Formation_Loader>().GetAllFormation(); }

    public CFG_PlotDialogue GetPlotDialogueConfig(int id) { return GetLoader<CFG_PlotDialogue_Loader>().GetValue(id); }

    public CFG_TileAttr GetTileAttr(int id) { return GetLoader<CFG_TileAttr_Loader>().GetValue(id); }

    public CFG_Buff GetBuffConfig(int id) { return GetLoader<CFG_Buff_Loader>().GetValue(id); }

    public CFG_PassiveSkill GetPassiveSkillConfig(int id) { return GetLoader<CFG_PassiveSkill_Loader>().GetValue(id); }
}
