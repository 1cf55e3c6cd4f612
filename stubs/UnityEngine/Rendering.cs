// Stand-in for Unity's renderers, sprites, textures, materials, Animator, Animation and
// ParticleSystem: they keep their state, and nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture(string _name) { name = _name; }
    }

    public class Sprite : Object
    {
        public Bounds bounds;

        /// <summary>A sprite of the given pixel size, at 100 pixels a unit, centred.</summary>
        public Sprite(string _name, int _width, int _height)
        {
            name = _name;
            bounds = new Bounds(Vector3.zero, new Vector3(_width / 100f, _height / 100f, 0));
        }
    }

    public class Material : Object
    {
        public readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Texture mainTexture { get { return GetTexture("_MainTex"); } }
        public void SetTexture(string property, Texture texture) { textures[property] = texture; }
        public Texture GetTexture(string property) { return textures.TryGetValue(property, out Texture t) ? t : null; }
    }

    public class Renderer : Behaviour
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public Material material = new Material();

        /// <summary>
        /// A renderer without a sprite reports zero-size bounds at its position, where Unity's
        /// bounds enclose the drawn geometry.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;

        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                return new Bounds(transform.position + sprite.bounds.center, Vector3.Scale(sprite.bounds.size, transform.lossyScale));
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    /// <summary>
    /// SetTrigger and StopPlayback do nothing here, while Unity's Animator sets the named trigger
    /// parameter or leaves playback mode.
    /// </summary>
    public class Animator : Behaviour
    {
        public void SetTrigger(string _name) { }
        public void StopPlayback() { }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;

        public bool Play()
        {
            isPlaying = true;
            return true;
        }

        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }
}
