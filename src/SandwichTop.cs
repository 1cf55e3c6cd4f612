/*
 * Controls the top bread slice, which other code reaches through the static Singleton. It swaps
 * its sprite once after each new bread, the first time it is held or wrapped. It raises
 * OnSandwichDrop when dropped and pulses a glow above itself while the glow is enabled.
 */
using UnityEngine;

public class SandwichTop : TouchItem 
{
	public delegate void 	SandwichDrop ();
	public static event 	SandwichDrop OnSandwichDrop;

	public string breadName;
	public bool newTop;

	public SpriteRenderer 	glowSprite;
	public float			glowSpeed;
	public float 			startGlowScale;
	public float			additionalGlowScale;
	public float			followDistance;

	public static SandwichTop Singleton;

	void Start ()
	{
	}

	void OnEnable ()
	{
		if (Singleton == null) { Singleton = this; }
	}

	void OnDisable ()
	{
		if (Singleton == this) { Singleton = null; }
	}

	void Update ()
	{
		if (glowSprite.enabled)
		{
			// PingPong keeps the y scale between startGlowScale and startGlowScale +
			// additionalGlowScale. With 1 and 0.5 at glowSpeed 1, the scale is 1.5 at 0.5 s and
			// back to 1 at 1 s.
			float scaleGlow = startGlowScale + Mathf.PingPong (Time.time * glowSpeed, additionalGlowScale);
			glowSprite.transform.localScale = new Vector3(1, scaleGlow);
			glowSprite.transform.position = transform.position + (Vector3.up * followDistance);
		}
	}

	public void CanPlace ()
	{
		glowSprite.enabled = true;
		canGrab = true;
		canMove = true;
	}

	public void TopBread ()
	{
		if (newTop)
		{
			newTop = false;
			if (breadName == "wheat")
			{
				spriteRenderer.sprite = SpritePool.Singleton.GetSprite(breadName + "_top");
			}
			else
			{
				spriteRenderer.sprite = SpritePool.Singleton.GetSprite(breadName + "_top_down");
			}
		}
	}

	public override void OnHold ()
	{
		TopBread();
		Shake();
	}

	public override void OnDrop ()
	{
		if (OnSandwichDrop != null) { OnSandwichDrop(); }
	}

	public override void OnIdle () { }

	public override void OnTouch () { }

}
