/*
 * On a click, and only when levelName is set and the component is enabled, lights the registered
 * LightBulb and records the level in SubMenuScroll. After one second it either returns to the main
 * menu panel or marks fromSubMenu and loads the level through the LoadingScreen scene.
 */
using UnityEngine;
using System.Collections;

public class SubMenuItem : MonoBehaviour {
    public string levelName;

    void OnClick() {
        if (!string.IsNullOrEmpty(levelName) && enabled)
            StartCoroutine(WaitAndLoad());
    }

    IEnumerator WaitAndLoad() {
        // Uses the static LightBulb.Singleton, so a bulb must be enabled in the scene.
        LightBulb.Singleton.TurnOn();
        SubMenuScroll.currentLevel = levelName;
        yield return new WaitForSeconds(1f);
        
        // "menu" returns to the main panel within this scene. Every other name is loaded as a
        // level.
        if (levelName.Equals("menu")) {
            MenuManager.Singleton.SetMainMenu();
        } else {
            GameManager.fromSubMenu = true;
            LoadingScreen.loadLevel = levelName;
            Application.LoadLevel("LoadingScreen");
        }
    }
}
