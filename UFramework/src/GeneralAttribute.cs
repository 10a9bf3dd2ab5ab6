/*
 * Fills one side of the fight panel for a general facing a given enemy. Init looks both up in the
 * current war and has the general compute its fight attributes against the enemy, using each one's
 * current tile attributes. It then writes weapon, name, level, attack, hit, kill rate and HP to
 * the UI. ChangeHp later reuses the stored id to preview an HP change with a 0.3 second bar tween.
 * It brackets the tween with SetAnimationCount(true) on the fight window and, from End,
 * SetAnimationCount(false).
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GeneralAttribute : MonoBehaviour
{
    ulong m_id;
    public Text m_GeneralName;

    public Text m_Level;
    /// <summary>
    /// 武器
    /// </summary>
    public Text m_Weapon;
    public IconHeadModel m_Icon;
    public GameObject[] m_IconRestraint;
    public Text m_Atk;
    public Text m_Hit;
    public Text m_KillRate;
    public Text m_Hp;
    public Image m_Blood;

    public GameObject mDoubleAtkFlagObj;

    /// <summary>
    /// Filled by GetFightAttrForE in Init, then read by Init's text fields and by SetArrow.
    /// </summary>
    FightAttrForEnemy m_FightAttrForEnemy = new FightAttrForEnemy(); 
    private World Mgr
    {
        get
        {
            return Kernel<WorldManager>.Instance().war;
        }
    }
    /// <summary>
    /// 设置界面内容
    /// </summary>
    public void Init(ulong Id,ulong EId)
    {
        m_id = Id;
        ItemBase mItembase = null;
        Entity mEntity = Mgr.GetEntity(Id);
        if (mEntity == null)
        {
            MyDebug.LogError("传入的实例Id不存在");
            return;
        }
        if (!(mEntity is General))
        {
            Debug.LogError("居然不是武将，，，奇怪的实例Id--->" + Id);
            return;
        }

        General mEEntity = Mgr.GetEntity<General>(EId);
        if (mEEntity == null)
        {
            MyDebug.LogError("传入的敌方实例Id不存在");
            return;
        }

        General g = mEntity as General;
        // Must run before SetArrow and the attack, hit and kill texts, since all of them read its
        // result.
        g.GetFightAttrForE(EId, ref m_FightAttrForEnemy,g.GetCurentTileAttr(),mEEntity.GetCurentTileAttr());
        mItembase = g.GetWeapon();
   
        if (mItembase == null)
        {
            // With no weapon, the slot shows a fixed language text and hides the icon.
            m_Weapon.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11000003); ;
            m_Icon.gameObject.SetActive(false);
        }
        else
        {
            m_Weapon.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(mItembase.GetBaseConf.NameId); ;
            m_Icon.gameObject.SetActive(true);
            m_Icon.Init(mItembase.GetBaseConf.IconRes); ;
        }
        SetArrow();

        // A NameId of -1 takes the name from Map.master's entity name instead of the language
        // config.
        m_GeneralName.text = g.GetConf().NameId == -1 ? Map.master.entityName : Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(g.GetConf().NameId);
        m_Level.text = g.m_attrs.Level + "";
        m_Atk.text = m_FightAttrForEnemy.atk + "";
        if (mDoubleAtkFlagObj != null)
        {
            mDoubleAtkFlagObj.SetActive(m_FightAttrForEnemy.IsDouble);
        }


        m_Hit.text = m_FightAttrForEnemy.hit + "%";
        m_KillRate.text = m_FightAttrForEnemy.kill + "%";
        m_Hp.text = g.m_attrs.CurrentHp +"";

        // Fill is current HP over max HP; e.g. 300 of 1200 gives 0.25.
        m_Blood.fillAmount =(float) g.m_attrs.CurrentHp / ( float)g.m_attrs.mOfficerAttrs.mBasicsAttr.HpMaxPlus;
        MyDebug.Log("设置战斗的UI内容");
    }

    public void UpdateUI()
    {

    }

    public void ChangeHp(int Count)
    {
        Entity mEntity = Mgr.GetEntity(m_id);
        if (mEntity == null)
        {
            MyDebug.LogError("传入的实例Id不存在");
            return;
        }
        if (!(mEntity is General))
        {
            Debug.LogError("居然不是武将，，，奇怪的实例Id--->" + m_id);
            return;
        }
        General g = mEntity as General;

        WindowFight mWindowFight = Kernel<UIManager>.Instance().GetWindow<WindowFight>("WindowFight");
        if (mWindowFight != null && mWindowFight.gameObject.activeSelf)
        {
            mWindowFight.SetAnimationCount(true);
        }


        // Shows the HP after adding Count without changing the stored HP, floored at 0 in the
        // text; e.g. 50 with Count -80 shows 0.
        m_Hp.text = g.m_attrs.CurrentHp + Count <= 0 ? 0 + "" : g.m_attrs.CurrentHp + Count+"";

         // The bar tweens to (CurrentHp + Count) / HpMaxPlus over 0.3 seconds, and End runs on
         // completion to balance the SetAnimationCount(true) above.
         DOTween.To(() => m_Blood.fillAmount, x => m_Blood.fillAmount = x,
            (float)(g.m_attrs.CurrentHp + Count) /g.m_attrs.mOfficerAttrs.mBasicsAttr.HpMaxPlus, 0.3f).onComplete += End;

    }

    void End()
    {
       
            WindowFight mWindowFight = Kernel<UIManager>.Instance().GetWindow<WindowFight>("WindowFight");
            if (mWindowFight != null  && mWindowFight.gameObject.activeSelf)
            {
                mWindowFight.SetAnimationCount(false);
            }
    }

    void SetArrow()
    {
        // IsWeapon 1 shows the first restraint icon, -1 the second and 0 neither; any other value
        // leaves both as they were.
        switch (m_FightAttrForEnemy.IsWeapon)
        {
            case 0:
                m_IconRestraint[0].SetActive(false);
                m_IconRestraint[1].SetActive(false);  
                break;
            case 1:
                m_IconRestraint[0].SetActive(true);
                m_IconRestraint[1].SetActive(false);
                break;
            case -1:
                m_IconRestraint[0].SetActive(false);
                m_IconRestraint[1].SetActive(true);
                break;
        }
    }
}
