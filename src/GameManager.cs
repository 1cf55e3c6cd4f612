using UnityEngine;

/// <summary>
/// Base of the level managers. canPlay gates the drag loop and the characters' touches, and
/// fromSubMenu tells the win screen where the game was opened from.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static bool canPlay;
	public static bool fromSubMenu;

	public TouchControls touchControl;

	/// <summary>
	/// Runs the drag loop of the touch controls while play is allowed, and while an item is held,
	/// so that its release lets it go even when play has paused.
	/// </summary>
	protected void FixedUpdate()
	{
		if (touchControl != null && (canPlay || touchControl.currentItem != null))
			touchControl.Control();
	}

	/// <summary>
	/// The last event of a level's opening sequence: play starts.
	/// </summary>
	public virtual void StartGame()
	{
		canPlay = true;
	}
}
