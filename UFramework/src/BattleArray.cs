/*
 * Shows a formation's general slots, each pairing a Radio icon with a role model whose camera
 * renders into a RawImage. Init binds the render textures and stores the models and a transform
 * whose scale they use, then UpdateGeneral fills the slots from a list of general ids.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BattleArray : MonoBehaviour {

	public List<Radio> mGeneralListImage;
	public Radio mBack;
	public List<RawImage> mRawImage; 
	List<CreatRoleModel> mCreatList;
	Transform tra;
	
	
	Dictionary<int,ulong> mGeneral = new Dictionary<int,ulong>();
	
	public void Init(List<CreatRoleModel> mList, List<ulong> GeneralId, Transform mTra)
	{
		mCreatList = mList;
		tra = mTra;
		// Indexed together with mRawImage, so mList needs at least that many models.
		for (int i = 0; i < mRawImage.Count; i++) {
			
			mRawImage[i].texture = mList[i].m_Camera.targetTexture;
		}
		UpdateGeneral(GeneralId);
	}
	
	public void UpdateGeneral(List<ulong> GeneralIds)
	{
		// A null list clears every slot and turns mBack off.
		if( GeneralIds == null)
		{
			for (int i = 0; i < mGeneralListImage.Count; i++) {
				mCreatList[i].Init(tra.localScale);
				mGeneralListImage[i].SetRadio(0);
			}
			mBack.SetRadio(0);
			return;
		}
		
		
		int index = 0;
		int radioIsTrue = 0;
		
		// Ids are placed by position, and 0 marks an empty slot.
		for (; index < GeneralIds.Count; ++index)
		{
			if ( GeneralIds[index] == 0)
			{
				mCreatList[index].Init(tra.localScale);
				mGeneralListImage[index].SetRadio(0);
			}
			else
			{
				// A non-zero id is resolved through the master's general dictionary and its
				// config, and the model gets the stand action and the war resource for the
				// general's grade.
				GeneralLogic general = Map.master.GetGeneralLogicDic.GetValueT(GeneralIds[index]);
				UFramework.CFG_General cfg_general = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(general.TempletID);
				mCreatList[index].SetActionName("Stand_DirectionType_L");
				mCreatList[index].Init(tra.localScale, cfg_general.GetResNameInWar(general.Attr.Grade));
				mGeneralListImage[index].SetRadio(1);
				++radioIsTrue;
			}
		}
		
		// Slots past the end of the list are cleared.
		for(; index < mGeneralListImage.Count; ++index)
		{
			mCreatList[index].Init(tra.localScale);
			mGeneralListImage[index].SetRadio(0);
		}
		
		// On only when every slot holds a general; with three slots and ids {5, 0}, slot 0 is
		// filled, slot 1 is emptied, slot 2 is cleared, the count is 1 and mBack gets 0.
		if(radioIsTrue == mGeneralListImage.Count)
		{
			mBack.SetRadio(1);
		}
		else
			mBack.SetRadio(0);
	}
	
	void UpdateMyself()
	{
		
	}
}
