using UnityEngine;

/// <summary>
/// Base of the talking characters: plays their bone animations, speaks emotes from the SoundPool
/// and hands a touch, which is a click on the character's collider, to Touched for a character
/// that reacts to one.
/// </summary>
public class Character : MonoBehaviour
{
	public SmoothMoves.BoneAnimation boneAnimation;

	public string idleAnimation;
	public string talkAnimation;
	public string toTalkAnimation;
	public string talkToIdleAnimation;
	public string idleTalking;
	public string walkAnimation;
	public string toIdleAnimation;
	public string winAnimation;
	public string touchAnimation;

	public void PlayAnimation(string _animation)
	{
		boneAnimation.Play(_animation);
	}

	/// <summary>
	/// Plays the animation with the emote's clip from the SoundPool and returns the clip's length,
	/// or 0 when the pool has no clip of that name.
	/// </summary>
	public float PlayEmote(string _animation, string _emote)
	{
		PlayAnimation(_animation);
		AudioClip clip = SoundPool.Singleton.FindSound(_emote);
		if (clip == null)
			return 0f;
		audio.clip = clip;
		audio.Play();
		return clip.length;
	}

	public void StopEmotting()
	{
		audio.Stop();
		PlayAnimation(idleAnimation);
	}

	public virtual void Idle()
	{
		PlayAnimation(idleAnimation);
	}

	public virtual void Win()
	{
		PlayAnimation(winAnimation);
	}

	public virtual void Touched()
	{
	}

	/// <summary>
	/// A touch counts while play is allowed and the character's collider is on.
	/// </summary>
	public bool CanTouch()
	{
		return GameManager.canPlay && collider.enabled;
	}

	void OnClick()
	{
		Touched();
	}
}
