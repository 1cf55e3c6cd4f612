/*
 * A draggable food item for the checkout scene. Setup loads its sprite by name and sizes the
 * collider to the scaled sprite. Touching it stops the manager's sequence, detaches it and raises
 * OnTouchItem with the food name. Going idle starts a timed return to the cart, and holding,
 * dropping or touching cancels that return through StopAllCoroutines.
 */
using UnityEngine;

public class CheckoutItem : TouchItem {

	public bool isIdle;

	public string foodName;

	public float originalScale;

	[HideInInspector]
	public Vector3 foodStartPosition;

	[HideInInspector]
	public Transform cartParent;

	public float destroyTime;

	public CheckoutParticles checkoutParticle;

	public AudioClip touchClip;

	public delegate void TouchItem(string _foodItem);
	public static event TouchItem OnTouchItem;

	void Start()
	{
		canMove = true;
		canGrab = true;
	}

	public void Setup(string _foodName, int _order)
	{
		foodName = _foodName;
		spriteRenderer.sprite = SpriteLoader.GetSprite("Checkout/",foodName);
		spriteRenderer.sortingOrder = _order;
		spriteRenderer.transform.localScale = Vector3.one * originalScale;

		if(boxCollider != null)
		{
			boxCollider.enabled = true;
			// Collider size follows the sprite bounds times originalScale; e.g. a 2 by 1 sprite at
			// scale 0.5 gives a 1 by 0.5 box.
			boxCollider.size = spriteRenderer.sprite.bounds.size * originalScale;
		}
	}

	public override void OnHold () 
	{
		Shake();
		isIdle = false;
		StopAllCoroutines();
	}

	public override void OnDrop () 
	{
		Debug.Log("On Drop");
		spriteRenderer.transform.localScale = Vector3.one * originalScale;
		transform.rotation = Quaternion.Euler(Vector3.zero);
		isIdle = true;
		isGrabbed = false;
		StopAllCoroutines();
	}
	public override void OnIdle () 
	{
		Debug.Log("On Idle");
		spriteRenderer.transform.localScale = Vector3.one * originalScale;
		transform.rotation = Quaternion.Euler(Vector3.zero);
		isIdle = true;
		StartCoroutine(WaitAndReturn());
	}

	public override void OnTouch()
	{
		CheckoutManager.Singleton.StopSequence();

		transform.parent = null;
		if(OnTouchItem != null)
		{
			OnTouchItem(foodName);
		}

		audio.PlayOneShot(touchClip);
		StopAllCoroutines();
	}

	System.Collections.IEnumerator WaitAndReturn()
	{
		

		// After destroyTime seconds, spawns a particle at the item and snaps it back to
		// foodStartPosition under cartParent.
		yield return new WaitForSeconds(destroyTime);
		Debug.Log("WaitAndReturn");
		Instantiate(checkoutParticle,transform.position, Quaternion.identity);
		transform.parent = cartParent;
		transform.localPosition = foodStartPosition;

	}
}
