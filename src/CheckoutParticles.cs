/*
 * Plays its clip once when spawned and destroys its own game object one second later.
 */
using UnityEngine;
using System.Collections;

public class CheckoutParticles : MonoBehaviour 
{
	public AudioClip audioClip;
	
	void Start() 
	{
		StartCoroutine(WaitAndDestroy());
	}
	
	private IEnumerator WaitAndDestroy()
	{
		audio.PlayOneShot(audioClip);
		yield return new WaitForSeconds(1f);
		Destroy(gameObject);
	}
}
