using UnityEngine;

/// <summary>
/// Tapping the cart spawns checkout items, cycling through the food list.
/// </summary>
public class CartSpawner : TouchItem {

	public CheckoutItem checkoutItem;

	int counter;

	void Start()
	{
		canMove = false;
	}

	public override void OnTouch ()
	{
		counter++;

		// The counter wraps at the end of foodItems; index 0 is reached only after the first full
		// cycle.
		if(counter >= CheckoutManager.Singleton.foodItems.Length)
		{
			counter = 0;
		}

		CheckoutItem _item = (CheckoutItem)Instantiate(checkoutItem,transform.position,Quaternion.identity);
		// Spawned items all use sorting order 5.
		_item.Setup(CheckoutManager.Singleton.foodItems[counter],5);
	}

	public override void OnDrop ()
	{
	}

	public override void OnHold ()
	{
	}

	public override void OnIdle ()
	{
	}

}
