/*
 * Runs a fruit-picking round. Start and the WinMenu reset both call CleanUp, SetupBaskets and
 * SetupFruit in that order. Flags are therefore cleared before fruit names are drawn, and old
 * fruit are destroyed before new ones spawn. Spawned fruit are frozen by OnFinishMoving five
 * seconds later and woken by OnFinishSetup in StartGame. Each frame, Update links the nearest
 * basket in range to the dragged or falling fruit, and calls the win sequence once all baskets are
 * full.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PickFruitManager : GameManager {

	public delegate void FinishMovingFruit();
	public static event FinishMovingFruit OnFinishMoving;

	public delegate void FinishSetup();
	public static event FinishSetup OnFinishSetup;

	public List<PickFruit> pickFruits;

	public List<Basket> baskets;

	public PoppyBasket poppyCharacter;
	public MoBasket moCharacter;
	public AlmaBasket almaCharacter;
	public EgbertBasket egbertCharacter;
	public PopupEgbertBasket basketEgbertCharacter;

	public PickFruit originalPickFruit;

	public TouchControls touchControls;

	public BoxCollider fruitBounds;

	public PauseMenu pauseMenu;
	
	public WinMenu winMenu;

	public USSequencer openingSequence;

	public float waitEmoteTime;

	public static PickFruitManager Singleton;

	string[] fruitItems = new string[] {"apple","orange","banana","pineapple","plum","coconut","lemon","peach","mango"};

	public bool win;

	public float minDistance;

	bool playedWin;

	bool finishSetup;

	public PickFruit currentItem;

	bool[] fruitCheck;

	void Start()
	{
		CleanUp();
		SetupBaskets();
		SetupFruit();
		poppyCharacter.Begin();
		if(openingSequence != null)
		{
			openingSequence.Play();
		}
	}

	public override void StartGame ()
	{
		if(OnFinishSetup != null)
		{
			OnFinishSetup();
		}
		base.StartGame ();
	}

	void OnEnable()
	{
		// The first enabled manager keeps the static Singleton; OnDisable clears it only if it is
		// this one.
		if(Singleton == null)
		{
			Singleton = this;
		}
		WinMenu.OnReset += Setup;
	}

	void OnDisable()
	{
		if(Singleton == this)
		{
			Singleton = null;
		}
		WinMenu.OnReset -= Setup;

	}

	void Update()
	{
		// The cast needs the touched item to be null or a PickFruit.
		currentItem = (PickFruit)touchControls.currentItem;

		if(canPlay)
			CheckDistances();
		CheckWin();
	}

	public void Setup()
	{
		CleanUp();
		SetupBaskets();
		SetupFruit();
		if(openingSequence != null)
		{
			openingSequence.Play();
		}
	}

	void SetupBaskets()
	{
		// canPlay stays off through setup. NoSameColor relies on CleanUp having cleared fruitCheck
		// first; otherwise flags from the last round would still be set.
		canPlay = false;

		// don't allow baskets to have same color fruits 

		NoSameColor();
		
		for(int i = 0; i < baskets.Count; i++)
		{
			baskets[i].Setup(GetFruitName());
		}
	}

	void SetupFruit()
	{
		for(int i = 0; i < baskets.Count; i++)
		{
			for(int j = 0; j < baskets[i].fruitCount; j++)
			{
				GameObject _fruit = (GameObject)Instantiate(originalPickFruit.gameObject);
				pickFruits.Add(_fruit.GetComponent<PickFruit>());
				pickFruits[pickFruits.Count-1].Setup(baskets[i],fruitBounds.bounds,this);
			}
		}

		// move fruit after they have been setup and instantiated
		StartCoroutine(MoveFruit());		
	}

	IEnumerator MoveFruit()
	{
		yield return new WaitForSeconds(5f);
		// move the fruit to there spawn locations
		if(OnFinishMoving != null)
		{
			OnFinishMoving();
		}
	}

	void CleanUp()
	{
		playedWin = false;
		poppyCharacter.Idle();
		almaCharacter.Idle();
		moCharacter.Idle();
		egbertCharacter.Idle();

		if(pauseMenu != null)
			pauseMenu.gameObject.SetActive(true);

		if(fruitCheck == null)
		{
			// Allocated once and reused; every round resets all flags to false.
			fruitCheck = new bool[fruitItems.Length];
		}

		for(int i = 0; i < fruitCheck.Length; i++)
		{
			fruitCheck[i] = false;
		}

		if(pickFruits.Count > 0)
		{
			for(int i = 0; i < pickFruits.Count; i++)
			{

				// Entries already destroyed elsewhere compare equal to null in Unity and are
				// skipped.
				if(pickFruits[i] != null)
				{
					Destroy(pickFruits[i].gameObject);
				}
			}

			pickFruits.Clear();
		}
	}

	void CheckWin()
	{
		bool _hasWon = true;

		// An empty baskets list leaves _hasWon true.
		for(int i = 0; i < baskets.Count; i++)
		{
			if(!baskets[i].isFull)
			{
				_hasWon = false;
				break;
			}
		}

		if(_hasWon || win)
		{
			WinSequence();
		}
	}

	void WinSequence()
	{
		// CheckWin runs every frame, so playedWin keeps the win calls to one per round; CleanUp
		// resets it.
		if(!playedWin)
		{
			playedWin = true;
			poppyCharacter.Win();
			almaCharacter.Win();
			moCharacter.Win();

			if(pauseMenu != null)
				pauseMenu.gameObject.SetActive(false);

			winMenu.WinGame();
		}
	}

	string GetFruitName()
	{
		bool _fruitsLeft = false;

		for(int i = 0; i < fruitItems.Length; i++)
		{
			if(!fruitCheck[i])
			{
				_fruitsLeft = true;
				break;
			}
		}

		if(!_fruitsLeft)
		{
			return null;
		}
		
		int randomIndex = Random.Range(0,fruitItems.Length);
		
		// Redraws until an unused index turns up, then marks it used. Two of the nine fruit are
		// preset by NoSameColor, so at most seven baskets get names before null is returned.
		do
		{
			randomIndex = Random.Range(0,fruitItems.Length);
		}
		while(fruitCheck[randomIndex]);
		
		fruitCheck[randomIndex] = true;
		
		return fruitItems[randomIndex];
	}

	void NoSameColor()
	{
		// Random.Range on ints excludes the max, so it yields -1, 0 or 1, and _isOrange is true
		// one time in three.
		bool _isOrange = Random.Range(-1,2) > 0;

		Debug.Log("Random Orange Yellow: "+_isOrange);

		// if _isOrange
		fruitCheck[System.Array.IndexOf(fruitItems,"banana")] = _isOrange;
		// A true flag marks a fruit as taken. When _isOrange is true, banana and orange are
		// excluded; otherwise lemon and mango are.
		fruitCheck[System.Array.IndexOf(fruitItems,"lemon")] = !_isOrange;

		fruitCheck[System.Array.IndexOf(fruitItems,"orange")] = _isOrange;
		fruitCheck[System.Array.IndexOf(fruitItems,"mango")] = !_isOrange;
	}

	public void TappedFruit(string _fruitName)
	{
		if(openingSequence != null && openingSequence.IsPlaying)
		{
			openingSequence.Stop();
			moCharacter.StopEmotting();
			almaCharacter.StopEmotting();
			basketEgbertCharacter.PopupStopEmotting();
		}

		poppyCharacter.StopEmotting();
		poppyCharacter.Speak(_fruitName);
	}

	public void PickedUpFruit(string _fruitName)
	{
		moCharacter.StopEmotting();
		moCharacter.Speak(Translator.GetSpanishFromEnglish(_fruitName));
	}

	public void CheckDistances()
	{
		PickFruit[] distanceFruit = pickFruits.FindAll(x=>x==currentItem || x.rigidbody2D.gravityScale > 0f).ToArray();

		for(int i = 0; i < distanceFruit.Length; i++)
		{
			// Sorting in place leaves the basket nearest this fruit at index 0.
			baskets.Sort(delegate(Basket x, Basket y) {
				return  Vector3.Distance(x.BasketPosition(),distanceFruit[i].transform.position).CompareTo(Vector3.Distance(y.BasketPosition(),distanceFruit[i].transform.position));
			});


			// Every basket's currentFruit is cleared on each pass, so after the loop only the last
			// fruit handled can still be linked to a basket.
			for(int j = 0; j < baskets.Count; j++)
			{
				baskets[j].currentFruit = null;
			}
			if(Vector3.Distance(distanceFruit[i].transform.position,baskets[0].BasketPosition()) < minDistance)
			{
				distanceFruit[i].canDrop = true;
				baskets[0].currentFruit = distanceFruit[i];
				if(distanceFruit[i].isFalling)
					distanceFruit[i].OnDrop();
			}
			else
			{
				distanceFruit[i].canDrop = false;
			}
		}
	}
}
