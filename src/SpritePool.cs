using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The sprites that the scene gives, found by name.
/// </summary>
public class SpritePool : MonoBehaviour
{
	public List<Sprite> sprites;

	public static SpritePool Singleton;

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
	/// Null when no sprite has that name.
	/// </summary>
	public Sprite GetSprite(string _name)
	{
		return sprites.Find(x => x.name == _name);
	}
}
