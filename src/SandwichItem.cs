/*
 * Controls one ingredient dragged from a bin. When it is dropped on the stack it hands control to
 * SandwichManager.DropItem. When it is released elsewhere it hides with a sparkle after hideTime
 * and is destroyed after a further destroyTime, unless it is touched or held in between. It is
 * destroyed at once if it is released within 2 units of its origin, or when moveToOrigin brings it
 * that close.
 */
using UnityEngine;
using System.Collections;

public class SandwichItem : TouchItem
{
	public string				foodName;
	public bool					isBread;
	public float				originSpeed;
	public ParticleSystem 		particles;
	public bool					moveToOrigin;
	public bool					canCheckTop;
	public float				hideTime;
	public float				destroyTime;
	Vector3 					origin;
	bool 						canDestroy;
	public AudioClip			sparkleClip;

	void Start ()
	{
		canMove = true;
	}

	void Update ()
	{
		if (moveToOrigin)
		{
			MoveToOrigin();
		}
	}

	public void Setup (string _foodName, SpritePool _spritePool, bool _isBread, int _depth, Vector3 _origin)
	{
		isBread = _isBread;
		origin = _origin;
		string suffix = "_slice";
		if (isBread) { suffix = "_full"; }
		particles.Stop();
		foodName = _foodName;
		spriteRenderer.sprite = _spritePool.GetSprite(foodName + suffix);
		spriteRenderer.sortingOrder = _depth;
		// The collider is sized from the sprite just assigned, so each food gets a touch area
		// matching its own image.
		boxCollider.size = spriteRenderer.bounds.size;
	}

	public override void OnDrop()
	{
		canGrab = false;
		canDrop = false;
		canMove = false;
		canDestroy = false;
		// OnIdle starts the coroutine by name, and that is what lets StopCoroutine with the same
		// string cancel it here.
		StopCoroutine("WaitAndDestroy");
		moveToOrigin = false;
		SandwichManager.Singleton.DropItem();
	}

	public override void OnHold()
	{
		moveToOrigin = false;
		canDestroy = false;
		StopCoroutine("WaitAndDestroy");
		Shake();
	}

	public override void OnTouch ()
	{
		canDestroy = false;
		StopCoroutine("WaitAndDestroy");
	}

	public override void OnIdle()
	{
		canDestroy = true;
		CheckDistance();
		spriteTransform.localScale = Vector3.one;
		StartCoroutine("WaitAndDestroy");
	}
	
	IEnumerator WaitAndDestroy ()
	{
		yield return new WaitForSeconds(hideTime);
		// canDestroy is checked again after each wait, so clearing it during either wait stops the
		// step that follows.
		if (canDestroy)
		{
			spriteRenderer.enabled = false;
			collider2D.enabled = false;
			if (particles != null)
			{
				particles.gameObject.SetActive(true);
				particles.Play();
			}
			if (audio != null && sparkleClip != null)
			{
				audio.PlayOneShot(sparkleClip);
			}
		}
		yield return new WaitForSeconds(destroyTime);
		if (canDestroy)
		{
			Destroy(gameObject);
		}
	}

	IEnumerator WaitAndMove ()
	{	
		yield return new WaitForSeconds(3);
		moveToOrigin = true;
	}

	void MoveToOrigin ()
	{
		Vector3 currentPosition = transform.position;
		// Lerping by deltaTime × originSpeed each frame covers a fixed fraction of the remaining
		// gap, so the return slows as it nears the origin.
		transform.position = new Vector3(Mathf.Lerp(currentPosition.x, origin.x, Time.deltaTime * originSpeed), 
		                                 Mathf.Lerp(currentPosition.y, origin.y, Time.deltaTime * originSpeed), 
		                                 transform.position.z);
		CheckDistance();
	}

	void CheckDistance ()
	{
		if (Vector3.Distance(transform.position, origin) < 2)
		{
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter2D (Collider2D _col)
	{
		if (canCheckTop)
		{
			if (_col.name.Equals("BreadTop"))
			{
				SandwichTop.Singleton.canDrop = true;
			}
		}
	}

	void OnTriggerExit2D (Collider2D _col)
	{
		if (canCheckTop)
		{
			if (_col.name.Equals("BreadTop"))
			{
				SandwichTop.Singleton.canDrop = false;
			}
		}
	}

}
