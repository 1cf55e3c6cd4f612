/*
 * Drives Mo's animations and voice in the checkout game. It subscribes to CheckoutManager's reset
 * and win events and to OwlCheckout.OnRegister, so each scanned food puts Mo into a talking
 * animation. Animation user triggers do the rest: once the intro line has ended, "ToTalking" plays
 * the food's emote and, after its length, returns to idle and adds a point to the checkout score,
 * and "ToIdle" reopens the scanner through OwlCheckout.canPickup.
 */
using UnityEngine;
using System.Collections;

public class MoCheckout : Character 
{
	public AudioClip line1;
	public AudioClip ukLine1;
	public AudioClip walkClip;
	
    public delegate void Talk();
    public static event Talk OnTalk;
    public bool canPlay;
	
	public static MoCheckout Singleton;
	
	private string currentFood;
	/// <summary>
	/// Stays true until WaitIdle finishes after the intro line; while it is true, scans only play a
	/// plain talk loop and score nothing.
	/// </summary>
	private bool sequencePlaying = true;
	
	void Start()
	{
		boneAnimation.RegisterUserTriggerDelegate(UserTrigger);
		boneAnimation.Stop();
		Idle();
	}
	
	void OnEnable()
	{
		// A reset calls Start again, which registers the trigger delegate and returns Mo to idle.
		CheckoutManager.OnReset += Start;
		CheckoutManager.OnWin += Win;
		
        OwlCheckout.OnRegister += Speak;
		if(Singleton == null)
			Singleton = this;
	}
	
	void OnDisable()
	{
		CheckoutManager.OnReset -= Start;
		CheckoutManager.OnWin -= Win;	
		
        OwlCheckout.OnRegister -= Speak;
		if(Singleton == this)
			Singleton = null;
	}
	
	public void SayLine1()
	{
		audio.clip = line1;
		// canPlay gates only the audio; the talk animation and its timer use the clip length
		// either way.
		if(canPlay)
			audio.Play();
		PlayAnimation(idleTalking);
		StartCoroutine(WaitIdle(audio.clip.length));
	}
	
	public void UKSayLine1()
	{
		audio.clip = ukLine1;
		audio.Play();
		PlayAnimation(idleTalking);
		StartCoroutine(WaitIdle(audio.clip.length));
	}
	
	private IEnumerator WaitIdle(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		sequencePlaying = false;
		PlayAnimation(idleAnimation);
	}
	
	public void Walk()
	{
        PlayAnimation(walkAnimation);
        audio.clip = walkClip;
        audio.Play();
	}
	
	public void WalkToIdle()
	{
		PlayAnimation(toIdleAnimation);
        audio.Stop();
	}
	
	public void Speak(string _foodName)
    {
        currentFood = _foodName;
        PlayAnimation(toTalkAnimation);
    }
	
	public void UserTrigger(SmoothMoves.UserTriggerEvent _triggerEvent)
    {
		if (_triggerEvent.tag.Equals("ToTalking"))
		{
			if(sequencePlaying)
				PlayAnimation(talkAnimation);
			else
				StartCoroutine(WaitToIdle(PlayEmote(talkAnimation, "mo_" + Translator.GetSpanishFromEnglish(currentFood))));
		}
		else if (_triggerEvent.tag.Equals("ToIdle"))
		{
            // Before the intro ends, going idle does not reopen the scanner.
            if(!sequencePlaying)
                OwlCheckout.canPickup = true;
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
	
	/// <summary>
	/// Each finished emote adds exactly one point, and the fifth point ends the round in
	/// CheckoutManager.
	/// </summary>
	private IEnumerator WaitToIdle(float _waitTime)
    {
        yield return new WaitForSeconds(_waitTime);
        PlayAnimation(talkToIdleAnimation);
        CheckoutManager.Singleton.AddScore();
    }
}
