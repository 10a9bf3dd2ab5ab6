/*
 * Fills a two-column preview of a fight between general A (index 0) and general B (index 1): job
 * icon, name, attack, hit, crit, current HP, HP after one exchange, job advantage arrow,
 * double-attack marker and buffs. SetPKGenerals caches the two generals so icon, name and current
 * HP are rewritten only when a different general is passed, while combat figures, arrows and buffs
 * are recomputed on every call. Each side's figures come from GetFightAttrForE against the other
 * side's instance id and both sides' extra slot attributes. Awake and OnDisable call ClearInfos,
 * which blanks the texts and drops the cache so the next call redraws everything.
 */
using System.Collections;using System.Collections.Generic;using UnityEngine;
using System;
using UnityEngine.UI;

// 战棋面板上,我方武将的详细信息
public class WarGeneralPKInfoUnit : MonoBehaviour
{
    // private first fields.    
    private General _generalA;
    /// <summary>
    /// Together with _generalA this is the pair last shown, compared by reference to skip redrawing
    /// unchanged fields.
    /// </summary>
    private General _generalB;
    
    // private getter/setter fields.
    // public getter fields.
    // protected getter fields.
    // serializedField.

    public IconHeadModel[] m_jobIconArr = new IconHeadModel[2]; // 两个武将的iconheadicon

    public Text[] m_nameTxtArr = new Text[2]; // 两个武将的名字gameobject
    public Text[] m_atkTxtArr = new Text[2]; // 两个武将的攻击力文本text
    public Text[] m_hitTxtArr = new Text[2]; // 两个武将的命中文本text
    public Text[] m_critTxtArr = new Text[2]; // 两个武将的暴击率文本text
    public Text[] m_curHpTxtArr = new Text[2]; // 两个武将的当前的hp文本text
    public Text[] m_afterHpTxtArr = new Text[2]; // 两个武将的预知战斗后的hp文本text
    /// <summary>
    /// Per side, an arrow object with optional "UP" and "DOWN" children driven by the job relation
    /// in the fight attributes.
    /// </summary>
    public GameObject[] m_jobArrowArr = new GameObject[2];
    /// <summary>
    /// Per side, shown when that side's fight attributes report IsDouble.
    /// </summary>
    public GameObject[] m_doubleObjArr = new GameObject[2];

    public UnityEngine.Object mBuffUnitPfb;
    /// <summary>
    /// Index 0 gets general A's buffs; every other index gets general B's.
    /// </summary>
    public Transform[] mBuffIconContainerArr;

    // private methods.
    // protected methods.
    // public methods.
    // public static methods.
    // public override methods.

    private void Awake()
    {
        // Start blank with an empty cache so the first SetPKGenerals fills every field.
        ClearInfos();
    }

