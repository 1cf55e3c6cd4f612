/*
 * Runs the end-of-level celebration and what follows it. Start hides both cameras and stops the
 * bone animation. WinGame shows a random saying with its matching voice clip, turns the cameras
 * on, and plays the tween and bone animation. It then either loads the next scene after 5 seconds
 * or, for puzzle games, plays the splash after 4 seconds. FinishFlipGraphic brings up the replay
 * button, and Reset notifies OnReset subscribers and hides everything again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SmoothMoves;

public class WinMenu : MonoBehaviour {
    
    public delegate void ResetGame();

    public UIPlayTween tween;
    public BoneAnimation boneAnimation;
    public UILabel winLabel;
    public SpriteRenderer winSprite;
    public UI2DSprite replayButton;
    public Animation winSplash;
    public string nextLevel;
    public string[] winSayings;
    public AudioSource vo;
    public AudioSource fanFare;
    public AudioSource applause;
    public List<AudioClip> sounds;

    public bool loadSubMenu;
    public bool testWin;
    public bool isPuzzleGame;

    public GameObject camera1;
    public GameObject camera2;


    /// <summary>
    /// Static, so handlers stay attached across instances until removed. Reset raises it before
    /// hiding its own visuals.
    /// </summary>
    public static event ResetGame OnReset;
    
    public static WinMenu Singleton;

    void Start() {

        if (camera1 != null) {
            camera1.SetActive(false);
        }

        if (camera2 != null) {
            camera2.SetActive(false);
        }

        if (boneAnimation != null) {
            boneAnimation.Stop();
        }

        if (!loadSubMenu) {
            // The inspector value wins only when true. Otherwise GameManager.fromSubMenu decides.
            loadSubMenu = GameManager.fromSubMenu;
        }
    }

    void OnEnable() 
    {
        if (Singleton == null) {
            Singleton = this;
        }   
    }
    
    void OnDisable() 
    {
        if (Singleton == this) {
            Singleton = null;
        }
    }
    
    void Update() 
    {
        // Setting testWin in the inspector runs WinGame once. testWin is still true during that
        // call, so no scene is loaded.
        if (testWin)
        {
            WinGame ();
            testWin = false;
        }
    }

    public void WinGame() 
    {
        HideReplayButton ();
      
        if(winSayings.Length > 0)
        {
            int index = Random.Range(0, winSayings.Length);
            winLabel.text = winSayings[index];
            winLabel.enabled = true;
            winLabel.gameObject.SetActive(true);
            if(winSprite != null)
            {
                winSprite.enabled = true;
            }           
            // The saying's index also selects the voice clip, so sounds needs at least as many
            // entries as winSayings.
            vo.clip = sounds[index];
            
            if(vo.clip != null) 
            {
                vo.Play();
            }           

            fanFare.Play();
            applause.Play();
        }

        if (camera1 != null) {
            camera1.SetActive(true);
        }
        
        if (camera2 != null) {
            camera2.SetActive(true);
        }

        tween.tweenTarget.gameObject.SetActive(true);
        tween.Play(true);
        // Rewinds only when stopped, so a run already in progress is not restarted from its first
        // frame.
        if(!this.boneAnimation.isPlaying)
            this.boneAnimation.Rewind();

        this.boneAnimation.mRenderer.enabled = true;
        this.boneAnimation.Play ();        
      
        if (!testWin && !isPuzzleGame) {
            StartCoroutine(WaitAndLoad());
        } else if (isPuzzleGame) {
            StartCoroutine(WaitAndFlipGraphic());
        }
    }

    IEnumerator WaitAndLoad() 
    {
        yield return new WaitForSeconds(5);
        
        if(loadSubMenu) {
            MenuManager.LoadSubMenu();
        } else {
            LoadingScreen.loadLevel = nextLevel;
            Application.LoadLevel("LoadingScreen");
        }
    }

    IEnumerator WaitAndFlipGraphic() 
    {
        yield return new WaitForSeconds(4);        
        FlipGraphic();
    }

    private void HideReplayButton()
    {        
        winSplash.Stop ();
        // Makes the Y scale of the splash and label positive again before the next win.
        winSplash.gameObject.transform.localScale = new Vector3(winSplash.gameObject.transform.localScale.x,Mathf.Abs(winSplash.gameObject.transform.localScale.y),winSplash.gameObject.transform.localScale.z);
        winLabel.gameObject.transform.localScale = new Vector3(winLabel.transform.localScale.x,Mathf.Abs (winLabel.transform.localScale.y),winLabel.transform.localScale.z);
        if(replayButton != null)
        {
            replayButton.gameObject.SetActive (false);
        }
    }

    public void FlipGraphic() 
    {
        winSplash.Play ();
    }

    /// <summary>
    /// Hides the saying and sprite and shows the replay button. replayButton is used here without a
    /// null check.
    /// </summary>
    public void FinishFlipGraphic() {
        if (winSprite != null) {
            winSprite.enabled = false;
        }
        
        winLabel.enabled = false;
        
        replayButton.gameObject.SetActive(true);
    }

    public void Reset() {
        if (OnReset != null)
            OnReset();

        if (camera1 != null) {
            camera1.SetActive(false);
        }
        
        if (camera2 != null) {
            camera2.SetActive(false);
        }

        // Returns the tween to its start so the next WinGame plays it from the beginning.
        tween.tweenTarget.GetComponent<UITweener>().ResetToBeginning();
        tween.tweenTarget.gameObject.SetActive(false);

        this.boneAnimation.Stop ();
        this.boneAnimation.mRenderer.enabled = false;        
    }
}
