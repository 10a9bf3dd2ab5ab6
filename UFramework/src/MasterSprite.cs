/*
 * The player's own map sprite. When parented, it adds a 0.6 by 0.6 trigger collider raised by 0.3
 * and a Rigidbody2D with Y frozen. It plays a task-complete effect, loading and spawning it the
 * first time and replaying it directly afterwards.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class MasterSprite : MapSprite
{
	private PoolResLoadOperation TaskEffectLoader;
	private SkeletonAnimation EffectModel;
	public override WorldSprite SetParent()
	{
		base.SetParent();
		BoxCollider2D b = this.gameObject.AddComponent<BoxCollider2D>();
		b.size = new Vector2(0.6f, 0.6f);
		b.offset = new Vector2(0f, 0.3f);
		b.isTrigger = true;
		Rigidbody2D r = this.gameObject.AddComponent<Rigidbody2D>();
		r.constraints = RigidbodyConstraints2D.FreezePositionY ;
		return this;
	}

	public void PlayTaskComplate()
	{
		// The first call only starts the load. Update spawns and plays the effect once it is done,
		// and later calls replay the already spawned effect.
		if (EffectModel == null)
			TaskEffectLoader = Kernel<MapPool>.Instance().PreLoadTempRes("Taskcomplete") ;
		else
			EffectModel.AnimationState.SetAnimation(0 ,"animation", false);
	}

	protected override void Update()
	{
		base.Update();
		if (TaskEffectLoader != null && TaskEffectLoader.IsDone())
		{
			TaskEffectLoader = null ;
			Transform SE = Kernel<MapPool>.Instance().SpawnObj("Taskcomplete", this.transform);
			if(SE != null)
			{
				EffectModel = SE.GetComponent<SkeletonAnimation>();
				EffectModel.transform.localPosition = Vector3.zero;
				EffectModel.AnimationState.SetAnimation(0 ,"animation", false);
			}
		}
	}
}
