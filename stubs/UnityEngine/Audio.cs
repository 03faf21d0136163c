// Stand-in for Unity's audio: clips, sources and the listener. The stand-in sound device prints what it plays.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioListener : Component
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
            Console.WriteLine("[sound] play " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            Console.WriteLine("[sound] stop " + clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("[sound] play " + clip.name);
        }
    }
}
