// Stand-in for the Unity engine: AudioSource and AudioListener keep their state; nothing is heard. A played
// source counts as playing for its clip's length (always, when looping).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool m_Playing;
        bool m_Paused;
        float m_Start;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }

        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Paused || clip == null) return false;
                return loop || Time.time - m_Start < clip.length;
            }
        }

        public void Play() { m_Playing = true; m_Paused = false; m_Start = Time.time; }
    }

    public class AudioListener : Behaviour
    {
    }
}
