/*
 * Animates a bone-rigged character at the fruit basket. It sweeps while idle and switches to a win
 * clip when Basket raises its static OnScored event. It also changes clips on tag strings fired by
 * the animation's user triggers. gameWin is set by Win and cleared by Idle, and the "CheckWin"
 * trigger reads it to choose between staying in the win clip and going back to sad. The OnScored
 * subscription only lasts from OnEnable to OnDisable.
 */
using UnityEngine;
using System.Collections;


public class AlmaBasket : Character {
	public AudioClip line1;
	public AudioClip sweepClip;
	private bool gameWin;
	/// <summary>
	/// Starts true and only Sad clears it; while it is true, the "FinishSweep" trigger never leaves
	/// the sweep loop.
	/// </summary>
	private bool sadAnimation = true;

	void Start()
	{
		// Sends every user-trigger tag from the bone animations to UserTrigger.
		boneAnimation.RegisterUserTriggerDelegate (UserTrigger);
		Idle();
	}

	void OnEnable()
	{
		Basket.OnScored += Woohoo;
	}
	
	void OnDisable()
	{
		Basket.OnScored -= Woohoo;
	}
	private void Woohoo(){
		boneAnimation.Stop();
		// Plays the same clip as Win but leaves gameWin alone, so the later "CheckWin" trigger
		// still follows the last Win or Idle call.
		boneAnimation.Play ("alma_fruitstand_sad_toWin01");
	}


	public override void Win(){
		// Ends any pending RandomIdles or WaitIdle coroutine so that a delayed clip cannot replace
		// the win sequence.
		StopAllCoroutines ();
		gameWin = true;
		boneAnimation.Play ("alma_fruitstand_sad_toWin01");
	}

	public override void Idle(){
		gameWin = false;
		// If the win clip is still running, the character goes back through the win-to-sad
		// transition instead of cutting straight to sweeping.
		if (boneAnimation.IsPlaying ("alma_fruitstand_win01")) {
			PlayAnimation ("alma_fruitstand_win_toSad01");
		} else {
			Sweep ();
		}
		// Runs after either branch, so the sweep idle clip starts again two seconds later in both
		// cases.
		StartCoroutine (RandomIdles ());
	}

	public void Sweep(){
		PlayAnimation ("alma_fruitstand_sweepIdle01");
		this.audio.PlayOneShot (sweepClip);
	}

	public void Sad(){
		sadAnimation = false;
		PlayAnimation ("alma_fruitstand_sweep_toIdle01");
	}
	public void SayEgbert(){
		this.audio.clip = line1;
		this.audio.Play ();
		PlayAnimation (idleTalking);
		// Goes back to the idle clip once the voice line's length in seconds has passed.
		StartCoroutine (WaitIdle(audio.clip.length));
	}

	IEnumerator WaitToIdle(float _waitTime){
		yield return new WaitForSeconds (_waitTime);
		PlayAnimation(talkToIdleAnimation);
	}
	
	IEnumerator WaitIdle(float _waitTime){
		yield return new WaitForSeconds (_waitTime);
		PlayAnimation (idleAnimation);
	}

	IEnumerator RandomIdles(){
		Debug.Log ("Random Idles");
		// Both bounds are 2, so the wait is always exactly two seconds.
		yield return new WaitForSeconds (Random.Range(2f, 2f));
		Debug.Log ("After wait");
		PlayAnimation ("alma_fruitstand_sweepIdle01");
	}

	public void UserTrigger(SmoothMoves.UserTriggerEvent _triggerEvent)
	{
		Debug.Log (_triggerEvent.tag);
		if (_triggerEvent.tag.Equals ("ToIdle")) {
			PlayAnimation("alma_fruitstand_sadIdle01");
		}else if(_triggerEvent.tag.Equals("FinishSweep")) {
			// The integer Random.Range leaves out its upper bound and returns -1, 0 or 1. Each
			// finished sweep therefore has a one-in-three chance of the transition, and only once
			// Sad has run.
			if(Random.Range (-1, 2) == 0 && !sadAnimation)
		         PlayAnimation("alma_fruitstand_sweep_toIdle01");

		} else if (_triggerEvent.tag.Equals ("CheckWin")) {
			Debug.Log ("Check Win");
			if(!gameWin)
			    PlayAnimation("alma_fruitstand_win_toSad01");
			else
				PlayAnimation("alma_fruitstand_win01");

		} else if (_triggerEvent.tag.Equals ("HideArm")) {
			// Passing true hides the named bones and the matching "Show" tags pass false. The
			// names must match bones in the rig.
			boneAnimation.HideBone("right forearm", true);
			boneAnimation.HideBone("right hand", true);

		} else if (_triggerEvent.tag.Equals ("ShowArm")) {
			boneAnimation.HideBone("right forearm", false);
			boneAnimation.HideBone("right hand", false);

		} else if (_triggerEvent.tag.Equals ("HideStrap")) {
			boneAnimation.HideBone("apron strap", true);
		} else if (_triggerEvent.tag.Equals ("ShowStrap")) {
			boneAnimation.HideBone("apron strap", false);
		}
	}
}
