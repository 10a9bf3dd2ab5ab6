// Stand-in for DOTween's extension classes (ShortcutExtensions, TweenSettingsExtensions, TweenExtensions).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Tweener tweener = DOTween.To(() => target.position, x => target.position = snapping ? Snap(x) : x, endValue, duration);
            tweener.target = target;
            return tweener;
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Tweener tweener = DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration);
            tweener.target = target;
            return tweener;
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        private static Vector3 Snap(Vector3 v)
        {
            return new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// This stub's Ease enum has only OutQuad and OutBack, while DOTween offers many more
        /// curves.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Append(t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.AppendInterval(interval);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.AppendCallback(callback);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            t.Kill(complete);
        }
    }
}
