/*
 * A formation instance. Its template id loads its CFG_Formation config, GeneralList holds the
 * general ids placed in it, and SetFormationLevel derives FormationLv from experience.
 */
using System.Collections.Generic;
using UFramework;

public class Formation
{
    private int Tid;
    public int FormationLv = -1;
    public List<ulong> GeneralList= new List<ulong>();

    public Formation(int TemId)
    {
        Templateid = TemId;
    }

    public Formation(int TemId,int Exp)
    {
        Templateid = TemId;
        SetFormationLevel(Exp);
    }

    public CFG_Formation Conf { get; private set; }

    public int Templateid
    {
        get { return Tid; }
        set
        {
            if (Tid != value)
            {
                Tid = value;
                Conf = Kernel<ConfigLoaderManager>.Instance().GetFormationConfig(Tid);
            }
        }
    }

    /// <summary>
    /// The level is the 1-based index of the first LevelExp threshold above Exp, so thresholds
    /// [100, 300] with Exp 150 give level 2. Returns true only when an already set level changes.
    /// Exp at or above every threshold leaves the level as it was.
    /// </summary>
    public bool SetFormationLevel(int Exp)
    {
        for (int i = 0; i < Conf.LevelExp.Count; i++)
        {
            if (Exp < Conf.LevelExp[i])
            {
                if (FormationLv != -1 && FormationLv != (i + 1))
                {
                    MyDebug.Log("阵法升级了");
                    FormationLv = i + 1;
                    return true;
                }
                FormationLv = i + 1;
                break;
            }
        }
        return false;
    }
} 
