// Stand-in for DOTween's DG.Tweening.Sequence: tweens, intervals and callbacks played one after another.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool done;
        }

        private readonly List<Item> items = new List<Item>();

        internal Sequence()
        {
        }

        internal void Append(Tween tween)
        {
            tween.isSequenced = true;
            DOTween.Remove(tween);
            items.Add(new Item { at = duration, tween = tween });
            duration += tween.duration;
        }

        internal void AppendInterval(float interval)
        {
            duration += interval;
        }

        internal void AppendCallback(TweenCallback callback)
        {
            items.Add(new Item { at = duration, callback = callback });
        }

        internal override void ApplyAt(float time)
        {
            foreach (Item item in items.ToArray())
            {
                if (!active)
                    return;
                // A done item is never applied again, so going back in time neither moves finished
                // tweens back nor fires their callbacks again, unlike DOTween, whose sequences can
                // be rewound.
                if (item.done)
                    continue;
                if (time < item.at)
                    break;
                if (item.callback != null)
                {
                    item.done = true;
                    item.callback();
                    continue;
                }
                if (!item.tween.active)
                {
                    item.done = true;
                    continue;
                }
                float local = time - item.at;
                if (local > item.tween.duration)
                    local = item.tween.duration;
                item.tween.Goto(local);
                if (local >= item.tween.duration)
                {
                    item.done = true;
                    item.tween.Complete();
                }
            }
        }
    }
}