    /// <summary>
    /// 显示武将信息
    /// </summary>
    public void SetPKGenerals(General generalA, SlotAttrs additionalAttrA, General generalB, SlotAttrs additionalAttrB)
    {
        // Both generals are required; if either is null the call is logged and the panel keeps its
        // current contents.
        if (generalA == null || generalB == null)
        {
            MyDebug.LogError("战棋中显示武将PK信息时, 不能传入空的武将实体引用");
            return;
        }

        ConfigLoaderManager cfgLoadMgr = Kernel<ConfigLoaderManager>.Instance();

        // Job icon depends on the general's Grade and is redrawn only when the general in this
        // slot changes.
        if (_generalA != generalA)
        {
            if (m_jobIconArr[0] != null)
                m_jobIconArr[0].Init(generalA.GetConf().GetJobResName(generalA.m_attrs.Grade));
        }

        if (_generalB != generalB)
        {
            if (m_jobIconArr[1] != null)
                m_jobIconArr[1].Init(generalB.GetConf().GetJobResName(generalB.m_attrs.Grade));
        }

        // Names use HeroName when NameId is -1, otherwise the language table; without a config
        // loader the raw NameId is shown.
        if (_generalA != generalA)
        {
            if (m_nameTxtArr[0] != null)
            {
                var cfg = generalA.GetConf();
                if (cfg != null)
                {
                    if (cfgLoadMgr != null)
                        m_nameTxtArr[0].text = cfg.NameId == -1 ? generalA.HeroName : Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(cfg.NameId);
                    else
                        m_nameTxtArr[0].text = cfg.NameId.ToString();
                }
                else
                    m_nameTxtArr[0].text = string.Empty;
            }
            else
                m_nameTxtArr[0].text = string.Empty;
        }

        if (_generalB != generalB)
        {
            if (m_nameTxtArr[1] != null)
            {
                var cfg = generalB.GetConf();
                if (cfg != null)
                {
                    if (cfgLoadMgr != null)
                        m_nameTxtArr[1].text = cfg.NameId == -1 ? generalB.HeroName : cfgLoadMgr.GetLanguageConfig(cfg.NameId);
                    else
                        m_nameTxtArr[1].text = cfg.NameId.ToString();
                }
                else
                    m_nameTxtArr[1].text = string.Empty;
            }
            else
                m_nameTxtArr[1].text = string.Empty;
        }

        // A's figures are computed against B with A's extras first; B's figures below swap both
        // the target and the order of the extras.
        FightAttrForEnemy generalAFAForE = new FightAttrForEnemy();
        // 打印武将A(操作武将)的战斗属性
        generalA.GetFightAttrForE(generalB.instanceId, ref generalAFAForE, additionalAttrA, additionalAttrB);
        // 打印武将B的战斗属性
        FightAttrForEnemy generalBFAForE = new FightAttrForEnemy();
        generalB.GetFightAttrForE(generalA.instanceId, ref generalBFAForE, additionalAttrB, additionalAttrA);

        {
            // 武将A
            if (m_atkTxtArr[0] != null)
            {
                m_atkTxtArr[0].text = generalAFAForE.atk.ToString();
            }
            else
                m_atkTxtArr[0].text = string.Empty;

            // Combat figures are not cached, because tile attributes passed in can change between
            // calls for the same pair.
            if (m_doubleObjArr[0] != null)
                m_doubleObjArr[0].SetActive(generalAFAForE.IsDouble);

            // 武将B

            if (m_atkTxtArr[1] != null)
            {
                m_atkTxtArr[1].text = generalBFAForE.atk.ToString();
            }
            else
                m_atkTxtArr[1].text = string.Empty;

            if (m_doubleObjArr[1] != null)
                m_doubleObjArr[1].SetActive(generalBFAForE.IsDouble);

            if (m_hitTxtArr[0] != null)
            {
                m_hitTxtArr[0].text = string.Format("{0}%", generalAFAForE.hit);
            }
            else
                m_hitTxtArr[0].text = string.Empty;

            if (m_hitTxtArr[1] != null)
            {
                m_hitTxtArr[1].text = string.Format("{0}%", generalBFAForE.hit);
            }
            else
                m_hitTxtArr[1].text = string.Empty;

            if (m_critTxtArr[0] != null)
            {
                m_critTxtArr[0].text = string.Format("{0}%", generalAFAForE.kill);
            }
            else
                m_critTxtArr[0].text = string.Empty;

            if (m_critTxtArr[1] != null)
            {
                m_critTxtArr[1].text = string.Format("{0}%", generalBFAForE.kill);
            }
            else
                m_critTxtArr[1].text = string.Empty;

            // Predicted HP is own current HP minus the opponent's attack, floored at 0: 120 HP
            // against 150 attack shows 0.
            if (m_afterHpTxtArr[0] != null && generalA.m_attrs != null)
            {
                m_afterHpTxtArr[0].text = string.Format("{0}", Mathf.Max(0, generalA.m_attrs.CurrentHp - generalBFAForE.atk));
            }
            else
                m_afterHpTxtArr[0].text = string.Empty;

            if (m_afterHpTxtArr[1] != null && generalB.m_attrs != null)
            {
                m_afterHpTxtArr[1].text = string.Format("{0}", Mathf.Max(0, generalB.m_attrs.CurrentHp - generalAFAForE.atk));
            }
            else
                m_afterHpTxtArr[1].text = string.Empty;

            // Isjob 0 hides the arrow; 1 shows the "UP" child and -1 the "DOWN" child, each only
            // if the child exists.
            for (int i = 0; i < m_jobArrowArr.Length; i++)
            {
                FightAttrForEnemy fafe = i == 0 ? generalAFAForE : generalBFAForE;
                GameObject obj = m_jobArrowArr[i];
                obj.SetActive(fafe.Isjob == 0 ? false : true);
                var change = obj.transform.Find("UP");
                if (change != null)
                {
                    change.gameObject.SetActive(fafe.Isjob == 1);
                }
                change = obj.transform.Find("DOWN");
                if (change != null)
                {
                    change.gameObject.SetActive(fafe.Isjob == -1);
                }
            }
        }

        // Current HP is refreshed only for a newly shown general, using the cache before it is
        // overwritten below.
        if (generalA != _generalA)
        {
            if (m_curHpTxtArr[0] != null && generalA.m_attrs != null)
            {
                m_curHpTxtArr[0].text = generalA.m_attrs.CurrentHp.ToString();
            }
            else
                m_curHpTxtArr[0].text = string.Empty;
        }

        if (generalB != _generalB)
        {
            if (m_curHpTxtArr[1] != null && generalB.m_attrs != null)
            {
                m_curHpTxtArr[1].text = generalB.m_attrs.CurrentHp.ToString();
            }
            else
                m_curHpTxtArr[1].text = string.Empty;
        }

        // Must come after every comparison with the cached pair; assigning earlier would make the
        // name, icon and HP checks never see a change.
        _generalB = generalB;
        _generalA = generalA;

        //显示BUFF 
        for (int j = 0; j < mBuffIconContainerArr.Length; j++)
        {

            Transform container = mBuffIconContainerArr[j];
            // Every container after the first shows general B's buffs.
            General general = j == 0 ? generalA : generalB;

            int childCount = container.transform.childCount;
            // Remove old icons from the end backwards so child indices stay valid, then
            // instantiate one per buff.
            for (int i = childCount - 1; i >= 0; i--)
            {
                UnityEngine.Object.DestroyImmediate(container.transform.GetChild(i).gameObject);
            }
            List<Buff> buffs = general.m_BuffLogin.mDic.GetSortList();
            for (int i = 0; i < buffs.Count; i++)
            {
                GameObject buffInstance = UnityEngine.Object.Instantiate(mBuffUnitPfb) as GameObject;

                buffInstance.transform.SetParent(container, false);
                buffInstance.SetActive(true);
                buffInstance.GetComponent<WarBuffUnit>().SetBuff(buffs[i]);
            }
        }
    }

