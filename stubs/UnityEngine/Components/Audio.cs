// Engine stand-in: AudioSource and AudioClip; no sound is made, a source just plays its clip for the clip's length.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool playing;
        float end;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        // Sound is not slowed by Time.timeScale, so the clock is the real one (simulated here).
        public bool isPlaying => playing && (loop || Time.realtimeSinceStartup < end);

        public void Play()
        {
            playing = clip != null;
            end = Time.realtimeSinceStartup + (clip != null ? clip.length : 0f);
        }

        public void Pause() => playing = false;

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) return;
            float now = Time.realtimeSinceStartup;
            end = Mathf.Max(isPlaying ? end : now, now + clip.length);
            playing = true;
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }
}
