/*
 * A talking character that voices the picked fruit. Speak turns GameManager.canPlay off and plays
 * the to-talk clip. Its ToTalking trigger plays the emote for the stored food, and after the
 * emote's returned length the talk-to-idle clip runs; that clip's ToIdle trigger idles and turns
 * play back on. Walk and WalkToIdle start and stop a looping step sound.
 */
using UnityEngine;
using System.Collections;

public class MoBasket : Character {

	public AudioClip line1;
	public AudioClip ukLine1;
	public AudioClip walkClip;

	string currentFood;

	void Start()
	{
		boneAnimation.RegisterUserTriggerDelegate(UserTrigger);
	}

	public void Speak(string _foodName)
	{
		GameManager.canPlay = false;
		 
		currentFood = _foodName;
		PlayAnimation(toTalkAnimation);
	}

	public void SayLine()
	{
		audio.clip = line1;
		audio.Play ();
		PlayAnimation(idleTalking);
		StartCoroutine(WaitIdle(audio.clip.length));
	}

	public void UKSayLine()
	{
		audio.clip = ukLine1;
		audio.Play ();
		PlayAnimation(idleTalking);
		StartCoroutine(WaitIdle(audio.clip.length));
	}

	public void Walk()
	{
		PlayAnimation(walkAnimation);
		audio.clip = walkClip;
		audio.loop = true;
		audio.Play ();
	}

	public void WalkToIdle()
	{
		PlayAnimation(toIdleAnimation);
		audio.loop = false;
		audio.Stop ();
	}

	IEnumerator WaitIdle(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		PlayAnimation(idleAnimation);
	}

	IEnumerator WaitToIdle(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		PlayAnimation(talkToIdleAnimation);
	}
	
	public void UserTrigger(SmoothMoves.UserTriggerEvent _trigger)
	{
	
		if(_trigger.tag.Equals("ToTalking"))
		{
			StartCoroutine( WaitToIdle( PlayEmote(talkAnimation,currentFood) ) );
		}
		else if(_trigger.tag.Equals("ToIdle"))
		{
			Idle();
			
			// The ToIdle fired at the end of toIdleAnimation, the walk-to-idle clip, leaves
			// canPlay as it is.
			if(!_trigger.animationName.Equals(toIdleAnimation))
			{
				GameManager.canPlay = true;
			}
		}
		else if(_trigger.tag.Equals("ToWin"))
		{
			PlayAnimation(winAnimation);
		}
		else if(_trigger.tag.Equals("FromTouch"))
		{
			Idle();
		}
	}
}
