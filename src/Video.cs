/*
 * Plays a flipbook by swapping the renderer's main texture through movie_stills, one frame per
 * coroutine run. Update starts a new run only after the previous one sets play back to true, and
 * the sound is assigned and started after the first frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode()]
public class Video : MonoBehaviour
{
	public List<Texture> movie_stills;
	public int fps = 30;
	public bool loop = false;
	public AudioClip Sound;
	
	private int stills;
	private bool play = false;
	
	void Start()
	{
		audio.loop = false;
		play = true;
	}
	
	/// <summary>
	/// Setting sort to true, for example in the inspector, sorts the frames by name once on the
	/// next Update.
	/// </summary>
	public bool sort = false;
	void Update()
	{
		if(sort)
		{
			SortFrames();
			sort = false;
		}
		
		if(fps > 0)
		{
			if(play)
			{
				StartCoroutine(Player());
			}
		}
		else
		{
			Debug.LogError("'fps' must be set to a value greater than 0.");
		}
	}
	
	IEnumerator Player ()
	{
		play = false;
		
		if(loop)
		{
			// At the end of the list, looping rewinds to frame 0 and restarts the sound; otherwise
			// stills steps back to hold the last frame.
			if(stills >= movie_stills.Count)
			{	
				audio.Stop();
		        audio.clip = Sound;
		        audio.Play();
				stills = 0;
			}
		}
		else
		{
			if(stills >= movie_stills.Count)
			{
				audio.Stop();
				stills--;
			}
			
		}
		
		Texture mainTex = movie_stills[stills];
		renderer.material.SetTexture("_MainTex", mainTex);
		stills++;
		
		// Waits 1/(fps*3) seconds, which is 1/90 s at fps 30.
		yield return new WaitForSeconds(1f/(fps*3));
		
		if(!audio.clip && Sound)
	    {
	        audio.clip = Sound;
	        audio.Play();
	    }
		
		play = true;
	}
	
	static System.Comparison<Texture> eq;
	
	public void SortFrames() 
	{
		movie_stills.Sort(
		  delegate(Texture x, Texture y)
		  {
		    // Names compare culture-sensitively, so frame10 sorts before frame2 unless names are
		    // zero-padded.
		    return x.name.CompareTo(y.name);
		  }
		);
	}
}
