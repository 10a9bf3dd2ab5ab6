/*
 * Marks each formation choice locked or unlocked against the master's level and shows the required
 * level on locked ones.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChooseBattleArray : MonoBehaviour {
	
	public List<Radio> mUlock;
	public List<Text> mUlockMasterLevel;

	public void Init(){
		List<UFramework.CFG_Formation> Conf = Kernel<ConfigLoaderManager>.Instance().GetAllFormationConfig();
		// Config 0 is skipped, so config i drives widget i - 1; radio 0 means unlocked, 1 locked.
		for(int i=1; i< Conf.Count; i++)
		{
			if(Conf[i].UnlockingLevel <= Map.master.m_MasterLevel)
			{
				mUlock[i-1].SetRadio(0);
			}
			else
			{
				mUlock[i-1].SetRadio(1);
				mUlockMasterLevel[i-1].text = string.Format(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400022),Conf[i].UnlockingLevel);
			}
		}
	}
}
