/*
 * At start, moves this object under the ChefZuzu hand bone and zeroes its local offset, so it
 * follows the hand.
 */
using UnityEngine;

public class ZuzuButton : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		transform.parent = GameObject.Find("ChefZuzu").transform.Find("Root/right arm/right hand/holding object");
		transform.localPosition = Vector3.zero;
		Debug.Log(transform.parent);
	}
}
