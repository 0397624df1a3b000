using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Downloads the files added to it, one after the other, and hands each parsed file to its
/// callback. A file that fails to download is skipped.
/// </summary>
public class LoadServerAssetsCommand : TypedBaseCommand<LoadServerAssetsCommand>
{
	private readonly List<KeyValuePair<string, Action<string>>> assets = new List<KeyValuePair<string, Action<string>>>();

	/// <summary>
	/// Adds an XML file, parsed as T.
	/// </summary>
	public void AddParsedXml<T>(string url, Action<T> onLoaded)
	{
		assets.Add(new KeyValuePair<string, Action<string>>(url, text => onLoaded(XmlHelper.ParseXml<T>(text))));
	}

	protected override IEnumerator RunInternal()
	{
		foreach (KeyValuePair<string, Action<string>> asset in assets)
		{
			WWWWrapper www = WWWFactory.instance.Create(asset.Key);
			yield return StartCoroutine(www);
			if (string.IsNullOrEmpty(www.error))
			{
				asset.Value(www.text);
			}
			else
			{
				Debug.LogWarning("Could not load " + asset.Key + ": " + www.error);
			}
			www.Dispose();
		}
	}
}
