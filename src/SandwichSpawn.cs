/*
 * Acts as a touchable ingredient bin. Each touch creates a SandwichItem at the bin's position and
 * hands it to the manager's touch control for dragging. The touch also stops any playing sequence
 * and raises OnTouchItem with the food name.
 */
using UnityEngine;

public class SandwichSpawn : global::TouchItem
{
	public delegate void 	TouchItem (string _foodName);
	public static event		TouchItem OnTouchItem;

	public string			foodName;
	public SandwichItem		sandwichItem;
	public bool 			isBread;
	public AudioClip		spawnClip;

	void Start ()
	{
		canMove = false;
		spriteRenderer.sprite = SandwichManager.Singleton.spritePool.GetSprite(foodName + "_full");
		boxCollider.size = spriteRenderer.sprite.bounds.size;
	}

	public override void OnTouch ()
	{
		SandwichItem spawnedItem = (SandwichItem)Instantiate(sandwichItem);
		// Depth currentDepth + 1 draws the new item above the stack, and the bin's position
		// becomes the item's origin.
		spawnedItem.Setup(foodName, SandwichManager.Singleton.spritePool, isBread, SandwichManager.Singleton.currentDepth + 1, transform.position);
		SandwichManager.Singleton.touchControl.currentItem = spawnedItem;
		SandwichManager.Singleton.StopSequence();
		if (OnTouchItem != null) { OnTouchItem(foodName); }
		if (audio != null && spawnClip != null)
		{
			audio.PlayOneShot(spawnClip);
		}
	}

	public override void OnDrop()
	{

	}

	public override void OnHold()
	{

	}

	public override void OnIdle()
	{

	}

}
