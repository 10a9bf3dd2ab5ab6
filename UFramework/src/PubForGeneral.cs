/*
 * Fills a general card from the general config: a model scaled to the WindowPub window, job icon,
 * name and description, plus a radio state for special or normal. MoveIn moves the card between
 * two fixed x positions.
 */
using UnityEngine;
using UFramework;
using UnityEngine.UI;

public class PubForGeneral : MonoBehaviour {
    public CreatRoleModel mModel;
    public IconHeadModel mIcon;
    public Text mName;
    public Text mDes;
    public Radio mRadio;

    public void Init(int Tid,bool IsSpecial) {
        var conf = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(Tid);
        if(conf == null) {
            MyDebug.LogError("传入的武将Id不正确");
            return;
        }
        // The visuals fill only when WindowPub is found; the radio is set either way.
        var win = Kernel<UIManager>.Instance().GetWindow<WindowPub>("WindowPub");
        if (win != null) {
            mModel.Init(win.transform.localScale, conf.GetResNameInWar(1));
            mIcon.Init(conf.GetJobResName(1));
            mName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(conf.NameId);
            mDes.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(conf.DesId);
        }
        if (mRadio != null) {
            // Special selects state 0, otherwise state 1.
            mRadio.SetRadio(IsSpecial ? 0 : 1);
        }
      
    }

    public void MoveIn(bool IsIn) {
        if (IsIn) {
            // IsIn puts x at 350, otherwise at 2000; y and z keep their values.
            this.transform.localPosition = new Vector3(350, transform.localPosition.y, transform.localPosition.z);
        } else {
            this.transform.localPosition = new Vector3(2000, transform.localPosition.y, transform.localPosition.z);
        }
    }
}
