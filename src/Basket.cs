/*
 * Runs a basket that fills with one kind of fruit. Setup loads the front, back and fill sprites
 * for a fruit name. FruitScored advances the fill picture and raises the static OnScored event,
 * and WrongFruit plays a rejection sound. Each frame, Update tells the held fruit whether its name
 * matches this basket. state counts scored fruit up to maxState, and isFull becomes true once
 * state reaches fruitCount.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Basket : MonoBehaviour {
	public delegate void Scored();
	/// <summary>
	/// The event is static, so subscribers hear a score from any Basket instance.
	/// </summary>
	public static event Scored OnScored;

	private const int maxState = 5;
	public string fruitName;
	public int state;
	public int fruitCount;
	public bool isFull;

	public SpriteRenderer frontBasketRenderer;
	public SpriteRenderer backBasketRenderer;
	public SpriteRenderer fruitFillRenderer;
	public Animator animator;

	public List<Sprite> fruitSprites;
	public AudioSource basketAudio;
	public AudioClip congratsSound;
	public AudioClip wrongSound;

	public ParticleSystem particles;
	private bool firstGame = true;

	public PickFruit currentFruit;
	public float distance;
	public Vector3 startingPosition;

	public Vector3 BasketPosition()
	{
		// startingPosition is an offset added to the world position; for example (1,0,0) plus
		// (0,2,0) gives (1,2,0).
		return transform.position + startingPosition;
	}

	void Update()
	{	if(currentFruit != null && currentFruit.canDrop){
			// The second argument is true only when the fruit's name equals this basket's
			// fruitName.
			currentFruit.HoverBasket(true, fruitName == currentFruit.fruitName);
		}
	}
	public void Setup(string _fruitName){
		fruitName = _fruitName;
		state = 0;
		isFull = false;
		if(fruitSprites.Count > 0){
			for(int i = 0; i < fruitSprites.Count; ++i){
				// Unloads the previous fruit's fill sprites before the new fruit's sprites are
				// loaded.
				Resources.UnloadAsset(fruitSprites[i]);
			}
			fruitSprites.Clear();
		}
		try{
			frontBasketRenderer.sprite = SpriteLoader.GetSprite("PickFood/", fruitName + "_basket_front");
			backBasketRenderer.sprite = SpriteLoader.GetSprite("PickFood/", fruitName + "_basket_back");
			fruitSprites = SpriteLoader.GetSpritesContaining("PickFood/",fruitName +  "_fill_state");
			// Sorting by name puts the fill states in order, so in FruitScored state 1 shows the
			// first sprite. Sprites with null names sort first.
			fruitSprites.Sort (
				delegate(Sprite x, Sprite y)
				{
					if (x.name == null && y.name == null) return 0;
					else if (x.name == null) return -1;
					else if (y.name == null) return 1;
					else return x.name.CompareTo(y.name);
				}
			);
			fruitFillRenderer.enabled = true;
			fruitFillRenderer.sprite = fruitSprites.Find(x => x.name.Contains("3"));
			// Only the first Setup leaves the fill showing; later setups hide it until a fruit is
			// scored.
			if(!firstGame)
				HideFruit();
			firstGame = false;
		}catch{
			Debug.LogError("Error in loading Basket");
		}
	}

	public void HideFruit(){
		fruitFillRenderer.enabled = false;
	}
	public void FruitScored(){
		fruitFillRenderer.enabled = true;
		state++;
		// Caps state at 5, so a sixth score shows index 4 again. fruitSprites must hold at least
		// as many sprites as state.
		if(state >= maxState) state = maxState;
		// With fruitCount at 0 or below, the first score already marks the basket full.
		if(state >= fruitCount){
			isFull = true;
		}
		fruitFillRenderer.sprite = fruitSprites[state-1];
		StartCoroutine (Congrats ());

	}
	IEnumerator Congrats(){
		if(particles != null)
		     particles.Play ();
		if(OnScored != null)
			OnScored();
		basketAudio.clip = congratsSound;
		basketAudio.Stop ();
		basketAudio.Play ();
		transform.localScale = new Vector3 (1.2f, 1.2f, 1f);
		// Keeps the basket scaled to 1.2 for the length of the congrats clip, then sets it back to
		// 1.
		yield return new WaitForSeconds (basketAudio.clip.length);
		transform.localScale = new Vector3 (1f, 1f, 1f);
	}

	public void WrongFruit(){
		basketAudio.clip = wrongSound;
		// Starts only when the source is silent, so repeated wrong drops do not restart the sound.
		if(!basketAudio.isPlaying){
			basketAudio.Stop();
			basketAudio.Play ();
		}
	}
	private void PlaceSprites(string fruitName){
		Transform backBasket = backBasketRenderer.transform;
		Transform fruitFill = fruitFillRenderer.transform;
		// "orange" gets lower back and fill heights (0.9 and 1.2) than any other fruit (1.2 and
		// 1.6); x and z keep their current values.
		switch(fruitName){
		case "orange":
			backBasketRenderer.transform.localPosition = new Vector3(backBasket.localPosition.x, 0.9f, backBasket.localPosition.z);
			fruitFillRenderer.transform.localPosition = new Vector3(fruitFill.localPosition.x, 1.2f, fruitFill.localPosition.z);
			break;
		default:
			backBasketRenderer.transform.localPosition = new Vector3(backBasket.localPosition.x, 1.2f, backBasket.localPosition.z);
			fruitFillRenderer.transform.localPosition = new Vector3(fruitFill.localPosition.x, 1.6f, fruitFill.localPosition.z);
			break;
		}
	}

}
