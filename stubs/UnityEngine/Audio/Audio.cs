// Stand-in for Unity's audio module (UnityEngine.AudioSource, AudioClip, Microphone) (no audio device here):
// sources and clips hold their settings, playing makes no sound, and there is no microphone.
namespace UnityEngine
{
    /// <summary>Sound data (an asset reference; no samples are decoded here).</summary>
    public sealed class AudioClip : Object
    {
    }

    /// <summary>A sound source: settings held; playing is silent and isPlaying stays false.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;

        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
        public void Stop() { }
    }

    /// <summary>No recording device: no devices, Start gives null.</summary>
    public static class Microphone
    {
        public static string[] devices => new string[0];
    }
}
