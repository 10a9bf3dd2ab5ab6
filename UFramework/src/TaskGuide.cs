/*
 * Finds a route of transfer gates between two maps by a depth-first search over the gate config.
 * The current path lives in two parallel stacks: the caller pushes before each recursive step and
 * the callee pops before it returns. GateIds and MapIds keep the shortest route found so far, in
 * travel order. Each public query clears all four collections, reruns the search and reads the
 * result, so this static state is shared by every query.
 */
using System;
using System.Collections.Generic;
using UFramework;


public static class TaskGuide
{
    static List<int> GateIds = new List<int>();
    static List<int> MapIds = new List<int>();
    static Stack<int> AfterGate = new Stack<int>();
    static Stack<int> AfterMapId = new Stack<int>();

    private static bool GetTransGate(int startid, int endid,int GateId = 0)
    {
        // Prunes any path that is already at least as long as the best route found.
        if ((GateIds.Count <= AfterGate.Count && GateIds.Count != 0))
        {
            if (AfterGate.Count != 0)
            {
                AfterGate.Pop();
                AfterMapId.Pop();
            }
            return false;
        }

        if (MapIds.Count != 0 && MapIds.Contains(startid))
        {
            // cut is the number of steps the best route takes to reach this map; a map at index 2
            // gives 3. If the current path got here in fewer steps, it replaces that prefix of the
            // best route.
            int cut = MapIds.FindIndex((int x) => { return x == startid; }) + 1;
            if (cut > AfterMapId.Count)
            {
                for (int i = 0; i < cut; i++)
                {
                    GateIds.RemoveAt(0);
                    MapIds.RemoveAt(0);
                }

                // Stack ToArray lists the newest entry first, and inserting each entry at index 0
                // turns it back into travel order.
                List<int> UGateIds = new List<int>(AfterGate.ToArray());
                List<int> UMapid = new List<int>(AfterMapId.ToArray());

                for (int i = 0; i < UGateIds.Count; i++)
                    GateIds.Insert(0, UGateIds[i]);
                for ( int i = 0; i < UMapid.Count; i++)
                    MapIds.Insert(0,UMapid[i]);
                if (AfterGate.Count != 0)
                {
                    AfterGate.Pop();
                    AfterMapId.Pop();
                }
                return true;
            }
            else
            {
                if (AfterGate.Count != 0)
                {
                    AfterGate.Pop();
                    AfterMapId.Pop();
                }
                return false;
            }
        }

        if (startid == endid)
        {
            if (AfterGate.Count != 0 && AfterMapId.Count != 0 && MapIds.Count == 0)
            {
                // The target is reached. The current path becomes the best route when none exists
                // yet or when it is shorter, and reversing turns the stack's top-first order into
                // travel order.
                GateIds = new List<int>(AfterGate.ToArray());
                GateIds.Reverse();

                MapIds = new List<int>(AfterMapId.ToArray());
                MapIds.Reverse();
            }
            else
            {
                List<int> IDS = new List<int>(AfterGate.ToArray());
                if (IDS.Count < GateIds.Count)
                {
                    IDS = new List<int>(AfterGate.ToArray());
                    GateIds =IDS;
                    GateIds.Reverse();

                    MapIds=new List<int>( AfterMapId.ToArray());
                    MapIds.Reverse();
                }
            }
        }
        else
        {
            List<CFG_TransferGate> tables = Kernel<ConfigLoaderManager>.Instance().GetMapAllGate(startid);
            if (tables != null)
            {
                for (int i = 0; i < tables.Count; i++)
                {
                    // Skips gates already on the path, gates into maps already on the path, and
                    // gates that lead back to this map.
                    if (AfterGate.Contains(tables[i].ID) || AfterMapId.Contains(tables[i].TargetMapId) || tables[i].TargetMapId == startid)
                        continue;
                    AfterGate.Push(tables[i].ID);
                    AfterMapId.Push(tables[i].TargetMapId);
                    GetTransGate(tables[i].TargetMapId, endid, tables[i].ID);
                }
            }
        }
        // Pops the step the caller pushed for this call. At the top level the stacks are empty, so
        // nothing is popped.
        if (AfterGate.Count != 0)
        {
            AfterGate.Pop();
            AfterMapId.Pop();
        }
        return false;
    }

    private static void ClearAll()
    {
        GateIds.Clear();
        MapIds.Clear();
        AfterGate.Clear();
        AfterMapId.Clear();
    }

    //获取下一层级传送门ID
    public static int GetNextGateId(int startid, int endid )
    {
        // Returns 0 when already at the target, -1 when no route exists, and otherwise the first
        // gate to take.
        if (startid == endid)
            return 0;
        ClearAll();
        GetTransGate(startid, endid,0);
        if (GateIds.Count == 0)//没有路线
            return -1;
        return GateIds[0];
    }

    public static int GetNextMapId(int startid, int endid)
    {
        if (startid == endid)
            return 0;
        ClearAll();
        GetTransGate(startid, endid,0);
        if (MapIds.Count == 0)//没有路线
            return -1;
        return MapIds[0];
    }

    public static List<int> GetGateList(int startid, int endid)
    {
        // The same start and end gives null rather than an empty list.
        if (startid == endid)
            return null;
        ClearAll();
        GetTransGate(startid, endid ,0);
        // Returns the static list itself, so the next query clears it.
        return GateIds;
    }

    public static List<int> GetmMapList(int startid, int endid)
    {
        if (startid == endid)
            return null;
        ClearAll();
        GetTransGate(startid, endid,0);
        return MapIds;
    }

}
