using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads images from URLs for the interface. Each load is kept under an owner, so Remove drops
/// every load of an owner that goes away before its image arrives. Loaded images are kept by URL
/// until PurgeAll.
/// </summary>
public class ImageLoader : MonoBehaviour
{
	public enum Flags
	{
		None,
		PixelPerfect,
		SetActive
	}

	public delegate void TextureCallback(string url, Texture2D texture);

	private class PendingLoad
	{
		public object owner;
		public string url;
		public TextureCallback callback;
	}

	private static ImageLoader _instance;

	private readonly List<PendingLoad> loads = new List<PendingLoad>();
	private readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

	/// <summary>
	/// Created on first use on an object of its own that outlives scene loads.
	/// </summary>
	public static ImageLoader instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("ImageLoader");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<ImageLoader>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Shows the image on the texture once it is in. SetActive also turns the texture's object on
	/// then; PixelPerfect sizes the texture to the image.
	/// </summary>
	public void Load(object owner, string url, UITexture target, Flags flags = Flags.None)
	{
		Load(owner, url, delegate(string loadedUrl, Texture2D texture)
		{
			target.mainTexture = texture;
			if (flags == Flags.PixelPerfect)
			{
				target.width = texture.width;
				target.height = texture.height;
			}
			else if (flags == Flags.SetActive)
			{
				target.gameObject.SetActive(true);
			}
		});
	}

	/// <summary>
	/// Shows the loading animation on the streamed texture until the image replaces it.
	/// </summary>
	public void Load(object owner, string url, GUIStreamedTexture target, Flags flags)
	{
		target.ShowLoadingAnimation();
		Load(owner, url, delegate(string loadedUrl, Texture2D texture)
		{
			target.ReplaceLoadingWithStreamedImage(texture);
			if (flags == Flags.PixelPerfect)
			{
				target.baseTexture.width = texture.width;
				target.baseTexture.height = texture.height;
			}
			else if (flags == Flags.SetActive)
			{
				target.gameObject.SetActive(true);
			}
		});
	}

	/// <summary>
	/// Calls back with the image once it is in; an image already loaded calls back at once. A
	/// load that fails calls nothing.
	/// </summary>
	public void Load(object owner, string url, TextureCallback callback)
	{
		if (string.IsNullOrEmpty(url))
		{
			return;
		}
		Texture2D texture;
		if (textures.TryGetValue(url, out texture))
		{
			callback(url, texture);
			return;
		}
		PendingLoad load = new PendingLoad { owner = owner, url = url, callback = callback };
		loads.Add(load);
		StartCoroutine(Fetch(load));
	}

	public void Remove(object owner)
	{
		loads.RemoveAll(load => load.owner == owner);
	}

	/// <summary>
	/// Forgets every loaded image; loads still under way go on.
	/// </summary>
	public void PurgeAll()
	{
		textures.Clear();
	}

	private IEnumerator Fetch(PendingLoad load)
	{
		WWWWrapper www = WWWFactory.instance.Create(load.url);
		yield return www;
		bool failed = !string.IsNullOrEmpty(www.error);
		www.Dispose();
		// A load removed while under way, or one that failed, ends here without a callback.
		if (!loads.Remove(load) || failed)
		{
			yield break;
		}
		Texture2D texture;
		if (!textures.TryGetValue(load.url, out texture))
		{
			texture = new Texture2D(1, 1);
			textures[load.url] = texture;
		}
		load.callback(load.url, texture);
	}
}
