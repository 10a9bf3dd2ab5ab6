/*
 * Shows only the mList entry at the given index and hides the rest, skipping null entries; an
 * index past the end of the list is logged and ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Radio : MonoBehaviour {
    public List<GameObject> mList;
    
    public void SetRadio(int Index)
    {
        if(mList.Count <= Index)
        {
            MyDebug.LogError("传入的Id不正确");
            return;
        }
        for (int Idx = 0; Idx < mList.Count; Idx++)
        {
            if(mList[Idx] != null)
                mList[Idx].SetActive((Idx!= Index) ? false : true);
        }
    }
    
}
