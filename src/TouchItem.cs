/*
 * Abstract base for draggable sprites whose flags TouchControls sets and whose four abstract hooks
 * it calls. Shake and SlideAway advance only when called, so they need a caller each frame to
 * animate the wobble, the grow scale and a one-second slide.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public abstract class TouchItem : MonoBehaviour {

	public bool canGrab = false;
	public bool isCurrentObject = false;
	public bool canDrop = false;
	public bool isGrabbed = false;
	public bool canMove = false;

	public float growScale;
	public float shakeSpeed;
	public float shakeAngle;

	public SpriteRenderer spriteRenderer;
	public Transform spriteTransform;
	public BoxCollider2D boxCollider;

	public bool startSliding = false;
	public Vector3 startPosition;
	public Vector3 newPosition;
	private float currentTime = 0f;

	public bool resizeCollider = true;

	public virtual void Setup()
	{
		if(boxCollider != null)
		{
			boxCollider.enabled = true;
			
			// Sizes the collider to the sprite's bounds, so spriteRenderer and its sprite must be
			// set whenever resizeCollider is true.
			if(resizeCollider == true)
				boxCollider.size = spriteRenderer.sprite.bounds.size;
		}
	}

	public void Shake()
	{
		// While grabbed, the z rotation ping-pongs between 0 and shakeAngle degrees at shakeSpeed;
		// otherwise it is reset to zero.
		if(isGrabbed)
			transform.rotation = Quaternion.Euler(new Vector3 (0, 0, Mathf.PingPong (Time.time	* shakeSpeed, shakeAngle)));
		else
			transform.rotation = Quaternion.Euler(Vector3.zero);

		// The sprite grows to growScale only while grabbed and canDrop is false; in every other
		// case it goes back to scale one.
		if(canDrop == false && isGrabbed && spriteTransform != null)
			spriteTransform.localScale = new Vector3(growScale, growScale, growScale);
		else if(spriteTransform != null)
			spriteTransform.localScale = Vector3.one;
	}

	public abstract void OnHold();
	public abstract void OnDrop();
	public abstract void OnIdle();
	public abstract void OnTouch();

	public void SlideAway()
	{
		if(startSliding)
		{
			currentTime += Time.deltaTime;

			// currentTime is the lerp fraction, so the slide takes about one second; at 0.5 s the
			// item sits halfway between startPosition and newPosition.
			transform.position = new Vector3(Mathf.Lerp(startPosition.x, newPosition.x, currentTime), Mathf.Lerp(startPosition.y, newPosition.y, currentTime), transform.position.z);

			// x is clamped to the range -9.75 to 9.75.
			if(transform.position.x < -9.75f)
				transform.position = new Vector3(-9.75f, transform.position.y, transform.position.z);

			if(transform.position.x > 9.75f)
				transform.position = new Vector3(9.75f, transform.position.y, transform.position.z);


			// Resetting the timer makes the next slide start again from startPosition.
			if(currentTime >= 1)
			{
				startSliding = false;
				currentTime = 0f;
			}
		}
		else
		{
			currentTime = 0f;
		}
	}

}
