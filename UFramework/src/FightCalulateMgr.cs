/*
 * Turns a relation type into fight values read from the game config, with one class each for
 * element, job and weapon. Each UpdateMyself takes 0, 1 or -1. A 0 restores the built-in defaults.
 * A 1 or -1 reads a fixed set of config entries, one entry per field, and parses each as a float.
 * Any other type leaves the fields as they were. FightAttrForEnemy holds plain fields and has no
 * logic of its own.
 */
using UFramework;
using System.Globalization;

public class elementRelationship
{
    /// <summary>
    /// Starts at 1, the same value case 0 restores, so an instance that is never updated keeps the
    /// default.
    /// </summary>
    public float atk = 1;

    public elementRelationship()
    {
    }

    public void UpdateMyself(int type)
    {
        switch(type)
        {
            case 0:
                atk = 1;
                break;
            case 1:
                // InvariantCulture makes a value like "1.5" parse with a dot on every device
                // locale. float.Parse throws if the config string is not a number, and in that
                // case atk keeps its old value.
                atk = float.Parse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(1020).StrValue, CultureInfo.InvariantCulture);
                break;
            case -1:
                atk = float.Parse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(1021).StrValue, CultureInfo.InvariantCulture);
                break;
            // Any type other than 0, 1 or -1 leaves the fields unchanged instead of resetting
            // them.
            default:
                break;
        }
    }
}

public class jobRelationship
{
    public float kill = 1;
    public float hit = 1;
    public float atk = 1;

    public jobRelationship()
    {
    }

    public void UpdateMyself(int type)
    {
        switch (type)
        {
            case 0:
                kill = 1;
                hit = 1;
                atk = 1;
                break;
            // In each branch the three fields are parsed one after another. If a later parse
            // throws, the fields already assigned keep their new values.
            case 1:
                kill = float.Parse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(1012).StrValue, CultureInfo.InvariantCulture);
                hit = float.Parse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(1016).StrValue, CultureInfo.InvariantCulture);
                atk = float.Parse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(1014).StrValue, CultureInfo.InvariantCulture);
                break;
            case -1:
                kill = float.Parse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(1013).StrValue, CultureInfo.InvariantCulture);
                hit = float.Parse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(1017).StrValue, CultureInfo.InvariantCulture);
                atk = float.Parse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(1015).StrValue, CultureInfo.InvariantCulture);
                break;
            default:
                break;
        }
    }
}

public class weaponRelationship
{
    /// <summary>
    /// Unlike the element and job values, which default to 1, these three start at 0, and case 0
    /// sets them back to 0.
    /// </summary>
    public float hit = 0;
    public float kill = 0;
    public float weapon = 0;

    public weaponRelationship()
    {
    }

    public void UpdateMyself(int type)
    {
        switch (type)
        {
            case 0:
                hit = 0;
                kill = 0;
                weapon = 0;
                break;
            case 1:
                hit = float.Parse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(1006).StrValue, CultureInfo.InvariantCulture);
                kill = float.Parse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(1022).StrValue, CultureInfo.InvariantCulture);
                weapon = float.Parse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(1008).StrValue, CultureInfo.InvariantCulture);
                break;
            case -1:
                hit = float.Parse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(1007).StrValue, CultureInfo.InvariantCulture);
                kill = float.Parse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(1023).StrValue, CultureInfo.InvariantCulture);
                weapon = float.Parse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(1009).StrValue, CultureInfo.InvariantCulture);
                break;
            default:
                break;
        }
    }
}

/// <summary>
/// Data holder with no behaviour. Nothing in this file reads or writes it.
/// </summary>
public class FightAttrForEnemy
{
    public int atk;
    public int hit;
    public int kill;
    public bool IsDouble;

    public int IsElement;
    public int Isjob;
    public int IsWeapon;
}
