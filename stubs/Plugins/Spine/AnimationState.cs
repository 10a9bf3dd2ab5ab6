// Stand-in for Spine's Spine.AnimationState and TrackEntry: tracks that play placeholder animations in time and raise their events.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        /// <summary>
        /// This stub's state offers only Complete, while Spine's AnimationState also raises Start,
        /// Interrupt, End, Dispose and Event.
        /// </summary>
        public event TrackEntryDelegate Complete;

        internal readonly object owner;
        private readonly SkeletonData data;
        private readonly List<TrackEntry> tracks = new List<TrackEntry>();
        // Entries replaced on their track: their End is raised on the next update, as after a mix.
        private readonly List<TrackEntry> ending = new List<TrackEntry>();

        internal AnimationState(object owner, SkeletonData data)
        {
            this.owner = owner;
            this.data = data;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry(this, trackIndex, data.FindAnimation(animationName), loop);
            while (tracks.Count <= trackIndex)
                tracks.Add(null);
            if (tracks[trackIndex] != null)
                ending.Add(tracks[trackIndex]);
            tracks[trackIndex] = entry;
            return entry;
        }

        internal bool IsCurrent(TrackEntry entry)
        {
            return entry.TrackIndex < tracks.Count && tracks[entry.TrackIndex] == entry;
        }

        internal void OnComplete(TrackEntry entry)
        {
            if (Complete != null)
                Complete(entry);
        }

        // Advances every track by delta seconds (the component's Update calls it each frame).
        internal void Update(float delta)
        {
            if (ending.Count > 0)
            {
                TrackEntry[] ended = ending.ToArray();
                ending.Clear();
                foreach (TrackEntry entry in ended)
                    entry.OnEnd();
            }
            foreach (TrackEntry entry in tracks.ToArray())
            {
                if (entry != null && IsCurrent(entry))
                    entry.Update(delta);
            }
        }
    }

    public class TrackEntry
    {
        /// <summary>
        /// Spine's TrackEntry also has Start, Interrupt and Dispose events, which this stub lacks.
        /// </summary>
        public event AnimationState.TrackEntryDelegate Complete;
        public event AnimationState.TrackEntryDelegate End;
        public event AnimationState.TrackEntryEventDelegate Event;

        private readonly AnimationState state;
        private readonly bool loop;
        private float trackTime;

        internal TrackEntry(AnimationState state, int trackIndex, Animation animation, bool loop)
        {
            this.state = state;
            TrackIndex = trackIndex;
            Animation = animation;
            this.loop = loop;
        }

        /// <summary>
        /// TrackIndex is internal here, while Spine's TrackEntry exposes it publicly.
        /// </summary>
        internal int TrackIndex { get; private set; }

        public Animation Animation { get; private set; }

        public float AnimationTime
        {
            get
            {
                float duration = Animation.Duration;
                if (loop)
                    return duration > 0 ? trackTime % duration : 0;
                return Math.Min(trackTime, duration);
            }
        }

        internal void OnEnd()
        {
            if (End != null)
                End(this);
        }

        internal void Update(float delta)
        {
            float duration = Animation.Duration;
            float from = trackTime;
            trackTime += delta;
            if (!loop)
            {
                if (from >= duration)
                    return;
                bool reachesEnd = trackTime >= duration;
                if (!FireEvents(from, Math.Min(trackTime, duration), reachesEnd))
                    return;
                if (reachesEnd)
                    FireComplete();
                return;
            }
            if (duration <= 0)
            {
                FireComplete();
                return;
            }
            // A looped entry completes at the end of each cycle.
            while (true)
            {
                float cycleStart = (float)Math.Floor(from / duration) * duration;
                float cycleEnd = cycleStart + duration;
                bool reachesEnd = trackTime >= cycleEnd;
                if (!FireEvents(from - cycleStart, Math.Min(trackTime, cycleEnd) - cycleStart, reachesEnd))
                    return;
                if (!reachesEnd)
                    return;
                if (!FireComplete())
                    return;
                from = cycleEnd;
            }
        }

        // Raises the events keyed in [from, to) (to included at the end of a cycle); false once the entry is replaced.
        private bool FireEvents(float from, float to, bool includeEnd)
        {
            foreach (Event e in Animation.Events)
            {
                if (e.Time >= from && (e.Time < to || (includeEnd && e.Time <= to)))
                {
                    if (Event != null)
                        Event(this, e);
                    if (!state.IsCurrent(this))
                        return false;
                }
            }
            return true;
        }

        private bool FireComplete()
        {
            if (Complete != null)
                Complete(this);
            state.OnComplete(this);
            return state.IsCurrent(this);
        }
    }
}
