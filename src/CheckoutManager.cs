/*
 * Runs the checkout round: it spawns five distinct random food items into the cart, counts scored
 * items and ends the round with win events and the win menu. Setup runs on Start and again
 * whenever WinMenu raises its reset event, and it broadcasts OnReset so subscribed characters
 * reinitialise. The score rises through AddScore, which MoCheckout calls after each item's spoken
 * line, and the fifth call triggers Win. GetRandomFood tracks used names in foodCheck, which Setup
 * reallocates so each round starts with every food available.
 */
using UnityEngine;

public class CheckoutManager : GameManager
{	
	public CheckoutItem originalItem;
	public WinMenu winMenu;
	public PauseMenu pauseMenu;
	public Vector3 startPos;
	public float spacing;
	public USSequencer sequence;
	
    public string[] foodItems = new string[] {"apple", "banana", "coconut", 
        "cucumber", "lemon", "mango", "onion", "orange", "peach", "plum", 
        "sandwich", "salad", "tomato"};
    /// <summary>
    /// Parallel to foodItems: true marks a name already handed out this round.
    /// </summary>
    private bool[] foodCheck;
    private int score;
    
    public delegate void ResetGame();
    public static event ResetGame OnReset;	
    public delegate void WinGame();
    public static event WinGame OnWin;
    public delegate void BagItems();
    public static event BagItems OnBagItems;
	
	/// <summary>
	/// Set by the first instance to be enabled; later instances leave it unchanged.
	/// </summary>
	public static CheckoutManager Singleton;
	
	void Start()
	{
		canPlay = false;
		Setup();
	}
	
	void OnEnable()
	{
		if(Singleton == null)
			Singleton = this;
		WinMenu.OnReset += Setup;
	}
	
	void OnDisable()
	{
		WinMenu.OnReset -= Setup;
	}
	
	public void Setup()
	{
		canPlay = false;
		if(sequence != null)
			sequence.Play();
		score = 0;
        foodCheck = new bool[foodItems.Length];
		// Each new item is parented under the cart's foreground transform, looked up by path below
		// a named scene object every time Setup runs.
		Transform cart = GameObject.Find("PoppyCat_Checkout").transform.Find("Root/cart/cart foreground");
        // Five items are placed left to right: item i sits at startPos plus i*spacing along x, so
        // with spacing 1.5 the third item (i = 2) lands 3 units right of startPos.
        for (int i = 0; i < 5; i++)
        {	        	
        	CheckoutItem newFood = Instantiate(originalItem) as CheckoutItem;
            // With 13 names and 5 draws per round on freshly cleared flags, GetRandomFood always
            // has a free name here and never returns null.
            newFood.Setup(GetRandomFood(), 5);
        	newFood.transform.parent = cart;
        	newFood.cartParent = cart;
        	newFood.transform.localPosition = startPos + Vector3.right*spacing*i;
        	newFood.startPosition = newFood.transform.localPosition;
        	newFood.foodStartPosition = newFood.transform.localPosition;
        }
        pauseMenu.gameObject.SetActive(true);
        if(OnReset != null)
        	OnReset();
	}
	
	
	
	public void StopSequence()
	{
        if (sequence.IsPlaying)
        {
            sequence.Stop();
            PoppyCheckout.Singleton.StopEmotting();
            MoCheckout.Singleton.PlayAnimation(MoCheckout.Singleton.talkToIdleAnimation);
            OwlCheckout.Singleton.StopEmotting();
        }
	}
    
	
    /// <summary>
    /// Called once per scored item; the fifth call makes score 5, which exceeds 4 and ends the
    /// round to match the five spawned items.
    /// </summary>
    public void AddScore()
    {
        score++;
        if(score > 4)
            Win();
    }
    
    private void Win()
    {
    	// OnWin is raised before the bag event and the menus, so subscribed characters switch to
    	// their win state first.
    	OnWin();
    	// The items are all bagged at the end of the round, so the bag can be shown.
    	if(OnBagItems != null)
    		OnBagItems();
        pauseMenu.gameObject.SetActive(false);
    	winMenu.WinGame();
    }

	/// <summary>
	/// Returns a name not yet used this round and marks it used, or null once every name is used.
	/// The scan first proves some slot is free, so the retry loop below is sure to end; the loop
	/// keeps drawing random indexes until it lands on an unused one.
	/// </summary>
	private string GetRandomFood() {
		bool isFood = false;
		for (int i = 0; i < foodItems.Length; i++) {
			if (!foodCheck[i]) {
				isFood = true;
				break;
			}
		}
		if (!isFood) {
			return null;
		}
		
		int randomIndex = Random.Range(0, foodItems.Length);
		while (foodCheck[randomIndex = Random.Range(0, foodItems.Length)]);
		foodCheck[randomIndex] = true;
        return foodItems[randomIndex];
    }
}
