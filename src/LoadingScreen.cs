/*
 * Loads the level named in the static loadLevel additively on top of this scene, then destroys its
 * own object once Unity reports that no level is loading. isLoading becomes true as soon as the
 * screen wakes.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {
	public static string loadLevel;
	public static bool isLoading = false;
	
	private bool loadingLevel = false;
	// Use this for initialization
	void Awake () {
		isLoading = true;
	}
	
	void Start () {
        LoadNewLevel();
	}
	
	// Update is called once per frame
	void Update () {
		// Checks only after LoadNewLevel has run, so the object is not destroyed before the load
		// has been requested.
		if(loadingLevel && !Application.isLoadingLevel){
			Destroy (gameObject);
		}
	}
	
	public void LoadNewLevel(){
		Application.LoadLevelAdditive(loadLevel);
		
		// If no load is in progress straight after the additive call, the code falls back to
		// loading MainMenu.
		if(!Application.isLoadingLevel){
			Application.LoadLevel("MainMenu");
		}
		
		loadingLevel = true;
	}

    public void LoadNewLevel(string levelName)
    {
        loadLevel = levelName;
        LoadNewLevel();
    }
}
