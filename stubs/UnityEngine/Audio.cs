// Stand-in for AudioSource, AudioClip and Animation (Unity can't be had here); only the members src/ calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public readonly List<AudioClip> oneShots = new List<AudioClip>(); // stand-in addition: the one-shots played
        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { PlayOneShot(clip); }
    }

    // Stand-in addition: turnsOn lists the objects the clip turns on; Play() sets each active.
    public sealed class Animation : Behaviour
    {
        public List<GameObject> turnsOn = new List<GameObject>();
        public bool Play()
        {
            foreach (var go in turnsOn) if (go != null) go.SetActive(true);
            return true;
        }
    }
}
