/*
 * Turns each row of the CFG_War table into a lookup by WarID, filling the derived enemy-ID list
 * and open-condition list along the way. OnLoaded receives the parsed CFG_War_ARRAY, checks each
 * row, and stores it in m_valueDic. GetValue then reads from that dictionary, so it only finds
 * rows once OnLoaded has run.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class CFG_War_Loader : ConfigLoaderT<UFramework.CFG_War_ARRAY>
{
    public static readonly string resName = "CFG_War";

    /// <summary>
    /// Keyed by WarID. A key is only added after the ContainsKey check in OnLoaded, so each WarID
    /// keeps the first row that used it.
    /// </summary>
    private Dictionary<int, UFramework.CFG_War> m_valueDic = new Dictionary<int, UFramework.CFG_War>();

    protected override void OnLoaded(UFramework.CFG_War_ARRAY table)
    {
        for (int i = 0; i < table.Items.Count; i++)
        {
            // A repeated WarID is logged and its row skipped entirely, including the Enemys and
            // OpenConditions parsing.
            if (m_valueDic.ContainsKey(table.Items[i].WarID))
            {
                Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}", tableName, table.Items[i].WarID));
            }
            else
            {
                UFramework.CFG_War cfg = (table.Items[i]);
                // 解析Enemys字段，生成List<int>对象，存入DisplayedEnemyIds中
                // 格式: "1,2,3"
                if (!string.IsNullOrEmpty(cfg.Enemys) && !cfg.Enemys.Equals("null"))
                {
                    // "1,2,3" yields the IDs 1, 2 and 3. In "1,a,3", the second entry is logged as
                    // field entry 2 and skipped, while 1 and 3 are still added.
                    string[] strEnemys = cfg.Enemys.Split(',');
                    for (int j = 0; j < strEnemys.Length; j++)
                    {
                        int enemyId;
                        if (int.TryParse(strEnemys[j], out enemyId))
                        {
                            cfg.DisplayedEnemyIds.Add(enemyId);
                        }
                        else
                        {
                            // Row and entry positions are reported 1-based (i+1, j+1).
                            MyDebug.LogError(string.Format("[{0}.excel]表中,第[{1}]行数据中,字段\"Enemys\"中第[{2}]个数据[{3}]不是整数", tableName, i+1 ,j+1, strEnemys[j]));
                        }
                    }
                }
                
                if (!string.IsNullOrEmpty(cfg.OpenConditions) && !cfg.OpenConditions.Equals("null"))
                {
                    List<UFramework.CFG_War.OpenCondition> ocList = null;
                    try
                    {
                        // Malformed JSON takes the catch branch below, which replaces the list
                        // with an empty one and logs the parser message.
                        ocList = JsonMapper.ToObject<List<UFramework.CFG_War.OpenCondition>>(new JsonReader(cfg.OpenConditions));
                    }
                    catch (System.Exception e)
                    {
                        ocList = new List<UFramework.CFG_War.OpenCondition>();
                        
                        MyDebug.LogError(string.Format("[{0}.excel]表中,第[{1}]行数据中,字段\"OpenConditions\"中json格式有误:{2}", tableName, i+1, e.Message));
                    }

                    // A null result from ToObject leaves the existing OpenConditionList unchanged.
                    if (ocList != null)
                    {
                        cfg.OpenConditionList = ocList;
                    }
                }

                m_valueDic.Add(table.Items[i].WarID, cfg);
            }
        }
    }

    /// <summary>
    /// Returns null and logs when the id was never loaded, so callers must handle null.
    /// </summary>
    public UFramework.CFG_War GetValue(int id)
    {
        if (m_valueDic.ContainsKey(id))
        {
            return m_valueDic[id];
        }
        else
        {
            Debug.LogError(string.Format("Failed to find value by id[{0}] in War.xls", id));
            return null;
        }
    }
}
