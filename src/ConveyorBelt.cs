/*
 * Moves food items on the belt along x and hands the one that reaches the trigger point to the
 * scanner. Items join moveItems when their 2D trigger enters the belt and leave it when they exit
 * or are removed. Each frame, CheckDistance looks for an item within 0.1 units of triggerPosition:
 * if it finds one, it raises OnPickup and the belt holds still; otherwise idle, ungrabbed items
 * advance while OwlCheckout.canPickup allows. OwlCheckout later calls RemoveItem to destroy the
 * item that was found.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConveyorBelt : MonoBehaviour 
{
	public bool isMoving;
	public float conveyorSpeed;
	public float yPosition;
	public float triggerPosition;
	public List<CheckoutItem> moveItems;

	/// <summary>
	/// The item that the latest CheckDistance found at the trigger point; RemoveItem destroys it.
	/// </summary>
	private CheckoutItem removeItem;
	public delegate void Pickup(string _foodName);
	public static event Pickup OnPickup;
	public static ConveyorBelt Singleton;

	void OnEnable()
	{
		if(Singleton == null)
			Singleton = this;
	}

	void Update()
	{
		// CheckDistance runs first on every frame, so OnPickup fires again each frame while an
		// item sits at the trigger; OwlCheckout ignores the repeats while canPickup is false.
		if(CheckDistance() && OwlCheckout.canPickup)
		{
			foreach(CheckoutItem item in moveItems)
			{
				if(item.isIdle && !item.isGrabbed)
					item.transform.position = new Vector3(item.transform.position.x + (conveyorSpeed * Time.deltaTime), yPosition, item.transform.position.z);
			}
		}
	}


	/// <summary>
	/// Returns false and records the item when some item is within 0.1 units of triggerPosition on
	/// x, and returns true when none is.
	/// </summary>
	private bool CheckDistance()
	{
		removeItem = moveItems.Find(x => Mathf.Abs(x.transform.position.x - triggerPosition) <= 0.1f);
		if(removeItem != null)
		{
			if(OnPickup != null)
				OnPickup(removeItem.foodName);
			return false;
		}
		return true;
	}

	public void RemoveItem()
	{
		if(removeItem != null)
		{
			moveItems.Remove(removeItem);
			Destroy(removeItem.gameObject);
		}
		removeItem = null;
	}

	public void OnTriggerEnter2D(Collider2D _col)
	{
		if(_col.gameObject.CompareTag("Food"))
		{
			moveItems.Add(_col.gameObject.GetComponent<CheckoutItem>());
			// While on the belt an item can be dropped but not grabbed; on exit, canGrab is
			// restored only for items still tracked in the list.
			moveItems[moveItems.Count-1].canGrab = false;
			moveItems[moveItems.Count-1].canDrop = true;
		}
	}

	public void OnTriggerExit2D(Collider2D _col)
	{
		if(_col.gameObject.CompareTag("Food"))
		{
			CheckoutItem current = _col.gameObject.GetComponent<CheckoutItem>();
			current.canDrop = false;
			if(moveItems.Contains(current))
			{
				current.canGrab = true;
				moveItems.Remove(current);
			}
		}
	}
}
