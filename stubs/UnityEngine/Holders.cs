// Stand-in for the Unity 3 engine (UnityEngine): colliders, camera, input, time, application and
// PlayerPrefs as the game's scripts call them; sound, text, textures and particles are plain
// holders of their values. The start program (play/) sets the input, the screen and the platform.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;

        Vector3 Local(Vector3 p, out Vector3 half)
        {
            half = Vector3.Scale(size, transform.lossyScale) / 2;
            half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
            return Quaternion.Inverse(transform.rotation) * (p - transform.TransformPoint(center));
        }

        internal bool Hit(Vector3 origin, Vector3 direction, out float t)
        {
            Vector3 o = Local(origin, out Vector3 h), d = Quaternion.Inverse(transform.rotation) * direction;
            float[] O = { o.x, o.y, o.z }, D = { d.x, d.y, d.z }, H = { h.x, h.y, h.z };
            float near = 0, far = float.PositiveInfinity;
            t = 0;
            if (Math.Abs(o.x) <= h.x && Math.Abs(o.y) <= h.y && Math.Abs(o.z) <= h.z) return false;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(D[i]) < 1e-9f)
                {
                    if (Math.Abs(O[i]) > H[i]) return false;
                    continue;
                }
                float t1 = (-H[i] - O[i]) / D[i], t2 = (H[i] - O[i]) / D[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            t = near;
            return true;
        }

        internal float Distance(Vector3 p)
        {
            Vector3 o = Local(p, out Vector3 h);
            return new Vector3(Math.Max(Math.Abs(o.x) - h.x, 0), Math.Max(Math.Abs(o.y) - h.y, 0), Math.Max(Math.Abs(o.z) - h.z, 0)).magnitude;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 centerOfMass, velocity;
        public float drag;

        // No simulation: the push only becomes a velocity, weaker with distance.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            // upwardsModifier and the body's mass go unused here, while Unity lifts the push point
            // by upwardsModifier and scales the change in velocity by mass.
            Vector3 d = transform.position - explosionPosition;
            velocity += d.normalized * explosionForce * Mathf.Clamp(1 - d.magnitude / explosionRadius, 0, 1);
        }
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;
        public float pixelHeight => Screen.height;

        Vector3 Local(Vector3 viewport)
        {
            float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * viewport.z, a = (float)Screen.width / Screen.height;
            return new Vector3((2 * viewport.x - 1) * h * a, (2 * viewport.y - 1) * h, viewport.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position) => transform.position + transform.rotation * Local(position);
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position), unit = Local(new Vector3(1, 1, l.z));
            return new Vector3((l.x / unit.x + 1) / 2, (l.y / unit.y + 1) / 2, l.z);
        }
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(transform.position, transform.rotation * Local(new Vector3(position.x / Screen.width, position.y / Screen.height, 1)));
    }

    public class AudioSource : Component
    {
        public float volume = 1, pitch = 1;
        /// <summary>
        /// Play does nothing here, whereas Unity starts the source's clip.
        /// </summary>
        public void Play() { }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureScale = new Vector2(1, 1), mainTextureOffset;
        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            // Only the "_MainTex" name is stored here and other names are ignored, while Unity
            // sets the offset of any texture property the material has.
            if (propertyName == "_MainTex") mainTextureOffset = offset;
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class GUITexture : Component
    {
        public Rect pixelInset;
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    // With autodestruct set, its object goes once its emitter no longer emits.
    public class ParticleAnimator : Component
    {
        public bool autodestruct;
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        // Straight lines between the keys, flat beyond the ends.
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            int i = Array.FindIndex(keys, k => k.time >= time);
            if (i < 0) return keys[keys.Length - 1].value;
            if (i == 0) return keys[0].value;
            Keyframe a = keys[i - 1], b = keys[i];
            return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum TouchPhase { Began, Moved, Stationary }
    public enum RuntimePlatform { WindowsPlayer, Android }

    public class HideInInspector : Attribute { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();
        public static bool fire1; // the left button went down this frame
        public static Vector3 mousePosition, acceleration;
        public static Touch[] touches = new Touch[0];

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(string name) => pressed.Contains(name);
        /// <summary>
        /// Only "Fire1" can report true here; Unity answers for any button set up in its input
        /// settings.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && fire1;
    }

    public static class Screen
    {
        public static int width = 854, height = 480, sleepTimeout;
    }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static int loadedLevel;
        // Takes effect at the end of the frame.
        public static void LoadLevel(int index) => Engine.next = index;
        public static void LoadLevel(string name) => Engine.next = Array.IndexOf(Engine.scenes, name);
        public static void Quit() => Engine.quit = true;
    }

    public static class Time
    {
        internal static double now, loaded;
        internal static int frameCount;
        public static float timeScale = 1, maximumDeltaTime = 1f / 3;
        public static float deltaTime { get; internal set; }
        public static float time => (float)now;
        public static float timeSinceLevelLoad => (float)(now - loaded);
    }

    // Kept in a file, one key=value a line, written whenever a value is set.
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, int> values = new Dictionary<string, int>();

        public static string path
        {
            get => file;
            set
            {
                file = value;
                values = File.Exists(value)
                    ? File.ReadAllLines(value).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
        }
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value)
        {
            values[key] = value;
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }
}
