// Stand-in for Unity's assets and simple components: textures, audio, animation, colliders, cameras, fonts.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    /// <summary>Blank art: only its size.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class RenderTexture : Texture { }

    public class Font : Object { }

    public class AudioClip : Object { }

    public class AnimationClip : Object { }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Debug.Log("Play sound " + (clip == null ? "(none)" : clip.name) + " on " + name); }
        public float volume = 1f;
        /// <summary>Starts at once: the stand-in keeps no audio clock.</summary>
        public void PlayDelayed(float delay) { Play(); }
    }

    public class Animation : Behaviour
    {
        public string playing;
        public bool Play(string animation) { playing = animation; return true; }
    }

    public class Camera : Behaviour
    {
        /// <summary>The enabled camera on the active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.FindAll<Camera>())
                    if (c.enabled && c.tag == "MainCamera") return c;
                return null;
            }
        }

        /// <summary>A plain orthographic view: one world unit is one pixel from the screen's centre.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(Screen.width / 2f + local.x, Screen.height / 2f + local.y, local.z);
        }
    }
}
