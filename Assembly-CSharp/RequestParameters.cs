using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The named values a game server request sends, in the order they were added.
/// </summary>
public class RequestParameters
{
	private readonly List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

	public void Add(string name, string value)
	{
		parameters.Add(new KeyValuePair<string, string>(name, value));
	}

	public WWWForm ToForm()
	{
		WWWForm form = new WWWForm();
		foreach (KeyValuePair<string, string> parameter in parameters)
			form.AddField(parameter.Key, parameter.Value);
		return form;
	}
}
