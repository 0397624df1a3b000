// Stand-in for the Unity engine's Resources and TextAsset: a path names a file, without its
// extension, under the Resources folder beside the program (the game's data files). A text asset
// is read from that file; any other asset that has no file is a blank placeholder (a texture when
// no type is asked for).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly byte[] data;

		public TextAsset(string text)
		{
			data = System.Text.Encoding.UTF8.GetBytes(text);
		}

		internal TextAsset(byte[] data)
		{
			this.data = data;
		}

		public string text
		{
			get { return new StreamReader(new MemoryStream(data), true).ReadToEnd(); }
		}

		public byte[] bytes
		{
			get { return data; }
		}
	}

	public static class Resources
	{
		/// <summary>The folder that holds the data files; by default Resources beside the program.</summary>
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = FindFile(path);
			if (systemTypeInstance == typeof(TextAsset) || (systemTypeInstance == typeof(Object) && file != null))
				return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			Object placeholder;
			if (systemTypeInstance == typeof(GameObject))
			{
				GameObject prefab = new GameObject(Path.GetFileName(path));
				prefab.SetActive(false);
				prefab.placeholder = true;
				placeholder = prefab;
			}
			else if (systemTypeInstance == typeof(Texture2D) || systemTypeInstance == typeof(Texture) || systemTypeInstance == typeof(Object))
				placeholder = new Texture2D(1, 1);
			else
				placeholder = (Object)Activator.CreateInstance(systemTypeInstance, true);
			placeholder.name = Path.GetFileName(path);
			return placeholder;
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static void UnloadUnusedAssets()
		{
		}

		private static string FindFile(string path)
		{
			string directory = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(directory))
				return null;
			string name = Path.GetFileName(path);
			return Directory.GetFiles(directory).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
		}
	}
}
