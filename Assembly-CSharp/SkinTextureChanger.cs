/*
 * Recolours an avatar by walking every renderer, inactive ones included, and replacing each
 * material's main texture whose name matches a swap entry, then tinting it with colorTint.
 */
using UnityEngine;

public class SkinTextureChanger: MonoBehaviour 
{
	[System.Serializable]
	public struct TextureSwap
	{
		public Texture texture;
		public string baseTextureName;
	}

	public Color colorTint;
	public TextureSwap[] textureSwap;
	
	public void UpdateSkinColor(GameObject avatar)
	{
		Renderer[] renderers = avatar.GetComponentsInChildren<Renderer>(true);
		foreach (Renderer renderer in renderers)
		{
			foreach (Material m in renderer.materials) 
			{
				SwapTexture(m);
			}
		}
	}
	
	private void SwapTexture (Material material)
	{
		if (material.mainTexture == null)
		{
			return;
		}
		foreach (TextureSwap tSwap in textureSwap)
		{
			if (tSwap.baseTextureName == material.mainTexture.name)
			{
				material.mainTexture = tSwap.texture;
				material.color = colorTint;
				// Giving the new texture the base name lets a later call match it again.
				material.mainTexture.name = tSwap.baseTextureName;
			}
		}	
	}
}
