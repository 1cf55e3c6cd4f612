// The host's helpers for building a level's objects as its scene would: objects under parents,
// clips, blank sprites, characters with their animation names.
using SmoothMoves;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Each helper returns what it made so calls can nest. SpriteChild and Character build their
    /// objects through Obj, and Character also calls Audio.
    /// </summary>
    public static class Scene
    {
        public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
        {
            GameObject go = new GameObject(name);
            // Parenting comes before the position, so x and y are measured from the parent. With
            // no parent they are world coordinates.
            if (parent != null) go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        public static AudioClip Clip(string name, float length = 1f) { return new AudioClip(name, length); }

        /// <summary>
        /// No image is read: every blank is 100 by 100 and carries only its name.
        /// </summary>
        public static Sprite Blank(string name) { return new Sprite(name, 100, 100); }

        public static AudioSource Audio(GameObject go, AudioClip clip = null)
        {
            AudioSource source = go.AddComponent<AudioSource>();
            // A null clip gives a source with nothing to play.
            source.clip = clip;
            return source;
        }

        public static SpriteRenderer SpriteChild(GameObject go, string sprite = null)
        {
            // The renderer goes on a new child named Sprite at the object's origin, not on the
            // object itself, so renderer.gameObject is not go.
            SpriteRenderer renderer = Obj("Sprite", go).AddComponent<SpriteRenderer>();
            if (sprite != null) renderer.sprite = Blank(sprite);
            return renderer;
        }

        /// <summary>A character with its bone animation, an audio source and the animation names
        /// prefix + "_idle01", "_talking01" and so on.</summary>
        public static T Character<T>(string name, string prefix, GameObject parent = null, float x = 0, float y = 0) where T : Character
        {
            GameObject go = Obj(name, parent, x, y);
            T character = go.AddComponent<T>();
            character.boneAnimation = go.AddComponent<BoneAnimation>();
            // The audio source gets no clip, and the box collider keeps its defaults.
            Audio(go);
            go.AddComponent<BoxCollider>();
            // Only the names are set; none is checked against the bone animation. For example,
            // prefix "hero" gives "hero_idle01" here and "hero_walk_toIdle01" for toIdleAnimation.
            character.idleAnimation = prefix + "_idle01";
            character.talkAnimation = prefix + "_talking01";
            character.toTalkAnimation = prefix + "_idle_toTalking01";
            character.talkToIdleAnimation = prefix + "_talking_toIdle01";
            character.idleTalking = prefix + "_idleTalking01";
            character.walkAnimation = prefix + "_walk01";
            character.toIdleAnimation = prefix + "_walk_toIdle01";
            character.winAnimation = prefix + "_win01";
            character.touchAnimation = prefix + "_touch01";
            return character;
        }
    }
}
