/*
 * Keeps one shared loader: CreateSharedMultiLoader makes it on first use and shows its spinner,
 * and DestroySharedMultiLoader destroys it and clears the reference so the next call builds a new
 * one. Create starts every loader with its spinner child inactive.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The loading overlay: its spinner shows once Show is called. One shared loader can stand
/// across commands.
/// </summary>
public class MultiLoader : MonoBehaviour
{
	private static MultiLoader sharedLoader;

	public GameObject spinner;

	public static MultiLoader Create()
	{
		MultiLoader loader = new GameObject("MultiLoader").AddComponent<MultiLoader>();
		loader.spinner = new GameObject("Spinner");
		loader.spinner.transform.parent = loader.transform;
		loader.spinner.SetActive(false);
		return loader;
	}

	public static void CreateSharedMultiLoader()
	{
		if (sharedLoader == null)
			sharedLoader = Create();
		sharedLoader.Show();
	}

	public static void DestroySharedMultiLoader()
	{
		if (sharedLoader != null)
			sharedLoader.Destroy();
		sharedLoader = null;
	}

	public void Show()
	{
		spinner.SetActive(true);
	}

	public void Show(float delay)
	{
		// The coroutine runs on this loader, so destroying it before the delay ends stops the
		// coroutine and the spinner never shows.
		StartCoroutine(ShowAfter(delay));
	}

	private IEnumerator ShowAfter(float delay)
	{
		yield return new WaitForSeconds(delay);
		Show();
	}

	public void Destroy()
	{
		Destroy(gameObject);
	}
}
