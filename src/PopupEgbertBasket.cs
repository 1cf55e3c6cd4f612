/*
 * A character that pops up behind a basket, says one line and ducks back down. Popup lifts
 * basketFront to the Forground sorting layer. The EndPopup trigger starts the line, and a
 * duck-down clip follows after the clip's length. The Hide trigger restores Default layers and
 * deactivates the object, while Show re-enables the mesh.
 */
using UnityEngine;
using System.Collections;

public class PopupEgbertBasket : Character {

	public AudioClip line1;

	public AudioClip popupClip;

	public SkinnedMeshRenderer skinnedMesh;

	public SpriteRenderer basketFront;
	public SpriteRenderer basketContents;

	// Use this for initialization
	void Start () 
	{
		boneAnimation.RegisterUserTriggerDelegate(UserTrigger);
	}

	public void Popup()
	{
		audio.PlayOneShot(popupClip);
		basketFront.sortingLayerName = "Forground";
		PlayAnimation("egbert_menu_pop_up_behind_basket01");
	}

	public void SpeakLine1()
	{
		PlayAnimation("egbert_menu_behind_basket_talking01");
		audio.clip = line1;
		audio.Play();

		StartCoroutine(WaitAndDuckDown(audio.clip.length));
	}

	public void PopupStopEmotting()
	{
		StopEmotting();
		StartCoroutine(DuckAndDisable());
	}

	IEnumerator DuckAndDisable()
	{
		PlayAnimation("egbert_menu_hide_behind_basket01");
		yield return new WaitForSeconds(0.8f);
		// Hides the mesh 0.8 seconds after the hide clip starts, without waiting for the Hide
		// trigger.
		skinnedMesh.enabled = false;
	}

	IEnumerator WaitAndDuckDown(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		PlayAnimation("egbert_menu_hide_behind_basket01");
	}

	void UserTrigger(SmoothMoves.UserTriggerEvent _trigger)
	{
		if(_trigger.tag.Equals("EndPopup"))
		{
			SpeakLine1();
		}
		else if(_trigger.tag.Equals("Hide"))
		{
			basketFront.sortingLayerName = "Default";
			basketContents.sortingLayerName = "Default";
			gameObject.SetActive(false);
		}
		else if(_trigger.tag.Equals("Show"))
		{
			skinnedMesh.enabled = true;
		}
	}
}
