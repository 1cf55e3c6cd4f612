/*
 * A slot in the grocery game that wants one named food. A FoodItem entering its 2D trigger becomes
 * currentFood and is told through Hover whether its name matches. Update keeps that link while the
 * food stays within 3 units and refreshes the food's canDrop from the distance threshold.
 * FoodItem.OnDrop marks the slot filled and copies its sprite here, GroceryManager counts filled
 * slots to decide the win, and touching a filled slot asks the manager to have a character say the
 * food's name.
 */
using UnityEngine;

public class DropPoint : TouchItem 
{
    public string foodName;
    public float distance;
    public FoodItem currentFood;
    public GroceryManager gameManager;
    
    public AudioSource audioSource;
    public AudioClip congratsSound;
    public AudioClip wrongSound;
    
    public bool isFilled;
    
    private void Start()
    {
    }
    
    /// <summary>
    /// Called by GroceryManager.Setup each round: it shows the blank outline sprite for the
    /// assigned food and clears any earlier fill before the base setup.
    /// </summary>
    public void Setup(string _foodName, GroceryManager _gameManager)
    {
        gameManager = _gameManager;
        foodName = _foodName;
        spriteRenderer.sprite = SpriteLoader.GetSprite("GroceryFood/Blank/", foodName);
        currentFood = null;
        isFilled = false;
        base.Setup();
    }
    
    private void Update()
    {
        // Forgets the food once it is more than 3 units away, so its canDrop stops being updated
        // from this slot.
        if(currentFood != null && GetDistance() > 3)
        {
            currentFood = null;
        }
        
        if (currentFood != null)
        {
            // canDrop is true only while the food is closer than distance; with distance 1, a food
            // 0.8 units away may drop here and one 1.2 units away may not.
            currentFood.canDrop = CheckDistance();
            if (currentFood.canDrop)
                currentFood.Hover(true, foodName == currentFood.foodName, this);
        }
    }
    
    public override void OnHold()
    {
    }
    
    public override void OnDrop()
    {
    }
    
    public override void OnIdle()
    {
    }
    
    public override void OnTouch()
    {
        // Only filled slots respond, so touching an empty outline does nothing.
        if (isFilled)
        {
            gameManager.PickedUpFruit(foodName);
        }
    }
    
    private float GetDistance()
    {
        if (currentFood != null)
            return Vector3.Distance(transform.position, currentFood.transform.position);
        
        // With no food linked the distance reads 0; Update only calls this while currentFood is
        // set.
        return 0;
    }
    
    private bool CheckDistance()
    {
        return GetDistance() < distance;
    }
    
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.CompareTag("Food"))
        {
            currentFood = col.gameObject.GetComponent<FoodItem>();
            Debug.Log("TRIGGER ENTER:" + currentFood.foodName);
            // The match flag tells the food whether a drop here would count as correct.
            currentFood.Hover(true, foodName == currentFood.foodName, this);
        }
    }
    
    private void OnTriggerExit2D(Collider2D col)
    {
        Debug.Log("Exit");
        if(col.gameObject.CompareTag("Food"))
        {
            // Every Food-tagged object in this level is a FoodItem.
            col.gameObject.GetComponent<FoodItem>().Hover(false, false, this);
            // The link is cleared only when the leaving object is the tracked food, so a different
            // food passing through does not unlink it.
            if(currentFood != null && col.gameObject.Equals(currentFood.gameObject))
            {
                currentFood = null;
            }
        }
    }
}
