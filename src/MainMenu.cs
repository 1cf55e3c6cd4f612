/*
 * Restores the main menu's interactive state each time it is enabled. It shows Egbert and restarts
 * his random pop-ups, re-enables every button and re-enables each character's collider.
 * DisableCharacters turns off only the colliders.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public List<UIButton> buttons;
    public List<PicnicIntro> characters;
    public EgbertMenu egbert;

    void OnEnable()
    {
        ResetButtons();
    }

    public void ResetButtons()
    {
        // Activates Egbert first because ResetEgbert starts a coroutine, and Unity cannot start
        // one on an inactive object.
        egbert.gameObject.SetActive(true);
        egbert.ResetEgbert();
        foreach (var button in buttons)
        {
            button.isEnabled = true;
        }

        foreach (var character in characters)
        {
            character.collider.enabled = true;
        }
    }

    public void DisableCharacters()
    {
        foreach (var character in characters)
        {
            character.collider.enabled = false;
        }
    }
}
