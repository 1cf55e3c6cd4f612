/*
 * Drives a character whose knocking animation empties three fruit baskets. Start registers
 * UserTrigger with the bone animation, so tags fired while StartAnimation's clip plays reach it.
 * HitBasket tags set the matching basket's hit trigger. EmptyFruit tags hide that basket's fruit
 * and send every PickFruit tied to it off from the basket's position. The string helpers map
 * basket and fruit names to fruit and atlas names.
 */
using UnityEngine;
using System.Collections.Generic;

public class EgbertBasket : Character {

	public Basket basket1;
	public Basket basket2;
	public Basket basket3;

	public AudioClip line1;

	EgbertAnimation[] egbertAnimations = new EgbertAnimation[] 
	{ 
		new EgbertAnimation(Vector3.zero ,"egbert_")
	};

	public string basket1Atlas = "basket01_fruitstand_Atlas";
	public string basket2Atlas = "basket02_fruitstand_Atlas";
	public string basket3Atlas = "basket03_fruitstand_Atlas";

	void Start()
	{
		boneAnimation.RegisterUserTriggerDelegate(UserTrigger);
	}

	void SetFruitFill(Basket _basket, string _fruitName, int _index)
	{
		string baseName = "basket_fill_A01";

		if(_basket.name.Equals("Basket2"))
		{
			baseName = "basket_fill_B01";
		}
		else if(_basket.name.Equals("Basket3"))
		{
			baseName = "basket_fill_C01";
		}

		// Playback stops on all three basket animators whichever basket is passed in.
		basket1.animator.StopPlayback();
		basket2.animator.StopPlayback();
		basket3.animator.StopPlayback();
	}

	string GetOriginalFruit(string _basketName)
	{
		if(_basketName.Equals("basket_A01"))
		{
			return "apple";
		}
		if(_basketName.Equals("basket_B01"))
		{
			return "banana";
		}
		if(_basketName.Equals("basket_C01"))
		{
			return "orange";
		}
		return "apple";
	}

	public void StartAnimation()
	{
		boneAnimation.Play("egbert_fruitstand_knockingBaskets01");
	}

	public void Talk()
	{
		Debug.Log("Not Implemented");
	}

	/// <summary>
	/// Fruits are grouped in threes per atlas; e.g. mango maps to basket2Atlas, and a name outside
	/// all nine returns an empty string.
	/// </summary>
	string GetAtlas(string _fruit){

		if(_fruit == "apple" || _fruit == "banana" || _fruit == "orange")
		{
			return basket1Atlas;
		}
		else if(_fruit == "lemon" || _fruit == "mango" || _fruit == "plum")
		{
			return basket2Atlas;
		}
		else if(_fruit == "coconut" || _fruit == "peach" || _fruit == "pineapple")
		{
			return basket3Atlas;
		}
		return string.Empty;
	}

	void ThrowFruit(List<PickFruit> _pickFruits, Basket _basket)
	{
		for(int i = 0; i < _pickFruits.Count; i++)
		{
			// SetupPosition picks each fruit's random landing spot and starts its move from this
			// basket position.
			_pickFruits[i].SetupPosition(_basket.transform.position);
		}
	}

	void UserTrigger(SmoothMoves.UserTriggerEvent _trigger)
	{
		if(_trigger.tag.Equals("HitBasket1"))
		{
			basket1.animator.SetTrigger("hit");
		}
		else if(_trigger.tag.Equals("HitBasket2"))
		{
			basket2.animator.SetTrigger("hit");
		}
		else if(_trigger.tag.Equals("HitBasket3"))
		{
			basket3.animator.SetTrigger("hit");
		}
		else if(_trigger.tag.Equals("EmptyFruit1"))
		{
			basket1.HideFruit();
			// FindAll matches fruit whose basket field equals basket1, so only that basket's fruit
			// are thrown.
			ThrowFruit(PickFruitManager.Singleton.pickFruits.FindAll(x=>x.basket.Equals(basket1)),basket1);
		}
		else if(_trigger.tag.Equals("EmptyFruit2"))
		{
			basket2.HideFruit();
			ThrowFruit(PickFruitManager.Singleton.pickFruits.FindAll(x=>x.basket.Equals(basket2)),basket2);
		}
		else if(_trigger.tag.Equals("EmptyFruit3"))
		{
			basket3.HideFruit();
			ThrowFruit(PickFruitManager.Singleton.pickFruits.FindAll(x=>x.basket.Equals(basket3)),basket3);
		}
	}
}
