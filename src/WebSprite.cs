using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A picture loaded from a URL into the UI2DSprite on the same object.
/// </summary>
public class WebSprite : MonoBehaviour
{
	static Dictionary<string, Sprite> cache = new Dictionary<string, Sprite>();

	/// <summary>
	/// Keeps the loaded picture for every later WebSprite with the same URL; set before spriteUrl.
	/// </summary>
	public bool putInCache;

	/// <summary>
	/// Starts loading; an empty URL keeps the current picture.
	/// </summary>
	public string spriteUrl
	{
		set
		{
			if (string.IsNullOrEmpty(value))
			{
				return;
			}

			Sprite cached;
			if (cache.TryGetValue(value, out cached))
			{
				GetComponent<UI2DSprite>().sprite2D = cached;
				return;
			}
			StartCoroutine(load(value));
		}
	}

	IEnumerator load(string url)
	{
		WWW www = new WWW(url);
		yield return www;

		if (www.error != null)
		{
			Debug.LogWarning("Picture not loaded: " + url + " " + www.error);
			yield break;
		}

		Texture2D texture = www.texture;
		Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		if (putInCache)
		{
			cache[url] = sprite;
		}
		GetComponent<UI2DSprite>().sprite2D = sprite;
	}
}