    private void OnDisable()
    {
        // Clearing the cache on hide ensures that showing the same pair again redraws names, icons
        // and current HP.
        ClearInfos();
    }

    /// <summary>
    /// Empties name, attack, hit, crit and both HP texts on each side and forgets the cached
    /// generals; icons, arrows and buff icons are left as they are.
    /// </summary>
    public void ClearInfos()
    {
        _generalB = null;
        _generalA = null;
        for (int i = 0; i < m_nameTxtArr.Length; i++)
        {
            var item = m_nameTxtArr[i];
            if (item != null)
            {
                item.text = string.Empty;
            }
        }

        for (int i = 0; i < m_atkTxtArr.Length; i++)
        {
            var item = m_atkTxtArr[i];
            if (item != null)
            {
                item.text = string.Empty;
            }
        }

        for (int i = 0; i < m_hitTxtArr.Length; i++)
        {
            var item = m_hitTxtArr[i];
            if (item != null)
            {
                item.text = string.Empty;
            }
        }

        for (int i = 0; i < m_critTxtArr.Length; i++)
        {
            var item = m_critTxtArr[i];
            if (item != null)
            {
                item.text = string.Empty;
            }
        }

        for (int i = 0; i < m_curHpTxtArr.Length; i++)
        {
            var item = m_curHpTxtArr[i];
            if (item != null)
            {
                item.text = string.Empty;
            }
        }

        for (int i = 0; i < m_afterHpTxtArr.Length; i++)
        {
            var item = m_afterHpTxtArr[i];
            if (item != null)
            {
                item.text = string.Empty;
            }
        }
    }

}
