// Stand-in for DOTween's DG.Tweening.DOTween: creates tweens and moves them on the engine's frame loop.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent component;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new TweenerCore<Vector3>(getter, setter, endValue, duration,
                (a, b, t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t)));
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Add(new TweenerCore<Color>(getter, setter, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t)));
        }

        // The "virtual" tween: moves a value from startValue to endValue that no getter reads.
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            var tweener = new TweenerCore<float>(null, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
            tweener.startValue = startValue;
            return Add(tweener);
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        // Kills the running tweens with this target; returns how many.
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                // Only a tween's target is compared here; DOTween's Kill also matches a tween's
                // id.
                if (tween.active && Equals(tween.target, targetOrId))
                {
                    tween.Kill(complete);
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// alsoCheckIfIsPlaying is ignored in this stub, which has no pausing; in DOTween, passing
        /// true makes a paused tween count as not tweening.
        /// </summary>
        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
        {
            foreach (Tween tween in tweens)
            {
                if (tween.active && Equals(tween.target, targetOrId))
                    return true;
            }
            return false;
        }

        private static T Add<T>(T tween) where T : Tween
        {
            if (component == null)
            {
                var go = new GameObject("[DOTween]");
                component = go.AddComponent<DOTweenComponent>();
                Object.DontDestroyOnLoad(go);
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            tweens.Remove(tween);
        }

        // Called once a frame by the hidden component: tweens made during this update start next frame.
        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.active && !tween.isSequenced)
                    tween.Advance(deltaTime);
            }
        }
    }
}
