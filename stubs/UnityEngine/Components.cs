// Stand-in for the Unity engine: Animation, Light, Camera, Renderer, audio, particles and the asset types, plain holders of their values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationState
    {
        public string name;
        public float speed = 1;
        public float time;
        public float length = 1;
        public bool enabled;
        public float weight;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string playing;
        // not Unity's: the bones the clips pose; each frame they are put back in the pose they had when the object was made
        public Transform[] bones = new Transform[0];
        Vector3[] restpos;
        Quaternion[] restrot;

        public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }

        // not Unity's: the host adds a named clip of the given length in seconds
        public AnimationState AddClip(string name, float length)
        {
            AnimationState s = new AnimationState { name = name, length = length };
            states[name] = s;
            return s;
        }

        public bool IsPlaying(string name) { return playing == name; }

        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null) { Debug.Log("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
            foreach (AnimationState o in states.Values) o.enabled = false;
            s.enabled = true;
            s.time = 0;
            s.weight = 1;
            playing = name;
            return true;
        }

        /// <summary>
        /// The switch happens at once and fadeLength is ignored, while Unity blends from the old
        /// clip to the new one over fadeLength seconds.
        /// </summary>
        public void CrossFade(string name, float fadeLength)
        {
            AnimationState s = this[name];
            if (s == null) { Debug.Log("The animation state " + name + " could not be played because it couldn't be found!"); return; }
            if (playing != name) s.time = 0;
            foreach (AnimationState o in states.Values) o.enabled = false;
            s.enabled = true;
            s.weight = 1;
            playing = name;
        }

        public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0; }

        public void Stop()
        {
            foreach (AnimationState o in states.Values) { o.enabled = false; o.time = 0; }
            playing = null;
        }

        internal void Step(float dt)
        {
            if (!enabled) return;
            if (restpos == null)
            {
                restpos = new Vector3[bones.Length];
                restrot = new Quaternion[bones.Length];
                for (int i = 0; i < bones.Length; i++) { restpos[i] = bones[i].localPosition; restrot[i] = bones[i].localRotation; }
            }
            for (int i = 0; i < bones.Length; i++)
                if (Alive(bones[i])) { bones[i].localPosition = restpos[i]; bones[i].localRotation = restrot[i]; }
            if (playing == null) return;
            AnimationState s = this[playing];
            // Time keeps growing past length and playing is never cleared here, so IsPlaying stays
            // true. In Unity, a clip that does not loop stops at its end.
            s.time += dt * s.speed;
        }

        internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
        {
            Animation a = (Animation)src;
            enabled = a.enabled;
            playing = a.playing;
            bones = (Transform[])Remap(a.bones, map);
            foreach (AnimationState s in a.states.Values)
                states[s.name] = new AnimationState { name = s.name, speed = s.speed, time = s.time, length = s.length, enabled = s.enabled, weight = s.weight };
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public float range = 10;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        float Focal() { return Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }

        // pinhole projection; screen origin bottom left, z = depth in front of the camera
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float f = Focal();
            float z = Math.Abs(l.z) < 1e-5f ? 1e-5f : l.z;
            return new Vector3(Screen.width / 2f + l.x / z * f, Screen.height / 2f + l.y / z * f, l.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float f = Focal();
            Vector3 d = new Vector3((position.x - Screen.width / 2f) / f, (position.y - Screen.height / 2f) / f, 1);
            return new Ray(transform.position, transform.rotation * d);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// This is a plain shared field here, while Unity's material getter gives the renderer its
        /// own copy of the material.
        /// </summary>
        public Material material;
        public int lightmapIndex = -1;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public float volume = 1;
        public bool isPlaying;
        /// <summary>
        /// Nothing here ever turns isPlaying back to false, while in Unity it goes false once the
        /// clip has finished.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;
    }

    public class ParticleSystem : Component
    {
        public float emissionRate = 10;
    }

    public class Texture : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        // not Unity's: the host makes blank placeholder textures of a size
        public Texture(string name, int width, int height) { this.name = name; this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        public Color color = Color.white;
        public Material(string name) { this.name = name; }
        public void SetFloat(string property, float value) { floats[property] = value; }
        public float GetFloat(string property) { float v; return floats.TryGetValue(property, out v) ? v : 0; }
    }

    public class PhysicMaterial : Object { }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUIStyle
    {
        public FontStyle fontStyle;
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
        public GUISkin(string name) { this.name = name; }
    }
}
