// Stand-in for Spine's Spine.Skeleton, Animation, Event and EventData: a placeholder skeleton with named, timed animations.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Spine
{
    public class Skeleton
    {
        internal readonly object owner;
        internal string skinName;

        internal Skeleton(object owner)
        {
            this.owner = owner;
        }

        public float Time { get; set; }

        public void SetSkin(string skinName)
        {
            // Only stores the name, so any name is accepted and nothing else on the skeleton
            // changes; Spine's Skeleton.SetSkin(string) instead throws an ArgumentException when
            // the skeleton data has no skin of that name.
            this.skinName = skinName;
        }
    }

    public class Animation
    {
        internal Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; private set; }

        internal float Duration { get; private set; }

        internal readonly List<Event> Events = new List<Event>();
    }

    public class Event
    {
        internal Event(float time, EventData data)
        {
            Time = time;
            Data = data;
        }

        internal float Time { get; private set; }

        public EventData Data { get; private set; }
    }

    public class EventData
    {
        internal EventData(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    // The animations a placeholder skeleton knows, read from the component's "animations" text:
    // "Name=seconds[:Event@seconds,Event@seconds...]" entries separated by ';',
    // e.g. "Attack=1.2:Start@0.1,Hit@0.6;Standby=1". A name it doesn't know lasts one second, with no events.
    internal class SkeletonData
    {
        internal const float DefaultDuration = 1f;

        private readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();
        private readonly Func<string> source;
        private string loaded;

        internal SkeletonData(Func<string> source)
        {
            this.source = source;
        }

        // Reads the description again when the component's text has changed.
        private void Load(string description)
        {
            if (description == loaded)
                return;
            loaded = description;
            animations.Clear();
            if (string.IsNullOrEmpty(description))
                return;
            foreach (string entry in description.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] nameAndRest = entry.Split(new[] { '=' }, 2);
                string name = nameAndRest[0].Trim();
                string[] durationAndEvents = nameAndRest.Length > 1 ? nameAndRest[1].Split(new[] { ':' }, 2) : new string[0];
                float duration = durationAndEvents.Length > 0 ? Parse(durationAndEvents[0]) : DefaultDuration;
                var animation = new Animation(name, duration);
                if (durationAndEvents.Length > 1)
                {
                    foreach (string ev in durationAndEvents[1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] nameAndTime = ev.Split('@');
                        float time = nameAndTime.Length > 1 ? Parse(nameAndTime[1]) : 0f;
                        animation.Events.Add(new Event(time, new EventData(nameAndTime[0].Trim())));
                    }
                    animation.Events.Sort((a, b) => a.Time.CompareTo(b.Time));
                }
                animations[name] = animation;
            }
        }

        internal Animation FindAnimation(string name)
        {
            Load(source());
            Animation animation;
            if (!animations.TryGetValue(name, out animation))
                animation = new Animation(name, DefaultDuration);
            return animation;
        }

        private static float Parse(string text)
        {
            return float.Parse(text.Trim(), CultureInfo.InvariantCulture);
        }
    }
}
