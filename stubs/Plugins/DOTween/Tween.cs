// Stand-in for DOTween's DG.Tweening.Tween and Tweener: a value moved over a duration, then its callbacks.
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public TweenCallback onComplete;
        public TweenCallback onKill;

        internal object target;
        internal float duration;
        internal Ease ease = Ease.OutQuad;
        internal bool active = true;
        internal bool isSequenced;
        internal bool completed;
        private bool started;
        private float elapsed;

        // Puts the tween at the given time of its own (0..duration).
        internal abstract void ApplyAt(float time);

        internal virtual void Startup()
        {
        }

        internal void Goto(float time)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            ApplyAt(time);
        }

        internal void Advance(float deltaTime)
        {
            elapsed += deltaTime;
            Goto(Math.Min(elapsed, duration));
            // A tween that reaches its duration is always completed and then killed here. DOTween
            // kills it only while autoKill is on, which is its default and can be turned off with
            // SetAutoKill(false).
            if (active && elapsed >= duration)
            {
                Complete();
                Kill(false);
            }
        }

        internal void Complete()
        {
            if (completed)
                return;
            completed = true;
            if (onComplete != null)
                onComplete();
        }

        internal void Kill(bool complete)
        {
            if (!active)
                return;
            if (complete && !completed)
            {
                Goto(duration);
                Complete();
            }
            active = false;
            DOTween.Remove(this);
            if (onKill != null)
                onKill();
        }

        internal float Evaluate(float time)
        {
            if (duration <= 0)
                return 1;
            float t = time / duration;
            switch (ease)
            {
                case Ease.OutBack:
                    const float s = 1.70158f;
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                default:
                    return -t * (t - 2);
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    internal sealed class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly T endValue;
        internal T startValue;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        // The start value is read when the tween first runs, as the real plugin does.
        internal override void Startup()
        {
            if (getter != null)
                startValue = getter();
        }

        internal override void ApplyAt(float time)
        {
            setter(lerp(startValue, endValue, Evaluate(time)));
        }
    }
}
