using UnityEngine;

/// <summary>
/// Found by object name: PickFruit compares colliders against "Floor", so renaming this object
/// breaks fruit falling.
/// </summary>
public class Floor : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
