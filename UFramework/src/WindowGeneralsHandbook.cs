/*
 * Two windows for browsing generals. WindowGeneralPokedex shows one general's name, job, nine
 * attributes and role model, taken from either a config or a live general passed to Init, and
 * Enter uses whichever was set and then clears it. WindowGeneralsHandbook filters generals by
 * country, sorts them by ID and builds the list into a big-icon view of 24 per page and a
 * small-icon view of 48 per page. It reuses existing page and icon objects before creating or
 * destroying any, then reinitialises both ScrollPages. Only one view is visible at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using UiExtComponent;

public class WindowGeneralPokedex : WindowBase {
	public List<UnityEngine.UI.Text> mAttrTextList;
	public UnityEngine.UI.Text mJobText;
	public UnityEngine.UI.Text mGeneralNameText;
	
	GeneralLogic mGeneralLogic;
	public CreatRoleModel mRoleModel;
	
	public UFramework.CFG_General CurrentGeneralCfg { get; private set; }
	
	public override bool Init(params object[] parms) {
		if (!base.Init(parms))
			return false;
		
		// Exactly one argument is accepted: a CFG_General shows that config's base values, and a
		// ulong is an instance id resolved through the master's general dictionary; any other
		// argument list returns false.
		if (parms.Length == 1 && parms[0] is UFramework.CFG_General) {
			CurrentGeneralCfg = parms[0] as UFramework.CFG_General;
			
			return true;
		}
		else if (parms.Length == 1 && parms[0] is System.UInt64) {
			mGeneralLogic = Map.master.GetGeneralLogicDic.GetValueT((System.UInt64)parms[0]);
			return true;
		}
		
		return false;
	}
	
	public override void Enter (bool isPlayAnim = true)
	{
		base.Enter (isPlayAnim);
		
		// Config branch: the job and the war model both use grade 1.
		if (CurrentGeneralCfg != null) {
			if (mGeneralNameText != null)
				mGeneralNameText.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(CurrentGeneralCfg.NameId);
			
			if (mJobText != null)
				mJobText.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(CurrentGeneralCfg.GetJobName(1));
			
			// Array order decides which text shows which value, index 0 Hp through index 8
			// MoveAbility; surplus texts are left alone, and a shorter list shows only the first
			// values.
			BaseAttrType[] attrTypes = { BaseAttrType.Hp, BaseAttrType.Power, BaseAttrType.Technique, BaseAttrType.Speed, BaseAttrType.Lucky,
				BaseAttrType.Garrison, BaseAttrType.SpellDefense, BaseAttrType.Physical, BaseAttrType.MoveAbility };
			
			if (mAttrTextList != null) {
				for (int i = 0; i < attrTypes.Length && i < mAttrTextList.Count; ++i) {
					if (mAttrTextList[i] != null) {
						switch (attrTypes[i]) {
						case BaseAttrType.Hp:
							mAttrTextList[i].text = CurrentGeneralCfg.Hp.ToString();
							break;
						case BaseAttrType.Power:
							mAttrTextList[i].text = CurrentGeneralCfg.Power.ToString();
							break;
						case BaseAttrType.Technique:
							mAttrTextList[i].text = CurrentGeneralCfg.Technique.ToString();
							break;
						case BaseAttrType.Speed:
							mAttrTextList[i].text = CurrentGeneralCfg.Speed.ToString();
							break;
						case BaseAttrType.Lucky:
							mAttrTextList[i].text = CurrentGeneralCfg.Lucky.ToString();
							break;
						case BaseAttrType.Garrison:
							mAttrTextList[i].text = CurrentGeneralCfg.Garrison.ToString();
							break;
						case BaseAttrType.SpellDefense:
							mAttrTextList[i].text = CurrentGeneralCfg.MagicAgainest.ToString();
							break;
						case BaseAttrType.Physical:
							mAttrTextList[i].text = CurrentGeneralCfg.Physical.ToString();
							break;
						case BaseAttrType.MoveAbility:
							mAttrTextList[i].text = CurrentGeneralCfg.MoveAbility.ToString();
							break;
						}
					}
				}
			}
			if (mRoleModel != null) {
				// Scaled by the canvas, while the instance branch uses this window's own transform
				// scale.
				mRoleModel.Init(_canvas.transform.localScale, CurrentGeneralCfg.GetResNameInWar(1));
			}
			// Cleared so a later Enter without a new Init does not show this general again.
			CurrentGeneralCfg = null;
		}
		if (mGeneralLogic != null) {
			if (mGeneralNameText != null)
				mGeneralNameText.text = mGeneralLogic.GetGeneralName();
			
			if (mJobText != null)
				mJobText.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(mGeneralLogic.GetConf().GetJobName(mGeneralLogic.Attr.Grade));
			
			BaseAttrType[] attrTypes = { BaseAttrType.Hp, BaseAttrType.Power, BaseAttrType.Technique, BaseAttrType.Speed, BaseAttrType.Lucky,
				BaseAttrType.Garrison, BaseAttrType.SpellDefense, BaseAttrType.Physical, BaseAttrType.MoveAbility };
			
			if (mAttrTextList != null) {
				for (int i = 0; i < attrTypes.Length && i < mAttrTextList.Count; ++i) {
					if (mAttrTextList[i] != null) {
						switch (attrTypes[i]) {
						case BaseAttrType.Hp:
							// Shows the Plus values of the basic attributes, in the same order as
							// the config branch.
							mAttrTextList[i].text = mGeneralLogic.Attr.mOfficerAttrs.mBasicsAttr.HpMaxPlus.ToString();
							break;
						case BaseAttrType.Power:
							mAttrTextList[i].text = mGeneralLogic.Attr.mOfficerAttrs.mBasicsAttr.PowerPlus.ToString();
							break;
						case BaseAttrType.Technique:
							mAttrTextList[i].text = mGeneralLogic.Attr.mOfficerAttrs.mBasicsAttr.TechniquePlus.ToString();
							break;
						case BaseAttrType.Speed:
							mAttrTextList[i].text = mGeneralLogic.Attr.mOfficerAttrs.mBasicsAttr.SpeedPlus.ToString();
							break;
						case BaseAttrType.Lucky:
							mAttrTextList[i].text = mGeneralLogic.Attr.mOfficerAttrs.mBasicsAttr.LuckyPlus.ToString();
							break;
						case BaseAttrType.Garrison:
							mAttrTextList[i].text = mGeneralLogic.Attr.mOfficerAttrs.mBasicsAttr.GarrisonPlus.ToString();
							break;
						case BaseAttrType.SpellDefense:
							mAttrTextList[i].text = mGeneralLogic.Attr.mOfficerAttrs.mBasicsAttr.MagicAgainestPlus.ToString();
							break;
						case BaseAttrType.Physical:
							mAttrTextList[i].text = mGeneralLogic.Attr.mOfficerAttrs.mBasicsAttr.PhysicalPlus.ToString();
							break;
						case BaseAttrType.MoveAbility:
							mAttrTextList[i].text = mGeneralLogic.Attr.mOfficerAttrs.mBasicsAttr.MoveAbilityPlus.ToString();
							break;
						}
					}
				}
			}
			if (mRoleModel != null) {
				// The master's own general also gets a skin built from the master's cloth and face
				// ids.
				if(mGeneralLogic.instanceId == Map.master.GeneralId)
					mRoleModel.Init(transform.localScale, mGeneralLogic.GetConf().GetResNameInWar(mGeneralLogic.Attr.Grade), Helper.GetSkinName(Map.master.m_ClothId, Map.master.m_FaceId));
				else
					mRoleModel.Init(transform.localScale, mGeneralLogic.GetConf().GetResNameInWar(mGeneralLogic.Attr.Grade));
			}
			mGeneralLogic = null;
		}
	}
	
	public void OnClickBg() {
		UIManager ui = Kernel<UIManager>.Instance();
		if(ui != null)
			ui.CloseWindow(m_name, false);
	}
}

public class WindowGeneralsHandbook : WindowBase {
	public BaseButton BigIconBtn;
	public BaseButton SmallIconBtn;
	public ScrollPage BigScrollPage;
	public ScrollPage SmallScrollPage;
	public Transform BigScrollPageContainer;
	public Transform SmallScrollPageContainer;
	public Object BigIconPfb;
	public Object SmallIconPfb;
	public Object BigPagePfb;
	public Object SmallPagePfb;
	public BaseButtonGroup mFilterBtnGroup;
	public CurrencyTitle mCurrencyTitle;
	
	/// <summary>
	/// Values double as the button index passed to SetTargetOn and, apart from ALL and NONE, as the
	/// Country value that generals are matched against.
	/// </summary>
	enum FilterState {
		NONE = -1,
		ALL = 0,
		WEI = 1,
		SHU = 2,
		WU = 3
	}
	
	FilterState _defaultFilterState = FilterState.ALL;
	/// <summary>
	/// NONE never equals a real filter, so the first UpdateByFilter after Init always rebuilds.
	/// </summary>
	FilterState _currentFilterState = FilterState.NONE;
	bool _isBigIcon = true;
	
	
	public override bool Init (params object[] parms)
	{
		if(!base.Init (parms))
			return false;
		
		// Reset so Enter's UpdateByFilter(ALL) rebuilds even when ALL was last shown.
		_currentFilterState = FilterState.NONE;
		
		return true;
	}
	
	public override void Enter (bool isPlayAnim = true)
	{
		base.Enter (isPlayAnim);
		
		if(mCurrencyTitle != null) {
			mCurrencyTitle.UpdateSelf();
		}
		
		// Each entry starts in the big-icon view with the default filter.
		SwitchPageViewer(true);
		UpdateByFilter(_defaultFilterState);
	}
	
	// true - big icon
	void SwitchPageViewer(bool isBigIcon){
		// Each button is shown along with the view of the same size, and the other pair is hidden.
		_isBigIcon = isBigIcon;
		if(BigIconBtn != null)
			BigIconBtn.gameObject.SetActive(_isBigIcon);
		if(SmallIconBtn != null)
			SmallIconBtn.gameObject.SetActive(!_isBigIcon);
		if(BigScrollPage != null)
			BigScrollPage.gameObject.SetActive(_isBigIcon);
		if(SmallScrollPage != null)
			SmallScrollPage.gameObject.SetActive(!_isBigIcon);
	}
	
	void UpdateByFilter(FilterState state) {
		// Repeating the current filter does nothing, so pages are rebuilt only on a change.
		if(_currentFilterState == state)
			return;
		if(mFilterBtnGroup != null)
		{
			mFilterBtnGroup.SetTargetOn((int)state);
		}
		_currentFilterState = state;
		ConfigLoaderManager configLoaderMgr = Kernel<ConfigLoaderManager>.Instance();
		List<UFramework.CFG_General> allGenerals = configLoaderMgr.GetAllGeneralConfig();
		List<UFramework.CFG_General> generals;
		// ALL keeps every general whose Country is not 0; the others keep only an exact Country
		// match.
		if(state == FilterState.ALL)
			generals = allGenerals.FindAll(cfg=>!(cfg.Country == 0));
		else
			generals = allGenerals.FindAll(cfg=>(cfg.Country == (int)state));
		// Ascending ID, so both views list generals in the same order.
		generals.Sort((cfg0, cfg1) => {
			if(cfg0.ID < cfg1.ID) return -1;
			else if(cfg0.ID > cfg1.ID) return 1;
			return 0;
		});
		
		// Pass 0 builds the big view and pass 1 the small view, from the same sorted list.
		for(int iicon = 0; iicon < 2; ++iicon) {
			
			Object curPagePfb = iicon == 0 ? BigPagePfb : SmallPagePfb;
			Object curIconPfb = iicon == 0 ? BigIconPfb : SmallIconPfb;
			Transform curPageContainer = iicon == 0 ? BigScrollPageContainer : SmallScrollPageContainer;
			int iconPerPage = iicon == 0 ? 24 : 48;
			
			// Ceiling division: 50 generals give (50 + 23) / 24 = 3 big pages holding 24, 24 and
			// 2, and (50 + 47) / 48 = 2 small pages holding 48 and 2; zero generals give zero
			// pages.
			int totalPage = (generals.Count + iconPerPage - 1) / iconPerPage;
			
			// Runs across all pages of this view, so each general lands on exactly one icon.
			int globalIconId = 0;
			
			// pages number fits for need
			int pageId = 0;
			// pageId is not advanced after a destroy, because DestroyImmediate removes the child
			// at once and the next page moves into the same index.
			while(pageId < curPageContainer.childCount) {
				
				Transform curPage = curPageContainer.GetChild(pageId);
				
				if(pageId >= totalPage) {
					Object.DestroyImmediate(curPage.gameObject);
				} else {
					
					// icons number fits for need
					for(int iicon_i = 0; iicon_i < iconPerPage; ++iicon_i) {
						
						// can use icon data
						if(globalIconId < generals.Count) {
							
							// there has an unit exist, reuse it
							if(iicon_i < curPage.transform.childCount) {
								// A reused icon gets the new general; globalIconId advances even
								// when the child lacks a HandbookGeneralUnit, and that child keeps
								// its old display.
								Transform curUnit = curPage.transform.GetChild(iicon_i);
								
								HandbookGeneralUnit handbook = curUnit.GetComponent<HandbookGeneralUnit>();
								if(handbook != null) {
									handbook.Init(generals[globalIconId]);
								}
							}
							
							// create extra one
							else {
								if(curIconPfb != null) {
									// A new icon is kept only if it has a HandbookGeneralUnit,
									// otherwise it is destroyed at once.
									GameObject newObj = Object.Instantiate(curIconPfb) as GameObject;
									newObj.SetActive(true);
									
									HandbookGeneralUnit handbook = newObj.GetComponent<HandbookGeneralUnit>();
									
									if(handbook != null) {
										handbook.Init(generals[globalIconId]);
										
										newObj.transform.SetParent(curPage);
									} else {
										Object.DestroyImmediate(newObj);
									}
								}
							}
							
							++globalIconId;
						}
						
						// destroy no use icon
						else {
							// Once the data runs out, every icon from here to the end of the page
							// is destroyed; the index stays put because each destroy shifts the
							// next icon into it, so later iterations find nothing left.
							while(iicon_i < curPage.transform.childCount) {
								Transform curUnit = curPage.transform.GetChild(iicon_i);
								Object.DestroyImmediate(curUnit.gameObject);
							}
						}
					}
					
					++pageId;
				}	// end if(pageId >= totalPage=>else
				
			} // end while
			
			// Missing pages are added after the reused ones, and globalIconId carries on from
			// where those stopped.
			for(int i = curPageContainer.childCount; i < totalPage; ++i) {
				if(curPagePfb != null) {
					// create a new page
					GameObject newObj = Object.Instantiate(curPagePfb) as GameObject;
					newObj.gameObject.SetActive(true);
					newObj.transform.SetParent(curPageContainer);
					
					// adjust container size, because coor data is unknown before set parent
					newObj.transform.localScale = Vector3.one;
					
					// create icons
					for(int iicon_i = 0; iicon_i < iconPerPage && globalIconId < generals.Count; ++iicon_i, ++globalIconId) {
						
						// New icons are filled the same way as on reused pages, until the page is
						// full or the generals run out.
						if(curIconPfb != null) {
							GameObject newUnit = Object.Instantiate(curIconPfb) as GameObject;
							newUnit.SetActive(true);
							HandbookGeneralUnit handbook = newUnit.GetComponent<HandbookGeneralUnit>();
							if(handbook != null) {
								handbook.Init(generals[globalIconId]);
								newUnit.transform.SetParent(newObj.transform);
							} else {
								Object.DestroyImmediate(newUnit);
							}
						}
					}
				}
			}
			
		}	// end for(iicon)
		
		// Both ScrollPages are reinitialised only after both views' page objects have changed.
		if(BigScrollPage != null) {
			BigScrollPage.Init();
		}
		if(SmallScrollPage != null) {
			SmallScrollPage.Init();
		}
		
	}	// end UpdateByFilter
	
	/// <summary>
	/// Passes false, so the small-icon view and SmallIconBtn become visible and the big ones are
	/// hidden.
	/// </summary>
	public void OnClickSwitchToBigIcon() {
		SwitchPageViewer(false);
	}
	
	public void OnClickSwitchToSmallIcon() {
		// Passes true, so the big-icon view and BigIconBtn become visible again.
		SwitchPageViewer(true);
	}
	
	public void OnClickBack() {
		UIManager ui = Kernel<UIManager>.Instance();
		if(ui != null)
			ui.CloseWindow(m_name, false);
	}
	
	/// <summary>
	/// Each filter button rebuilds both views for its country; clicking the active filter does
	/// nothing.
	/// </summary>
	public void OnClickAll() {
		UpdateByFilter(FilterState.ALL);
	}
	public void OnClickWei() {
		UpdateByFilter(FilterState.WEI);
	}
	public void OnClickShu() {
		UpdateByFilter(FilterState.SHU);
	}
	public void OnClickWu() {
		UpdateByFilter(FilterState.WU);
	}
}
