/*
 * Runs the character who holds up food in the sandwich game. Start moves the scene object
 * "ZuzuButton" into the hand bone and hides it. SwitchCategory stores the category, shows the
 * button and starts a holding animation. ToHold or the "SwitchFood" trigger swaps the held texture
 * to match the category. Named triggers in the bone animations then drive the rest: showing and
 * hiding bones, voice lines picked from SoundPool by previousCategory, returning to idle and
 * finishing the wrap.
 */
using UnityEngine;
using System.Collections;

public class ZuzuSandwich : Character {

    /// <summary>
    /// Overwritten in Start by looking up the hand bone path, so any value set in the inspector is
    /// replaced.
    /// </summary>
    public Transform holdingTransform;
    public AudioClip sandwichLine1;
    /// <summary>
    /// Hidden in the inspector. Its value chooses the voice clip "zuzu_sandwich_" plus the
    /// category.
    /// </summary>
    [HideInInspector]
    public string previousCategory;

    /// <summary>
    /// Once true, every later ToHoldTalk trigger skips its voice line, whatever the category.
    /// </summary>
    bool playedVegetable;
    string currentCategory;

    GameObject button;
	// Use this for initialization
	void Start () {

        holdingTransform = transform.Find("Root/right arm/right hand/holding object");
        button = GameObject.Find("ZuzuButton");
        // Reparents the button and then zeroes its local position so it sits exactly at the hand
        // and follows it.
        button.transform.parent = holdingTransform;
        button.transform.localPosition = Vector3.zero;
        button.SetActive(false);
        
        boneAnimation.RegisterUserTriggerDelegate(UserTrigger);
        // The placeholder sandwich stays hidden until the HideSandwich trigger shows it.
        boneAnimation.HideBone("sandwich placeholder", true);
	}

    public override void Win()
    {
        PlayAnimation("zuzu_sandwich_holding_to_Idle01");
    }

    public void SwitchCategory(string _currentCategory)
    {
        currentCategory = _currentCategory;
        
        if(button != null)
            button.SetActive(true);

        // While already holding, the holding-to-holding transition runs and its SwitchFood trigger
        // changes the texture. Otherwise ToHold swaps the texture straight away.
        if (boneAnimation.IsPlaying("zuzu_sandwich_holding01"))
        {
            PlayAnimation("zuzu_sandwich_holding_to_holding01");
        }
        else
        {
            ToHold();
        }
    }

    public void ToIdle()
    {
        if (button != null)
            button.SetActive(false);

        PlayAnimation("zuzu_sandwich_holding_to_Idle01");

        
    }

    void ToHold()
    {
        // Any category containing "sandwich" shows the wrapped roll. Others build a name, for
        // example "lettuce" gives "holding_lettuce01".
        if (currentCategory.Contains("sandwich"))
        {
            // Replaces the "holding_bread01" image in the atlas with the chosen image for this
            // animation.
            boneAnimation.SwapTexture("zuzu_sandwich_Atlas", "holding_bread01", "zuzu_sandwich_Atlas", "wrapped_roll_sandwich01");
        }
        else
        {
            boneAnimation.SwapTexture("zuzu_sandwich_Atlas", "holding_bread01", "zuzu_sandwich_Atlas", "holding_" + currentCategory + "01");
        }
        PlayAnimation("zuzu_sandwich_idle_to_holding01");
        
    }

    public void Wrap()
    {
        PlayAnimation("zuzu_sandwich_wrap01");
    }

    public void SaySandwichLine1()
    {
        audio.clip = sandwichLine1;
        audio.Play();

        boneAnimation.Play(idleTalking);
        // After the clip's full length, WaitTalkIdle returns to idle and sets canPlay back to
        // true.
        StartCoroutine(WaitTalkIdle(audio.clip.length));
    }

    IEnumerator WaitTalkIdle(float _waitTime)
    {
        yield return new WaitForSeconds(_waitTime);
        PlayAnimation(idleAnimation);
        GameManager.canPlay = true;
    }

    IEnumerator WaitHold(float _waitTime)
    {
        yield return new WaitForSeconds(_waitTime);
        PlayAnimation("zuzu_sandwich_holding01");
    }

    IEnumerator WaitToHold(float _waitTime)
    {
        yield return new WaitForSeconds(_waitTime);
        ToHold();
    }

    /// <summary>
    /// Each tag is tested separately. Since one event has one tag, at most one branch matches.
    /// </summary>
    void UserTrigger(SmoothMoves.UserTriggerEvent _trigger)
    {
        if (_trigger.tag.Equals("ShowFood"))
        {
            boneAnimation.HideBone("holding object", false);
        }

        if (_trigger.tag.Equals("HideFood"))
        {
            boneAnimation.HideBone("holding object", true);
        }

        if (_trigger.tag.Equals("ToHold"))
        {
            PlayAnimation("zuzu_sandwich_holding01");
        }

        if (_trigger.tag.Equals("ToTransitionIdle"))
        {
            PlayAnimation("zuzu_sandwich_holding_to_Idle01");
        }

        if (_trigger.tag.Equals("ToIdle"))
        {
            PlayAnimation("zuzu_sandwich_idle01");
        }

        if (_trigger.tag.Equals("SwitchFood"))
        {
            string nextTexture = "holding_" + currentCategory + "01";
            // Only the exact category "sandwich" uses the wrapped roll here.
            if (currentCategory.Equals("sandwich"))
            {
                Debug.Log("SANDIWCH ITEM");
                nextTexture = "wrapped_roll_sandwich01";
            }
            // Unlike ToHold, this changes only the "holding object" bone's texture.
            boneAnimation.SwapBoneTexture("holding object", "zuzu_sandwich_Atlas", "holding_bread01", "zuzu_sandwich_Atlas", nextTexture);
        }



        if (_trigger.tag.Equals("ToHoldTalk"))
        {
            PlayAnimation("zuzu_sandwich_holdingTalking01");
            // FindSound may return null. Then, or once playedVegetable is set, the holding
            // animation resumes after a fixed 1 s.
            audio.clip = SoundPool.Singleton.FindSound("zuzu_sandwich_"+previousCategory);

            if (audio.clip != null && !playedVegetable)
            {
                // Only a "lettuce" line sets the flag, which silences all later holding lines.
                if (previousCategory == "lettuce")
                {
                    playedVegetable = true;
                }
                audio.Play();
                StartCoroutine(WaitHold(audio.clip.length));
            }
            else
            {
                StartCoroutine(WaitHold(1f));
            }
        }

        if (_trigger.tag.Equals("ToIdleTalk"))
        {
            PlayAnimation("zuzu_sandwich_idleTalking01");
            audio.clip = SoundPool.Singleton.FindSound("zuzu_sandwich_" + previousCategory);

            if (audio.clip != null)
            {
                audio.Play();
                StartCoroutine(WaitTalkIdle(audio.clip.length));
            }
            else
            {
                // With no clip, the character goes back to idle and play is re-enabled without a
                // timed wait.
                StartCoroutine(WaitTalkIdle(0));
            }
        }

        if (_trigger.tag.Equals("HideSandwich"))
        {
            boneAnimation.HideBone("sandwich placeholder", false);
            // Shows the placeholder bone and tells the SandwichManager singleton to hide its own
            // sandwich.
            SandwichManager.Singleton.HideSandwich();
        }

        if (_trigger.tag.Equals("FinishWrap"))
        {
            // Stops the animation, hides both wrap bones and then returns to Idle.
            boneAnimation.Stop();
            boneAnimation.HideBone("wrap back", true);
            boneAnimation.HideBone("wrap front", true);
            Idle();
        }
    }

    
}
