/*
 * Acts as a gate on the parent area. While enabled, it checks touches every frame. A two-finger
 * swipe to the right opens the parent menu. A single touch that also registers as mouse button 0
 * sends the user back to the main menu. Either way, the whole popup hierarchy is then deactivated.
 */
using UnityEngine;

public class ParentPopup : MonoBehaviour
{
    public ParentManager parentManager;

    public float deltaX = 5f;
    private bool checkForParent = true;

    void OnEnable()
    {
        checkForParent = true;
    }

    void Update()
    {
        // Both deltas are reset to zero each frame, so a touch that is not in the Moved phase
        // counts as 0 and fails the threshold.
        Vector2 firstDelta = Vector2.zero;
        Vector2 secondDelta = Vector2.zero;

        if (Input.touchCount > 0)
        {
            if (Input.touchCount > 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    firstDelta = Input.GetTouch(0).deltaPosition;
                }

                if (Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    secondDelta = Input.GetTouch(1).deltaPosition;
                }

                // Both fingers must move right by more than deltaX pixels within one frame. With
                // deltaX 5, deltas of 8 and 6 pass, while 8 and -6 fail.
                if (firstDelta.x > deltaX && secondDelta.x > deltaX)
                {
                    if (parentManager != null)
                    {
                        parentManager.gameObject.SetActive(true);
                    }

                    if (MenuManager.Singleton != null)
                    {
                        MenuManager.Singleton.SetParentMenu();
                        
                    }

                    // Restores canPlay, which ParentButton cleared when the popup opened.
                    GameManager.canPlay = true;
                    // Deactivates the root, which hides everything under it, including this
                    // script.
                    transform.root.gameObject.SetActive(false);
                }
            }
            else if (Input.GetMouseButton(0))
            {
                if (MenuManager.Singleton != null)
                {
                    MenuManager.Singleton.SetMainMenu();
                }
                transform.root.gameObject.SetActive(false);
            }
        }
    }
}
