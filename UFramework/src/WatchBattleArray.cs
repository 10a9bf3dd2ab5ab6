/*
 * Read-only view of one unlocked formation slot. It shows the matching BattleArray with the slot's
 * generals, the attribute panel at the formation's level, and the level with an experience bar.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WatchBattleArray : MonoBehaviour
{
    /// <summary>
    /// 阵型列表
    /// </summary>
    public List<BattleArray> mBattleArray;
    /// <summary>
    /// 阵型属性
    /// </summary>
    public BattleAttr mBattleAttr;

    /// <summary>
    /// 等级
    /// </summary>
    public Text LevelText;
    /// <summary>
    /// 经验条
    /// </summary>
    public Image ExpImage;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="Index"></param>
    /// <param name="mList"></param>
    public void Init(int Index, List<CreatRoleModel> mList)
    {
        // Both guards log and return before anything on screen changes, so an invalid slot leaves
        // the previous display in place.
        if (Map.master.GetFormation.UnLockList.Count <= Index)
        {
            MyDebug.LogError("不可以选择一个没有解锁的格子");
            return;
        }
        FormationSlot slot = Map.master.GetFormation.UnLockList[Index];
        if (slot.UseFormation == null)
        {
            MyDebug.LogError("没有激活阵法不可以进入该界面");
            return;
        }

        var conf = slot.UseFormation.Conf;

        for (int i = 0; i < mBattleArray.Count; i++)
        {
            if (conf.Index == i)
            {
                mBattleArray[i].gameObject.SetActive(true);
                mBattleArray[i].Init(mList, slot.UseFormation.GeneralList, transform);
            }
            else
            {
                mBattleArray[i].gameObject.SetActive(false);
            }
        }

        mBattleAttr.Init(conf.Id, slot.UseFormation.FormationLv);

        LevelText.text = slot.UseFormation.FormationLv.ToString();
        // Level LevelExp.Count + 1 counts as max and shows a full bar. Otherwise level n divides
        // by LevelExp[n-1], so level 2 with 30 exp and a LevelExp[1] of 120 fills a quarter of the
        // bar.
        if (slot.UseFormation.FormationLv == conf.LevelExp.Count + 1)
        {
            ExpImage.fillAmount = 1;
        }
        else
        {
            ExpImage.fillAmount = (float)slot.FormationExp / (float)conf.LevelExp[slot.UseFormation.FormationLv - 1];
        }
    }
}
