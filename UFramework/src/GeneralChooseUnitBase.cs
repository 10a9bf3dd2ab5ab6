/*
 * Shared base for roster units. Init looks up a GeneralLogic in the current master by instance id,
 * stores it in CurGeneral and records the selection state, which subclasses extend to update their
 * visuals.
 */
using UnityEngine;
using UFramework;
using System;

public class GeneralChooseUnitBase : MonoBehaviour
{
    public GeneralLogic CurGeneral
    {
        get;
        protected set;
    }
    public ulong GeneralInsId
    {
        // Returns 0 when no general was resolved.
        get { return CurGeneral != null ? CurGeneral.instanceId : 0; }
    }
    public Action<GeneralLogic> OnClickDelegate;

    public bool IsSelected
    {
        get;
        protected set;
    }

    public virtual void Init(ulong generalInsId, int sortNum, bool isSelect)
    {
        // This virtual call runs first, so subclass flags update even when the lookup fails and
        // CurGeneral stays null.
        this.SetSelectState(isSelect);

        this.CurGeneral = null;
        if (Map.master == null){
            return;
        }

        var generalDic = Map.master.GetGeneralLogicDic;
        if (generalDic != null)
        {
            this.CurGeneral = generalDic.GetValueT(generalInsId);
        }
        
        if(this.CurGeneral == null){
            return;
        }
    }

    public virtual void SetSelectState(bool selectstate)
    {
        IsSelected = selectstate;
    }
}
