/*
 * Drives the Mo character. Its voice-line methods each play a clip over a talking loop and call
 * Idle once the clip has run. Speak only stores the food and starts a transition animation. That
 * animation's ToTalking user trigger then plays the emote, and after it OnFinishTalk is raised and
 * GameManager.canPlay is set back to true.
 */
using UnityEngine;
using System.Collections;
using SmoothMoves;

public class MoSandwich : Character 
{
	public delegate void	FinishTalk (string _foodName);
	public static event		FinishTalk OnFinishTalk;

	public AudioClip		line1;
	public AudioClip		line2;
	public AudioClip		ukLine1;

	string					currentFood;

	void Start ()
	{
		// Without this registration the ToTalking, ToIdle and ToWin triggers would be ignored, and
		// a Speak call would never get past its transition animation.
		boneAnimation.RegisterUserTriggerDelegate(UserTrigger);
	}

	void OnEnable ()
	{
	}

	void OnDisable ()
	{
	}

	public void Walk ()
	{
		PlayAnimation(walkAnimation);
	}

	public void ToIdle ()
	{
		PlayAnimation(toIdleAnimation);
	}

	public void SpeakLine1 ()
	{
		audio.clip = line1;
		audio.Play();
		PlayAnimation("mo_findVeggies_idleTalking01");
		StartCoroutine(WaitIdle(audio.clip.length));
	}

	public void SpeakLine2 ()
	{
		audio.clip = line2;
		audio.Play();
		PlayAnimation("mo_findVeggies_idleTalking01");
		StartCoroutine(WaitIdle(audio.clip.length));
	}

	public void UKSpeakLine1 ()
	{
		audio.clip = ukLine1;
		audio.Play();
		PlayAnimation("mo_findVeggies_idleTalking01");
		StartCoroutine(WaitIdle(audio.clip.length));
	}

	IEnumerator WaitIdle (float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		Idle();
	}

	public void Speak (string _foodName)
	{
		currentFood = _foodName;
		PlayAnimation(toTalkAnimation);
	}

	IEnumerator WaitToIdle (float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		if (OnFinishTalk != null) { OnFinishTalk(currentFood); }
		PlayAnimation(talkToIdleAnimation);
		GameManager.canPlay = true;
	}

	void UserTrigger (UserTriggerEvent _trigger)
	{
		if (_trigger.tag.Equals("ToTalking"))
		{
			// The float PlayEmote returns is used as the wait in seconds before WaitToIdle runs.
			// The emote name is "mo_" joined to what Translator.GetSpanishFromEnglish returns for
			// currentFood.
			StartCoroutine(WaitToIdle(PlayEmote(talkAnimation, "mo_" + Translator.GetSpanishFromEnglish(currentFood))));
		}
		else if (_trigger.tag.Equals("ToIdle"))
		{
			Idle();
		}
		else if (_trigger.tag.Equals("ToWin"))
		{
			PlayAnimation(winAnimation);
		}
	}
}
