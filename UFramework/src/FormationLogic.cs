/*
 * Tracks which of one hero's generals are on the battlefield and turns the formations in its slots
 * into per-general bonuses. The constructor creates Max slots and subscribes to the war's entity
 * events. GeneralInWar gains a general's id when that general is created for this hero and loses
 * it when the general is destroyed or removed. A formation counts as active only when all its
 * generals are in that list, and only active formations grant attributes.
 */
using System.Collections.Generic;
using UFramework;

public class FormationLogic
{
    public static readonly int MaxSlot = 8;
    private ulong HeroInstancesId;
    public List<ulong> GeneralInWar= new List<ulong>();
    public List<FormationSlot> UnLockList = new List<FormationSlot>();

    public FormationLogic(int Max,ulong HeroId)
    {
        for (int i = 0; i < Max; i++)
        {
            UnLockList.Add(new FormationSlot(i));
        }
        // Init hooks the current war's events. Delete must be called to unhook them before this
        // object is dropped, or the war's events keep holding and calling it.
        Init();
        HeroInstancesId = HeroId;
    }

    public bool IsActiveForWar(FormationSlot Slot)
    {
        return IsActiveForWar(Slot.UseFormation);
    }

    /// <summary>
    /// Active needs the exact general count from the config and every listed id in GeneralInWar.
    /// Example: GeneralCount 3 with three ids, two of them in the war, gives false. A null
    /// formation gives false.
    /// </summary>
    public bool IsActiveForWar(Formation mation)
    {
        if (mation == null)
        {
            return false;
        }
        if (mation.GeneralList.Count != mation.Conf.GeneralCount)
        {
            return false;                       
        }
        for (int i = 0; i < mation.GeneralList.Count; i++)
        {
            if (!GeneralInWar.Contains(mation.GeneralList[i]))
            {
                return false;
            }
        }
        return true;
    }

    public void Init()
    {
        Kernel<WorldManager>.Instance().war.OnEntityCreatedEvent += AddGeneralCallBack;
        Kernel<WorldManager>.Instance().war.OnEntityDestroyedEvent += DeleteGeneralCallBack;
        Kernel<WorldManager>.Instance().war.OnEntityRemovedEvent += DeleteGeneralCallBack;
    }

    public void Delete()
    {
        Kernel<WorldManager>.Instance().war.OnEntityCreatedEvent -= AddGeneralCallBack;
        Kernel<WorldManager>.Instance().war.OnEntityDestroyedEvent -= DeleteGeneralCallBack;
        Kernel<WorldManager>.Instance().war.OnEntityRemovedEvent -= DeleteGeneralCallBack;
    }

    private void AddGeneralCallBack(Entity mEt)
    {
        // The Contains check keeps an id from being listed twice if the created event repeats for
        // the same entity.
        if (mEt is General && ((mEt as General).HeroInstanceId == HeroInstancesId) && !GeneralInWar.Contains(mEt.instanceId))
        {
            GeneralInWar.Add(mEt.instanceId);
        }
    }

    private void DeleteGeneralCallBack(ulong InstanceId)
    {
        // Both the destroyed and the removed events route here, and an id not in the list is
        // ignored.
        if (GeneralInWar.Contains(InstanceId))
        {
            GeneralInWar.Remove(InstanceId);
        }
    }

    /// <summary>
    /// A general not in the war gets an empty FormationAttr. Otherwise each active formation that
    /// lists the general first refreshes its level from its slot's FormationExp. It then
    /// contributes every config attribute whose UnlockLevel is at or below that level, so a general
    /// in two active formations receives both sets.
    /// </summary>
    public FormationAttr GetGeneralAttr(ulong Id)
    {
        FormationAttr mAttr = new FormationAttr();
        if (!GeneralInWar.Contains(Id))
        {
            return mAttr;
        }
        for (int i = 0; i < UnLockList.Count; i++)
        {
            if (UnLockList[i].UseFormation == null)
            {continue;}
            if (UnLockList[i].UseFormation.GeneralList.Contains(Id) && IsActiveForWar(UnLockList[i].UseFormation))
            {
                UnLockList[i].UseFormation.SetFormationLevel(UnLockList[i].FormationExp);
                for (int j = 0; j < UnLockList[i].UseFormation.Conf.Attrs.Count; j++)
                {
                    if (UnLockList[i].UseFormation.Conf.Attrs[j].UnlockLevel <= UnLockList[i].UseFormation.FormationLv)
                    {
                        mAttr.AddAttr((BaseAttrType) UnLockList[i].UseFormation.Conf.Attrs[j].AttrType, UnLockList[i].UseFormation.Conf.Attrs[j].AttrCount);
                    }
                }
            }
        }
        return mAttr;
    }

    /// <summary>
    /// With IsActive false, returns the template ids of every slotted formation that lists the
    /// general; with true, only the active ones. Both cases need the general to be in the war
    /// first. The same template in two slots appears twice.
    /// </summary>
    public List<int> GenGeneralInFormation(ulong Id,bool IsActive)
    {
        List<int> FormationList=new List<int>();
        if (!GeneralInWar.Contains(Id))
        {
            return FormationList;
        }
        for (int i = 0; i < UnLockList.Count; i++)
        {
            if (UnLockList[i].UseFormation == null)
            { continue; }
            if (UnLockList[i].UseFormation.GeneralList.Contains(Id))
            {
                if (!IsActive)
                {
                    FormationList.Add(UnLockList[i].UseFormation.Templateid);
                }
               else if (IsActiveForWar(UnLockList[i].UseFormation))
               {
                   FormationList.Add(UnLockList[i].UseFormation.Templateid);
               }
            }
        }
        return FormationList;
    }

    /// <summary>
    /// Unlike the two methods above, counts slots without checking whether the general is in the
    /// war or the formation is active.
    /// </summary>
    public int GetGeneralInFormationCount(ulong Id)
    {
        int Num = 0;
        for (int i = 0; i < UnLockList.Count; i++)
        {
            if (UnLockList[i].UseFormation == null)
            { continue; }
            if (UnLockList[i].UseFormation.GeneralList.Contains(Id))
            {
                Num++;
            }
        }
        return Num;
    }
}
