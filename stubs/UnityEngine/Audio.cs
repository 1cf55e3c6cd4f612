// Stand-in for Unity's AudioSource and AudioClip: no sound is made, but time runs while a source
// plays, a clip ends after its length unless it loops, and each clip played is printed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string _name, float _length)
        {
            name = _name;
            length = _length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float time;
        bool playing;
        readonly List<float> oneShots = new List<float>();

        public bool isPlaying { get { return playing || oneShots.Count > 0; } }

        public void Play()
        {
            time = 0;
            playing = clip != null;
            if (clip != null) Engine.Print("[audio] " + name + " plays " + clip.name);
        }

        public void Stop()
        {
            playing = false;
            time = 0;
        }

        public void PlayOneShot(AudioClip _clip)
        {
            if (_clip == null) return;
            oneShots.Add(_clip.length);
            Engine.Print("[audio] " + name + " plays " + _clip.name);
        }

        internal void Advance(float seconds)
        {
            for (int i = oneShots.Count - 1; i >= 0; i--)
            {
                oneShots[i] -= seconds;
                if (oneShots[i] <= 0) oneShots.RemoveAt(i);
            }
            if (!playing || !enabled) return;
            time += seconds;
            if (time >= clip.length)
            {
                if (loop) time -= clip.length;
                else Stop();
            }
        }
    }
}
