// Stand-in for the Unity engine's sound, animation and drawing (UnityEngine): nothing is rendered or heard;
// each change that a player would see or hear prints one line instead.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        private AudioClip playing;
        private float level = 1;

        public float volume
        {
            get { return level; }
            set { Change(ref level, value, "volume " + value); }
        }

        public void Play()
        {
            Change(ref playing, clip, "Play " + clip.name);
        }

        public void Stop()
        {
            Change(ref playing, null, "Stop");
        }

        /// <summary>
        /// Only logs and ignores volumeScale, whereas Unity plays the clip scaled by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Say("PlayOneShot " + clip.name);
        }
    }

    public class Animator : Behaviour
    {
        private string state;
        private float pace = 1;

        public float speed
        {
            get { return pace; }
            set { Change(ref pace, value, "Animator speed " + value); }
        }

        public void Play(string stateName)
        {
            Change(ref state, stateName, "Animator " + stateName);
        }
    }

    public class AnimationState
    {
        public float length = 1;
        public float speed = 1;
    }

    public class Animation : Behaviour, IEnumerable
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        private string clip;
        private float started;

        public AnimationState this[string name]
        {
            get
            {
                // Any name gets a state of length 1 here, while Unity returns null for a clip the
                // Animation lacks and takes the length from the clip.
                if (!states.ContainsKey(name))
                    states[name] = new AnimationState();
                return states[name];
            }
        }

        public bool isPlaying
        {
            get { return clip != null && Time.time < started + this[clip].length; }
        }

        // A clip already playing goes on; any other starts at once.
        public void Play(string animation)
        {
            if (animation == clip && isPlaying)
                return;
            Say("Animation " + animation);
            clip = animation;
            started = Time.time;
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        /// <summary>
        /// Starts at once here, while Unity waits until the current animation ends.
        /// </summary>
        public void CrossFadeQueued(string animation)
        {
            Play(animation);
        }

        public IEnumerator GetEnumerator()
        {
            return states.Values.GetEnumerator();
        }
    }

    public class Renderer : Behaviour
    {
        private Material shown;
        private bool visible = true;

        public override bool enabled
        {
            get { return visible; }
            set { Change(ref visible, value, value ? "shown" : "hidden"); }
        }

        public Material material
        {
            get { return shown; }
            set { Change(ref shown, value, "material " + value.name); }
        }
    }

    public class GUIText : Behaviour
    {
        private string shown;

        public string text
        {
            get { return shown; }
            set { Change(ref shown, value, "text \"" + value + "\""); }
        }
    }

    // Drawn like a Renderer: it says when it is shown or hidden.
    public class GUITexture : Renderer
    {
        public Rect pixelInset;
        public Color color;
    }
}
