/*
 * Turns mouse-button or touch input into touch, hold, drop and idle calls on one TouchItem at a
 * time. Nothing here calls Control, so a caller must call it each frame to drag the held item to
 * the pointer and release it when input ends.
 */
using UnityEngine;

public class TouchControls : MonoBehaviour {

	public static TouchControls Singleton;
	
	private bool mouseDown = false;
	public TouchItem currentItem = null;

	void OnEnable()
	{
		// Only the first enabled instance becomes Singleton; later instances leave it unchanged.
		if(Singleton == null)
			Singleton = this;
	    
	}

	public TouchItem Control()
	{
		if (Input.GetMouseButtonDown(0))
		{
			mouseDown = true;
		}
		
		if (Input.GetMouseButtonUp(0))
        {
            mouseDown = false;
        }

		if (Input.touchCount > 0 || mouseDown)
		{
			
			Collider2D item = 
				Physics2D.OverlapPoint	(
										Camera.main.ScreenToWorldPoint(Input.mousePosition)
									);

			// A new item is picked only while nothing is held, so dragging across other colliders
			// keeps the first item.
			if(item != null && currentItem == null)
			{
				
				TouchItem objectTouch = item.gameObject.GetComponent<TouchItem>();
				
				if(objectTouch != null)
				{
					if(objectTouch.canGrab == true)
					{
						currentItem = objectTouch;
						currentItem.OnTouch();
					}
				}
			}
			
			Move();
		}
		else
		{
			// On release, an item with canDrop gets OnDrop; otherwise it gets OnIdle and loses
			// isGrabbed. Either way currentItem is cleared, so Control returns null.
			if(currentItem != null && currentItem.canDrop == true)
			{
				currentItem.OnDrop();
				
				currentItem.isCurrentObject = false;
				currentItem.canDrop = false;
			}
			else if(currentItem != null)
			{
				currentItem.OnIdle();
				currentItem.isCurrentObject = false;
				currentItem.isGrabbed = false;
			}

			currentItem = null;
		}

		return currentItem;
	}

	void Move()
	{
		if(currentItem != null)
		{
			if(currentItem.canMove == true)
			{
				Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);

				currentItem.transform.position = new Vector3(position.x, position.y, 0f);

				currentItem.isCurrentObject = true;
				currentItem.isGrabbed = true;

				currentItem.OnHold();
			}
		}

	}

}
