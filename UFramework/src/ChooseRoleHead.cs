/*
 * Drives one slot of the role selection carousel. Init with null shows the create-hero panel. Init
 * with role data shows the choose panel with the name, a formatted level, and a 3D model. The
 * model is found by a chain of lookups: player config from the role template, then general config,
 * then a resource name for the role's grade level and a skin from body and face. The getters
 * return 0 or an empty string for an empty slot, and WindowChoose relies on that.
 */
using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class ChooseRoleHead : MonoBehaviour
{

    public GameObject CreatHero;
    public GameObject ChooseHero;
    public Text RoleName;
    public Text RoleLv;
    public CreatRoleModel CreatModel;

    public GameObject ShowBackGroud;

    CreatRole.RoleInfo RoleMsg;

    public void Init(CreatRole.RoleInfo data)
    {
        RoleMsg = data;
        if (RoleMsg == null)
        {
            InitCreatHero();
        }
        else
        {
            InitChooseHero();
        }
    }
    public ulong GetRoleId()
    {
        if (RoleMsg == null)
        {
            // 0 marks an empty slot; WindowChoose uses it to refuse deletion and to skip slots
            // when pruning.
            return 0;
        }
        return RoleMsg.id;
    }
    public string GetRoleName()
    {
        if (RoleMsg == null)
        {
            return string.Empty;
        }
        return RoleMsg.name;
    }
    void InitCreatHero()
    {
        CreatHero.SetActive(true);
        ChooseHero.SetActive(false);
    }
    void InitChooseHero()
    {
        CreatHero.SetActive(false);
        ChooseHero.SetActive(true);

        RoleName.text = RoleMsg.name;
        // The language text is a format string that receives the level as its first argument.
        RoleLv.text = string.Format(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400003),
            RoleMsg.Lv.ToString());

        CFG_Player play = Kernel<ConfigLoaderManager>.Instance().GetPlayerConfig((int)RoleMsg.templeteId);
        CFG_General gen = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(play.PlayerGeneralID);

        // The model is scaled using the local scale of the WindowChoose window, so that window
        // must already exist.
        CreatModel.Init(Kernel<UIManager>.Instance().GetWindow<WindowChoose>("WindowChoose").transform.localScale,
            gen.GetResNameInWar((int)RoleMsg.GradeLevel), Helper.GetSkinName((int)RoleMsg.Body, RoleMsg.Face));
    }

    public void SetBack( bool IsShow )
    {
        ShowBackGroud.SetActive(IsShow);
    }
}
