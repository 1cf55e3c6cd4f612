/*
 * Registers the first enabled bulb as the static Singleton and clears that reference when the bulb
 * is disabled. Every enable starts it off, and TurnOn and TurnOff change the sprite and the glow
 * object together.
 */
using UnityEngine;

public class LightBulb : MonoBehaviour {
    public Sprite onSprite;
    public Sprite offSprite;
    public SpriteRenderer spriteRenderer;
    public GameObject glowObject;


    public static LightBulb Singleton;

    void OnEnable()
    {
        // A later bulb never replaces a bulb that is already registered.
        if (Singleton == null)
        {
            Singleton = this;
        }

        TurnOff();
    }

    void OnDisable()
    {
        if (Singleton == this)
        {
            Singleton = null;
        }
    }

	public void TurnOn () {
        spriteRenderer.sprite = onSprite;
        glowObject.SetActive(true);
    }

    public void TurnOff()
    {
        spriteRenderer.sprite = offSprite;
        glowObject.SetActive(false);
    }
}
