// Stand-in for spine-unity's Spine.Unity.SkeletonGraphic: a UI skeleton whose animation state advances in Update.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        // The placeholder's animations and their events (format: see SkeletonData).
        public string animations;

        [NonSerialized]
        private Skeleton skeleton;
        [NonSerialized]
        private AnimationState state;
        [NonSerialized]
        private SkeletonData skeletonData;

        public Skeleton Skeleton
        {
            get
            {
                Initialize();
                return skeleton;
            }
        }

        public AnimationState AnimationState
        {
            get
            {
                Initialize();
                return state;
            }
        }

        // Made on first use, and again for a copy that still holds the original's objects.
        private void Initialize()
        {
            if (skeleton == null || skeleton.owner != this)
            {
                skeletonData = new SkeletonData(() => animations);
                skeleton = new Skeleton(this);
                state = new AnimationState(this, skeletonData);
            }
        }

        protected void Update()
        {
            Initialize();
            state.Update(Time.deltaTime);
        }
    }
}
