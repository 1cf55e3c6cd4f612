/*
 * Alternates the strand between its purple and green sprites every second. A coroutine flips a
 * shared flag, and Update copies the sprite that matches the flag onto the renderer each frame.
 */
using UnityEngine;
using System.Collections;

public class ColorLightStrand : MonoBehaviour
{
    
    public Sprite purpleOn;
    public Sprite greenOn;

    public SpriteRenderer spriteRenderer;

    bool lightColor = false;

    void OnEnable()
    {
        StartCoroutine(ChangeColor());
    }

	void Update ()
    {
        spriteRenderer.sprite = lightColor ? purpleOn : greenOn;        
	}

    IEnumerator ChangeColor()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            lightColor = !lightColor;
        }
    }
}
