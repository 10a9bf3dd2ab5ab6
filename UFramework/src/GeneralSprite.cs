/*
 * Builds and runs the battlefield visuals for one general. Init spawns pooled helpers and records
 * them in _spawnedTrans so that Uninitialize can return them to the pool: a focus ring for the
 * player's own general, an HP bar chosen by side and reinforcement status, and a skill-CD gizmo.
 * The career icon and up to three buff icons load asynchronously. Update polls each loader, spawns
 * the object once its load is done, and then frees that loader. Spawned buff icons collect in
 * mBuffList, and UpdateBuff shows one at a time, rotating every SwapTime seconds. PlayAtkAction
 * stores caller callbacks under the Spine TrackEntry, so Spine events and completion dispatch
 * them, and afterwards it grays or restores the sprite according to the general's round status.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG;
using DG.Tweening;
using Spine;
using Spine.Unity;

public class GeneralSprite : WarSprite
{
	/// <summary>
	/// Every pooled helper spawned for this sprite: focus ring, HP bar, skill CD and career icon.
	/// Uninitialize despawns each non-null entry. Buff icons are tracked separately in mBuffList.
	/// </summary>
	private List<Transform> _spawnedTrans = new List<Transform>()  ;
	protected WarHpSlider _hpSlider;
	protected SkillCDGizmos _skillCDGizmos;
	protected GameObject _careerIcon;
	/// <summary>
	/// Spawned buff icons, each paired with its buff id, in the order their loads finished.
	/// CurShowBuff indexes the one that is currently active.
	/// </summary>
	List<KeyValuePair<int, GameObject>> mBuffList = new List<KeyValuePair<int, GameObject>>();
	private PoolResLoadOperation _careerIconLoader;
	private Transform _focusTrans;
	private MyFightRole _fightRole;
	string _carerrIconResname = string.Empty;
	/// <summary>
	/// Callback tables for running attack animations, keyed by the TrackEntry that SetAnimation
	/// returned. The Complete and End handlers remove the entry again.
	/// </summary>
	Dictionary<TrackEntry, Dictionary<AtkActionEventTp, Action>> _curAtkEventDics = new Dictionary<TrackEntry, Dictionary<AtkActionEventTp, Action>>();

    /// <summary>
    /// Three pending buff-icon loads, where a null slot is free. BuffTid holds the buff id for the
    /// same slot, and 0 when the slot is free. AddBuff does nothing while all three slots are busy.
    /// </summary>
    PoolResLoadOperation[] BuffIconLoader = new PoolResLoadOperation[3];
    int[] BuffTid = new int[3];

    /// <summary>
    /// -1 means no buff icon is shown. Otherwise it is an index into mBuffList.
    /// </summary>
    int CurShowBuff = -1;

    /// <summary>
    /// Countdown to the next buff-icon swap. UpdateBuff resets it to SwapTime.
    /// </summary>
    private float SwapBuffTime;
    readonly float SwapTime = 1.0f;

	public GeneralSprite():base()
	{

	}

	public override void Init(Entity entity)
	{
		base.Init(entity);
		gameObject.layer = LayerMask.NameToLayer("General");
		var general = entity as General;
		if( general == null) { return; }
		// 如果是玩家自己的武将, 创建指示光圈
		if (Map.master.instanceId == general.HeroInstanceId )
		{
			// The ring is parented to this sprite's parent, not to the sprite, so it does not move
			// with the sprite on its own. FocusPos repositions it in parent space.
			Transform temp = Kernel<WarPool>.Instance().SpawnFocusMid(this.transform.parent);
			if( temp != null)
			{
				temp.transform.localPosition = this.transform.localPosition;
				_spawnedTrans.Add(temp);
				_focusTrans = temp;
				// Reinforcements still get the ring, but it starts hidden.
				if(general.IsReinforcements) _focusTrans.gameObject.SetActive(false);
			}
		}
		// 创建血量条
		var war =  Kernel<WorldManager>.Instance().war;
		Transform hpTrans ;
		// 如果是己方,那就是玩家的武将,或者玩家的援军.
		if (war.HeroInstanceId_A == general.HeroInstanceId)
		{
			if (general.IsReinforcements)
			{
				hpTrans = Kernel<WarPool>.Instance().SpawnHpSliderC(this.transform);
			}
			else
			{
				hpTrans = Kernel<WarPool>.Instance().SpawnHpSliderA(this.transform);
			}
		}
		else
		{
			hpTrans = Kernel<WarPool>.Instance().SpawnHpSliderB(this.transform);
		}
		if (hpTrans != null)
		{
			// Placed 0.3 units below the sprite and narrowed to 70% width.
			hpTrans .transform.localPosition = new Vector3(0f, -0.3f, 0f);
			hpTrans .transform.localScale = new Vector3(0.7f, 1f, 1f);
			_spawnedTrans.Add(hpTrans );
			_hpSlider = hpTrans .GetComponent<WarHpSlider>();
			_hpSlider.Init();
		}
		//  创建技能CD
		Transform skillTrans = Kernel<WarPool>.Instance().SpawnSkillCD(this.transform);
		if (skillTrans != null)
		{
			skillTrans.transform.localPosition = Vector3.zero;
			_spawnedTrans.Add(skillTrans);
			_skillCDGizmos = skillTrans.GetComponentInChildren<SkillCDGizmos>(true);
			_skillCDGizmos.transform.localScale = Vector3.one;
			// The first child is mirrored and shifted for side B: side A gets scale x 1 at (-0.4,
			// 0.14, -2), and side B gets scale x -1 at (-0.2, 0.14, -2). The other children are
			// half size, also mirrored on side B.
			for (int i = 0; i < _skillCDGizmos.transform.childCount; i++)
			{
				var child = _skillCDGizmos.transform.GetChild(i).transform;
				if (i == 0)
				{
					child.localScale = new Vector3(war.HeroInstanceId_A == general.HeroInstanceId ? 1f : -1f, 1f, 1f);
					child.localPosition = new Vector3(war.HeroInstanceId_A == general.HeroInstanceId ? -0.4f : -0.2f, 0.14f, -2f);
				}
				else
				{
					child.localScale = new Vector3(war.HeroInstanceId_A == general.HeroInstanceId ? 0.5f : -0.5f, 0.5f, 1f);
				}
			}
		}
		// 隐藏UI
		if (war.CurState == War.emWarState.Ready)
		{
			HideHpSlider();
			HideSkillCD();
		}
		else
		{
			ShowHpSlider();
			ShowSkillCD();
		}
		// 加载职业图标
		LoadCareerIcon(general.GetConf().GetCareerIconForWar(general.m_attrs.Grade));
	}

	public override void Uninitialize()
	{
		// If the pool is gone, nothing is despawned, but the lists and slots below are still
		// cleared. Clearing the buff slots drops any pending buff loads.
		var pool = Kernel<WarPool>.Instance();
		if (pool != null)
		{
			for (int i = 0; i < _spawnedTrans.Count; i++)
			{
				var trans = _spawnedTrans[i];
				if (trans != null)
				{
					pool.DespawnObj(trans);
				}
			}
			for (int i = 0; i < mBuffList.Count; i++)
			{
				if (mBuffList[i].Value != null)
				{
					pool.DespawnObj(mBuffList[i].Value.transform);
				}
			}
		}
		_spawnedTrans.Clear();
		mBuffList.Clear();
		CurShowBuff = -1;
		for (int i = 0; i < BuffIconLoader.Length; i++)
		{
			BuffIconLoader[i] = null;
			BuffTid[i] = 0;
		}
	}

	public void FocusPos(Vector2 pos)
	{
		// pos is applied as a local position, that is, in the space of the ring's parent.
		if (_focusTrans)
		{
			_focusTrans.transform.localPosition = pos;
		}
	}

	public void ChangeSkillCD(int cd)
	{
		if (_skillCDGizmos != null)
		{
			_skillCDGizmos.SetCD(cd);
		}
	}

	public override void SyncEntityPosition()
	{
		base.SyncEntityPosition();
		// Keeps the focus ring following the sprite whenever its position is resynced.
		FocusPos(GetPosition());
	}

	/// <summary>
	/// The bar scale is curHp / maxHp, so 30 of 120 gives 0.25. A maxHp of 0 logs an error and
	/// shows an empty bar instead of dividing.
	/// </summary>
	public void SyncHpSlider(float curHp, float maxHp)
	{
		if (_hpSlider != null)
		{
			if (maxHp == 0)
			{
				MyDebug.LogError(string.Format("武将[{0}]的最大血量值为0", GetEntity().instanceId));
				_hpSlider.SetScale(0);
			}
			else _hpSlider.SetScale(curHp / maxHp);
		}
	}

	protected override void OnBodyLoaded(GameObject spriteObj)
	{
		base.OnBodyLoaded(spriteObj);
		// 角色动画加载完成
		if (mSpine == null) { return; }
		mSpine.transform.localPosition = new Vector3(0f, -0.1f, 0f);
		mSpine.transform.localScale = new Vector3(1.3f, 1.3f, 0f);

		// 设置皮肤
		var general = this.GetEntity<General>();
		if(general != null)
		{
			// A skin is applied only when the helper returns a non-empty name. Otherwise the
			// skeleton keeps its current skin.
			string skinStr = Helper.GetSkinName(general.ClothId, general.FaceId);
			if(!string.IsNullOrEmpty(skinStr))
				mSpine.skeleton.SetSkin(skinStr);
		}
		// 设置为正常状态
		if(general.GeneralState == General.State.Normal)
		{
			// Idle loops only in the Normal state. Other states are left as they are here.
			PlayAction(IDLE_ACTION_NAME, null, true);
		} 

		// 设置战棋角色模型控制脚本
		_fightRole = mSpine.GetComponent<MyFightRole>();
		if (_fightRole != null)
		{
			_fightRole.Init();
		}
		else
		{
			MyDebug.LogError(string.Format("武将模型[{0}]没有挂接FightRole脚本", mSpine.name));
		}

		// 修改武将阴影图层
		Transform[] ts = mSpine.GetComponentsInChildren<Transform>();
		int shadowLayer = LayerMask.NameToLayer("Shadow");
		int warShadowLayer = LayerMask.NameToLayer("WarShadow");
		foreach(var t in ts)
		{
			if(t.gameObject.layer == shadowLayer)
			{
				t.gameObject.layer = warShadowLayer;
				break;
			}
		}
	}


	public void PlayAtkAction(string animName, Dictionary<AtkActionEventTp, Action> eventActions)
	{
		if (mSpine != null)
		{
			// A grayed sprite is restored before the attack plays. The completion handlers below
			// decide whether it goes gray again.
			if (_isGray) SetNormal();
			// Track 0 with loop off replaces whatever is playing, which fires End on the replaced
			// entry.
			var trackEntry = mSpine.state.SetAnimation(0, animName, false);
			// With null eventActions, Spine events are still logged, but InvokeActionEventAction
			// finds no table and runs nothing.
			if (eventActions != null) _curAtkEventDics.Add(trackEntry, eventActions);
			trackEntry.Event += this.AtkEvent;
			// On completion the Complete callback fires first, while the table still exists. Then
			// the table is dropped, and the sprite is grayed if the general finished this round,
			// or restored if not.
			trackEntry.Complete += (entry) =>
			{
				AtkActionComplete(entry);
				if (_curAtkEventDics.ContainsKey(trackEntry))
				   _curAtkEventDics.Remove(trackEntry);
				var general = this.GetEntity<General>();
					if (!_isGray)
					{
						if (general.CommpletedThisRound) SetGray();
					}
					else
					{
						if (!general.CommpletedThisRound) SetNormal();
					}
			};
			// End also fires when another animation replaces this entry, so the table is dropped
			// and the gray state re-evaluated even when Complete never ran.
			trackEntry.End += (entry) =>
			{
				if (_curAtkEventDics.ContainsKey(trackEntry))
					_curAtkEventDics.Remove(trackEntry);
				var general = this.GetEntity<General>();
					if (!_isGray)
					{
						if (general.CommpletedThisRound) SetGray();
					}
					else
					{
						if (!general.CommpletedThisRound) SetNormal();
					}
			};
		}
	}

	public void PlayHpFloatingEffect(int hpChange)
	{
		Transform floating = Kernel<WarPool>.Instance().SpawnObj("HpFloating", this.transform.parent);
		if (floating != null)
		{
			// A random offset within a radius of 0.32 keeps several floating numbers from stacking
			// exactly on top of one another.
			var offset = UnityEngine.Random.insideUnitCircle * 0.32f;
			floating.position = this.transform.position + new Vector3(offset.x, offset.y, 0);
			floating.localScale = Vector3.one;
			floating.GetComponent<HpFloating>().Play(hpChange);
		}
	}

	public void FireBullet(string bulletResname, int bulletPoint, Vector2 tarPos, AtkData atkData, AtkData.TargetData tarData, Action completeAction)
	{
		// Both ends are raised by 0.1: the start above this sprite and the target above tarPos.
		// completeAction is handed to the Bullet.
		Vector3 offset = new Vector3(0f, 0.1f, 0f);
		Vector3 selfPos = this.transform.position + offset;
		Transform ts = Kernel<WarPool>.Instance().SpawnObj(bulletResname, this.transform.parent);
		var bullet = ts.GetComponent<Bullet>();
		if (bullet != null)
		{
			bullet.Init(tarPos + new Vector2(0f, 0.1f), selfPos, atkData, tarData, completeAction);
		}
		else
		{
			MyDebug.LogError(string.Format("子弹技能[{0}]的预设没有挂Bullet脚本", bulletResname));
		}
	}

	/// <summary>
	/// This is a two-level lookup, first the table for the track entry and then the action for the
	/// event type. If either is missing, nothing runs and nothing is logged.
	/// </summary>
	void InvokeActionEventAction(TrackEntry trackEntry, AtkActionEventTp actionTp)
	{
		Dictionary<AtkActionEventTp, Action> eventActions;
		Action action = null;
		if (_curAtkEventDics.TryGetValue(trackEntry, out eventActions)
			&& eventActions.TryGetValue(actionTp, out action))
		{
			MyDebug.Log(string.Format("武将[{0}]动作[{1}]产生事件:[{2}]", entityID, trackEntry.Animation.Name, actionTp));
			action();
		}
	}

	void AtkActionComplete(TrackEntry trackEntry)
	{
		InvokeActionEventAction(trackEntry, AtkActionEventTp.Complete);
	}

	void AtkEvent (TrackEntry trackEntry, Spine.Event e)
	{
		AtkActionEventTp actionTp = AtkActionEventTp.Unknow;
		MyDebug.Log(string.Format("武将[{0}]攻击动作[{1}]产生事件:[{2}]", entityID, trackEntry.Animation.Name, e.Data.Name));
		// Event names outside this list stay Unknow and are still dispatched, so a callback
		// registered under Unknow runs for them.
		switch(e.Data.Name)
		{
		case "Start":
			actionTp = AtkActionEventTp.Start;
			break;
		case "Hit":
			actionTp = AtkActionEventTp.Hit;
			break;
		case "Bullet":
			actionTp = AtkActionEventTp.Bullet;
			break;
		case "Twinkle":
			actionTp = AtkActionEventTp.Twinkle;
			break;
		case "Effect":
			actionTp = AtkActionEventTp.Effect;
			break;
		case "MyEffect":
			actionTp = AtkActionEventTp.MyEffect;
			break;
		}
		InvokeActionEventAction(trackEntry, actionTp);
	}

		
	public void ShowHpSlider()
	{
		if (_hpSlider != null)
			_hpSlider.gameObject.SetActive(true);
	}

	void HideHpSlider()
	{
		if (_hpSlider != null)
			_hpSlider.gameObject.SetActive(false);
	}

	public void ShowCareerIcon()
	{
		if (_careerIcon != null)
			_careerIcon.gameObject.SetActive(true);
	}

	public void ShowSkillCD()
	{
		if (_skillCDGizmos != null)
			_skillCDGizmos.gameObject.SetActive(true);
	}

	public void HideSkillCD()
	{
		if (_skillCDGizmos != null)
			_skillCDGizmos.gameObject.SetActive(false);
	}

	public void BackToPos(Action backedAction)
	{
		Vector3 curPos = this.transform.position;
		Vector2 oldPos = this.GetEntity().GetPosition();
		float dis = Vector2.Distance(curPos, oldPos);
		// The duration is proportional to distance, 0.2 s per 0.64 units: a sprite 1.28 units from
		// its entity position returns in 0.4 s. Once it arrives, the position is resynced and
		// backedAction runs if given.
		var t = this.transform.DOMove(oldPos, 0.2f * dis / 0.64f).SetEase(Ease.OutQuad);
		t.onComplete = () =>
		{
			SyncEntityPosition();
			if (backedAction != null) backedAction();
		};
	}

	public void BeatTo(Vector2 pos)
	{
		// A fixed 0.2 s tween toward pos, followed by SyncEntityPosition when it ends.
		var t = this.transform.DOMove(pos, 0.2f).SetEase(Ease.OutQuad);
		t.onComplete = () =>
		{
			SyncEntityPosition();
		};
	}

	void HideCareerIcon()
	{
		if (_careerIcon != null)
			_careerIcon.gameObject.SetActive(false);
	}

	void LoadCareerIcon(string res)
	{
		// The previous state is reset first, so a null or empty res leaves no loader and no icon
		// is spawned.
		_careerIconLoader = null;
		_carerrIconResname = string.Empty;
		if (res != null && !string.IsNullOrEmpty(res))
		{
			_carerrIconResname = res;
			_careerIconLoader = Kernel<WarPool>.Instance().PreLoadTempRes(res);
		}
	}

    protected override void Update()
    {
        base.Update();

		// The icon is spawned once, after its load completes, and then the loader is cleared so
		// this runs once. It stays visible only if the war is already in its Start state.
		if (_careerIconLoader != null && _careerIconLoader.IsDone())
		{
			// 加载完成后就生成职业图标
			var Icon =  Kernel<WarPool>.Instance().SpawnObj(_carerrIconResname,this.transform) ;
			if(Icon!=null)
			{
				Icon.localPosition = new Vector3(-0.28f, -0.32f, -2f);
				_spawnedTrans.Add(Icon);
				_careerIcon = Icon.gameObject;
				WorldManager w = Kernel<WorldManager>.Instance();
				if (w != null && w.war != null)
				{
					if (w.war.CurState != War.emWarState.Start) 
					{
						HideCareerIcon();
					}
				}
			}
			_careerIconLoader = null;
		}
        // Each slot is handled the same way: look the config up again, spawn the icon hidden, and
        // sort its renderers on the Building layer by a position-derived order. If nothing is
        // showing, it is shown right away. The slot is freed even when the config or spawn fails.
        if (BuffIconLoader[0] != null && BuffIconLoader[0].IsDone())
        {
			var conf = Kernel<ConfigLoaderManager>.Instance().GetBuffConfig(BuffTid[0]);
			var buff = conf != null ? Kernel<WarPool>.Instance().SpawnObj(conf.BuffIconRes, this.transform) : null;
			if (buff != null) {
				mBuffList.Add(new KeyValuePair<int, GameObject> (BuffTid[0], buff.gameObject));
				buff.localPosition = new Vector3 (-0.16f, -0.15f, -2f);
				buff.gameObject.SetActive (false);
				int z = MapHelper.GetSortingZByPos (this.GetPosition ());
				SpriteRenderer[] T = buff.transform.GetComponentsInChildren<SpriteRenderer> ();
				for (int i = 0; i < T.Length; i++) {
					T [i].sortingLayerName = "Building";
					T [i].sortingOrder = z;
				}
				if (CurShowBuff == -1) {
					UpdateBuff ();
				}
			}
			BuffIconLoader [0] = null;
			BuffTid [0] = 0;
        }
        if (BuffIconLoader[1] != null && BuffIconLoader[1].IsDone())
        {
            //加载完成后就生成Buff图
			var conf = Kernel<ConfigLoaderManager>.Instance().GetBuffConfig(BuffTid[1]);
			var buff = conf != null ? Kernel<WarPool>.Instance().SpawnObj(conf.BuffIconRes, this.transform) : null;
			if (buff != null) {
				mBuffList.Add(new KeyValuePair<int, GameObject> (BuffTid[1], buff.gameObject));
				buff.localPosition = new Vector3 (-0.16f, -0.15f, -2f);
				buff.gameObject.SetActive (false);
				int z = MapHelper.GetSortingZByPos (this.GetPosition ());
				SpriteRenderer[] T = buff.transform.GetComponentsInChildren<SpriteRenderer> ();
				for (int i = 0; i < T.Length; i++) {
					T [i].sortingLayerName = "Building";
					T [i].sortingOrder = z;
				}
				if (CurShowBuff == -1) {
					UpdateBuff ();
				}
			}
			BuffIconLoader [1] = null;
			BuffTid [1] = 0;
        }
        if (BuffIconLoader[2] != null && BuffIconLoader[2].IsDone())
        {
			var conf = Kernel<ConfigLoaderManager>.Instance().GetBuffConfig(BuffTid[2]);
			var buff = conf != null ? Kernel<WarPool>.Instance().SpawnObj(conf.BuffIconRes, this.transform) : null;
			if (buff != null) {
				mBuffList.Add(new KeyValuePair<int, GameObject> (BuffTid[2], buff.gameObject));
				buff.localPosition = new Vector3 (-0.16f, -0.15f, -2f);
				buff.gameObject.SetActive (false);
				int z = MapHelper.GetSortingZByPos (this.GetPosition ());
				SpriteRenderer[] T = buff.transform.GetComponentsInChildren<SpriteRenderer> ();
				for (int i = 0; i < T.Length; i++) {
					T [i].sortingLayerName = "Building";
					T [i].sortingOrder = z;
				}
				if (CurShowBuff == -1) {
					UpdateBuff ();
				}
			}
			BuffIconLoader [2] = null;
			BuffTid [2] = 0;
        }

        // When the countdown passes zero, UpdateBuff advances the shown icon and restarts the
        // timer at 1 s. An empty list simply keeps CurShowBuff at -1.
        SwapBuffTime -= Time.deltaTime;

        if (SwapBuffTime < 0f)
        {
			UpdateBuff ();
        }

    }

    /// <summary>
    /// 展示BUff 图标
    /// </summary>
    /// <param name="Tid">添加Buff的ID</param>
    /// <param name="IsAdd">True 添加  False 移除</param>
    public void SetBuffIcon(int Tid, bool IsAdd = true)
    {
        // Only spawned icons are checked here. A matching id is removed when IsAdd is false; when
        // IsAdd is true, an error is logged and nothing is added.
        for (int i = 0; i < mBuffList.Count; i++)
        {
            if (mBuffList[i].Key == Tid && !IsAdd)
            {
                DeleteBuff(Tid);
                return;
            }
            else if (mBuffList[i].Key == Tid)
            {
                Debug.LogError("已经有次Buff 效果了");
                return;
            }
        }
        // A removal for an id that is not spawned yet cancels any pending load slots holding that
        // id, so Update never spawns it.
        if (!IsAdd)
        {
            for (int i = 0; i < BuffIconLoader.Length; i++)
            {
                if (BuffIconLoader[i] != null && BuffTid[i] == Tid)
                {
                    BuffIconLoader[i] = null;
                    BuffTid[i] = 0;
                }
            }
            return;
        }
        AddBuff(Tid);
    }

    /// <summary>
    /// 添加BuffIcon
    /// </summary>
    /// <param name="Tid"></param>
    void AddBuff(int Tid)
    {
		// A buff id without a config is ignored. Otherwise the first free slot takes the load.
		var BuffDescribe = Kernel<ConfigLoaderManager>.Instance().GetBuffConfig(Tid);

        if (BuffDescribe != null)
        {
            for (int i = 0; i < BuffIconLoader.Length; i++)
            {
                if (BuffIconLoader[i] == null)
                {
                    BuffTid[i] = Tid;
                    BuffIconLoader[i] = Kernel<WarPool>.Instance().PreLoadTempRes(BuffDescribe.BuffIconRes);

                    return;
                }
            }
        }
    }

    /// <summary>
    /// 移除BuffIcon
    /// </summary>
    /// <param name="Tid"></param>
    void DeleteBuff(int Tid)
    {
        for (int i = 0; i < mBuffList.Count; i++)
        {
            if (mBuffList[i].Key == Tid)
            {
				Kernel<WarPool>.Instance().DespawnObj(mBuffList[i].Value.transform);
                mBuffList.RemoveAt(i);
                // The shown index is shifted back when the removed entry was at or before it, so
                // UpdateBuff advances to the correct next icon. For example, with [a, b, c]
                // showing b, removing b sets the index to 0, and UpdateBuff then shows c.
                if (i <= CurShowBuff) CurShowBuff--;

                UpdateBuff();
                return;
            }
        }

    }

    /// <summary>
    /// 更新目前所显示的Buff
    /// </summary>
    void UpdateBuff()
    {
        // Advances cyclically: -1 goes to 0, k goes to k+1, and the last entry wraps to 0. With 3
        // icons showing index 2, index 2 is hidden and index 0 shown. An empty list resets the
        // index to -1.
        if (CurShowBuff == -1 && mBuffList.Count != 0)
        {
            CurShowBuff = 0;
            mBuffList[CurShowBuff].Value.SetActive(true);
        }
        else if ((CurShowBuff + 1) < mBuffList.Count && mBuffList.Count != 0)
        {
            mBuffList[CurShowBuff].Value.SetActive(false);
            mBuffList[++CurShowBuff].Value.SetActive(true);
        }
        else if ((CurShowBuff + 1) == mBuffList.Count && mBuffList.Count != 0)
        {
            mBuffList[CurShowBuff].Value.SetActive(false);
            CurShowBuff = 0;
            mBuffList[CurShowBuff].Value.SetActive(true);
        }
        else if (mBuffList.Count == 0)
        {
            CurShowBuff = -1;
        }
		// The timer restarts on every call, including a removal, so the next swap comes a full
		// SwapTime later.
		SwapBuffTime = SwapTime;
    }

}
