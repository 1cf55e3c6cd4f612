/*
 * Shows the splash screens in turn: the first for waitTime+1 seconds and the second for waitTime
 * seconds. It then records an analytics design event naming the territory and loads that
 * territory's main menu scene.
 */
using UnityEngine;
using System.Collections;
using System.Diagnostics;

public class SplashManager : MonoBehaviour {
	public float waitTime;
	public GameObject[] splashScreens;

	void Start() {
        // Debug is written in full because System.Diagnostics also defines a Debug class.
        UnityEngine.Debug.Log("Start Splash manager");
        StartCoroutine(ShowAndWait());
	}

	IEnumerator ShowAndWait() {
        UnityEngine.Debug.Log("SHOW AND WAIT");
        // SetSceenActive(1) below needs splashScreens to hold at least two entries.
        SetSceenActive(0);
		yield return new WaitForSeconds (waitTime+1f);
		SetSceenActive(1);
		yield return new WaitForSeconds (waitTime);
        
        // Any territory other than UsLatinAmerican goes to the UK menu.
        if (Translator.currentTerritory == Translator.Territory.UsLatinAmerican) {
            GA.API.Design.NewEvent("Territory:USLatinAmerican");
            Application.LoadLevel("MainMenu");
        } else {
            GA.API.Design.NewEvent("Territory:UKCastillian");
            Application.LoadLevel("UKMainMenu");
        }
	}

	/// <summary>
	/// Deactivates every screen and then activates only the chosen index, so exactly one screen is
	/// visible.
	/// </summary>
	void SetSceenActive(int _current) {
		UnityEngine.Debug.Log ("Set Screen Active: " + _current);
		for (int i = 0; i < splashScreens.Length; i++) {
			splashScreens [i].SetActive (false);
		}
		splashScreens [_current].SetActive (true);
    }
}
