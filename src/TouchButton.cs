using UnityEngine;

/// <summary>
/// A button whose click raises the static OnClicking.
/// </summary>
public class TouchButton : MonoBehaviour
{
	public delegate void Clicking();
	public static event Clicking OnClicking;

	void OnClick()
	{
		if (OnClicking != null)
			OnClicking();
	}
}
