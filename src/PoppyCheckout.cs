/*
 * Drives Poppy's animations and voice in the checkout game. It speaks when a CheckoutItem raises
 * OnTouchItem, playing an emote named "poppy_" plus the food and storing its length minus one
 * second as waitTime. The animation's "ToTalking" trigger then starts WaitToIdle with that time,
 * which raises OnTalk with the food and ends the talk. Reset and win come from CheckoutManager's
 * events, and the SayLine methods play fixed voice lines with their own timers.
 */
using UnityEngine;
using System.Collections;

public class PoppyCheckout : Character 
{
	public AudioClip line1;
	public AudioClip line2;
	public AudioClip line3;
	
	public AudioClip ukLine1;
	public AudioClip ukLine2;
	public AudioClip ukLine3;
	
	public AudioSource walkAudio;
	public AudioSource cartAudio;
	
	public delegate void Talk(string _foodName);
	public static event Talk OnTalk;

	public static PoppyCheckout Singleton;
	
	private bool isIdleTalking;
	private string currentFood;
	private float waitTime;
	
	void Start()
	{
		boneAnimation.RegisterUserTriggerDelegate(UserTrigger);
		boneAnimation.Stop();
		Idle();
	}
	
	void OnEnable()
	{
		CheckoutManager.OnReset += Start;
		CheckoutManager.OnWin += Win;
		
		CheckoutItem.OnTouchItem += Speak;
		if(Singleton == null)
			Singleton = this;
	}
	
	void OnDisable()
	{
		CheckoutManager.OnReset -= Start;
		CheckoutManager.OnWin -= Win;	
		
		CheckoutItem.OnTouchItem -= Speak;
		if(Singleton == this)
			Singleton = null;
	}
	
	public void SayLine1()
	{
		audio.clip = line1;
		audio.Play();
		PlayAnimation(idleTalking);
		StartCoroutine(WaitIdle(audio.clip.length));
	}
	
	public void SayLine2()
	{
		audio.clip = line2;
		audio.Play();
		PlayAnimation(talkAnimation);
		StartCoroutine(WaitToIdle(audio.clip.length));
	}
	
	public void UKSayLine1()
	{
		audio.clip = ukLine1;
		audio.Play();
		PlayAnimation(idleTalking);
		StartCoroutine(WaitIdle(audio.clip.length));
	}
	
	public void UKSayLine2()
	{
		Debug.Log("IS IDLE TALKING: " + isIdleTalking);
		audio.clip = ukLine2;
		audio.Play();
		PlayAnimation(toTalkAnimation);
		// Stores the wait for the "ToTalking" trigger instead of starting a timer, so a 4-second
		// clip waits 3 seconds before the talk-to-idle transition.
		waitTime = audio.clip.length-1;
	}
	
	public void UKSayLine3()
    {

    }
	
	public void WalkToIdle()
	{
		PlayAnimation(toIdleAnimation);
		walkAudio.Stop();
		cartAudio.Stop();
	}

	private IEnumerator WaitIdle(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		PlayAnimation(idleAnimation);
	}
	
	private IEnumerator ToWaitIdle(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		PlayAnimation(talkToIdleAnimation);
	}
	
	public void Walk()
	{
        PlayAnimation(walkAnimation);
        walkAudio.Play();
        cartAudio.Play();
	}
	
	
	public void Speak(string _foodName)
    {
        currentFood = _foodName;
        // A 2.5-second emote gives a waitTime of 1.5, so the return to idle starts one second
        // before the voice ends.
        waitTime = PlayEmote(toTalkAnimation, "poppy_" + currentFood) - 1;
    }
    
	public void UserTrigger(SmoothMoves.UserTriggerEvent _triggerEvent)
    {
		if (_triggerEvent.tag.Equals("ToTalking"))
		{
			PlayAnimation(talkAnimation);
			// waitTime is read when the trigger fires, so it uses whichever of Speak or UKSayLine2
			// ran last.
			StartCoroutine(WaitToIdle(waitTime));
		}
		else if (_triggerEvent.tag.Equals("ToIdle"))
		{
			Idle();
		}
        else if (_triggerEvent.tag.Equals("ToWin"))
        {
            PlayAnimation(winAnimation);
        }
        else if (_triggerEvent.tag.Equals("FromTouch"))
        {
            Idle();
		}
	}
	
	private IEnumerator WaitToIdle(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		// OnTalk fires after the wait, just before the talk ends.
		if(OnTalk != null)
			OnTalk(currentFood);
		if(!isIdleTalking)
			PlayAnimation(talkToIdleAnimation);
		else
			PlayAnimation("poppy_fruitstand_talkingIdle01");
	}
}
