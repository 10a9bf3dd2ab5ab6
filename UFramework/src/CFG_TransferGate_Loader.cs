/*
 * Builds lookup caches for transfer-gate config rows once their table has loaded. Each row is
 * stored by ID and also grouped by the map it sits on. While filling these caches, the code parses
 * each row's gate-position, target-position and war-ID text into the row's own Vector3 and list
 * fields. OnLoaded fills both dictionaries, and GetValue and GetMapAllGate only read them, so
 * lookups find nothing until a table has been loaded.
 */
using System.Collections.Generic;
using UnityEngine;
using UFramework;
using System.Globalization;

/// <summary>
/// =========================================================
/// 描述：此文件由Tools生成，最好不要做更改
/// =========================================================
/// </summary>
public class CFG_TransferGate_Loader : ConfigLoaderT<CFG_TransferGate_ARRAY>
{
    public static readonly string resName = "CFG_TransferGate";
    /// <summary>
    /// Rows keyed by ID. The first row with a given ID wins, and later rows with the same ID are
    /// logged and dropped.
    /// </summary>
    private Dictionary<int, CFG_TransferGate> m_valueDic = new Dictionary<int, CFG_TransferGate>();

    /// <summary>
    /// Rows grouped by GateMapId, with each list in table order. A row dropped for a duplicate ID
    /// is missing here too.
    /// </summary>
    private Dictionary<int, List<CFG_TransferGate>> m_TransGateInMap = new Dictionary<int, List<CFG_TransferGate>>();
    public CFG_TransferGate_Loader()
    {
    }

    protected override void OnLoaded(CFG_TransferGate_ARRAY table)
    {
        for (int i = 0; i < table.Items.Count; ++i)
        {
            // The duplicate check runs before any parsing, so a skipped row never gets its
            // TargetPos, GatePos or WarIds filled.
            if (m_valueDic.ContainsKey(table.Items[i].ID))
            {
                Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}", tableName, table.Items[i].ID));
                continue;
            }
            // CFG_TransferGate is a class, so config is the table item itself. The parsed values
            // written below land on the row that callers later get back.
            CFG_TransferGate config = table.Items[i];
            // Both an empty string and the literal text "null" mean there is no point, and
            // TargetPos then keeps its zero default.
            if (!string.IsNullOrEmpty(config.TargetPoint) && !config.TargetPoint.Equals("null"))
            {
                var vecStr = config.TargetPoint.Split(',');
                // For example, "1.5,2,3" gives (1.5, 2, 3). "1.5,abc" sets x to 1.5, logs item 2
                // as not a float, and leaves y and z at 0. Any items past the third are parsed but
                // ignored.
                for (int j = 0; j < vecStr.Length; ++j)
                {
                    float value;
                    if (float.TryParse(vecStr[j], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    {
                        if (j == 0)
                            config.TargetPos.x = value;
                        else if (j == 1)
                            config.TargetPos.y = value;
                        else if (j == 2)
                            config.TargetPos.z = value;
                    }
                    else
                    {
                        MyDebug.LogError(string.Format("[{0}.excel]表中,第[{1}]行数据中,字段\"TargetPoint\"中第[{2}]个数据不是浮点数", tableName, i + 1, j + 1));
                    }
                }
            }
            // Same parsing as TargetPoint, but it fills GatePos, and items that fail to parse
            // leave their component at zero.
            if (!string.IsNullOrEmpty(config.GatePoint) && !config.GatePoint.Equals("null"))
            {
                var vecStr = config.GatePoint.Split(',');
                for (int j = 0; j < vecStr.Length; ++j)
                {
                    float value;
                    if (float.TryParse(vecStr[j], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    {
                        if (j == 0)
                            config.GatePos.x = value;
                        else if (j == 1)
                            config.GatePos.y = value;
                        else if (j == 2)
                            config.GatePos.z = value;
                    }
                    else
                    {
                        MyDebug.LogError(string.Format("[{0}.excel]表中,第[{1}]行数据中,字段\"GatePoint\"中第[{2}]个数据不是浮点数", tableName, i + 1, j + 1));
                    }
                }
            }
            // For example, "3,5,3" yields WarIds [3, 5] and logs that 3 is repeated. "3,x" yields
            // [3] and logs item 2 as not an integer. The logged row number is the 1-based position
            // in the table (i + 1).
            if (!string.IsNullOrEmpty(config.WarIdStr) && !config.WarIdStr.Equals("null"))
            {
                var idArray = config.WarIdStr.Split(',');
                for (int j = 0; j < idArray.Length; ++j)
                {
                    int value;
                    if (int.TryParse(idArray[j], out value))
                    {
                        if (config.WarIds.Contains(value))
                        {
                            MyDebug.LogError(string.Format("[{0}.excel]表中,第[{1}]行数据中,字段\"WarIdStr\"的战棋ID[{2}]已经重复", tableName, i + 1, value));
                        }
                        else
                        {
                            config.WarIds.Add(value);
                        }
                    }
                    else
                    {
                        MyDebug.LogError(string.Format("[{0}.excel]表中,第[{1}]行数据中,字段\"WarIdStr\"中第[{2}]个数据不是整数", tableName, i + 1, j + 1));
                    }
                }
            }
            // The row is stored only after all three fields are parsed, so lookups always see the
            // parsed positions and IDs.
            m_valueDic.Add(table.Items[i].ID, config);

            // The first row seen for a map creates that map's list, and later rows on the same map
            // are appended to it.
            if (!m_TransGateInMap.ContainsKey(table.Items[i].GateMapId))
            {
                List<CFG_TransferGate> value = new List<CFG_TransferGate>();
                m_TransGateInMap.Add(table.Items[i].GateMapId, value);
                m_TransGateInMap[table.Items[i].GateMapId].Add(config);
            }
            else
            {
                m_TransGateInMap[table.Items[i].GateMapId].Add(config);
            }

        }
    }


    /// <summary>
    /// Returns the cached row for id. For an unknown id it logs an error and returns null, so
    /// callers must handle null.
    /// </summary>
    public CFG_TransferGate GetValue(int id)
    {   
        if (m_valueDic.ContainsKey(id))
        {
            return m_valueDic[id];
        }
        Debug.LogError(string.Format("Failed to find value by id[{0}] in Transfergate.xls", id));
        return null;
    }

    /// <summary>
    /// Returns the cached list itself, not a copy, so changes made by the caller alter the cache.
    /// Returns null without logging when the map has no gates.
    /// </summary>
    public List<CFG_TransferGate> GetMapAllGate(int id)
    {   
        if (m_TransGateInMap.ContainsKey(id))
        {
            return m_TransGateInMap[id];
        }
        return null;
    }
}
