/*
 * Applies per-slot wearable assets to an avatar skeleton whenever the rebuild flag is set. Update
 * clears the flag and runs Rebuild once, which hands each of the seven slots, hat through feet, to
 * AddWearable in a fixed order. AddWearable may swap in a new renderer from a mesh prefab, then a
 * copied material, then textures and a tint on whatever renderer the slot holds.
 */
using System;
using UnityEngine;


public class AvatarCustomization : MonoBehaviour
{
	[System.Serializable]
	public class SlotAssets
	{
		public GameObject		meshAsset;
		public Material			materialAsset;
		public Color			rgbTint;
		public Texture			texColorAsset;
		public Texture			texNormalAsset;
	};

	[System.Serializable]
	public class Wearables
	{
		public SlotAssets hat;
		public SlotAssets head;
		public SlotAssets torso;
		public SlotAssets arms;
		public SlotAssets pants;
		public SlotAssets legs;
		public SlotAssets feet;
	};

	public AvatarSkeletonAsset		currentAvatar;
	public bool						rebuild;

	public Wearables				wearables	= new Wearables();

	void Update( )
	{
		if (rebuild)
		{
			// Clearing the flag before Rebuild makes one request produce exactly one rebuild.
			rebuild = false;
			Rebuild();
		}
	}

	void Rebuild()
	{
		AddWearable( currentAvatar, WearableSlot.Hat, wearables.hat );
		AddWearable( currentAvatar, WearableSlot.Head, wearables.head );
		AddWearable( currentAvatar, WearableSlot.Torso, wearables.torso );
		AddWearable( currentAvatar, WearableSlot.Arms, wearables.arms );
		AddWearable( currentAvatar, WearableSlot.Pants, wearables.pants );
		AddWearable( currentAvatar, WearableSlot.Legs, wearables.legs );
		AddWearable( currentAvatar, WearableSlot.Feet, wearables.feet );
	}

	void AddWearable( AvatarSkeletonAsset skeleton, WearableSlot slot, SlotAssets slotassets ) 
	{
		if (slotassets != null)
		{
			if (slotassets.meshAsset != null)
			{
				// The instance only supplies its first child renderer to SetWearable and is
				// destroyed straight after.
				GameObject meshInstance = (GameObject)Instantiate(slotassets.meshAsset);
				skeleton.SetWearable( slot, meshInstance.GetComponentInChildren<Renderer>() );
				Destroy(meshInstance);
			}

			// Reading the slot back lets material, texture and tint changes apply to the existing
			// wearable when no new mesh was given.
			Renderer r = skeleton.GetWearable(slot);
			if (r != null)
			{
				if (slotassets.materialAsset != null)
				{
					// The copy is assigned and the previous material destroyed, so edits never
					// touch the shared asset.
					Material material = (Material)Instantiate(slotassets.materialAsset);
					Material previous = r.material;
					r.material = material;
					Destroy(previous);
				}

				Material m = r.material;
				if (m != null)
				{
					if (slotassets.texColorAsset != null)
					{
						m.mainTexture = slotassets.texColorAsset;
					}

					if (slotassets.texNormalAsset != null)
					{
						m.SetTexture("Normalmap", slotassets.texNormalAsset);
					}

					// Pure black, or the unset fully transparent black, counts as "no tint", so a
					// slot set to exactly black keeps the material's current colour.
					if (slotassets.rgbTint != Color.black && slotassets.rgbTint != Color.clear)
					{
						m.color = slotassets.rgbTint;
					}
				}
			}
		}
	}
};
