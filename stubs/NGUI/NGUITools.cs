// Stand-in for NGUI's NGUITools: helpers to add children and colliders, find a component up the
// hierarchy, switch and destroy objects, and play interface sounds at the interface volume.
using System.Linq;
using UnityEngine;

public static class NGUITools
{
	/// <summary>The volume of interface sounds, from 0 to 1, kept in PlayerPrefs ("Sound") so that it lasts.</summary>
	public static float soundVolume
	{
		get { return PlayerPrefs.GetFloat("Sound", 1f); }
		set { PlayerPrefs.SetFloat("Sound", value); }
	}

	/// <summary>Makes a copy of the prefab (an empty object when there is none) as an active child of the parent, placed at its origin.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject();
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.layer = parent.layer;
		}
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.SetActive(true);
		return go;
	}

	/// <summary>Gives the object a box collider the size of its widget, so it takes clicks; an object that has a collider keeps it.</summary>
	public static void AddWidgetCollider(GameObject go)
	{
		if (go == null || go.GetComponents<Collider>().Length > 0)
			return;
		BoxCollider box = go.AddComponent<BoxCollider>();
		UIWidget widget = go.GetComponents<UIWidget>().FirstOrDefault();
		if (widget != null)
			box.size = new Vector3(widget.width, widget.height, 0f);
	}

	/// <summary>The first component of the type on the object or its parents, or null.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			T found = t.gameObject.GetComponents<T>().FirstOrDefault();
			if (found != null)
				return found;
		}
		return null;
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
			go.SetActive(state);
	}

	/// <summary>Destroys the object at the end of the frame; a GameObject leaves its parent at once, so layouts no longer count it.</summary>
	public static void Destroy(Object obj)
	{
		if (obj is GameObject go && go)
			go.transform.parent = null;
		Object.Destroy(obj);
	}

	/// <summary>Plays an interface sound at the volume times soundVolume; nothing is heard.</summary>
	public static void PlaySound(AudioClip clip, float volume)
	{
	}
}
