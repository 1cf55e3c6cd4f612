using UnityEngine;
using System.Collections;

public class Sounds : MonoBehaviour
{
	/// <summary>
	/// Plays the source's clip and jumps back to _start each time it reaches _end.
	/// </summary>
	public IEnumerator Loop(AudioSource _source, float _start, float _end)
	{
		_source.Play();
		while (true)
		{
			if (_source.time >= _end)
				_source.time = _start;
			yield return null;
		}
	}
}
