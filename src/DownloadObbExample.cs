/*
 * Runs only on Android, and on each frame finds the expansion-file folder and logs the main and
 * patch OBB paths. If the folder cannot be found, it shows an error on the label. If the main OBB
 * is already present, the first such frame starts loadLevel. If it is absent, the OBB fetch is
 * started once and loadLevel waits for the file. The three bool fields keep each step from being
 * repeated by later frames, and loadLevel loads the OBB through the WWW cache before loading
 * nextScene.
 */
using UnityEngine;
using System.Collections;
using System.IO;

/**
 * Main entry point for demonstrating checking of Expansion Files at startup.
 * Attach this to any GameObject in the scene.
 */
public class DownloadObbExample : MonoBehaviour {
    string expPath;
    bool alreadyLogged = false;
    bool downloadStarted = false;
    bool isLoading = false;

    string nextScene = "MainMenu";

    public UILabel label;

    void Update() {
        if (!GooglePlayDownloader.RunningOnAndroid()) {
            return;
        }

        expPath = GooglePlayDownloader.GetExpansionFilePath();
        if (null == expPath) {
            label.gameObject.SetActive(true);
            label.text = "External storage is not available!";
        } else {
            string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            Debug.Log("Main Path: " + mainPath);

            string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);
            Debug.Log("Patch Path: " + patchPath);
            // alreadyLogged makes this branch run only on the first frame that reaches it, so at
            // most one coroutine is started from here.
            if (!alreadyLogged) {
                alreadyLogged = true;
                if (mainPath != null) {
                    Debug.Log("LOAD LEVEL");
                    StartCoroutine(loadLevel());
                }
            }

            // isLoading keeps FetchOBB and the second coroutine to a single start while the main
            // path stays null.
            if (mainPath == null && !isLoading) {
                Debug.Log("FETCH OBB");
                GooglePlayDownloader.FetchOBB();
                StartCoroutine(loadLevel());
                
                isLoading = true;
            }
        }
    }

    protected IEnumerator loadLevel() {
        string mainPath;
        // A do-while always waits at least 0.5 s and then polls every 0.5 s until GetMainOBBPath
        // returns a path. It reads expPath, which Update keeps setting.
        do {
            yield return new WaitForSeconds(0.5f);
            mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
        }
        while (mainPath == null);

        // Two loadLevel coroutines can be running at once. Only the first one to find the file
        // opens it and changes scene.
        if (!downloadStarted) {
            downloadStarted = true;
            label.gameObject.SetActive(true);
            // mount the obb
            string fullPath = "file://" + mainPath;

            // Uses version 0 for the cache entry. The scene loads only if the request reports no
            // error.
            WWW www = WWW.LoadFromCacheOrDownload(fullPath, 0);
            yield return www;

            if (www.error != null) {
                Debug.LogError("www error " + www.error);
            } else {
                Application.LoadLevel(nextScene);
            }
        }
    }
}
