/*
 * Handles a draggable puzzle piece. On a successful drop it snaps to its assigned PuzzleDrop,
 * marks that slot full, and plays sounds and particles. When it is released without a drop it
 * plays a wrong sound and glides away from the world origin. CheckPiece supplies the slot and
 * whether dropping there is allowed, and OnHold, OnDrop and OnIdle read both values. Update
 * advances the glide each frame while it is active.
 */
using UnityEngine;

public class PuzzlePiece : TouchItem 
{
	public int					puzzleNum;
	public float 				originalScale;
	public float				moveSpeed;
	public PuzzleDrop			puzzleDrop;
	public AudioClip			pickupClip;
	public AudioClip			dropClip;
	public AudioClip			sparkleClip;
	public AudioClip			wrongClip;
	public CheckoutParticles	checkoutParticles;

	bool						updatePosition;
	float 						moveTime;
	Vector3						startPos;
	Vector3						endPosition;

	void Update ()
	{
		MoveToPosition();
	}

	public void Setup (Vector3 _position)
	{
		spriteRenderer.sortingOrder = 2;
		transform.position = _position;
		boxCollider.enabled = true;
		canGrab = true;
		canMove = true;
		isGrabbed = false;
		canDrop = false;
	}

	Vector3 SetupPosition (Bounds _bounds)
	{
		Vector3 maxPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width - (Screen.width * 0.1f), Screen.height - (Screen.height * 0.1f)));
		Vector3 randomPosition = new Vector3(Random.Range(-maxPos.x, maxPos.x), Random.Range(-maxPos.y, maxPos.y - 2), 0);
		if (_bounds.Contains(randomPosition))
		{	
			return SetupPosition(_bounds);
		}
		return randomPosition;
	}

	public override void OnHold()
	{
		spriteRenderer.sortingOrder = 5;
		Shake();
		if (canDrop)
		{
			spriteTransform.localScale = Vector3.one * originalScale;
		}
	}
	
	public override void OnDrop()
	{
		spriteRenderer.sortingOrder = 1;
		spriteTransform.localScale = Vector3.one * originalScale;
		spriteTransform.rotation = Quaternion.Euler(Vector3.zero);
		canGrab = false;
		canMove = false;
		boxCollider.enabled = false;
		puzzleDrop.isFull = true;
		transform.position = puzzleDrop.transform.position;
		if (audio != null && dropClip != null && sparkleClip != null)
		{
			audio.PlayOneShot(dropClip);
			audio.PlayOneShot(sparkleClip);
		}
		Instantiate(checkoutParticles, (transform.position + (Vector3.forward * -2)), Quaternion.identity);
	}

	public override void OnIdle()
	{
		spriteRenderer.sortingOrder = 2;
		spriteTransform.localScale = Vector3.one * originalScale;
		if (audio != null && wrongClip != null)
		{
			audio.PlayOneShot(wrongClip);
		}
		// The glide starts only when CheckPiece has assigned a slot.
		if (puzzleDrop)
		{
			updatePosition = true;
			startPosition = transform.position;
			endPosition = GetEndPosition();
		}
	}

	Vector3 GetEndPosition ()
	{
		Vector3 endPos = Vector3.zero;
		// Each axis moves 2 units further from zero, and a value of exactly 0 takes the negative
		// side: a piece at (1, -3) ends at (3, -5).
		endPos += transform.position.x > 0 ? Vector3.right * (transform.position.x + 2) : Vector3.right * (transform.position.x - 2); 
		endPos += transform.position.y > 0 ? Vector3.up * (transform.position.y + 2) : Vector3.up * (transform.position.y - 2);
		return endPos;
	}

	public void MoveToPosition ()
	{
		if (updatePosition)
		{
			// The step is scaled by the remaining distance over the total distance, so the glide
			// slows near its end. With moveSpeed 2 and 0.02 s frames, the first step adds 0.04.
			moveTime += (Time.deltaTime * (Vector3.Distance(transform.position, endPosition) / Vector3.Distance(startPosition, endPosition)) * moveSpeed);
			transform.position = Vector3.Lerp(startPosition, endPosition, moveTime);
			// The glide stops once moveTime passes 0.8, which leaves the piece about 80% of the
			// way to endPosition. moveTime is reset so the next glide starts from 0.
			if (moveTime > 0.8f)
			{
				updatePosition = false;
				moveTime = 0;
			}
		}
	}
	
	public override void OnTouch ()
	{
		if (audio != null && pickupClip != null)
		{
			audio.PlayOneShot(pickupClip);
		}
		
	}

	public void CheckPiece (bool _canDrop, PuzzleDrop _puzzleDrop)
	{
		canDrop = _canDrop;
		puzzleDrop = _puzzleDrop;
	}
	
}
