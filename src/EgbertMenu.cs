/*
 * Runs the menu character who pops up behind a bush or a tree and hides again. RandomAnimation
 * hides him, waits a random time, then places him at one of two positions and plays that spot's
 * pop-up animation. User triggers fired by the bone animations move him from start to idle, then
 * to a possible hide, and back into RandomAnimation. A tap on his own collider plays a laugh and
 * the touch animation for whichever spot he is at. StopAnimating hides him and stops every
 * coroutine, and ResetEgbert restarts the cycle.
 */
using UnityEngine;
using System.Collections;

public class EgbertMenu : MonoBehaviour {

    public float minTime;
    public float maxTime;

    public SkinnedMeshRenderer meshRenderer;
    public SmoothMoves.BoneAnimation boneAnimation;
    

    /// <summary>
    /// Each entry pairs a world position with the pop-up animation played there: index 0 is the
    /// bush and index 1 is the tree.
    /// </summary>
    EgbertAnimation[] egbertAnimations = new EgbertAnimation[]
    {
        new EgbertAnimation(new Vector3(-1.066f, -0.236f, 0f) ,"egbert_menu_pop_up_behind_bush01"),
        new EgbertAnimation(new Vector3(0.848f, -0.27f, 0f),"egbert_menu_pop_up_behind_tree01")
    };

    public AudioClip popupLeft;
    public AudioClip popupRight;

    public AudioClip egbertLaugh;

    // Use this for initialization
    void Start()
    {
        if (meshRenderer == null)
        {
            meshRenderer = gameObject.GetComponent<SkinnedMeshRenderer>();
        }

        // The trigger delegate must be registered before any animation plays, or the
        // "Start"/"Idle"/"Hide" tags would go unhandled and the cycle would stall.
        boneAnimation.RegisterUserTriggerDelegate(UserTrigger);
        meshRenderer.enabled = false;
        ResetEgbert();
    }
    // Update is called once per frame
    void Update()
    {
        // Tap detection needs both a Collider2D and a Rigidbody2D on this object. Without them,
        // taps are ignored.
        if (collider2D != null && rigidbody2D != null)
        {
            Collider2D touchedCollider;
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            touchedCollider = Physics2D.OverlapPoint(pos);

            // Reacts only when the collider found at the pointer belongs to this object, not to
            // something else in front of it.
            if (touchedCollider != null && touchedCollider.transform.Equals(transform))
            {
                // Any active touch counts, not just a new one, so a held finger can call
                // EgbertHide on every frame.
                if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
                {
                    EgbertHide();
                }
            }
        }
    }

    void EgbertHide()
    {
        PlaySound(egbertLaugh);

        // Picks the bush or tree touch animation from whatever location animation is playing. If
        // none is playing, only the laugh is heard.
        if (boneAnimation.IsPlaying("egbert_menu_behind_bush_idle01") ||
            boneAnimation.IsPlaying("egbert_menu_hide_behind_bush01") ||
            boneAnimation.IsPlaying("egbert_menu_pop_up_behind_bush01")
            )
        {
            boneAnimation.Play("egbert_behind_bush_touch01");
        }
        else if (boneAnimation.IsPlaying("egbert_menu_behind_tree_idle01") ||
            boneAnimation.IsPlaying("egbert_menu_hide_behind_tree01") ||
            boneAnimation.IsPlaying("egbert_menu_pop_up_behind_tree01")
            )
        {
            boneAnimation.Play("egbert_behind_tree_touch01");
        }
    }

    public void StopAnimating()
    {
        meshRenderer.enabled = false;
        boneAnimation.Stop();
        StopAllCoroutines();
    }

    public void ResetEgbert()
    {
        StartCoroutine(RandomAnimation());
    }

    void UserTrigger(SmoothMoves.UserTriggerEvent _trigger)
    {
        if (_trigger.tag.Equals("Hide"))
        {
            StartCoroutine(RandomAnimation());
        }
        else if (_trigger.tag.Equals("IdleTree"))
        {
            // Integer Random.Range excludes its upper bound and returns -1, 0 or 1. So each
            // IdleTree trigger starts hiding in about one case in three.
            if (Random.Range(-1, 2) > 0)
            {
                boneAnimation.Play("egbert_menu_hide_behind_tree01");
            }
        }
        else if (_trigger.tag.Equals("IdleBush"))
        {
            if (Random.Range(-1, 2) > 0)
            {
                boneAnimation.Play("egbert_menu_hide_behind_bush01");
            }
        }
        else if (_trigger.tag.Equals("StartBush"))
        {
            PlaySound(popupLeft);
            boneAnimation.Play("egbert_menu_behind_bush_idle01");
        }
        else if (_trigger.tag.Equals("StartTree"))
        {
            PlaySound(popupRight);
            boneAnimation.Play("egbert_menu_behind_tree_idle01");
        }
    }

    IEnumerator RandomAnimation()
    {
        // Stops the animation and hides the mesh before the wait, so nothing is visible during the
        // random pause.
        boneAnimation.Stop();
        meshRenderer.enabled = false;
        // The float overload can return any value between the bounds. For example, minTime 2 and
        // maxTime 5 gives a wait somewhere from 2 to 5 s.
        yield return new WaitForSeconds(Random.Range(minTime, maxTime));
        // The integer range has an exclusive maximum, so the index is 0 or 1 here.
        EgbertAnimation current = egbertAnimations[Random.Range(0, egbertAnimations.Length)];
        transform.position = current.position;
        boneAnimation.Play(current.animationName);
        meshRenderer.enabled = true;
    }

    void PlaySound(AudioClip _clip)
    {
        // The clip is replaced every time, but Play is called only when the source is idle.
        audio.clip = _clip;
        if (!audio.isPlaying)
        {
            audio.Play();
        }
    }
}

/// <summary>
/// Holds one pop-up choice: a position and the animation name to play there. The no-argument
/// constructor gives the zero vector and an empty name.
/// </summary>
public class EgbertAnimation
{
    public Vector3 position;
    public string animationName;

    public EgbertAnimation()
    {
        position = Vector3.zero;
        animationName = string.Empty;
    }

    public EgbertAnimation(Vector3 _position, string _animationName)
    {
        position = _position;
        animationName = _animationName;
    }
}
