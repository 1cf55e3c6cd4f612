/*
 * A walking and talking character with two audio sources: walkAudio for steps, and mainAudio for
 * the cart sound and spoken lines. Speak and LetsHelp store a wait time one second shorter than
 * the emote or line. The ToTalking trigger then plays the talk clip and, after that wait, the
 * talk-to-idle clip.
 */
using UnityEngine;
using System.Collections;

public class PoppyBasket : Character {

	public AudioClip line1;
	public AudioClip line2;
	public AudioClip ukLine1;
	public AudioClip ukLine2;
	public AudioClip cartClip;
	public AudioClip walkClip;

	public AudioSource mainAudio;
	public AudioSource walkAudio;

	string currentFood;

	float waitTime;

	void Start()
	{
		boneAnimation.RegisterUserTriggerDelegate(UserTrigger);
	}
	
	public void Begin()
	{
		Walk();
	}

	public void Walk()
	{
		PlayAnimation(walkAnimation);
		walkAudio.Play();

		Debug.Log("WALK AUDIO PLAYING: "+walkAudio.isPlaying);

		mainAudio.clip = cartClip;
		mainAudio.Play();
	}

	public void WalkToIdle()
	{
		PlayAnimation(toIdleAnimation);

		walkAudio.Stop();
		
		// mainAudio is stopped only while it still holds the cart clip, so a line already playing
		// keeps going.
		if(mainAudio.clip == cartClip)
		{
			mainAudio.Stop();		
		}
	}

	public void Speak(string _foodName)
	{
		currentFood = _foodName;
		// E.g. an emote length of 3.5 gives a waitTime of 2.5 seconds before the talk-to-idle
		// clip.
		waitTime = PlayEmote(toTalkAnimation,"poppy_"+currentFood) - 1f;
	}

	void WhatsWrong()
	{
		mainAudio.clip = line1;
		mainAudio.Play();
		PlayAnimation(idleTalking);
		// The idle animation starts once the line's clip length has passed.
		StartCoroutine(WaitIdle(mainAudio.clip.length ));
	}

	void LetsHelp()
	{
		mainAudio.clip = line2;
		mainAudio.Play();
		PlayAnimation(toTalkAnimation);
		waitTime = mainAudio.clip.length - 1f;
	}

	void UKWhatsWrong()
	{
		mainAudio.clip = ukLine1;
		mainAudio.Play();
		PlayAnimation(idleTalking);
		StartCoroutine(WaitIdle(mainAudio.clip.length ));
	}
	
	void UKLetsHelp()
	{
		mainAudio.clip = ukLine2;
		mainAudio.Play();
		PlayAnimation(toTalkAnimation);
		waitTime = mainAudio.clip.length - 1f;
	}

	IEnumerator WaitToIdle(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		PlayAnimation(talkToIdleAnimation);
	}
	
	IEnumerator WaitIdle(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		PlayAnimation(idleAnimation);
	}

	void UserTrigger(SmoothMoves.UserTriggerEvent _trigger)
	{
		if(_trigger.tag.Equals("ToTalking"))
		{
			PlayAnimation(talkAnimation);
			StartCoroutine(WaitToIdle(waitTime));
		}
		else if(_trigger.tag.Equals("ToIdle"))
		{
			Idle();
		}
		else if(_trigger.tag.Equals("ToWin"))
		{
			boneAnimation.Play(winAnimation);
		}
		else if(_trigger.tag.Equals("FromTouch"))
		{
			Idle();
		}
	}
}
