// Stand-in for the engine's sprites, materials, renderers, particle systems and audio: they hold the values that the scripts set.
namespace UnityEngine
{
    /// <summary>
    /// Nothing is drawn or played. AudioSource.Play only sets isPlaying, and nothing clears it.
    /// </summary>
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        internal float lifetime = 5;

        public MainModule main { get { return new MainModule { system = this }; } }

        public struct MainModule
        {
            internal ParticleSystem system;
            public float startLifetime { get { return system.lifetime; } set { system.lifetime = value; } }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1f;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }
}
