/*
 * Lists a formation's attribute bonuses for a given level. Init loads the formation config and,
 * row by row, shows the name and amount and either marks the row in use or shows the level that
 * unlocks it. GetNewAttr searches that stored config.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BattleAttr : MonoBehaviour {

	public List<Text> mAttr;
	public List<Text> mCount;
	public List<Text> IsLock;
	public List<Radio> mUse;
	
	UFramework.CFG_Formation Conf;
	
	public void Init(int Tid,int Level){
		Conf = Kernel<ConfigLoaderManager>.Instance().GetFormationConfig(Tid);
		int i=0;
		// Rows are filled by index, so every text and radio list needs at least Conf.Attrs.Count
		// entries.
		for(; i<Conf.Attrs.Count; i++)
		{
			mAttr[i].text = Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(Conf.Attrs[i].AttrType);
			mCount[i].text = Conf.Attrs[i].AttrCount.ToString();
			// Unlocked when UnlockLevel is at or below Level.
			if(Conf.Attrs[i].UnlockLevel <= Level)
			{
				IsLock[i].gameObject.SetActive(false);
				mUse[i].SetRadio(1);
			}
			else
			{
				IsLock[i].gameObject.SetActive(true);
				IsLock[i].text = string.Format( Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400023),  Conf.Attrs[i].UnlockLevel);
				mUse[i].SetRadio(0);
			}
			
		}
		// Logged when the config's row count differs from mAttr.Count.
		if(i!= mAttr.Count ) MyDebug.LogError("为什么配置和显示不匹配??");
	}
	
	/// <summary>
	/// Returns the first index unlocked exactly at Level, else -1, using Conf from an earlier Init;
	/// unlock levels {1, 5, 10} give 1 for Level 5 and -1 for Level 6.
	/// </summary>
	public int GetNewAttr(int Level){
		for(int i=0; i<Conf.Attrs.Count; i++)
		{
			if(Conf.Attrs[i].UnlockLevel == Level)
			{
				return i;
			}
		}
		return -1;
	}
}
