// Stand-in for the Unity engine: AudioSource and AudioListener keep their state; nothing is heard. A played
// source counts as playing for its clip's length (always, when looping) until Stop or Pause.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool m_Playing;
        bool m_Paused;
        float m_Start;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;

        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Paused || clip == null) return false;
                return loop || Time.time - m_Start < clip.length;
            }
        }

        public float time
        {
            get => m_Playing ? Time.time - m_Start : 0f;
            set => m_Start = Time.time - value;
        }

        public void Play() { m_Playing = true; m_Paused = false; m_Start = Time.time; }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) { Play(); m_Start += delay; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { m_Playing = false; m_Paused = false; }
        public void Pause() { if (m_Playing) m_Paused = true; }
        public void UnPause() { m_Paused = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
