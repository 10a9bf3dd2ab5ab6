/*
 * Decides whether a tutorial guide should play for a player, and records when it has finished,
 * using PlayerPrefs. Each guide type and player id share one integer flag, keyed by the enum name
 * followed by the id. IsPlayGuid reads that flag and compares the level with a threshold for that
 * guide type. OverGuid sets the flag to 1, and the ClearGuid overloads remove it so the guide can
 * play again. The static fields hold fixed war, position and general ids that guide battles use.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新手引导
/// </summary>
public static  class Guidance
{
    /// <summary>
    /// 是否需要播放引导
    /// </summary>
    public static bool IsPlayGuid(GuidType type, ulong Id,int Level) 
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a guide with no saved flag counts as
        // not finished.
        int result = 0;
        switch (type)
        {
            case GuidType.GuidType_Move_:
                // The key is the enum name plus the id; for example GuidType_Move_ with id 42
                // reads "GuidType_Move_42".
                result = PlayerPrefs.GetInt(GuidType.GuidType_Move_.ToString() + Id);
                //第一级就引导
                if (Level <= 1 && result == 0)
                    return true;
                else
                    return false;

            case GuidType.GuidType_Atk_:
                result = PlayerPrefs.GetInt(GuidType.GuidType_Atk_.ToString() + Id);
                if (Level <= 1 && result == 0)
                    return true;
                else
                    return false;

            case GuidType.GuidType_FinishGuideBattle_:
                result = PlayerPrefs.GetInt(GuidType.GuidType_FinishGuideBattle_.ToString() + Id);
                if (Level <= 1 && result == 0)
                    return true;
                else
                    return false;

            // Thresholds differ per type. Shop plays at level 4 or below, so level 3 with flag 0
            // gives true and level 5 gives false.
            case GuidType.GuidType_Shop_:
                result = PlayerPrefs.GetInt(GuidType.GuidType_Shop_.ToString() + Id);
                if (Level <= 4 && result == 0)
                    return true;
                else
                    return false;

            case GuidType.GuidType_Team_:
                result = PlayerPrefs.GetInt(GuidType.GuidType_Team_.ToString() + Id);
                if (Level <= 5 && result == 0)
                    return true;
                else
                    return false;

            case GuidType.GuidType_Door_:
                result = PlayerPrefs.GetInt(GuidType.GuidType_Door_.ToString() + Id);
                if (Level <= 6 && result == 0)
                    return true;
                else
                    return false;

            case GuidType.GuidType_KeZhi_:
                result = PlayerPrefs.GetInt(GuidType.GuidType_KeZhi_.ToString() + Id);
                if (Level <= 4 && result == 0)//4级解锁克制
                    return true;
                else
                    return false;

            // A guide type with no case here never plays.
            default:
                return false;
        }    
    }


    /// <summary>
    /// 完成引导
    /// </summary>
    public static void OverGuid(GuidType type, ulong Id)
    {
        // This writes the same key IsPlayGuid reads, so afterwards IsPlayGuid returns false for
        // this type and id at any level.
        PlayerPrefs.SetInt(type.ToString() + Id, 1);
    }

    public static void ClearGuid()
    {
        // DeleteAll removes every PlayerPrefs key of the app, not only the guide flags.
        PlayerPrefs.DeleteAll();
    }

    public static void ClearGuid(GuidType type, ulong Id) 
    {
        // After the key is deleted the flag reads 0 again, and the guide can replay if the level
        // check passes.
        PlayerPrefs.DeleteKey(type.ToString() + Id);
    }

    /// <summary>
    /// 清除新手引导
    /// </summary>
    public static void ClearWarGuide(ulong id)
    {
        // Resets the three battle guides together, so all of them can play again at level 1.
        ClearGuid(GuidType.GuidType_Atk_, id);
        ClearGuid(GuidType.GuidType_Move_, id);
        ClearGuid(GuidType.GuidType_FinishGuideBattle_, id);
    }

    /// <summary>
    /// 新手引导的战争
    /// </summary>
    public static int GUID_WAR_TID = 9002;
    /// <summary>
    /// 移动引导的目标位置
    /// </summary>
    public static XY MOVE_GUIDE_TARGET_XY = new XY(5, 4);

    /// <summary>
    /// 攻击引导
    /// </summary>
    public static int ATK_GUID_TARGET_GENERAL_TID = 103;

    /// <summary>
    /// 启用克制系统战场写ID
    /// </summary>
    public static int KEZHI_GUID_WAR_TID = 100100;
}
