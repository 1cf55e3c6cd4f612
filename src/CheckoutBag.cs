/*
 * Keeps a bag hidden until CheckoutManager raises OnBagItems, which shows its sprites and arms it;
 * after that any TouchButton click parents the bag to cartParent at a fixed local offset.
 */
using UnityEngine;

public class CheckoutBag : TouchButton {

	bool canPress;

	public GameObject cartParent;

	public SpriteRenderer foreground;
	public SpriteRenderer background;

	void OnEnable()
	{
		CheckoutManager.OnBagItems += CanPress;
		// OnClicking is static, so OnDisable takes BagClicked off it again.
		TouchButton.OnClicking += BagClicked;
	}

	void OnDisable()
	{
		CheckoutManager.OnBagItems -= CanPress;
		TouchButton.OnClicking -= BagClicked;
	}

	void CanPress()
	{
		canPress = true;
		foreground.enabled = true;
		background.enabled = true;
	}

	void BagClicked()
	{
		Debug.Log("Bag Press");
		if(canPress)
		{
			transform.parent = cartParent.transform;
			transform.localPosition = new Vector3(0f,0.67f,0f);
		}
	}

	void Setup()
	{

		// Detaches first, so the position below is set in world space.
		transform.parent = null;
		transform.position = new Vector3(5.67f,0f,0f);

		foreground.enabled = false;
		background.enabled = false;
	}
}
