// Stand-in for AudioSource, AudioClip, Animation and Animator (Unity can't be had here); only the members src/ calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; set; } = 1f;
        public int channels => 1;
        public int frequency => 44100;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }
        public float time { get; set; }
        public void Play() { isPlaying = clip != null; }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = clip != null; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    // Stand-in addition: turnsOn lists the objects the clip turns on; Play() sets each active.
    public sealed class Animation : Behaviour
    {
        public List<GameObject> turnsOn = new List<GameObject>();
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool isPlaying { get; private set; }
        public bool Play()
        {
            foreach (var go in turnsOn) if (go != null) go.SetActive(true);
            isPlaying = true;
            return true;
        }
        public bool Play(string animation) => Play();
        public void Stop() { isPlaying = false; }
        public void Stop(string name) => Stop();
        public bool IsPlaying(string name) => isPlaying;
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        public void Play(string stateName) { }
        public void SetTrigger(string name) { }
        public void SetBool(string name, bool value) { }
        public void SetInteger(string name, int value) { }
        public void SetFloat(string name, float value) { }
    }
}
