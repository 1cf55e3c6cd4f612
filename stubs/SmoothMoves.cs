// Stand-in for the SmoothMoves bone animation library: a BoneAnimation keeps the clip it plays and
// its swapped textures, and calls its registered user-trigger delegates. The animation data's
// part, firing a user trigger, is the host's (FireUserTrigger).
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
    public class UserTriggerEvent
    {
        public string tag;
        public string animationName;
        public string boneName = "";
    }

    public delegate void UserTriggerDelegate(UserTriggerEvent triggerEvent);

    public class BoneAnimation : MonoBehaviour
    {
        public Renderer mRenderer;
        public string clip;
        public bool isPlaying;
        public Dictionary<string, string> swappedTextures = new Dictionary<string, string>();
        List<UserTriggerDelegate> triggerDelegates = new List<UserTriggerDelegate>();

        /// <summary>A delegate already registered is not added again.</summary>
        public void RegisterUserTriggerDelegate(UserTriggerDelegate _delegate)
        {
            if (!triggerDelegates.Contains(_delegate)) triggerDelegates.Add(_delegate);
        }

        public void Play(string _clip)
        {
            clip = _clip;
            isPlaying = true;
            Engine.Print("[anim] " + name + " plays " + _clip);
        }

        public void Play() { Play(clip); }
        public void Stop() { isPlaying = false; }
        public void Rewind() { }
        public bool IsPlaying(string _clip) { return isPlaying && clip == _clip; }

        public void HideBone(string bone, bool hide) { }

        public void SwapTexture(string fromAtlas, string fromTexture, string toAtlas, string toTexture)
        {
            swappedTextures[fromTexture] = toTexture;
        }

        public void SwapBoneTexture(string bone, string fromAtlas, string fromTexture, string toAtlas, string toTexture)
        {
            swappedTextures[bone] = toTexture;
        }

        public void RestoreBoneTexture(string bone) { swappedTextures.Remove(bone); }

        /// <summary>What the animation data does at a user trigger: calls each registered delegate.</summary>
        public void FireUserTrigger(string _tag)
        {
            UserTriggerEvent e = new UserTriggerEvent { tag = _tag, animationName = clip };
            foreach (UserTriggerDelegate d in triggerDelegates.ToArray())
            {
                try { d(e); }
                catch (System.Exception x) { Debug.LogError(x.GetType().Name + " in " + d.Method.DeclaringType.Name + "." + d.Method.Name + ": " + x.Message); }
            }
        }
    }
}
