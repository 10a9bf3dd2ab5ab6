/*
 * Shows one general in a handbook list. Init takes a general config, sets its localized name, and
 * shows the real head icon only when the player's master owns a general with the same ID;
 * otherwise it shows the unknown placeholder. OnClick opens the pokedex window for the stored
 * config.
 */
using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class HandbookGeneralUnit : MonoBehaviour {
    public IconHeadModel mRealHeroIcon;
    public GameObject mUnknowHeroIcon;
    public Text mNameText;

    public CFG_General CurGeneralCfg { get; private set; }

    public void Init(CFG_General newGeneralCfg) {
        // Calling Init again with the same object, with null, or with a config of the same ID
        // returns early, so the name and icon are rebuilt only when the general changes.
        if (newGeneralCfg == CurGeneralCfg || null == newGeneralCfg) {
            return;
        }
        if (CurGeneralCfg != null && CurGeneralCfg.ID == newGeneralCfg.ID) {
            return;
        }
        CurGeneralCfg = newGeneralCfg;
        if (newGeneralCfg == null) {
            return;
        }
        ConfigLoaderManager cm = Kernel<ConfigLoaderManager>.Instance();
        if (cm == null) {
            return;
        }
        if (mNameText != null) {
            mNameText.text = cm.GetLanguageConfig(CurGeneralCfg.NameId);
        }
        Master master = Map.master;
        bool isOwn = master != null && master.GetGeneralLogicDic.GetSortList().FindIndex(logic => logic.GetConf().ID == newGeneralCfg.ID) >= 0;
        if (mUnknowHeroIcon != null) {
            mUnknowHeroIcon.SetActive(!isOwn);
        }
        if (mRealHeroIcon != null) {
            mRealHeroIcon.gameObject.SetActive(isOwn);
            mRealHeroIcon.Init(CurGeneralCfg.GetHeadResName(1));
        }
    }

    public void OnClick() {
        if (CurGeneralCfg == null) {
            return;
        }
        UIManager ui = Kernel<UIManager>.Instance();
        if (ui != null) {
            ui.OpenWindow("WindowGeneralPokedex", new object[] { CurGeneralCfg });
        }
    }
}
