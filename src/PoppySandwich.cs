/*
 * Drives the Poppy character. It reacts to SandwichSpawn.OnTouchItem by starting a food emote, and
 * it offers voice lines in two sets. Methods that enter through toTalkAnimation only store
 * waitTime; the ToTalking user trigger then plays the talk loop, and after waitTime WaitToIdle
 * raises OnFinishTalk and plays the talk-to-idle animation. Methods that play idleTalking directly
 * return to idleAnimation after the full clip length. Other animation triggers hide or show the
 * forearm and hand bones on either side.
 */
using UnityEngine;
using System.Collections;
using SmoothMoves;

public class PoppySandwich : Character 
{
	public delegate void	FinishTalk (string _foodName);
	public static event		FinishTalk OnFinishTalk;

	public AudioClip		groceryLine1;
	public AudioClip		line2;
	public AudioClip		line3;
	public AudioClip		ukGroceryLine1;
	public AudioClip		ukLine2;
	public AudioClip		ukLine3;

	string					currentFood;
	float 					waitTime;

	void Start ()
	{
		boneAnimation.RegisterUserTriggerDelegate(UserTrigger);
	}
	
	void OnEnable ()
	{
		// The handler is added in OnEnable and removed in OnDisable, so a disabled Poppy does not
		// react to touched bins.
		SandwichSpawn.OnTouchItem += Speak;
	}
	
	void OnDisable ()
	{
		SandwichSpawn.OnTouchItem -= Speak;
	}

	public void Walk ()
	{
		PlayAnimation(walkAnimation);
	}

	public void ToIdle ()
	{
		PlayAnimation(toIdleAnimation);
	}

	public override void Idle ()
	{
		// The left arm is shown on every return to idle, so a HideArmLeft trigger from an earlier
		// animation cannot leave it hidden.
		HideArmLeft(false);
		PlayAnimation(idleAnimation);
	}
	public void GroceryLine1 ()
	{
		audio.clip = groceryLine1;
		audio.Play();
		PlayAnimation(toTalkAnimation);
		// The wait is set before the transition reaches ToTalking and is 0.7 s shorter than the
		// clip: a 4 s clip gives waitTime 3.3 s.
		waitTime = audio.clip.length - 0.7f;
	}

	public void SandwichLine1 ()
	{
		audio.clip = groceryLine1;
		audio.Play();
		boneAnimation.Play(idleTalking);
		StartCoroutine(WaitTalkIdle(audio.clip.length));
	}

	public void SandwichLine2 ()
	{
		audio.clip = line2;
		audio.Play();
		PlayAnimation(toTalkAnimation);
		waitTime = audio.clip.length - 1f;
	}

	public void SandwichLine3 ()
	{
		audio.clip = line3;
		audio.Play();
		PlayAnimation(idleTalking);
		StartCoroutine(WaitTalkIdle(audio.clip.length));
	}

	public void UKGroceryLine1 ()
	{
		audio.clip = ukGroceryLine1;
		audio.Play();
		PlayAnimation(toTalkAnimation);
		waitTime = audio.clip.length - 0.7f;
	}

	public void UKSandwichLine1 ()
	{
		audio.clip = ukGroceryLine1;
		audio.Play();
		boneAnimation.Play(idleTalking);
		StartCoroutine(WaitTalkIdle(audio.clip.length));
	}

	public void UKSandwichLine2 ()
	{
		audio.clip = ukLine2;
		audio.Play();
		PlayAnimation(toTalkAnimation);
		waitTime = audio.clip.length - 1f;
	}

	public void UKSandwichLine3 ()
	{
		audio.clip = ukLine3;
		audio.Play();
		PlayAnimation(idleTalking);
		StartCoroutine(WaitTalkIdle(audio.clip.length));
	}

	IEnumerator WaitTalkIdle (float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		PlayAnimation(idleAnimation);
	}

	public void Speak (string _foodName)
	{
		currentFood = _foodName;
		HideArmLeft(false);
		// The length PlayEmote returns, minus 0.5 s, becomes the wait used when ToTalking arrives:
		// for a 2 s emote, OnFinishTalk fires 1.5 s after that trigger.
		waitTime = PlayEmote(toTalkAnimation, "poppy_" + currentFood) - 0.5f;
	}

	IEnumerator WaitAndSpeak (float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		StartCoroutine(WaitToIdle(PlayEmote("poppy_findVeggies_talking01", "poppy_" + currentFood)));
	}

	IEnumerator WaitToIdle (float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		// OnFinishTalk carries the food that Speak stored last, even when the talk began from a
		// voice-line method.
		if (OnFinishTalk != null) { OnFinishTalk(currentFood); }
		PlayAnimation(talkToIdleAnimation);
	}

	IEnumerator WaitIdle (float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		PlayAnimation(talkToIdleAnimation);
	}

	void HideArmLeft (bool _isHidden)
	{
		boneAnimation.HideBone("left forearm", _isHidden);
		boneAnimation.HideBone("left hand", _isHidden);
	}

	void HideArmRight (bool _isHidden)
	{
		boneAnimation.HideBone("right forearm", _isHidden);
		boneAnimation.HideBone("right hand", _isHidden);
	}

	void UserTrigger (UserTriggerEvent _trigger)
	{
		if (_trigger.tag.Equals("ToTalking"))
		{
			PlayAnimation(talkAnimation);
			// Each ToTalking trigger starts one WaitToIdle, using whatever waitTime was stored
			// most recently.
			StartCoroutine(WaitToIdle(waitTime));
		}
		else if (_trigger.tag.Equals("ToIdle"))
		{
			Idle();
		}
		else if (_trigger.tag.Equals("ToWin"))
		{
			PlayAnimation(winAnimation);
		}
		else if (_trigger.tag.Equals("HideArmLeft"))
		{
			HideArmLeft(true);
		}
		else if (_trigger.tag.Equals("ShowArmLeft"))
		{
			HideArmLeft(false);
		}
		else if (_trigger.tag.Equals("HideArmRight"))
		{
			HideArmRight(true);
		}
		else if (_trigger.tag.Equals("ShowArmRight"))
		{
			HideArmRight(false);
		}
	}
}
