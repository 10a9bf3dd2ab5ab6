/*
 * Gives a fighter effect mount points and passes hit-flash, death and reset requests on to its
 * HurtFlashEffect. Init must run first. It caches the SkeletonAnimation and HurtFlashEffect from
 * this object and fills the mount lookup from the three transforms set in the inspector. Before
 * Init, GetTransform returns null and Flash and Die only log an error.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MyFightRole : MonoBehaviour
{
    public enum EffetMount
    {
        None = 0,
        AttackEffect = 1,
        DefenseEffect = 2,
        WeaponEffect = 3,
    }

    /// <summary>
    /// Maps each mount type to its transform; EffetMount.None never gets an entry, so asking for it
    /// returns null.
    /// </summary>
    private Dictionary<EffetMount, Transform> mDic = new Dictionary<EffetMount, Transform>();

    private Spine.Unity.SkeletonAnimation mSkeletonAnimation;
    private HurtFlashEffect mFlashEffect;

    public Transform Attack;
    public Transform Defense;
    public Transform Weapon;

    public Transform GetTransform(EffetMount type)
    {
        if (mDic.ContainsKey(type))
        {
            return mDic[type];
        }

        return null;
    }

    public Spine.Unity.SkeletonAnimation GetSkeletonAnimation()
    {
        return mSkeletonAnimation;
    }


    public void Init()
    {
        // Clearing first lets Init be called again without Add throwing on keys that already
        // exist.
        mDic.Clear();
        mSkeletonAnimation = this.gameObject.GetComponent<Spine.Unity.SkeletonAnimation>();
        mFlashEffect = this.gameObject.GetComponent<HurtFlashEffect>();
        mDic.Add(EffetMount.AttackEffect, Attack);
        mDic.Add(EffetMount.DefenseEffect, Defense);
        mDic.Add(EffetMount.WeaponEffect, Weapon);
    }

    public void Flash()
    {
        if (mFlashEffect != null)
        {
            mFlashEffect.Flash();
        }
        else
        {
            MyDebug.LogError("缺少对应的代码绑定-》HurtFlashEffect");
        }
    }

    public void Die(System.Action action)
    {
        if (mFlashEffect != null)
        {
            // The callback only reaches HurtFlashEffect; if the component is missing, it is never
            // invoked.
            mFlashEffect.Die(action);
        }
        else
        {
            MyDebug.LogError("缺少对应的代码绑定-》HurtFlashEffect");
        }
    }

    public void Reset()
    {
        // Unlike Flash and Die, a missing component is ignored here without logging.
        if (mFlashEffect != null)
        {
            mFlashEffect.Reset();
        }
    }
}
