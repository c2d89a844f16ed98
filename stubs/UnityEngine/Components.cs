/*
 * Stand-in of the Unity engine (not Unity's code): the renderer, physics, audio and animation
 * components that the scripts use. Nothing is drawn: AudioSource prints what it plays, and the
 * Animator sends a clip's events to its object as the clip's scaled time passes them.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public class AudioClip : Object
    {
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length;
        public List<AnimationEvent> events = new List<AnimationEvent>();
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Collider2D : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;

        public void Play()
        {
            // isPlaying stays true until Stop is called, unlike Unity, where it turns false once a
            // clip that does not loop has ended.
            isPlaying = clip != null;
            if (clip != null)
            {
                Engine.Print("music: " + clip.name);
            }
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip shot)
        {
            Engine.Print("sound: " + shot.name);
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public List<AnimationClip> clips = new List<AnimationClip>();
        AnimationClip playing;
        float clipTime;
        int nextEvent;

        public void Play(string stateName)
        {
            playing = clips.FirstOrDefault(c => c.name == stateName);
            clipTime = 0;
            nextEvent = 0;
        }

        internal void advance(float deltaTime)
        {
            if (playing == null)
            {
                return;
            }
            AnimationClip clip = playing;
            clipTime += deltaTime * speed;
            while (playing == clip && nextEvent < clip.events.Count && clip.events[nextEvent].time <= clipTime + 0.0001f)
            {
                gameObject.SendMessage(clip.events[nextEvent++].functionName);
            }
            // The clip then stops and is never repeated, unlike Unity, which loops a clip that is
            // set to loop.
            if (playing == clip && clipTime >= clip.length)
            {
                playing = null;
            }
        }
    }
}
