// Stand-in for the game engine's (Unity) audio, particles, sprites and camera: data holders with
// the members that the scripts call. Nothing is heard or drawn.
using System.Linq;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private double start_time;
        private bool is_on;

        public AudioClip clip;
        public float pitch = 1f;
        public float volume = 1f;

        /// <summary>A clip ends after its length; a source with no clip plays until stopped.</summary>
        public bool isPlaying
        {
            get { return is_on && (clip == null || Engine.time < start_time + clip.length); }
        }

        public void Play()
        {
            is_on = true;
            start_time = Engine.time;
        }

        public void Stop()
        {
            is_on = false;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public int particleCount { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Emit(int count)
        {
            particleCount += count;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first camera on an active object.</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(); }
        }
    }
}
