// Stand-in for the Unity engine's assets and scene parts that the game only holds or sets:
// textures, audio, materials, renderers, colliders, cameras and particles, and the inspector
// attributes. Art is never drawn: a texture or clip is a blank placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }

		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }

		public void Play()
		{
		}

		public void Stop()
		{
		}
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;

		public Texture mainTexture { get; set; }

		public void SetTexture(string propertyName, Texture texture)
		{
			if (propertyName == "_MainTex")
				mainTexture = texture;
		}
	}

	/// <summary>
	/// Reading material or materials gives the renderer its own copy of each material the first
	/// time, as the engine does, so a material given to several renderers is not changed through
	/// one of them.
	/// </summary>
	public class Renderer : Component
	{
		private Material[] sharedMaterials = new Material[] { new Material() };
		private readonly HashSet<Material> instances = new HashSet<Material>(ReferenceEqualityComparer.Instance);

		public Material material
		{
			get { return materials[0]; }
			set { sharedMaterials[0] = value; }
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < sharedMaterials.Length; i++)
				{
					if (sharedMaterials[i] != null && !instances.Contains(sharedMaterials[i]))
					{
						sharedMaterials[i] = (Material)Instantiate(sharedMaterials[i]);
						instances.Add(sharedMaterials[i]);
					}
				}
				return sharedMaterials;
			}
			set { sharedMaterials = value; }
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }

		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.all)
				{
					Camera camera = go.activeInHierarchy ? go.GetComponent<Camera>() : null;
					if (camera != null && camera.enabled)
						return camera;
				}
				return null;
			}
		}

		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public float orthographicSize { get; set; } = 1f;

		public int pixelWidth
		{
			get { return (int)(Screen.width * rect.width); }
		}

		public int pixelHeight
		{
			get { return (int)(Screen.height * rect.height); }
		}

		/// <summary>Maps a world point to pixels, the camera looking along +z from its position.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = position - transform.position;
			float scale = pixelHeight / (2f * orthographicSize);
			return new Vector3(local.x * scale + pixelWidth / 2f, local.y * scale + pixelHeight / 2f, local.z);
		}
	}

	public class ParticleSystem : Component
	{
		public void Stop()
		{
		}

		public void Clear()
		{
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;

		public static int height { get; set; } = 720;
	}

	public static class SystemInfo
	{
		public static string operatingSystem
		{
			get { return Environment.OSVersion.ToString(); }
		}

		public static string deviceName
		{
			get { return Environment.MachineName; }
		}

		public static string deviceModel
		{
			get { return "PC"; }
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
