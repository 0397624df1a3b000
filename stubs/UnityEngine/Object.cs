// Stand-in for the Unity engine's UnityEngine.Object: a name, Destroy, Instantiate and
// DontDestroyOnLoad, and the null test that treats a destroyed object as null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal bool dontDestroyOnLoad;
		private string objectName;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a;
			bool bNull = !b;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && !this;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name;
		}

		/// <summary>Destroys the object at the end of the current frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj)
				EngineLoop.QueueDestroy(obj);
		}

		public static void Destroy(Object obj, float delay)
		{
			if (obj)
				EngineLoop.QueueDestroy(obj, delay);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj)
				obj.DestroyNow();
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			if (original is GameObject go)
				return go.Clone(null);
			if (original is Component c)
				return c.gameObject.Clone(null).GetComponent(c.GetType());
			return original.CloneObject();
		}

		/// <summary>The active components of a type in the scene, in the order their objects were made.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.activeInHierarchy)
					foreach (T component in go.GetComponents<T>())
						if (!(component is Behaviour behaviour) || behaviour.enabled)
							found.Add(component);
			return found.ToArray();
		}

		internal virtual Object CloneObject()
		{
			return (Object)MemberwiseClone();
		}

		internal virtual void DestroyNow()
		{
			destroyed = true;
		}
	}
}
