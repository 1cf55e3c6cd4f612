/*
 * Clears the belt's isMoving flag while a Food-tagged 3D collider is inside this trigger and sets
 * it again when one leaves. It uses the 3D trigger callbacks, not the 2D ones the belt uses.
 */
using UnityEngine;

public class ConveyorTrigger : MonoBehaviour 
{
	public ConveyorBelt belt;

	public void OnTriggerEnter(Collider _col)
	{
		if(_col.CompareTag("Food"))
		{
			Debug.Log("Enter Trigger");
			belt.isMoving = false;
		}
	}

	public void OnTriggerExit(Collider _col)
	{
		Debug.Log("Exit Trigger");
		if(_col.CompareTag("Food"))
		{
			belt.isMoving = true;
		}
	}
}
