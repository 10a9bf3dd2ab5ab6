// Stand-in for Unity's audio components (AudioSource, AudioListener): they hold their settings and playing state; nothing is heard.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        bool m_playing;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1f;

        // A clip with no length (no audio here) counts as playing until stopped, paused or replaced.
        public bool isPlaying { get { return m_playing && clip != null && isActiveAndEnabled; } }

        public void Play() { m_playing = clip != null; }
        public void Pause() { m_playing = false; }
        public void Stop() { m_playing = false; }
    }

    public sealed class AudioListener : Behaviour { }
}
