/*
 * Plays a one-on-one fight cutscene between two generals, rendered by a texture camera into a
 * RawImage. OpenFight stores both ids and a queue of FightAnimation steps and preloads both role
 * resources; Update spawns each role once its load finishes, and Ready puts both in Standby.
 * PlayAnimation plays each step, and Spine track events on the attacker and defender start
 * effects, apply attribute changes and keep AnimationCount of the animations still running. When
 * that counter returns to zero, leftover effects are destroyed and the next step starts; an empty
 * queue checks for deaths and ends with the FightOver UI animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UFramework;
using UnityEngine.UI;
using DG.Tweening;
using Google.Protobuf;
using Spine.Unity;
using TrackEntry = Spine.TrackEntry;

public class WindowFight : WindowBase {

    public GeneralAttribute LeftAttr;
    public GeneralAttribute RightAttr;

    public Transform LeftNearParent;
    public Transform RightNearParent;
    public Transform LeftFarParent;
    public Transform RightFarParent;
    public GameObject ShowObj;

    public CameraShake m_CameraShake;
    public Camera m_TextureCamera;
    public RawImage m_Image;

    ulong RightId;
    ulong LeftId;

    MyFightRole RightSpine;
    MyFightRole LeftSpine;
    PoolResLoadOperation LeftOp;
    PoolResLoadOperation RightOp;
    /// <summary>
    /// Z offsets applied by SetCSS: 0.002 for the attacker role, 0.004 for the defender role and
    /// -0.001 for effects relative to their mount point.
    /// </summary>
    readonly float AtkEffectCSS = -0.001f;
    readonly float AtkCSS = 0.002f;
    readonly float DefEffectCSS = -0.001f;
    readonly float DefCSS = 0.004f;              //2f * 42 / 21000
    FightAnimation CurAnimation;
    SkeletonGraphic CurAEffectAnimation;
    /// <summary>
    /// Number of Spine animations still running in the current step; the next step starts only when
    /// it drops back to zero.
    /// </summary>
    int AnimationCount;
    Animation m_UIAnimation;
    CFG_Skill conf;
    MotionBlurEffects m_MotionBlurEffects;
    /// <summary>
    /// Effects created for the current skill wait here in creation order, and one is dequeued for
    /// each matching Spine event.
    /// </summary>
    Queue<MyFightEffect> mQueAtkEffect = new Queue<MyFightEffect>();
    Queue<MyFightEffect> mQueDefEffect = new Queue<MyFightEffect>();
    Queue<MyFightEffect> mQueWeaponEffect = new Queue<MyFightEffect>();
    /// <summary>
    /// Spawned roles keyed by entity id; OpenFight treats a non-empty dictionary as a fight still
    /// in progress.
    /// </summary>
    Dictionary<ulong, MyFightRole> mDicSpine = new Dictionary<ulong, MyFightRole>();
    Queue<FightAnimation> mQueue = new Queue<FightAnimation>();

    bool m_IsFar;
    bool IsPlayDefSound = false;//标记是否播放防守方的音效，防止播两次

	public WindowFight(){
	}

    public void Awake() {

        Kernel<UIManager>.Instance().RegisterDefaultWindow(this);
        //创建RenderVideoTexture对象并赋予给RenderTexture.
        RenderTexture RenderVideoTextureInstance = new RenderTexture(1280, 720, 0);
        // One texture with no depth buffer serves as both the camera's target and the RawImage's
        // texture, so whatever the camera sees appears in the UI.
        m_TextureCamera.targetTexture = RenderVideoTextureInstance;
        m_Image.texture = RenderVideoTextureInstance;
	}

    void OnDestroy() {
        UIManager um = Kernel<UIManager>.Instance();
        if (um != null) {
            um.DestroyWindow(m_name);
        }
        // The texture created in Awake is detached from the camera before it is released and
        // destroyed.
        if (m_TextureCamera != null && m_TextureCamera.targetTexture != null) {
            RenderTexture rt = m_TextureCamera.targetTexture;
            m_TextureCamera.targetTexture = null;
            rt.Release();
            Destroy(rt);
        }
    }

    /// <summary>
    /// The defender is whichever of the two fighter ids is not the attacker; an attacker id
    /// matching neither only logs an error and leaves the defender unset.
    /// </summary>
    public void SetDefId() {
        if (CurAnimation != null) {
            if (CurAnimation.AtkId == LeftId) {
                CurAnimation.SetDefId(RightId);
            } else if (CurAnimation.AtkId == RightId) {
                CurAnimation.SetDefId(LeftId);
            } else {
                MyDebug.LogError("传入的进攻者Id 并不能存在本回合中");
            }
        }
    }

    public void SetAnimationCount(bool increment) {
        if (increment) {
            AnimationCount++;
        } else {
            AnimationCount--;
        }
        // Worked count for a hit step: PlayAnimation raises it to 1 and Twinkle to 2; the
        // attacker's Complete lowers it to 1 and the defender's handler to 0. At zero, effects
        // that no event triggered are destroyed so they are not carried into the next skill.
        if (AnimationCount == 0) {
            //清除特效
            while (mQueAtkEffect.Count > 0) {
                Destroy(mQueAtkEffect.Dequeue().gameObject);
            }
            while (mQueDefEffect.Count > 0) {
                Destroy(mQueDefEffect.Dequeue().gameObject);
            }
            while (mQueWeaponEffect.Count > 0) {
                Destroy(mQueWeaponEffect.Dequeue().gameObject);
            }
            mQueAtkEffect.Clear();
            mQueDefEffect.Clear();
            mQueWeaponEffect.Clear();
            // PlayAnimation then dequeues the next step, or ends the round if the queue is empty.
            PlayAnimation();
        }
    }

    /// <summary>
    /// Only a four-item parameter list starts a fight, in the order right id, left id, far flag,
    /// animation list; any other count just runs the base init.
    /// </summary>
    public override bool Init(params object[] parms) {
        base.Init(parms);
        if (parms.Length == 4) {
            OpenFight((ulong)parms[0], (ulong)parms[1], (bool)parms[2], (List<FightAnimation>)parms[3]);
        }
        return true;
    }
    public override void Exit()
    {
        base.Exit();
        m_MotionBlurEffects = null;
    }

    void Update() {
        // Each side's preload is polled every frame; the operation is cleared first, so a finished
        // load is handled once even if the entity lookup then fails.
        if (LeftOp != null && LeftOp.IsDone()) {
            LeftOp = null;
            //召唤出人物
            Entity ent = Kernel<WorldManager>.Instance().war.GetEntity(LeftId);
            if (ent == null) {
                MyDebug.LogError("传入的实体Id不存在");
                return;
            }
            // The role is spawned under the far or near parent chosen by the flag from OpenFight,
            // using the war resource name for the general's grade.
            Transform tra = Kernel<WarPool>.Instance().SpawnObj((ent as General).GetConf().GetResNameInWar((ent as General).m_attrs.Grade), m_IsFar ? LeftFarParent : LeftNearParent);
            if (tra != null) {
                GameObject temp = tra.gameObject;
                temp.transform.localPosition = Vector3.zero;
                // The left role is mirrored on x; the right role keeps a positive scale.
                temp.transform.localScale = new Vector3(-1, 1, 1);
                temp.transform.localRotation = Quaternion.identity;
                temp.layer = LayerMask.NameToLayer("UI_General");
                // When this fighter is the player's master, the skin built from its cloth and face
                // ids replaces the default skin.
                if (LeftId == Map.master.GeneralId) {
                    temp.GetComponent<SkeletonAnimation>().Skeleton.SetSkin(Helper.GetSkinName(Map.master.m_ClothId, Map.master.m_FaceId));
                }
                LeftSpine = temp.GetComponent<MyFightRole>();
                LeftSpine.Init();
                mDicSpine.Add(LeftId, LeftSpine);
                LeftOp = null;
                Ready();
            }
        }
        if (RightOp != null && RightOp.IsDone()) {
            RightOp = null;
            //召唤出人物
            Entity ent = Kernel<WorldManager>.Instance().war.GetEntity(RightId);
            if (ent == null) {
                MyDebug.LogError("传入的实体Id不存在");
                return;
            }
            Transform tra = Kernel<WarPool>.Instance().SpawnObj((ent as General).GetConf().GetResNameInWar((ent as General).m_attrs.Grade), m_IsFar ? RightFarParent : RightNearParent);
            if (tra != null) {
                GameObject temp = tra.gameObject;
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localScale = new Vector3(1, 1, 1);
                temp.transform.localRotation = Quaternion.identity;
                temp.layer = LayerMask.NameToLayer("UI_General");
                if (RightId == Map.master.GeneralId)
                {
                    temp.GetComponent<SkeletonAnimation>().Skeleton.SetSkin(Helper.GetSkinName(Map.master.m_ClothId, Map.master.m_FaceId));
                }
                RightSpine = temp.GetComponent<MyFightRole>();
                RightSpine.Init();
                mDicSpine.Add(RightId, RightSpine);
                RightOp = null;
                Ready();
            }
        }
    }

    void Ready() {
        // Both roles must be spawned and both loads finished; until then, including the call at
        // the end of OpenFight, this does nothing.
        if (RightSpine != null && LeftOp == null && LeftSpine != null && RightOp == null) {
            FightAnimation NextAnimation = mQueue.Peek();
            if (m_IsFar) {
                RightSpine.transform.SetParent(RightFarParent, false);
                LeftSpine.transform.SetParent(LeftFarParent, false);
            } else {
                LeftSpine.transform.SetParent(LeftNearParent, false);
                RightSpine.transform.SetParent(RightNearParent, false);
            }
            RightSpine.transform.localPosition = Vector3.zero;
            LeftSpine.transform.localPosition = Vector3.zero;
            //开始播放双方的站立动画
            RightSpine.GetSkeletonAnimation().AnimationState.SetAnimation(0, "Standby", true);
            LeftSpine.GetSkeletonAnimation().AnimationState.SetAnimation(0, "Standby", true);
        }
    }

    void PlayAnimation() {
        //检测出列队中是否还有数据，如果有则继续播放
        if (mQueue.Count == 0) {
            //这个回合结束了，看看是否有人死亡，如果没有人死亡则进行下一回合的战斗
            if (!GetDefDie()) {
                // With nobody dead the end animation plays at once; otherwise GetDefDie has
                // already started death animations that call FightOver when they finish.
                FightOver();
            }
            return;
        }
        //获得下一个需要播放的动作，并获得相关的动作播放列队
        CurAnimation = mQueue.Dequeue();
        SetDefId();
        conf = Kernel<ConfigLoaderManager>.Instance().GetActiveSkillConfig(CurAnimation.UseSkillId);

        // A step whose skill id has no config is skipped by recursing to the next queued step.
        if (conf == null) {
            MyDebug.LogError("传入的技能不存在");
            PlayAnimation();
            return;
        }

        // Effects are created before the attack starts, so Spine events fired during the attack
        // find them already queued.
        PrepareResources();

        //双方都执行动画
        SetCSS(mDicSpine[CurAnimation.AtkId].transform, AtkCSS);
        SetCSS(mDicSpine[CurAnimation.DefId].transform, DefCSS);

        Kernel<AudioManager>.Instance().PlaySound(mDicSpine[CurAnimation.AtkId].gameObject, conf.AtkSound);
        // The attacker plays its configured attack action once; Complete and Event are subscribed
        // on the track entry just created, so they belong to this attack only.
        mDicSpine[CurAnimation.AtkId].GetSkeletonAnimation().AnimationState.SetAnimation(0, (Kernel<WorldManager>.Instance().war.GetEntity(CurAnimation.AtkId) as General).GetConf().AtkAction, false);
        mDicSpine[CurAnimation.AtkId].GetSkeletonAnimation().AnimationState.GetCurrent(0).Complete += EndAtkEvent;
        mDicSpine[CurAnimation.AtkId].GetSkeletonAnimation().AnimationState.GetCurrent(0).Event += AtkEvent;
        SetAnimationCount(true);
    }

    void AtkEvent(TrackEntry trackEntry, Spine.Event e) {
        // Event names are keys placed in the attacker's Spine animation; names not listed here are
        // ignored.
        switch (e.Data.Name) {
            case "Start":
                if (CurAnimation.IsMiss) {
                    //是对方发起的普通攻击，执行对方的闪避动画
                    mDicSpine[CurAnimation.DefId].GetSkeletonAnimation().AnimationState.SetAnimation(0, "AvoidDef", false);
                    // Both Complete and End of the dodge lead to EndDefEvent, so the counted dodge
                    // is released whether it finishes or is replaced.
                    mDicSpine[CurAnimation.DefId].GetSkeletonAnimation().AnimationState.GetCurrent(0).Complete += EndDefEvent;
		    mDicSpine[CurAnimation.DefId].GetSkeletonAnimation().AnimationState.GetCurrent(0).End += EndDefEvent;
                    SetAnimationCount(true);
                } else {
                    if (CurAnimation.GetDefConf() != null) {
                        Kernel<AudioManager>.Instance().PlaySound(mDicSpine[CurAnimation.DefId].gameObject, CurAnimation.GetDefConf().DefSound);
                    }
                }
                break;
            case "Hit":
                if (!CurAnimation.IsMiss) {
                    // On a hit the camera shakes with the skill's settings, and every attribute
                    // change for the attacker and then the defender is applied through FixAttr.
                    m_CameraShake.Play(conf.ShakeRound, conf.ShakeTime);
                    for (int i = 0; i < CurAnimation.AtkFixAttr.Count; i++) {
                        FixAttr(CurAnimation.AtkId, CurAnimation.AtkFixAttr[i]);
                        MyDebug.Log(CurAnimation.AtkFixAttr[i].mtype + "       " + CurAnimation.AtkFixAttr[i].mCount);
                    }
                    for (int i = 0; i < CurAnimation.DefFixAttr.Count; i++) {
                        FixAttr(CurAnimation.DefId, CurAnimation.DefFixAttr[i]);
                        MyDebug.Log(CurAnimation.DefFixAttr[i].mtype + "       " + CurAnimation.DefFixAttr[i].mCount);
                    }
                }
                break;
            case "Twinkle":
                if (!CurAnimation.IsMiss) {
                    // Complete returns the defender to Standby through ComDefEvent, while End only
                    // releases the count; each handler removes both subscriptions, so the counted
                    // animation is released once.
                    mDicSpine[CurAnimation.DefId].GetSkeletonAnimation().AnimationState.GetCurrent(0).Complete += ComDefEvent;
		    mDicSpine[CurAnimation.DefId].GetSkeletonAnimation().AnimationState.GetCurrent(0).End += EndDefEvent;
                    mDicSpine[CurAnimation.DefId].Flash();
                    //闪白过程中出现受击特效
                    PlayDefEffect();
                    SetAnimationCount(true);
                }
                break;
            case "Effect":
                // The n-th Effect event plays the effect created from the n-th non-empty entry of
                // the skill's attack effect list.
                PlayAtkEffect();
                break;
            case "MyEffect":
                PlayWeaponEffect();
                break;
        }
    }
    //攻击方播放动画结束
    void EndAtkEvent(TrackEntry trackEntry) {
        //关闭监听
        trackEntry.Event -= AtkEvent;
        // Listeners are removed before Standby replaces this entry, so the attack's handlers never
        // fire again for it.
        trackEntry.Complete -= EndAtkEvent;
        mDicSpine[CurAnimation.AtkId].GetSkeletonAnimation().AnimationState.SetAnimation(0, "Standby", true);
        SetAnimationCount(false);
    }

    //防守方播放动画完毕
    void EndDefEvent(TrackEntry trackEntry) {
        //关闭监听
        trackEntry.Complete -= ComDefEvent;
	trackEntry.End-=EndDefEvent;
        SetAnimationCount(false);
    }

    void ComDefEvent(TrackEntry trackEntry) {
        //关闭监听
        trackEntry.Complete -= ComDefEvent;
	// End is unsubscribed before Standby is set, because replacing this track entry would
	// otherwise fire End and lower the count a second time.
	trackEntry.End-=EndDefEvent;
        mDicSpine[CurAnimation.DefId].GetSkeletonAnimation().AnimationState.SetAnimation(0, "Standby", true);
        SetAnimationCount(false);
    }

    void EndEffetEvent() {
        SetAnimationCount(false);
    }

    void FinishAnimation() {
        // Both roles are reset and returned to the pool, and the ids and role dictionary are
        // cleared so OpenFight accepts a new fight; the war's fight object is then notified.
        mDicSpine[RightId].Reset();
        mDicSpine[LeftId].Reset();
        Kernel<WarPool>.Instance().DespawnObj(mDicSpine[RightId].transform);
        Kernel<WarPool>.Instance().DespawnObj(mDicSpine[LeftId].transform);
        RightId = 0;
        LeftId = 0;
        mDicSpine.Clear();
        AnimationCount = 0;
        RightSpine = null;
        LeftSpine = null;
        CurAnimation = null;
        ShowObj.SetActive(false);
        Kernel<WorldManager>.Instance().fight.OverCallBack();
    }

    void PlayDefEffect() {
        // One defender effect is dequeued for each Twinkle event; running out logs an error
        // instead of throwing.
        if (mQueDefEffect.Count == 0) {
            MyDebug.LogError("没有对应的特效可供播放");
            return;
        }
        MyFightEffect m = mQueDefEffect.Dequeue();
        if (m == null) {
            MyDebug.LogError("没有对应的特效可供播放");
        } else {
            m.PlayAnimation();
        }
        
    }

    void PlayAtkEffect() {
        if (mQueAtkEffect.Count == 0) {
            return;
        }
        MyFightEffect m = mQueAtkEffect.Dequeue();
        if (m == null) {
            MyDebug.LogError("没有对应的特效可供播放");
        } else {
            m.PlayAnimation();
        }
    }

    void PlayWeaponEffect() {
        if (mQueWeaponEffect.Count == 0) {
            MyDebug.LogError("没有对应的特效可供播放");
            return;
        }
        MyFightEffect m = mQueWeaponEffect.Dequeue();
        if (m == null) {
            MyDebug.LogError("没有对应的特效可供播放");
        } else {
            m.PlayAnimation();
        }
    }

    void CreatEffect(string Effect, Transform tra, float CSS, ref Queue<MyFightEffect> Que) {
        // Each effect gets its own new root object holding a MyFightEffect, which is then given
        // the resource name through Creat.
        GameObject EffectRoot = new GameObject();
        MyFightEffect effectroot = EffectRoot.AddComponent<MyFightEffect>();
        effectroot.transform.SetParent(tra);
        effectroot.transform.localPosition = Vector3.zero;
        effectroot.transform.localRotation = Quaternion.identity;
        // SetParent keeps the world scale, so under the mirrored left role the local x scale
        // becomes negative; taking its absolute value lets the effect follow the role's mirroring.
        effectroot.transform.localScale = new Vector3(Mathf.Abs(effectroot.transform.localScale.x), effectroot.transform.localScale.y, effectroot.transform.localScale.z);
        SetCSS(effectroot.transform, CSS);
        effectroot.Creat(Effect);
        Que.Enqueue(effectroot);
    }

    //召唤出需要的资源
    void PrepareResources() {
        // Entries are mounted on the attacker's attack point, the defender's defence point and the
        // attacker's weapon point respectively; empty names are skipped.
        for (int i = 0; i < conf.AtkEffectList.Count; i++) {
            if (!string.IsNullOrEmpty(conf.AtkEffectList[i])) {
                PrepareResourcesForOne(conf.AtkEffectList[i], mDicSpine[CurAnimation.AtkId].GetTransform((MyFightRole.EffetMount)conf.AtkPoint), AtkEffectCSS, ref mQueAtkEffect);
            }
        }
        for (int i = 0; i < conf.DefEffectList.Count; i++) {
            if (!string.IsNullOrEmpty(conf.DefEffectList[i])) {
                PrepareResourcesForOne(conf.DefEffectList[i], mDicSpine[CurAnimation.DefId].GetTransform((MyFightRole.EffetMount)conf.DefPoint), DefEffectCSS, ref mQueDefEffect);
            }
        }
        for (int i = 0; i < conf.WeaponEffectList.Count; i++) {
            if (!string.IsNullOrEmpty(conf.WeaponEffectList[i])) {
                PrepareResourcesForOne(conf.WeaponEffectList[i], mDicSpine[CurAnimation.AtkId].GetTransform((MyFightRole.EffetMount)conf.AtkWeaponPoint), AtkEffectCSS, ref mQueWeaponEffect);
            }
        }
    }

    //召唤出需要的单个资源
    void PrepareResourcesForOne(string resname, Transform tra, float CSS, ref Queue<MyFightEffect> Que) {
        if (!string.IsNullOrEmpty(resname)) {
            CreatEffect(resname, tra, CSS, ref Que);
        }
    }

    //设置CSS值
    void SetCSS(Transform Tra, float CSS) {
        Vector3 temp = Tra.localPosition;
        temp.z = CSS;
        Tra.localPosition = temp;
    }

    //开始打开战斗
    public void OpenFight(ulong rightid, ulong leftid, bool IsFar, List<FightAnimation> mAnimations) {
        // A non-empty role dictionary means the previous fight has not reached FinishAnimation, so
        // a second call is refused.
        if (mDicSpine.Count != 0) {
            MyDebug.LogError("不可以重复的调用");
            return;
        }
        //前置保存的数据
        m_IsFar = IsFar;
        ShowObj.SetActive(true);
        if (m_UIAnimation == null) {
            m_UIAnimation = GetComponent<Animation>();
        }
        m_UIAnimation.Play("Fight");

        RightId = rightid;
        LeftId = leftid;
        mQueue.Clear();
        for (int i = 0; i < mAnimations.Count; i++) {
            mQueue.Enqueue(mAnimations[i]);
        }

        Entity rightEntity = Kernel<WorldManager>.Instance().war.GetEntity(RightId);
        Entity leftEntity = Kernel<WorldManager>.Instance().war.GetEntity(LeftId);

        if (rightEntity == null || leftEntity == null) {
            MyDebug.LogError("传入的实体Id不存在");
            return;
        }
        //整理人物数据
        LeftAttr.Init(LeftId, RightId);
        RightAttr.Init(RightId, LeftId);
        // Both roles are only preloaded here; Update spawns each one when its operation reports
        // done.
        RightOp = Kernel<WarPool>.Instance().PreLoadTempRes((rightEntity as General).GetConf().GetResNameInWar((rightEntity as General).m_attrs.Grade));
        LeftOp = Kernel<WarPool>.Instance().PreLoadTempRes((leftEntity as General).GetConf().GetResNameInWar((leftEntity as General).m_attrs.Grade));
        Ready();
    }

    //修改Attr
    public void FixAttr(ulong id, AttsFix fix) {
        Entity ent = Kernel<WorldManager>.Instance().war.GetEntity(id);
        if (ent == null) {
            MyDebug.LogError("传入的实例Id不存在");
            return;
        }
        if (ent is General) {
            // Only Hp changes are applied and other attribute types are ignored; any id other than
            // LeftId updates the right-side panel.
            switch (fix.mtype) {
                case BaseAttrType.Hp:
                    //修改血量
                    if (id == LeftId) {
                        LeftAttr.ChangeHp(fix.mCount);
                    } else {
                        RightAttr.ChangeHp(fix.mCount);
                    }
                    (ent as General).HpChange(fix.mCount);
                    break;
                default:
                    break;
            }
        }
    }

    //检测是否防守方是有人死亡
    bool GetDefDie() { 
        // Both fighters are checked, not only the defender; each one at zero Hp or below plays its
        // death animation, which calls FightOver when it completes.
        Entity ent=Kernel<WorldManager>.Instance().war.GetEntity(LeftId);
        bool IsDie = false;

        if (ent is General && (ent as General).m_attrs.CurrentHp <= 0)
        {
            mDicSpine[LeftId].Die(() => { FightOver(); });
            IsDie = true;
        }
          
        ent = Kernel<WorldManager>.Instance().war.GetEntity(RightId);
        if (ent is General && (ent as General).m_attrs.CurrentHp <= 0)
        {
            mDicSpine[RightId].Die(() => { FightOver(); });
            IsDie = true;
        }
        return IsDie;
    }


    void FightOver() {
        if (m_UIAnimation == null) {
            m_UIAnimation = GetComponent<Animation>();
        }
        // Plays the closing UI animation; fetching the component here covers a call made before
        // OpenFight cached it.
        m_UIAnimation.Play("FightOver");
    }
}
