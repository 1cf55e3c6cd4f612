/*
 * Runs the grocery round: each slot in dropPoints gets a distinct random vegetable name, and the
 * round is won once every slot reports isFilled. Setup runs on Start and again on WinMenu's reset
 * event; it removes leftover Food-tagged objects, clears the used-name flags and restarts the
 * sequence. FixedUpdate checks for a win only while canPlay is set, and winPlayed makes the win
 * run once per round. Taps and pickups from spawns and slots come here so the two characters speak
 * the food's name.
 */
using UnityEngine;
using System.Collections.Generic;

public class GroceryManager : GameManager 
{
    public PauseMenu pauseMenu;
	public WinMenu winMenu;
    public List<DropPoint> dropPoints;
	public PoppySandwich poppyCharacter;
    public MoSandwich moCharacter;
    public GameObject spawnPointHolder;
    /// <summary>
    /// Static, so every instance and any other script share one value; Setup sets it true each
    /// round.
    /// </summary>
    public static bool canWin;
    
    public USSequencer sequence;
    private bool[] foodCheck;
    private string[] foodItems = new string[] {"avocado", "broccoli", "carrot", "corn", "cucumber", "eggplant", "lettuce", "onion", "potato", "pumpkin", "radish", "tomato"};
	private bool winPlayed;

	private void Start()
	{
		canPlay = false;
        // Allocated once here; Setup only clears it, so the flags always match the fixed name
        // list.
        foodCheck = new bool[foodItems.Length];
		Setup();
	}
	
	private void OnEnable()
	{
		WinMenu.OnReset += Setup;
	}
	
	private void OnDisable()
	{
		WinMenu.OnReset -= Setup;
	}
	
	private void Setup()
	{
		canPlay = false;
		canWin = true;
        spawnPointHolder.SetActive(true);
		poppyCharacter.Idle();
        moCharacter.Idle();
		winPlayed = false;
		if(pauseMenu != null)
			pauseMenu.gameObject.SetActive(true);
        
        // Removes every Food-tagged object left from the previous round, including dragged items.
        GameObject[] food = GameObject.FindGameObjectsWithTag("Food");
        for (int i = 0; i < food.Length; i++)
        {
            Destroy(food[i]);
        }
        food = null;
		
        for (int i = 0; i < foodCheck.Length; i++)
        {
            foodCheck[i] = false;
        }
        // With 12 names, up to 12 slots get unique names; a 13th slot would get null from
        // GetFoodName.
        for(int i = 0; i < dropPoints.Count; i++)
        {
            dropPoints[i].Setup(GetFoodName(), this);
        }

        sequence.Play();
	}
	
	private void FixedUpdate()
    {
        base.FixedUpdate();
        if (canPlay)
            CheckWin();
    }
	
    private void CheckWin()
    {
        // A single unfilled slot blocks the win, while an empty dropPoints list counts as all
        // filled.
        bool isFilled = true;
        for (int i = 0; i < dropPoints.Count; i++)
        {
            if (!dropPoints[i].isFilled)
            {
                isFilled = false;
            }
        }
        
        if (isFilled && canWin)
        {
            WinSequence();
        }
    }
    
    private void WinSequence()
    {
		// Guards against repeats, because CheckWin keeps succeeding on every physics step while
		// canPlay stays true.
		if(!winPlayed)
		{
			winPlayed = true;
	        poppyCharacter.Win();
	        moCharacter.Win();
	        spawnPointHolder.SetActive(false);
			pauseMenu.gameObject.SetActive(false);
	        winMenu.WinGame();
		}
    }
    
    /// <summary>
    /// Returns an unused name and marks it used, or null when all 12 are taken; the scan first
    /// makes sure the retry loop has a free index to find.
    /// </summary>
    private string GetFoodName()
    {
        bool isFood = false;
        for (int i = 0; i < foodItems.Length; i++)
        {
			if(!foodCheck[i])
			{
				isFood = true;
				break;
			}
        }
		if(!isFood)
		{
			return null;
		}
		
		int randomIndex = Random.Range(0, foodItems.Length);
		while (foodCheck[randomIndex = Random.Range(0, foodItems.Length)]);
		foodCheck[randomIndex] = true;
        return foodItems[randomIndex];
    }
	
    /// <summary>
    /// Called from TappedFruit, so a tap interrupts the running sequence and both characters'
    /// emotes before the food is named.
    /// </summary>
    public void StopSequence()
    {
        if (sequence.IsPlaying)
        {
            sequence.Stop();
            poppyCharacter.StopEmotting();
            moCharacter.StopEmotting();
        }
    }
    
    public void TappedFruit(string _foodName)
    {
        StopSequence();
        poppyCharacter.Speak(_foodName);
    }
    
    public void PickedUpFruit(string _foodName)
    {
        // Clearing canPlay pauses the win checks in FixedUpdate.
        canPlay = false;
        moCharacter.Speak(_foodName);
    }
}
