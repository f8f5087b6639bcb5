// Stand-in for Unity's audio, rendering and effect components: they hold state only, no audio or drawing.

namespace UnityEngine
{
    public class AudioClip : Object
    {
        private AudioClip() { }
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    // isPlaying lasts the clip's length over |pitch| in real time (looping: until Stop); one-shots count too.
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        private bool playing;
        private float startTime, oneShotEnd = float.MinValue;
        public void Play() { playing = clip != null; startTime = Time.unscaledTime; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null) oneShotEnd = Mathf.Max(oneShotEnd, Time.unscaledTime + clip.length / Mathf.Abs(pitch));
        }
        public bool isPlaying => Time.unscaledTime < oneShotEnd || playing && clip != null
            && (loop || (Time.unscaledTime - startTime) * Mathf.Abs(pitch) < clip.length);
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader here, whereas Unity's Shader.Find returns null for a shader
        /// it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Material(Shader shader) { name = shader == null ? "" : shader.name; }
        public Material(Material source) { name = source.name; color = source.color; }
        public Color color { get; set; } = Color.white;
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public int width { get; }
        public int height { get; }
    }

    public class Sprite : Object
    {
        private Sprite() { }
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
            => new Sprite { texture = texture, rect = rect, pivot = pivot };
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[2];
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        // Arrays are replaced, never written in place: clones made by Instantiate share the old one.
        public int positionCount
        {
            get => positions.Length;
            set { var a = new Vector3[Mathf.Max(0, value)]; System.Array.Copy(positions, a, Mathf.Min(a.Length, positions.Length)); positions = a; }
        }
        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
            var a = (Vector3[])positions.Clone(); a[index] = position; positions = a;
        }
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true here until Stop is called, whereas in Unity a non-looping system
        /// stops playing by itself once its particles have died out.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour { }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        public static AudioMixerSnapshot Last; // stand-in only: the last snapshot transitioned to, any mixer
        /// <summary>
        /// timeToReach is ignored and the switch happens at once in this stub, whereas Unity blends
        /// the mixer toward the snapshot over that many seconds.
        /// </summary>
        public void TransitionTo(float timeToReach)
        {
            Last = this;
        }
    }
}
