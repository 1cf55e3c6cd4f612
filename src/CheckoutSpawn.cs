/*
 * On Start, reparents this object under the checkout cart's foreground transform and places it at
 * the configured offset.
 */
using UnityEngine;

public class CheckoutSpawn : MonoBehaviour 
{
	public Vector3 localPosition;
	
	void Start() 
	{
		transform.parent = GameObject.Find("PoppyCat_Checkout").transform.Find("Root/cart/cart foreground");
		// Set after reparenting, so the offset is relative to the cart.
		transform.localPosition = localPosition;
	}
}
