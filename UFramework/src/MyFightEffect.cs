/*
 * Loads a pooled combat effect, places it under this object once loading finishes, plays its
 * "play" animation once, and destroys itself when that animation completes. Creat starts the
 * preload, and Update polls it each frame; when it is done, Update spawns the instance and caches
 * its SkeletonAnimation. PlayAnimation works only after that caching. The fight window's animation
 * counter goes up on play and down on completion, so the two calls must stay paired. OnDestroy
 * hands the spawned instance back to the pool.
 */
using UnityEngine;

public class MyFightEffect : MonoBehaviour
{
    public Spine.Unity.SkeletonAnimation mSpine {private set; get;}

    /// <summary>
    /// Non-null only while a preload is pending; Update clears it so the spawn runs once.
    /// </summary>
    private PoolResLoadOperation EffectOp;
    private Transform mHideParent;
    private System.Action IsPlay;
    private string LoadName;

    public void Creat(string ResName)
    {
        LoadName = ResName;
        EffectOp = Kernel<WarPool>.Instance().PreLoadTempRes(LoadName);
    }

    void Update()
    {
        if (EffectOp != null && EffectOp.IsDone())
        {
            EffectOp = null;
            var EffectTrans = Kernel<WarPool>.Instance().SpawnObj(LoadName, this.transform);
            GameObject EffectObj = EffectTrans != null ? EffectTrans.gameObject : null;
            if (EffectObj == null)
            {
                MyDebug.LogError("实例化失败" + LoadName);
                return;
            }
            GameObject effectObject = EffectObj.gameObject;
            effectObject.transform.localPosition = Vector3.zero;
            effectObject.transform.rotation = Quaternion.identity;
            effectObject.transform.localScale = new Vector3(Mathf.Abs(effectObject.transform.localScale.x), Mathf.Abs(effectObject.transform.localScale.y), Mathf.Abs(effectObject.transform.localScale.z));
            mSpine = effectObject.GetComponent<Spine.Unity.SkeletonAnimation>();
            // If track 0 is already running, the skeleton time is set to that track's animation
            // time so the pose matches the current state.
            if (mSpine.state.GetCurrent(0)!=null)
            {
                mSpine.skeleton.Time = mSpine.state.GetCurrent(0).AnimationTime;
            }   
            EffectOp = null;
        }
    }

    private void EndAtkEvent(Spine.TrackEntry trackEntry)
    {
        mSpine.AnimationState.Complete -= EndAtkEvent;
        WindowFight war = Kernel<UIManager>.Instance().GetWindow<WindowFight>("WindowFight");
        if (war != null)
        {
            war.SetAnimationCount(false);
        }
        // Destroying this object runs OnDestroy, which despawns the effect instance back to
        // WarPool.
        Destroy(this.gameObject);
    }


    public void PlayAnimation()
    {
        // Called before Update has spawned the effect, this returns early and the fight window's
        // counter is not raised.
        if (mSpine == null) { return; }
        mSpine.enabled = true;
        Spine.TrackEntry end = mSpine.AnimationState.SetAnimation(0, "play", false);
        end.Complete += this.EndAtkEvent;
        WindowFight war = Kernel<UIManager>.Instance().GetWindow<WindowFight>("WindowFight");
        if (war != null)
        {
            war.SetAnimationCount(true);
        }
    }

    void OnDestroy()
    {
        if (mSpine != null && Kernel<WarPool>.Instance() != null)
        {
            Kernel<WarPool>.Instance().DespawnObj(mSpine.transform);
            mSpine = null;
        }
    }
}
