//配置的长度和表中保持一致
public class StringLeng
{
    /// <summary>
    /// Counts and capacities. These are static readonly, not const, so other assemblies read the
    /// values at run time instead of copying them in at compile time.
    /// </summary>
    public static readonly int MAX_FIGHTERS_INWAR = 5;
    public static readonly int MAX_HERO_FORMATION_NUMBER = 8;
    public static readonly int MAX_FIGHTER_BAG_LENGTH = 4;
    public static readonly int MAX_GROUP_FIGHTER_NUMBER = 5;
    /// <summary>
    /// Byte widths of fixed text fields. The file's header comment requires them to match the
    /// configured table.
    /// </summary>
    public static readonly int NAME_LEN = 32;
    public static readonly int SEVERIP_LEN = 16;
    public static readonly int SEVERNAME_LEN = 32;
    public static readonly int MAX_WAR_REWARD_NUMBER = 5;
    public static readonly int NBFIGHTERCOUNT = 3;

    public static readonly int MAX_FORMATION_FIGHTER_NUMBER = 4;
    public static readonly int MAX_FORMATION_GENERAL = 3;

    public static readonly int MAX_CAMPSITERESOURCES = 3;
    public static readonly int MAX_CAMPSITE_BASEINFO_CAMPS = 9;

    public static readonly int MAX_BUFF_EFFECT_NUMBER = 3;
    public static readonly int MAX_FIGHTER_PASSIVESKILLS = 2;

    /// <summary>
    /// Game id and password fields are each 32 bytes wide.
    /// </summary>
    public static readonly int GAME_ID_LEN = 32;
    public static readonly int GAME_PASSWORD_LEN = 32;

    public static readonly int CHAT_MSG = 64;
}
