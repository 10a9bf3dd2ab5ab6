// Stand-in for Unity's legacy UnityEngine.Animation: a named list of clips and a playing state timed by the frame loop; nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour, IEnumerable
    {
        // The clips this object has (a prefab placeholder may fill it); Play of a clip it doesn't have does nothing.
        public AnimationClip[] m_Clips = new AnimationClip[0];
        public AnimationClip clip { get; set; }

        AnimationClip m_playing;
        float m_endTime;

        public bool isPlaying
        {
            get { return m_playing != null && isActiveAndEnabled && Time.time < m_endTime; }
        }

        public AnimationClip GetClip(string name)
        {
            foreach (AnimationClip c in m_Clips) if (c != null && c.name == name) return c;
            return null;
        }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationClip c = GetClip(animation);
            if (c == null) return false;
            m_playing = c;
            m_endTime = Time.time + c.length;
            return true;
        }


        public IEnumerator GetEnumerator() { return m_Clips.GetEnumerator(); }
    }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

}
