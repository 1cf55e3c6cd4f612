/*
 * Drives a horizontally scrolling level-select carousel whose panel is moved by a SpringPanel.
 * When enabled, it hides the textures for 0.1 seconds, centres the panel on the item matching the
 * static currentLevel, then shows them again. Each frame, MoveSprites tilts, pushes back, layers
 * and enables each item by its distance from world x = 0. RandomClick springs to a random item,
 * and Update loads that item's scene once the panel comes within 5 units of the target.
 */
using UnityEngine;
using System.Collections;

public class SubMenuScroll : MonoBehaviour
{
    public float rotationLimit;
    public float zPositionLimit;
    public float rotationExponent;
    public UITexture[] textures;
    public UIGrid grid;
    public UIScrollView scrollView;
    public AudioClip enterClip;
    public static SubMenuScroll Singleton;

    /// <summary>
    /// RandomClick and SetSubMenu use carousel positions as indices into this array, so the order
    /// matches the item order in the grid.
    /// </summary>
    private string[] levelNames = { "menu", "basket_game", "grocery_game", "sandwich_game", "checkout_game", "picnic_game", "puzzle_game" };
    /// <summary>
    /// Static so it outlives scene loads; SetSubMenu strips a "uk_" prefix from it in place.
    /// </summary>
    public static string currentLevel;

    private bool randomLevel;
    private bool hasPlayed;
    private int randomPanel;
    private float loadTarget;

    private SpringPanel springPanel;

    void OnEnable() 
    {
        if (Singleton == null)
        {
            Singleton = this;
        }
        StartCoroutine (WaitAndShow ());
    }
    
    void OnDisable() 
    {
        if (Singleton == this)
        {
            Singleton = null;
        }
    }

    /// <summary>
    /// Hiding first and waiting 0.1 seconds keeps items out of view while the panel springs to the
    /// saved level.
    /// </summary>
    IEnumerator WaitAndShow()
    {
        HideSprites (true);
        yield return new WaitForSeconds(0.1f);
        UnityEngine.Debug.Log ("Wait And Show after Yield");
        SetSubMenu ();
        HideSprites (false);
    }

    IEnumerator WaitAndLoadLevel(float _waitTime) 
    {
        yield return new WaitForSeconds(_waitTime);
        Application.LoadLevel (levelNames [randomPanel]);
    }

    /// <summary>
    /// Redraws while the chosen item is the one already targeted, unless there is only one texture.
    /// With target x = -400, a draw of 2 gives |400 - 400| = 0 and is redrawn, while 3 sets the
    /// target to (-600, y). Update does the loading.
    /// </summary>
    public void RandomClick() 
    {
        if (springPanel == null) 
        {
            springPanel = this.gameObject.GetComponent<SpringPanel>();
        }
        springPanel.enabled = true;
        do 
        {
            randomPanel = Random.Range(0, textures.Length);
        } while(textures.Length > 1 && Mathf.Abs(randomPanel * 200 + this.springPanel.target.x) <= 1f);
        
        this.springPanel.target = new Vector3(randomPanel * -200, this.transform.localPosition.y);
        loadTarget = springPanel.target.x;

        randomLevel = true;
    }

    public void WaitGoToLevel() 
    {
        LightBulb.Singleton.TurnOn ();
        StartCoroutine(WaitAndLoadLevel(0f));
    }

    public void HideSprites(bool _isHidden) 
    {
        for(int i = 0; i < textures.Length; i++) 
        {
            textures[i].enabled = !_isHidden;
        }
    }
    
    /// <summary>
    /// "uk_grocery_game" becomes "grocery_game", index 2, so the target x is -2 * grid.cellWidth.
    /// Unknown or null names leave the panel where it is.
    /// </summary>
    public void SetSubMenu() 
    {
        UnityEngine.Debug.Log ("Set Sub Menu: " + currentLevel);

        if (currentLevel != null) 
        {
            currentLevel = currentLevel.Replace("uk_", string.Empty);
            for (int i = 0; i < levelNames.Length; i++) 
            {
                if (levelNames[i].Equals (currentLevel)) 
                {
                    if (springPanel == null) {
                        springPanel = this.gameObject.GetComponent<SpringPanel> ();
                    }
                    springPanel.enabled = true;
                    this.springPanel.target = new Vector3 (i * -grid.cellWidth, this.transform.localPosition.y);
                    loadTarget = springPanel.target.x;
                    break;
                }
            }
        }
    }

    private void MoveSprites()
    {
        for(int i = 0; i < this.textures.Length; i ++)
        {
            // The Y rotation is (x * 10) raised to rotationExponent, clamped to ±rotationLimit,
            // with x the parent's world x.
            textures [i].transform.parent.rotation = Quaternion.Euler (Vector3.up * Mathf.Clamp (Mathf.Pow (textures [i].transform.parent.position.x * 10, rotationExponent), -rotationLimit, rotationLimit));
            // Z is x², capped at zPositionLimit, so items further from the centre sit further
            // back.
            textures[i].transform.parent.position = new Vector3 (this.textures[i].transform.parent.position.x, this.textures[i].transform.parent.position.y, Mathf.Clamp(Mathf.Pow(- this.textures[i].transform.parent.position.x, 2), 0,zPositionLimit));

            // Counters the panel's local movement so the clip region stays fixed on screen.
            this.gameObject.GetComponent<UIPanel>().clipOffset = new Vector2(-this.transform.localPosition.x,this.transform.localPosition.y);
            
            float distFromZero = Mathf.Abs (0 - this.textures [i].transform.parent.position.x);
                       
            // The sound plays once per arrival within 0.1 of the centre. hasPlayed is cleared only
            // in the 0.1 to 0.2 band, so small jitters don't replay it.
            bool hasAnimCompleted = distFromZero < 0.1f;
            if (hasAnimCompleted && !this.hasPlayed) 
            {
                this.hasPlayed = true;
                audio.PlayOneShot (this.enterClip);
            }
            else if (!hasAnimCompleted && this.hasPlayed && distFromZero < 0.2f && distFromZero > 0.1f) 
            {
                this.hasPlayed = false;
            }

            // Only the centred item accepts clicks and plays its sounds.
            this.textures [i].transform.parent.gameObject.GetComponent<UIButton> ().enabled = hasAnimCompleted;
            this.textures [i].transform.parent.gameObject.GetComponent<SubMenuItem> ().enabled = hasAnimCompleted;
            this.textures [i].transform.parent.gameObject.GetComponent<UIPlaySound> ().enabled = hasAnimCompleted;
            // x = 0.35 gives depth -3, so the item nearest the centre draws on top.
            this.textures [i].depth = -(int)(Mathf.Abs (0 - this.textures [i].transform.parent.position.x) *10);
        }
    }

    void Update() 
    {
        MoveSprites ();
        if (randomLevel) 
        {
            // Loads once the panel is within 5 units of the target, without waiting for the spring
            // to settle, and clears randomLevel so this happens only once.
            if (Mathf.Abs (loadTarget - transform.localPosition.x) < 5) 
            {
                randomLevel = false;
                WaitGoToLevel ();
            }
        }
    }
}
