/*
 * On click, disables every listed button, clears GameManager.canPlay and shows the parent popup
 * object.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParentButton : MonoBehaviour
{
    public GameObject parentPopup;
    public List<UIButton> buttons;

    void OnClick()
    {
        foreach (var button in buttons)
        {
            button.isEnabled = false;
        }

        GameManager.canPlay = false;
        parentPopup.gameObject.SetActive(true);
    }

}
