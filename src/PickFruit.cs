/*
 * A fruit the player drags into baskets. Setup ties it to a basket and hides it at that basket's
 * position. SetupPosition then picks a random landing spot, and Update eases the fruit there. The
 * manager's static events freeze it after spawning and wake it when play starts. A drop with
 * correctBasket set scores and destroys it, a wrong drop slides it down, and resting on Poppy's
 * basket slides it right.
 */
using UnityEngine;
using System.Collections.Generic;

public class PickFruit : TouchItem {

	public string fruitName;
	public PickFruitManager gameManager;
	public Basket basket;

	

	public List<Sprite> fruitSprites;
	public bool isSetup;
	public float moveSpeed;
	public bool isFalling;

	public bool onPoppy;

	public AudioClip touchClip;
	public AudioClip wrongClip;

	Vector3 endPosition;

	bool correctBasket;

	bool updatePosition;

	Bounds startBounds;

	float currentTime;

	void OnEnable()
	{
		PickFruitManager.OnFinishMoving += FinishMoving;
		PickFruitManager.OnFinishSetup += FinishSetup;
	}

	void OnDisable()
	{
		PickFruitManager.OnFinishMoving -= FinishMoving;
		PickFruitManager.OnFinishSetup -= FinishSetup;
	}

	void Update()
	{
		if(onPoppy && !isGrabbed)
		{
			// The startSliding guard means startPosition is captured once, when the fruit comes to
			// rest on Poppy's basket, not on every frame.
			if(!startSliding)
			{
				startPosition = transform.position;
			newPosition = transform.position + new Vector3(4f,0f,0f);
			}
			startSliding = true;
		}

		SlideAway();

		MoveToPosition();

		// Gravity is set to 0.5 on entering the Floor trigger and 0 on leaving it, so isFalling
		// marks a released fruit there; CheckDistances drops a falling fruit that is near a
		// basket.
		isFalling = !isGrabbed && rigidbody2D.gravityScale > 0f;
	}

	public void Setup(Basket _basket, Bounds _bounds, PickFruitManager _gameManager)
	{
		basket = _basket;
		fruitName = basket.fruitName;
		startBounds = _bounds;
		gameManager = _gameManager;

		canGrab = true;

		spriteRenderer.sprite = SpriteLoader.GetSprite("PickFood/","fallen_"+fruitName+"_01");
		// The sprite stays hidden until MoveToPosition first runs after SetupPosition.
		spriteRenderer.enabled = false;
		transform.position = _basket.transform.position;

		Setup();
	}

	public void SetupPosition(Vector3 _startPosition)
	{
		collider2D.isTrigger = false;

		startPosition = _startPosition;
		// The landing spot is kept a sprite's half-size inside the bounds.
		endPosition = new Vector3(	Random.Range(	startBounds.center.x - startBounds.extents.x + spriteRenderer.bounds.extents.x, 
		                                         	startBounds.center.x + startBounds.extents.x - spriteRenderer.bounds.extents.x), 
		                          					Random.Range(	startBounds.center.y - startBounds.extents.y + spriteRenderer.bounds.extents.y, 
		                                         	startBounds.center.y + startBounds.extents.y - spriteRenderer.bounds.extents.y), 
		                          					transform.position.z);
		// Clamps against the top of the bounds, center.y plus extents.y.
		if(endPosition.y > startBounds.center.y + startBounds.extents.y)
		{
			endPosition = new Vector3(	endPosition.x, 
			                          	startBounds.center.y + startBounds.extents.y, 
			                          	endPosition.z);
		}

		transform.rotation = Quaternion.Euler(new Vector3(0f,0f,Random.Range(0,360)));

		updatePosition = true;
	}

	public void FinishMoving()
	{
		collider2D.isTrigger = true;
		rigidbody2D.velocity = Vector2.zero;
		rigidbody2D.angularVelocity = 0f;
		rigidbody2D.drag = 0f;
		// A mass of 100 with the body asleep holds the fruit in place until FinishSetup restores
		// mass 1 and wakes it.
		rigidbody2D.mass = 100f;
		
		rigidbody2D.sleepMode = RigidbodySleepMode2D.StartAsleep;
		rigidbody2D.Sleep();
		updatePosition = false;
	}

	public void FinishSetup()
	{
		rigidbody2D.mass = 1f;
		rigidbody2D.WakeUp();
	}

	public void StartSounds()
	{
		gameManager.PickedUpFruit(fruitName);
		// Removed from the manager's list before destruction, so later CheckDistances passes do
		// not reach it.
		gameManager.pickFruits.Remove(this);
		Destroy(gameObject);
	}

	public override void OnDrop()
	{
		if(correctBasket)
		{
			basket.FruitScored();
			StartSounds();
		}
		else
		{
			basket.WrongFruit();
			
			startSliding = true;
			startPosition = transform.position;
		newPosition = transform.position + new Vector3(0f,-2f,0f);
		}
	}

	public override void OnHold()
	{
		Shake();
	}

	public override void OnIdle()
	{
		spriteTransform.localScale = Vector3.one;

		if(onPoppy)
		{
			audio.PlayOneShot(wrongClip);
			startSliding = true;
			startPosition = transform.position;
			newPosition = transform.position + new Vector3(4f,0f,0f);
		}
	}

	public override void OnTouch()
	{
		startSliding = false;
		gameManager.TappedFruit(fruitName);
		audio.PlayOneShot(touchClip);
	}

	public void HoverBasket(bool _isOverBasket, bool _isFruitType)
	{
		correctBasket = _isFruitType;
		if(_isOverBasket)
			spriteTransform.localScale = Vector3.one;
	}

	public void MoveToPosition()
	{
		if(updatePosition)
		{
			spriteRenderer.enabled = true;

			// Progress grows with the remaining share of the distance, so the fruit slows near the
			// end. With moveSpeed 2 and a 0.02 s frame, the step is 0.04 at the start and 0.02
			// halfway.
			currentTime += (Time.deltaTime * (Vector3.Distance(transform.position,endPosition) / Vector3.Distance(startPosition,endPosition)))  * moveSpeed;
			transform.position = Vector3.Lerp(startPosition,endPosition,currentTime);

			// The move ends once progress passes 0.8, leaving the fruit about 80 percent of the
			// way to endPosition and marked isSetup.
			if(currentTime > 0.8f)
			{
				updatePosition = false;
				currentTime = 0f;
				isSetup = true;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D _col)
	{
		if(_col.gameObject.name.Equals("Floor"))
		{
			rigidbody2D.WakeUp();
			rigidbody2D.gravityScale = 0.5f;
		}

		if(_col.gameObject.name.Equals("PoppyBasket"))
		{
			// The wrong sound plays only on first contact by a released fruit; Update then slides
			// it 4 units right.
			if(!onPoppy && !isGrabbed)
			{
				audio.PlayOneShot(wrongClip);
			}
			onPoppy = true;
		}
	}

	void OnTriggerExit2D(Collider2D _col)
	{
		if(_col.gameObject.name.Equals("Floor"))
		{
			rigidbody2D.gravityScale = 0f;
			rigidbody2D.Sleep();
		}

		if(_col.gameObject.name.Equals("PoppyBasket"))
		{
			onPoppy = false;
		}
	}
}
