/*
 * Runs the scanner character in the checkout game. ConveyorBelt raises OnPickup when an item
 * reaches its trigger point; Pickup accepts it only while the static canPickup flag is true, swaps
 * in the scanned-food texture and plays the scanning animation. Animation user triggers then hide
 * and show the food bone, and on "Grab" they remove the belt item and raise OnRegister, which
 * ComputerScreen and MoCheckout listen to. canPickup is shared with ConveyorBelt and MoCheckout:
 * it holds the belt still during a scan and reopens after three seconds or when Mo returns to
 * idle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OwlCheckout : MonoBehaviour
{
	public SmoothMoves.BoneAnimation boneAnimation;
    public AudioClip line1;
    public AudioClip scanClip;
    public delegate void Register(string _foodName);
    public static event Register OnRegister;
    /// <summary>
    /// Static, so the belt and Mo read and write this same flag.
    /// </summary>
    public static bool canPickup = true;
    
	private string currentFood;
	
	public static OwlCheckout Singleton;
	
	void Start()
	{
		boneAnimation.RegisterUserTriggerDelegate(UserTrigger);
        // Start is also hooked to reset, so each round reopens scanning.
        canPickup = true;
	}
	
	void OnEnable()
	{
		CheckoutManager.OnReset += Start;
        ConveyorBelt.OnPickup += Pickup;
		if(Singleton == null)
			Singleton = this;
	}
	
	void OnDisable()
	{
		CheckoutManager.OnReset -= Start;
        ConveyorBelt.OnPickup -= Pickup;
		if(Singleton == this)
			Singleton = null;
	}
	
	public void SayLine()
	{
		audio.clip = line1;
		audio.Play();
		boneAnimation.Play("owl_checkout_toTalking01");
		StartCoroutine(WaitToIdle(audio.clip.length));

	}
	
    private IEnumerator WaitToIdle(float _waitTime)
    {
        yield return new WaitForSeconds(_waitTime);
		boneAnimation.Play("owl_checkout_talking_toIdle01");

    }
    
    private void Pickup(string _foodName)
    {
        if (canPickup)
        {
            // Cleared before anything else, so the repeated OnPickup calls the belt sends each
            // frame are ignored.
            canPickup = false;
            currentFood = _foodName;
            audio.PlayOneShot(scanClip);
            if (!boneAnimation.IsPlaying("owl_checkout_scanning01"))
            {
                // Replaces the apple placeholder region with the matching "<food>_scanned01"
                // image, so the animation shows the scanned item.
                boneAnimation.SwapTexture("owl_checkout_Atlas", "apple_scanned01", "owl_checkout_Atlas", _foodName + "_scanned01");
                boneAnimation.Play("owl_checkout_scanning01");
                StartCoroutine(WaitAndPickup());
            }
        }
    }
    
    public void StopEmotting()
    {
    	boneAnimation.Play("owl_checkout_idle01");
    }
    
    /// <summary>
    /// Reopens scanning three seconds after a scan starts, whatever state the animation is in.
    /// </summary>
    private IEnumerator WaitAndPickup()
    {
        yield return new WaitForSeconds(3f);
        canPickup = true;
    }
	
	public void UserTrigger(SmoothMoves.UserTriggerEvent _triggerEvent)
    {
        if (_triggerEvent.tag.Equals("HideFood"))
        {
    	   	boneAnimation.HideBone("food item", true);
        }
        else if (_triggerEvent.tag.Equals("FinishBag"))
        {
            boneAnimation.RestoreBoneTexture(_triggerEvent.boneName);
            boneAnimation.Play("owl_checkout_idle01");
        }
        else if (_triggerEvent.tag.Equals("Grab"))
        {
        	boneAnimation.HideBone("food item", false);
            // Removes and destroys the item the belt found at its trigger point before announcing
            // the food.
            ConveyorBelt.Singleton.RemoveItem();
			if(OnRegister != null)
            {
                Debug.Log(currentFood);
				OnRegister(currentFood);
            }
        }
        else if(_triggerEvent.tag.Equals("ToIdle"))
        {
        	boneAnimation.Play("owl_checkout_idle01");
        }
        else if (_triggerEvent.tag.Equals("ToTalk"))
        {
            boneAnimation.Play("owl_checkout_talking01");
        }
    }
}
