using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads sprites by folder and name from Resources.
/// </summary>
public static class SpriteLoader
{
	public static Sprite GetSprite(string _folder, string _name)
	{
		return Resources.Load<Sprite>(_folder + _name);
	}

	public static List<Sprite> GetSpritesContaining(string _folder, string _part)
	{
		List<Sprite> sprites = new List<Sprite>(Resources.LoadAll<Sprite>(_folder));
		return sprites.FindAll(x => x.name.Contains(_part));
	}
}
