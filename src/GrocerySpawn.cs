/*
 * A fixed, non-movable source of one food in the grocery game. Each touch spawns a FoodItem clone
 * at this position, hands it to the touch control as the current item so the drag continues on the
 * clone, and has the manager stop the sequence and name the food.
 */
using UnityEngine;

public class GrocerySpawn : TouchItem 
{
    public string foodName;
    public GroceryManager gameManager;
    public FoodItem foodItem;
    public AudioClip touchClip;
		
	private void Start()
	{
		canMove = false;
	}

	public override void OnTouch()
	{
        FoodItem foodClone = Instantiate(foodItem) as FoodItem;
        foodClone.Setup(foodName, gameManager, transform.position);
        gameManager.touchControl.currentItem = foodClone;
        gameManager.TappedFruit(foodName);
        audio.PlayOneShot(touchClip);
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
