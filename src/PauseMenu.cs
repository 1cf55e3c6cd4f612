using UnityEngine;

/// <summary>
/// The pause button's object; the managers show it during a round and hide it at the win.
/// </summary>
public class PauseMenu : MonoBehaviour
{
}
