// Stand-in for Unity's art and sound components. The art is missing: these are blank placeholders
// that keep what the scripts set, so a host or test can read it back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AsyncOperation { }

    public class AudioSource : Behaviour
    {
        public bool mute;
        /// <summary>The clips played so far.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) { if (!mute) played.Add(clip); }
    }

    public struct AnimatorStateInfo { public float length; }

    public class Animator : Behaviour
    {
        /// <summary>Every clip lasts one second: the clips are missing art.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { length = 1f }; }
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public void Play() { playing = true; }
        public bool IsAlive(bool withChildren = true) { return playing; }
    }

    public class MaterialPropertyBlock
    {
        public readonly Dictionary<int, object> values = new Dictionary<int, object>();
        public void SetFloat(int nameID, float value) { values[nameID] = value; }
        public void SetColor(int nameID, Color value) { values[nameID] = value; }
    }

    public class MeshRenderer : Component
    {
        public MaterialPropertyBlock block;
        public void SetPropertyBlock(MaterialPropertyBlock properties) { block = properties; }
    }

    public static class Shader
    {
        static readonly List<string> ids = new List<string>();
        public static int PropertyToID(string name)
        {
            if (!ids.Contains(name)) ids.Add(name);
            return ids.IndexOf(name);
        }
    }
}
