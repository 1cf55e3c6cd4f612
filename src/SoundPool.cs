using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The clips that the scene gives, found by name.
/// </summary>
public class SoundPool : MonoBehaviour
{
	public List<AudioClip> sounds;

	public static SoundPool Singleton;

	void OnEnable()
	{
		if (Singleton == null)
			Singleton = this;
	}

	void OnDisable()
	{
		if (Singleton == this)
			Singleton = null;
	}

	/// <summary>
	/// Null when no clip has that name.
	/// </summary>
	public AudioClip FindSound(string _name)
	{
		return sounds.Find(x => x.name == _name);
	}
}
