// Stand-in for the NGUI widgets that the scripts use: buttons that can be switched off, labels,
// textures, grid, scroll view, panel, a spring that moves a panel to its target, click sounds,
// tweens. Nothing is drawn; a click is the host's OnPress/OnClick messages.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int depth;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UITexture : UIWidget { }

public class UI2DSprite : UIWidget { }

public class UIButton : MonoBehaviour
{
    bool buttonEnabled = true;

    /// <summary>Switching the button off also switches off its collider, so it takes no click.</summary>
    public bool isEnabled
    {
        get { return buttonEnabled && enabled; }
        set
        {
            buttonEnabled = value;
            if (collider != null) collider.enabled = value;
            if (collider2D != null) collider2D.enabled = value;
        }
    }
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
}

/// <summary>The pointer dragged sideways moves the panel; let go, it springs to the nearest cell
/// of its grid.</summary>
public class UIScrollView : MonoBehaviour
{
    bool dragging;
    float lastX;

    void Update()
    {
        float x = Input.mousePosition.x;
        if (Input.GetMouseButtonDown(0))
        {
            dragging = true;
        }
        else if (dragging && Input.GetMouseButton(0))
        {
            Vector3 local = transform.localPosition;
            transform.localPosition = new Vector3(local.x + (x - lastX) / transform.parent.lossyScale.x, local.y, local.z);
        }
        else if (dragging)
        {
            dragging = false;
            float cell = 0;
            foreach (Transform child in transform)
            {
                UIGrid grid = child.GetComponent<UIGrid>();
                if (grid != null) cell = grid.cellWidth;
            }
            SpringPanel spring = GetComponent<SpringPanel>();
            if (cell > 0 && spring != null)
            {
                spring.target = new Vector3((float)System.Math.Round(transform.localPosition.x / cell) * cell, transform.localPosition.y);
                spring.enabled = true;
            }
        }
        lastX = x;
    }
}

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
}

/// <summary>Moves its object's local position toward target while enabled, then switches off.</summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    void Update()
    {
        Vector3 position = transform.localPosition;
        if (Vector3.Distance(position, target) < 0.5f)
        {
            transform.localPosition = target;
            enabled = false;
            return;
        }
        transform.localPosition = Vector3.Lerp(position, target, strength * Time.deltaTime);
    }
}

public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;

    void OnClick()
    {
        if (enabled) NGUITools.PlaySound(audioClip);
    }
}

public class UITweener : MonoBehaviour
{
    public void Play(bool _forward)
    {
        enabled = true;
        Engine.Print("[tween] " + name + " plays " + (_forward ? "forward" : "in reverse"));
    }

    public void ResetToBeginning() { }
}

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;

    public void Play(bool _forward)
    {
        UITweener tweener = tweenTarget.GetComponent<UITweener>();
        if (tweener != null) tweener.Play(_forward);
    }
}

public static class NGUITools
{
    /// <summary>Both ends inclusive.</summary>
    public static int RandomRange(int min, int max)
    {
        return min == max ? min : Random.Range(min, max + 1);
    }

    public static void PlaySound(AudioClip clip)
    {
        if (clip != null) Engine.Print("[audio] UI plays " + clip.name);
    }
}
