/*
 * World-map sprite driven by a Spine skeleton. Direction and action changes only set a flag. The
 * next Update builds the animation name from an action prefix plus the direction string and loops
 * it on track 0. OnBodyLoaded sets up the renderer, a trigger collider, layers and the skin, and
 * two properties look up anchor children lazily.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class MapSprite : WorldSprite
{
	private SkeletonAnimation m_Spine;
	protected MeshRenderer m_renderer;

	private Transform NameHead;
	private Transform TaskPointHead;

	private bool IsSetAnimation;

	/// <summary>
	/// Prefixes indexed by (int)ActionType, with index 0 having none. The animation name is prefix
	/// plus direction, for example "Walk_" followed by the direction string.
	/// </summary>
	string[] Actionsrt = new string[3]{string.Empty, "Walk_", "Stand_"} ;
	string UseStrTem = "{0}{1}";

	public MapSprite():base()
	{
	}

	public override WorldSprite SetDirection(DirectionType dirTp)
	{
		// For an unchanged direction the value is just stored and no replay is requested.
		if(GetDirection() == dirTp)
		{
			m_dir = dirTp;
			return this;
		}

		base.SetDirection(dirTp);
		if(m_Spine!= null)
		{
			IsSetAnimation = true;
		}

        return this;
	}

	public override WorldSprite SetPosition(float x, float y)
	{
		return base.SetPosition(x, y);
	}

	public override WorldSprite SetAction(ActionType actTp)
	{
		if (GetAction() == actTp)
			return this;
        
		base.SetAction(actTp);
		if(m_Spine!= null)
		{
            IsSetAnimation = true;
        }

        return this ;
	}

	protected override void OnBodyLoaded(GameObject spriteObj)
	{
		base.OnBodyLoaded(spriteObj);
		if (spriteObj == null)
		{
			return;
		}
		m_Spine = spriteObj.GetComponent<SkeletonAnimation>();
		// Requests the first animation as soon as the body is available.
		IsSetAnimation = true;
		m_renderer = spriteObj.GetComponent<MeshRenderer>();

		if (m_renderer != null)
			m_renderer.sortingLayerName = "Building";

		BoxCollider2D c = spriteObj.GetComponent<BoxCollider2D>();
		if (c == null)
		{
			c = spriteObj.AddComponent<BoxCollider2D>();
		}
		// Adds a trigger collider when the prefab has none.
		c.isTrigger = true;

		if (m_Spine == null)
		{
			MyDebug.LogError(string.Format("Failed to find animator on prefab[{0}]", bodyResName));
		}
		SetPosition(GetPosition());

		Transform[] ts = this.gameObject.GetComponentsInChildren<Transform>();
		foreach(var t in ts)
		{
			// Every child not on the Shadow layer goes to the Entity layer.
			if(t.gameObject.layer != LayerMask.NameToLayer("Shadow"))
			{
				t.gameObject.layer = LayerMask.NameToLayer("Entity");
			}
		}
		// 设置皮肤
		var entity = Kernel<WorldManager>.Instance().map.GetEntity(entityID);
		// The skin comes from a Hero's cloth and face ids. If the map has no Hero under this id
		// but the id is the master's, the master's own ids are used.
		if(entity != null && entity is Hero)
		{
			Hero hero = entity as Hero;
			SetSkin(Helper.GetSkinName(hero.m_ClothId, hero.m_FaceId));
		} 
		else if(entityID == Map.master.instanceId)
		{
			SetSkin(Helper.GetSkinName(Map.master.m_ClothId, Map.master.m_FaceId));
		}
	}

	protected override void Update()
	{
		base.Update();

        if (IsSetAnimation)
        {
			if (m_Spine != null)
				m_Spine.AnimationState.SetAnimation(0, string.Format(UseStrTem, Actionsrt[(int)GetAction()] , this.GetDirectionTypeForString()   ), true);

			IsSetAnimation = false;
        }
	}

	public Transform GetTrans
	{
		get
		{
			// Each anchor is cached once found. It stays null until the skeleton is loaded and the
			// child exists.
			if(NameHead == null && m_Spine != null)
			{
                Transform obj = m_Spine.transform.Find("NamePoint");

				if (obj != null) NameHead = obj.transform;
			}
			return NameHead;
		}
	}
	public Transform GetTaskTrans
	{
		get
		{
			if(TaskPointHead == null && m_Spine != null)
			{
                Transform obj = m_Spine.transform.Find("taskzhuizong");

				if (obj!= null) TaskPointHead = obj.transform;
			}
			return TaskPointHead;
		}
	}
}
