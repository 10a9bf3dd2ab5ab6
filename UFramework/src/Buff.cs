/*
 * A buff instance built from a template id. The constructor sets InstanceId to that same id and
 * loads the buff's config. AddBuffEffect records (effect type, amount) pairs, keeping duplicates,
 * and GetList returns that list itself.
 */
using System.Collections.Generic;
using UFramework;

public class Buff
{
    public int Tid;
    public ulong InstanceId;
    public int Cd;
    public CFG_Buff conf;

    private List<KeyValuePair<eEffectType, int>> mList =
        new List<KeyValuePair<eEffectType, int>>();

    public Buff(int id)
    {
        Tid = id;
        InstanceId = (ulong) id;
        conf = Kernel<ConfigLoaderManager>.Instance().GetBuffConfig(Tid);
    }

    public void AddBuffEffect(eEffectType type, int Count)
    {
        KeyValuePair<eEffectType, int> mPair =
            new KeyValuePair<eEffectType, int>(type, Count);
        mList.Add(mPair);
    }

    public List<KeyValuePair<eEffectType, int>> GetList
    {
        get { return mList; }
    }
}
