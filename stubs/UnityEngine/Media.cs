// Stand-in for the Unity engine (UnityEngine): sound, drawing and effects, state only: nothing is played or drawn.
// Not Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Holds only the state of Unity's audio, camera, texture, material and particle types: Play,
    /// Pause and Stop just flip flags, textures keep a pixel array and materials keep named values
    /// in dictionaries.
    /// </summary>
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode;

        /// <summary>
        /// The first enabled camera, on an active object, tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        private readonly int width;
        private readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            // A coordinate outside the texture throws here or lands in a neighbouring row, where
            // Unity clamps or repeats it by the wrap mode.
            pixels[y * width + x] = color;
        }

        public Color GetPixel(int x, int y)
        {
            return pixels[y * width + x];
        }

        public void Apply()
        {
        }
    }

    public class RenderTexture : Texture
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public void SetColor(string name, Color color)
        {
            colors[name] = color;
        }

        public Color GetColor(string name)
        {
            Color color;
            colors.TryGetValue(name, out color);
            return color;
        }

        public void SetTexture(string name, Texture texture)
        {
            textures[name] = texture;
        }

        public Texture GetTexture(string name)
        {
            Texture texture;
            textures.TryGetValue(name, out texture);
            return texture;
        }
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class Mesh : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }

        public void Play()
        {
            isPlaying = true;
            isPaused = false;
        }

        public void Pause()
        {
            isPlaying = false;
            isPaused = true;
        }

        public void Stop()
        {
            isPlaying = false;
            isPaused = false;
        }

        public void Clear()
        {
        }
    }
}
