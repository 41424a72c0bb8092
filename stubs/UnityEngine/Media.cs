// A stand-in for the Unity engine, not the engine: sound, animation and sprite components that hold
// their state; nothing is heard or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        private double playingUntil = -1;

        // True from Play or PlayOneShot until the clip's length has passed, or Stop.
        public bool isPlaying
        {
            get { return playingUntil > Engine.time; }
        }

        public void Play()
        {
            playingUntil = loop ? double.MaxValue : Engine.time + clip.length;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            playingUntil = Math.Max(playingUntil, Engine.time + oneShot.length);
        }

        public void Stop()
        {
            playingUntil = -1;
        }
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Component
    {
        private Material current;

        // A changed material is what a player sees of a door, so it is written out as a line.
        public Material material
        {
            get { return current; }
            set
            {
                if (value != current)
                {
                    current = value;
                    Engine.Print(name + ": " + value.name);
                }
            }
        }
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }
}
