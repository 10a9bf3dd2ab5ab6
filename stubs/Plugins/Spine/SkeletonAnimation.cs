// Stand-in for spine-unity's Spine.Unity.SkeletonRenderer and SkeletonAnimation: a skeleton whose animation state advances in Update.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        // The placeholder's animations and their events (format: see SkeletonData).
        public string animations;

        [NonSerialized]
        public Skeleton skeleton;

        public Skeleton Skeleton
        {
            get
            {
                Initialize();
                return skeleton;
            }
        }

        [NonSerialized]
        internal SkeletonData skeletonData;

        // Made on first use, and again for a copy that still holds the original's objects.
        internal virtual void Initialize()
        {
            if (skeleton == null || skeleton.owner != this)
            {
                skeletonData = new SkeletonData(() => animations);
                skeleton = new Skeleton(this);
                // As the real renderer does, its MeshRenderer draws with the skeleton's atlas material.
                MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
                if (meshRenderer != null && meshRenderer.sharedMaterial == null)
                    meshRenderer.sharedMaterial = new Material((Shader)null) { name = name };
            }
        }

        protected void Awake()
        {
            Initialize();
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        [NonSerialized]
        public AnimationState state;

        public AnimationState AnimationState
        {
            get
            {
                Initialize();
                return state;
            }
        }

        internal override void Initialize()
        {
            base.Initialize();
            if (state == null || state.owner != this)
                state = new AnimationState(this, skeletonData);
        }

        protected void Update()
        {
            Initialize();
            state.Update(Time.deltaTime);
        }
    }
}
