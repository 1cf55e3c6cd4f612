/*
 * Runs the sandwich-building game. It stacks dropped ingredients in a list whose first slot is
 * replaced whenever bread is dropped, steps through ingredient categories, and wraps the sandwich
 * once the categories run out. SandwichItem.OnDrop calls DropItem, which needs currentItem to have
 * been set by this object's trigger. Each drop positions and sorts the item, trims the stack at
 * maxSandwich, grows the drop collider and has Mo name the food. GameManager.canPlay is cleared on
 * start, on each drop and on each category change, and MoSandwich sets it back after speaking.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SandwichManager : GameManager 
{
	
	public delegate void		WinGame ();
	public static event			WinGame OnWin;

	public PoppySandwich 		poppyCharacter;
	public MoSandwich			moCharacter;
	public ZuzuSandwich			zuzuCharacter;
	public SpritePool			spritePool;
	public float				sandwichStart;
	public float 				stackingDistance;
	public SandwichItem 		currentItem;
	public int					currentCategory;
	public List<GameObject>		categories;
	public List<SandwichItem> 	sandwich;
	public SpriteRenderer 		wrapper;
	public SandwichTop			sandwichTop;
	public BoxCollider2D		boxCollider;
	public int 					currentDepth;
	public UILabel				zuzuButton;
	public WinMenu 				winMenu;
	public USSequencer 			sequencer;
	public int 					maxSandwich;
	public bool					canSwitch = true;
	public SpriteRenderer		glowSprite;
	public AudioClip			wrappingClip;
	public AudioClip			buttonClip;

	bool						canPlaceTop;
	int 						baseDepth = 10;
	float						originalColliderY;
	string[] 					categoryNames = new string[] { "ham", "cheese", "lettuce", "sandwich" };
	/// <summary>
	/// Set in OnEnable only when empty and cleared in OnDisable only by its owner; SandwichItem and
	/// SandwichSpawn reach the manager through it.
	/// </summary>
	public static SandwichManager Singleton;

	void Start ()
	{
		GameManager.canPlay = false;
		// The starting collider height is saved so that ExpandCollider and Setup can size the
		// collider from it.
		originalColliderY = boxCollider.size.y;
		Setup();
	}


	void OnEnable ()
	{
		if (Singleton == null)
		{
			Singleton = this;
		}
		TouchButton.OnClicking += NextCategory;
	}

	void OnDisable ()
	{
		TouchButton.OnClicking -= NextCategory;
		if (Singleton == this)
		{
			Singleton = null;
		}
	}

	public void DropItem ()
	{
		if (!wrapper.gameObject.activeSelf)
		{
			wrapper.gameObject.SetActive(true);
		}
		currentItem.moveToOrigin = false;
		// The position uses the count before adding, which is the item's index: with sandwichStart
		// 1, stackingDistance 0.2 and three items stacked, y = manager y + 1.6.
		currentItem.transform.position = new Vector3(-1, transform.position.y + sandwichStart + (stackingDistance * sandwich.Count), 0);
		if (currentItem.isBread)
		{
			// The first bread starts the list and tells Zuzu the first category name. Any later
			// bread destroys whatever is at index 0 and takes its place.
			if (sandwich.Count == 0)
			{
				zuzuCharacter.SwitchCategory(categoryNames[0]);
				sandwich.Add(currentItem);
			}
			else
			{
				Destroy(sandwich[0].gameObject);
			}
			sandwich[0] = currentItem;
			sandwich[0].transform.position = new Vector3(-1, transform.position.y + sandwichStart, 0);
			currentItem.spriteRenderer.sprite = spritePool.GetSprite(currentItem.foodName + "_bottom");
			currentItem.spriteRenderer.sortingOrder = baseDepth;
			// The top is set to the "_top_up" sprite, or to "_top" for wheat. newTop is also set
			// so that SandwichTop.TopBread swaps in the "_top_down" sprite when the top is held or
			// the sandwich is wrapped.
			string suffix = "_top_up";
			if (currentItem.foodName.Equals("wheat"))
			{
				suffix = "_top";
			}
			sandwichTop.newTop = true;
			sandwichTop.breadName = currentItem.foodName;
			sandwichTop.spriteRenderer.sprite = spritePool.GetSprite(currentItem.foodName + suffix);
		}
		else
		{
			sandwich.Add(currentItem);
			// currentDepth is the highest sorting order in the stack, and SandwichSpawn gives the
			// next item currentDepth + 1. With baseDepth 10 and three items it is 12, and the next
			// spawn gets 13.
			currentDepth = baseDepth + sandwich.Count - 1;
			// NextCategory sets canSwitch, so only the first filling dropped after a category
			// change announces the category through Zuzu.
			if (canSwitch)
			{
				canSwitch = false;
				if (currentCategory < categories.Count)
				{
					zuzuCharacter.SwitchCategory(categoryNames[currentCategory]);
				}
			}
			if (canPlaceTop)
			{
				int currentIndex = sandwich.Count - 1;
				sandwich[currentIndex].canCheckTop = true;
				glowSprite.transform.position = sandwich[currentIndex].transform.position;
				glowSprite.enabled = true;
			}
		}
		CheckAndResort();
		ExpandCollider();
		EmoteCharacter(currentItem.foodName);
		currentItem = null;
	}

	void SetCategory (int _index)
	{
		if (_index < categories.Count)
		{
			for (int i = 0; i < categories.Count; i++)
			{
				categories[i].gameObject.SetActive(false);
			}
			zuzuCharacter.ToIdle();
			// Switch animation in Zuzu
			if (_index - 1 >= 0)
			{
				zuzuCharacter.previousCategory = categoryNames[_index - 1];
			}
			categories[_index].gameObject.SetActive(true);
		}
		else
		{
			// Past the last category the game moves on to wrapping, and Zuzu's audio source is
			// disabled first.
			zuzuCharacter.audio.enabled = false;
			StartCoroutine(WrapSandwich());
		}
	}

	void ExpandCollider ()
	{
		// The height grows by 0.01 for each item above the first, and the center moves to half the
		// height so the collider extends upward. With originalColliderY 2 and five items, the
		// height is 2.04 and the center y is 1.02.
		boxCollider.size = new Vector2(boxCollider.size.x, originalColliderY + (sandwich.Count - 1) * 0.01f);
		boxCollider.center = new Vector2(0, boxCollider.size.y / 2);
	}

	public IEnumerator WrapSandwich ()
	{
		GameManager.canPlay = false;
		glowSprite.enabled = false;
		sandwichTop.glowSprite.enabled = false;
		sandwichTop.TopBread();
		// end bread position
		sandwichTop.transform.position = new Vector3(-1, transform.position.y + sandwichStart + (stackingDistance * sandwich.Count), 0);
		zuzuCharacter.ToIdle();
		yield return new WaitForSeconds(1.07f);
		audio.PlayOneShot(wrappingClip);
		zuzuCharacter.Wrap();
		yield return new WaitForSeconds(0.1f);
		wrapper.enabled = false;
		yield return new WaitForSeconds(1.23f);
		Win();
	}

	public void NextCategory ()
	{
		currentCategory++;
		SetCategory(currentCategory);
		canSwitch = true;
		GameManager.canPlay = false;
		audio.PlayOneShot(buttonClip);
	}

	public void PreviousCategory ()
	{
		currentCategory--;
		if (currentCategory < 0)
		{
			currentCategory = categories.Count - 1;
		}
		SetCategory(currentCategory);
	}

	public void EmoteCharacter (string _foodName)
	{
		moCharacter.StopEmotting();
		GameManager.canPlay = false;
		moCharacter.Speak(_foodName);
	}

	public void StopEmote ()
	{
		poppyCharacter.StopEmotting();
		moCharacter.StopEmotting();
		zuzuCharacter.StopEmotting();
	}

	public void StopSequence ()
	{
		if (sequencer.IsPlaying)
		{
			sequencer.Stop();
			StopEmote();
		}
	}

	void Win ()
	{
		// OnWin is raised even when no WinMenu is assigned; the menu and the characters' Win calls
		// run only when one is.
		if (OnWin != null) { OnWin(); }
		if (winMenu != null)
		{
			winMenu.WinGame();
			poppyCharacter.Win();
			moCharacter.Win();
		}
	}

	IEnumerator WaitAndReset (float _time)
	{
		yield return new WaitForSeconds(_time);
		Setup();
	}

	void CleanUp ()
	{
		for (int i = 0; i < sandwich.Count; i++)
		{
			Destroy (sandwich[i].gameObject);
		}
		sandwich.Clear();
		GameObject[] cleanObjects = GameObject.FindGameObjectsWithTag("Sandwich");
		for (int i = 0; i < cleanObjects.Length; i++)
		{
			Destroy (cleanObjects[i]);
		}
	}

	void CheckAndResort ()
	{
		if (sandwich.Count >= maxSandwich)
		{
			// Index 1, the lowest item above the bottom slot, is removed. Items from index 2 move
			// down one slot, and the duplicate last entry is dropped: with maxSandwich 5 and five
			// items, four remain.
			SandwichItem removeItem = sandwich[1];
			for (int i = 2; i < sandwich.Count; i++)
			{
				sandwich[i].transform.position = new Vector3(-1, transform.position.y + sandwichStart + (stackingDistance * (i - 1)), 0);
				// The sorting order follows the new index i - 1, as in DropItem.
				sandwich[i].spriteRenderer.sortingOrder = baseDepth + i - 1;
				sandwich[i - 1] = sandwich[i];
			}
			sandwich.RemoveAt(sandwich.Count - 1);
			Destroy(removeItem.gameObject);
		}
	}

	void Setup ()
	{
		if (sequencer != null) { sequencer.Play(); }
		if (sandwich == null) { sandwich = new List<SandwichItem>(); }
		CleanUp();
		currentCategory = 0;
		SetCategory(currentCategory);
		currentDepth = baseDepth;
		currentItem = null;
		StopEmote();
		boxCollider.size = new Vector2(6, 2);
		boxCollider.center = Vector2.zero;
		wrapper.sprite = spritePool.GetSprite("base_wrap");
		boxCollider.size = new Vector2(boxCollider.size.x, originalColliderY);
		wrapper.transform.localPosition = new Vector3(0.140683f, -0.3376379f, 0);
		sandwichTop.gameObject.SetActive(true);
		sandwichTop.spriteRenderer.sprite = null;
	}

	public void HideSandwich ()
	{
		sandwichTop.gameObject.SetActive(false);
		for (int i = 0; i < sandwich.Count; i++)
		{
			sandwich[i].spriteRenderer.enabled = false;
		}
	}

	void OnTriggerEnter2D (Collider2D _col)
	{
		if (_col.gameObject.CompareTag("Sandwich"))
		{
			currentItem = _col.GetComponent<SandwichItem>();
			currentItem.canDrop = true;
		}
	}

	void OnTriggerExit2D (Collider2D _col)
	{
		// Exit clears the tracked item only when that item is the one leaving, so another tagged
		// object passing out does not cancel a pending drop.
		if (_col.gameObject.CompareTag("Sandwich") && currentItem != null && _col.gameObject == currentItem.gameObject)
		{
			currentItem.canDrop = false;
			currentItem = null;
		}
	}

}
