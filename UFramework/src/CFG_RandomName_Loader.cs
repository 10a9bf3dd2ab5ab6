/*
 * Loads name-part rows keyed by Id and composes a random name from them: one random row's family
 * name followed by a given name taken from one of three columns of another randomly chosen row.
 */
using UFramework;
using UnityEngine;
using System.Collections.Generic;
using System;

public class CFG_RandomName_Loader : ConfigLoaderT<CFG_RandomName_ARRAY>
{
    public static readonly string resName = typeof(CFG_RandomName).Name;
    private Dictionary<int, CFG_RandomName> m_valueDic = new Dictionary<int, CFG_RandomName>();

    public CFG_RandomName_Loader() : base() { }

    protected override void OnLoaded(CFG_RandomName_ARRAY table)
    {
        for (int i = 0; i < table.Items.Count; ++i)
        {
            if (m_valueDic.ContainsKey(table.Items[i].Id))
            {
                Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}", tableName, table.Items[i].Id));
                continue;
            }
            CFG_RandomName item = table.Items[i];
            m_valueDic.Add(table.Items[i].Id, item);
        }
    }

    // 获取随机字符串
    public string GetValue()
    {
        string strName = string.Empty;

        // Integer Random.Range excludes its upper bound, so keys 0 to Count-1 are drawn; each must
        // exist as an Id, otherwise the indexer throws, as it also does for an empty table.
        strName += m_valueDic[UnityEngine.Random.Range(0, m_valueDic.Count)].Familyname;

        // Range(0, 3) gives 0, 1 or 2, choosing the first, second or third given-name column, each
        // read from a newly drawn row.
        switch (UnityEngine.Random.Range(0, 3))
        {
            case 0:
                strName += m_valueDic[UnityEngine.Random.Range(0, m_valueDic.Count)].GivennameOne;
                break;

            case 1:
                strName += m_valueDic[UnityEngine.Random.Range(0, m_valueDic.Count)].GivennameTwo;
                break;

            case 2:
                strName += m_valueDic[UnityEngine.Random.Range(0, m_valueDic.Count)].GivennameThree;
                break;
        }
        return strName;
    }
}
