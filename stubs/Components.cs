/*
 * Stand-in for the Unity engine, its UI and TextMeshPro, not the real ones: the components and services
 * that the game's scripts call. Sound, animation and drawing are not done: each keeps what it was given,
 * so a caller can see it. Clips and sprites are blank named placeholders.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
    }

    // A circle round the object's position.
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        // The scripts cast with Vector2.zero, which hits the collider under the origin: the one added last
        // to the scene, drawn on top, where several overlap.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D { collider = Engine.Colliders().LastOrDefault(c => Vector2.Distance(c.transform.position, origin) <= c.radius) };
        }
    }

    // One fixed orthographic camera at 100 screen pixels a world unit.
    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(position.x / 100f, position.y / 100f, position.z);
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Animator : Behaviour
    {
        public readonly List<string> states = new List<string>();
        public readonly List<string> triggers = new List<string>();

        public void Play(string stateName)
        {
            states.Add(stateName);
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class SpriteRenderer : Behaviour
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
        }
    }
}

namespace UnityEngine.U2D
{
    // Only named in a using of ProjectTileScripts.
    public class SpriteAtlas : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }

    public abstract class TMP_InputValidator
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
