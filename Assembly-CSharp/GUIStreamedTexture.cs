using UnityEngine;

/// <summary>
/// A texture that is streamed in: a loading animation stands in its place until the image
/// arrives.
/// </summary>
public class GUIStreamedTexture : MonoBehaviour
{
	public UITexture baseTexture;
	public GameObject loadingAnimation;

	public void Clear()
	{
		baseTexture.mainTexture = null;
		loadingAnimation.SetActive(false);
	}

	public void ShowLoadingAnimation()
	{
		baseTexture.gameObject.SetActive(false);
		loadingAnimation.SetActive(true);
	}

	public void ReplaceLoadingWithStreamedImage(Texture2D texture)
	{
		loadingAnimation.SetActive(false);
		baseTexture.mainTexture = texture;
		baseTexture.gameObject.SetActive(true);
	}
}
