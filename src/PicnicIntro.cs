/*
 * Menu character who speaks voice lines with matching animations. Each SpeakLine method sets the
 * clip, then Speak chooses a path. If the turn-idle animation is playing, Talking starts at once.
 * Otherwise the to-talk animation runs, and its "ToTalking" trigger calls Talking. Talking plays
 * the clip and, after the clip's length, moves to either the turn-idle or the talk-to-idle
 * animation. The "ToIdle" trigger then returns to Idle. Touches trigger a hello line when this is
 * allowed.
 */
using UnityEngine;
using System.Collections;

public class PicnicIntro : Character
{
    public AudioClip line1;
    public AudioClip line2;
    public AudioClip line3;
    public AudioClip line4;
    public AudioClip helloClip;
    public AudioClip blinkSound;
    public AudioClip letsGoClip;

    /// <summary>
    /// Decides which animation Talking returns to: turn-idle when true, talk-to-idle when false.
    /// </summary>
    public bool turnIdle;

    /// <summary>
    /// Can be cleared from outside to stop touches from triggering the hello line.
    /// </summary>
    public bool canHelloTouch = true;

    /// <summary>
    /// Set by Talking and by the TurnTalking trigger just before it is handed to a wait coroutine.
    /// </summary>
    private float waitTime;

    void Start()
    {
        // Without this registration the ToTalking, TurnTalking, ToIdle and Blink tags would do
        // nothing.
        boneAnimation.RegisterUserTriggerDelegate(UserTrigger);
    }

    void OnEnable()
    {
        Idle();
    }

    void Speak()
    {
        if (boneAnimation.IsPlaying("poppy_menu_turn_idle01"))
        {
            Talking();
        }
        else
        {
            PlayAnimation(toTalkAnimation);
        }
    }

    public void SpeakLine1()
    {
        audio.clip = line1;
        Speak();
    }

    public void SpeakLine2()
    {
        audio.clip = line2;
        Speak();
    }

    public void SpeakLine3()
    {
        audio.clip = line3;
        Speak();
    }

    public void SpeakLine4()
    {
        audio.clip = line4;
        Speak();
    }

    public void SpeakLetsGo()
    {
        StartCoroutine(LetsGo());
    }

    IEnumerator LetsGo()
    {
        PlayAnimation(talkToIdleAnimation);
        // The 0.4 s delay lets the talk-to-idle animation run before the voice starts.
        yield return new WaitForSeconds(0.4f);
        audio.clip = letsGoClip;

        // If another clip is still playing, nothing is started, but the clip has already been
        // replaced.
        if (!audio.isPlaying)
        {
            audio.Play();
            PlayAnimation(idleTalking);
            // Returns to idle 0.3 s before the clip ends. For example, a 2.0 s clip goes back to
            // idle after 1.7 s.
            StartCoroutine(WaitIdle(audio.clip.length - 0.3f));
        }
    }

    public override void Touched()
    {
        Debug.Log("Touched");
        // Says hello only when hello touches are allowed, the touch animation is not playing and
        // the base class CanTouch check passes.
        if (canHelloTouch && !boneAnimation.IsPlaying(touchAnimation) && CanTouch())
        {
            SayHello();
        }
    }

    void SayHello()
    {
        audio.clip = helloClip;

        if (!audio.isPlaying)
        {
            Debug.Log("Say Hello");
            audio.Play();
            PlayAnimation(idleTalking);
            // Returns to idle 0.4 s early. For example, a 1.5 s hello clip returns to idle after
            // 1.1 s.
            StartCoroutine(WaitIdle(audio.clip.length - 0.4f));
        }
    }

    IEnumerator WaitIdle(float _waitTime)
    {
        yield return new WaitForSeconds(_waitTime);
        PlayAnimation(idleAnimation);
    }

    IEnumerator WaitToIdle(float _waitTime)
    {
        yield return new WaitForSeconds(_waitTime);
        PlayAnimation(talkToIdleAnimation);
    }

    IEnumerator WaitToTurnIdle(float _waitTime)
    {
        yield return new WaitForSeconds(_waitTime);
        PlayAnimation("poppy_menu_turn_idle01");
    }

    void Talking()
    {
        audio.Play();
        // The wait equals the full clip length, so the next animation starts as the line ends.
        waitTime = audio.clip.length;
        PlayAnimation(talkAnimation);

        if (turnIdle)
            StartCoroutine(WaitToTurnIdle(waitTime));
        else
            StartCoroutine(WaitToIdle(waitTime));
    }

    void UserTrigger(SmoothMoves.UserTriggerEvent _trigger)
    {
        if (_trigger.tag.Equals("ToTalking"))
        {
            Talking();
        }
        else if (_trigger.tag.Equals("TurnTalking"))
        {
            audio.Play();
            // Ends 0.1 s before the clip ends.
            waitTime = audio.clip.length - 0.1f;
            PlayAnimation(talkAnimation);
            StartCoroutine(WaitToTurnIdle(waitTime));
        }
        else if (_trigger.tag.Equals("ToIdle"))
        {
            Idle();
        }
        else if (_trigger.tag.Equals("Blink"))
        {
            // PlayOneShot adds the blink sound without replacing the current clip or stopping it.
            audio.PlayOneShot(blinkSound);
        }
    }
}
