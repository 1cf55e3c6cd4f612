/*
 * Drives the register screen sprite: whenever OwlCheckout raises OnRegister with a scanned food,
 * it shows that food's pixel sprite at one position for one second, then switches back to the
 * checkout text sprite at another position. Sprites are picked from the lists by a substring of
 * their asset names.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ComputerScreen : MonoBehaviour
{
	public List<Sprite> textSprites;
	public List<Sprite> pixelSprites; 
	public SpriteRenderer computerSprite;
	
	private bool changeTexture = true;
	
	private Vector3 defaultPos = new Vector3(0.83f, -0.71f, 0);
	private Vector3 checkoutPos = new Vector3(0.1f, -0.05f, 0);
	
	public static ComputerScreen Singleton;
	
	void OnEnable()
	{
        OwlCheckout.OnRegister += Register;
		      	
		computerSprite.transform.localPosition = checkoutPos;
	}
	
    public void Register(string _foodName)
    {
        // Stopping any earlier display first means a new scan restarts the one-second timer,
        // instead of an older coroutine switching the screen back early.
        StopAllCoroutines();
        try
        {
    		StartCoroutine(ShowTextFood(_foodName));
        }
        catch
        {

        }
    }
    
	private IEnumerator ShowTextFood(string _foodName)
	{
        changeTexture = false;
        computerSprite.transform.localPosition = defaultPos;
		// List.Find returns null when no sprite name contains the text, which leaves the renderer
		// blank for that second.
		computerSprite.sprite = pixelSprites.Find(x => x.name.Contains("pixel_"+_foodName));
		yield return new WaitForSeconds(1);
		computerSprite.transform.localPosition = checkoutPos;
		computerSprite.sprite = textSprites.Find(x => x.name.Contains("text_checkout"));
		changeTexture = true;
	}
}
