/*
 * Battle-unit sprite built on WorldSprite. It looks up its entity in the war instead of the map
 * and adds a trigger collider and a Rigidbody2D when parented. It plays Spine animations that fall
 * back to the looping idle animation after one-shot actions. It also sets sorting order on the
 * "Building" layer, faces left or right by flipping x scale, dashes with a tween, and keeps a
 * gray-scale shader value in step with the gray flag.
 */
using UnityEngine;
using Spine.Unity;
using System;
using DG.Tweening;

public class WarSprite : WorldSprite
{

        /// <summary>
        /// PlayAction treats this name specially: it loops and never gets a completion handler.
        /// </summary>
        public static readonly string IDLE_ACTION_NAME = "Standby";
    protected SkeletonAnimation mSpine;
    protected MeshRenderer mMeshRenderer;
    BoxCollider2D m_collider;

    #region Override
    /// <summary>
    /// Both lookups go to the war instead of the map that WorldSprite uses.
    /// </summary>
    public override T GetEntity<T>()
    {
        return Kernel<WorldManager>.Instance().war.GetEntity<T>(entityID);
    }
    public override Entity GetEntity()
    {
        return Kernel<WorldManager>.Instance().war.GetEntity(entityID);
    }

    public override WorldSprite SetParent()
    {
        base.SetParent();

        m_collider = gameObject.AddComponent<BoxCollider2D>();
        // One 0.64-unit square, the same distance RushToPos uses to time its tween.
        m_collider.size = new Vector3(0.64f, 0.64f, 0);
        m_collider.offset = new Vector3(0, 0, 0);
        m_collider.isTrigger = true;

        Rigidbody2D rigi = gameObject.AddComponent<Rigidbody2D>();
        // Freezing Y stops physics from moving the sprite vertically.
        rigi.constraints = RigidbodyConstraints2D.FreezePositionY;
        return this;
    }

    public void Idle()
    {
        PlayAction(WarSprite.IDLE_ACTION_NAME, null, true);
    }

    /// <summary>
    /// Applies to every active child SpriteRenderer and MeshRenderer, whatever the parent's
    /// position.
    /// </summary>
    public void SetRendererSortOrder(int order)
    {
        var rList2 = transform.GetComponentsInChildren<SpriteRenderer>();

        for (int i = 0; i < rList2.Length; i++)
        {
            rList2[i].sortingLayerName = "Building";
            rList2[i].sortingOrder = order;
        }

        var rList3 = transform.GetComponentsInChildren<MeshRenderer>();

        for (int i = 0; i < rList3.Length; i++)
        {
            rList3[i].sortingLayerName = "Building";
            rList3[i].sortingOrder = order;
        }
    }

    public void ResetRendererSortOrder()
    {
		int rendererSortOrder;
			// Derives the order from the current position, undoing SetRendererSortOrder.
			rendererSortOrder = MapHelper.GetSortingZByPos(GetPosition());


        var rList2 = transform.GetComponentsInChildren<SpriteRenderer>();

        for (int i = 0; i < rList2.Length; i++)
        {
            rList2[i].sortingLayerName = "Building";
            rList2[i].sortingOrder = rendererSortOrder;
        }

        var rList3 = transform.GetComponentsInChildren<MeshRenderer>();

        for (int i = 0; i < rList3.Length; i++)
        {
            rList3[i].sortingLayerName = "Building";
            rList3[i].sortingOrder = rendererSortOrder;
        }
    }

    public override WorldSprite SetDirection(DirectionType dirTp)
    {
        // Only R and L change the scale; any other direction is stored but keeps the current flip.
        if (dirTp == DirectionType.R)
        {
            this.transform.localScale = Vector3.one;
        }
        else if (dirTp == DirectionType.L)
        {
            this.transform.localScale = new Vector3(-1, 1, 1);
        }
        this.m_dir = dirTp;
        return this;   
    }

    public void RushToPos(Vector2 tarPos, Action endAction)
    {
        Vector2 srcPos = GetPosition();
        // The maximum order draws the sprite in front for the dash. Nothing here restores it;
        // ResetRendererSortOrder does.
        SetRendererSortOrder(short.MaxValue);
        // Passing true completes running tweens on this transform, firing their callbacks, before
        // the new move starts.
        DOTween.Kill(transform, true);
        float distance = Vector2.Distance(srcPos, tarPos);
        // Takes 0.2 s per 0.64 units, so a distance of 1.28 takes 0.4 s.
        transform.DOMove(tarPos, 0.2f*distance / 0.64f).SetEase(DG.Tweening.Ease.OutQuad).onComplete = () => {
            if (endAction != null)
            {
                endAction();
            }
        };
    }

    public void PlayAction(string animName, System.Action endAction, bool loop = false)
    {
        if (mSpine != null && !string.IsNullOrEmpty(animName))
        {
			// Track 0 replaces whatever animation is playing.
			var playEntry = mSpine.state.SetAnimation(0, animName, loop);
            
			// Returning here means an endAction passed with the idle name is never called.
			if (WarSprite.IDLE_ACTION_NAME.Equals (animName))
				return;
			
			// When the action finishes, the handler restores looping idle and then calls
			// endAction.
			playEntry.Complete += (narrationEntry) =>
            {

                mSpine.state.SetAnimation(0, WarSprite.IDLE_ACTION_NAME, true);
                if (endAction != null)
                {
                    endAction();
                }
            };
        }
    }

    protected override void OnBodyLoaded(GameObject spriteObj)
    {
        base.OnBodyLoaded(spriteObj);

        if (spriteObj == null)
        {
            return;
        }
        // Lowers the body by half a tile height inside the sprite.
        spriteObj.transform.localPosition = new Vector3(0, -TileMap.sTileHeight * 0.5f, 0);
        mSpine = spriteObj.GetComponent<SkeletonAnimation>();
        // Safe before the null check below because PlayAction itself skips a null mSpine.
        PlayAction(IDLE_ACTION_NAME, null, true);
        mMeshRenderer = spriteObj.GetComponent<MeshRenderer>();

        if (mMeshRenderer == null)
        {
            MyDebug.LogError(string.Format("Failed to find MeshRenderer on prefab[{0}]", bodyResName));
        }
        else
        {
            ResetRendererSortOrder();
        }


        if (mSpine == null)
        {
            MyDebug.LogError(string.Format("Failed to find SkeletonAnimation on prefab[{0}]", bodyResName));
        }
    }

    public override void SetGray()
    {
        base.SetGray();
        if (mMeshRenderer != null)
        {
            // The material property gives this renderer its own material instance, so other
            // sprites keep their gray value.
            mMeshRenderer.material.SetFloat("_GrayScale", 1);
        }
    }

    public override void SetNormal()
    {
        base.SetNormal();
        if (mMeshRenderer != null)
        {
            mMeshRenderer.material.SetFloat("_GrayScale", 0);
        }
    }

    protected override void Update()
    {
        base.Update();

        // Reapplies the shader value whenever it disagrees with _isGray. This covers a flag set
        // before the renderer existed or a newly loaded body.
        if (mMeshRenderer != null)
        {
            if (_isGray && mMeshRenderer.material.GetFloat("_GrayScale") != 1)
            {
                SetGray();
            }
            else if (!_isGray && mMeshRenderer.material.GetFloat("_GrayScale") != 0)
            {
                SetNormal();
            }
        }
    }
    #endregion
}
