// Stand-in for the Unity engine: AudioClip and AudioSource (silent; only the state is kept). Not Unity's code.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name };
    }

    public class AudioSource : Behaviour
    {
        bool m_Playing;

        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public float spatialBlend { get; set; }
        public bool isPlaying => m_Playing && clip != null;

        public void Play() { m_Playing = clip != null; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        void OnDisable() { m_Playing = false; }
    }
}
