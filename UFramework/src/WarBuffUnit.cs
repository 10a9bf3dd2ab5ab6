/*
 * Draws a buff's icon and up to three round markers, one per round of the buff's duration.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WarBuffUnit : MonoBehaviour
{
    public IconHeadModel mIcon;
    public List<GameObject> mCDFlags = new List<GameObject>();

    public void SetBuff(Buff buff)
    {
        mIcon.Init(buff.conf.BuffIconResInUI);
        int continueRound = buff.conf.ContinueRound;
        if (continueRound > 3)
        {
            MyDebug.LogError(string.Format("Buff[{0}]的CD值[{1}]不能大于3回合, 因为界面仅供展示3个CD图标", buff.conf.ID, buff.conf.ContinueRound));
            continueRound = 3;
        }
        // Flag i (1-based) shows when i ≤ continueRound, and its first child is enabled when
        // continueRound + 1 − Cd > i. For example, 3 rounds with Cd 1 enables the child on flags 1
        // and 2, while Cd 3 enables none.
        for (int i = 1; i <= mCDFlags.Count; ++i)
        {
            GameObject cdFlag = mCDFlags[i - 1];
            cdFlag.SetActive(i <= continueRound);
            if (i <= continueRound)
            {
                cdFlag.transform.GetChild(0).gameObject.SetActive((continueRound + 1 - buff.Cd) > i);
            }
        }
    }
}
