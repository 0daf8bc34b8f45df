// Stand-in for Unity's audio components: sources keep what is set and whether they play; no sound.
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Length in seconds; 0 (the default for a placeholder) plays until stopped.</summary>
        public float length { get; set; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        bool m_Main, m_OneShot, m_OneShotEndless;
        float m_OneShotLeft;
        float m_Time; // seconds into the clip; advances in real time while playing

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public float spatialBlend { get; set; }
        public float minDistance { get; set; } = 1f;
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        /// <summary>True after Play or PlayOneShot until Stop, or until a clip of known length ends.</summary>
        public bool isPlaying { get { return m_Main || m_OneShot; } }

        public void Play() { m_Time = 0f; m_Main = true; }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            m_OneShot = true;
            if (clip == null || clip.length <= 0f) m_OneShotEndless = true;
            else m_OneShotLeft = Mathf.Max(m_OneShotLeft, clip.length);
        }

        public void Stop() { m_Main = m_OneShot = m_OneShotEndless = false; m_OneShotLeft = 0f; m_Time = 0f; }

        // A clip of known length ends (or wraps, when looping) as the engine's would; 0 plays on.
        void Update()
        {
            float dt = Time.unscaledDeltaTime;
            if (m_Main)
            {
                m_Time += dt;
                if (clip != null && clip.length > 0f && m_Time >= clip.length)
                {
                    if (loop) m_Time %= clip.length;
                    else { m_Main = false; m_Time = 0f; }
                }
            }
            if (m_OneShot && !m_OneShotEndless && (m_OneShotLeft -= dt) <= 0f) m_OneShot = false;
        }
    }
}
