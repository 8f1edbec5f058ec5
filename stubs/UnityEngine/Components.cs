// Stand-in for the Unity engine's built-in components (Camera, Collider, Renderer, TextMesh, Light,
// AudioSource, Animator): they hold what the scripts set; nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        /// <summary>
        /// The first active Camera of the scene.
        /// </summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault();
    }

    public class Collider : Component
    {
    }

    public class Renderer : Component
    {
        public Material material;

        public Material sharedMaterial
        {
            get { return material; }
            set { material = value; }
        }
    }

    public enum TextAnchor { MiddleCenter }

    public class TextMesh : Component
    {
        public string text = "";
        public Font font;
        public TextAnchor anchor;
        public int fontSize;
        public Color color = Color.white;
    }

    public class Light : Component
    {
        public Color color = Color.white;
    }

    public class AudioSource : Component
    {
        bool paused;

        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            paused = false;
        }

        public void Stop()
        {
            isPlaying = false;
            paused = false;
        }

        public void Pause()
        {
            paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying |= paused;
            paused = false;
        }
    }

    /// <summary>
    /// Keeps the state last played and the bools set.
    /// </summary>
    public class Animator : Component
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public string state;

        public void Play(string stateName)
        {
            state = stateName;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }
    }
}
