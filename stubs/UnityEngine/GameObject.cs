// Stand-in for the Unity engine's GameObject: a named object in the scene that holds components,
// with Find, AddComponent, GetComponent(s), SetActive and SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;
		private static int fillDepth;

		/// <summary>A blank placeholder for a prefab that is not built: it carries whatever component is asked of it.</summary>
		internal bool placeholder;

		/// <summary>A blank placeholder made for a field: it carries the field's component and those that the prefab's components ask for.</summary>
		internal bool fieldPlaceholder;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public int layer { get; set; }

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Finds an active object by name.</summary>
		public static GameObject Find(string name)
		{
			return all.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			bool wasActive = activeInHierarchy;
			active = value;
			if (!wasActive && activeInHierarchy)
				EngineLoop.Activate(this);
			else if (wasActive && !activeInHierarchy)
				EngineLoop.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.Attach(this);
			components.Add(component);
			if (placeholder || fieldPlaceholder)
				FillPlaceholderFields(component);
			if (activeInHierarchy)
				EngineLoop.Awaken(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			Component found = GetComponent(type, placeholder);
			return found == null && fieldPlaceholder && AskedByPrefab() ? GetComponent(type, true) : found;
		}

		/// <summary>The component of the type; one that is missing is added where <paramref name="carried"/>.</summary>
		internal Component GetComponent(Type type, bool carried)
		{
			Component found = components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
			if (found == null && carried && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
				found = AddComponent(type);
			return found;
		}

		/// <summary>
		/// Whether the code asking is a component of this object or of an object holding it: the
		/// prefab gives those what they ask for; any other code finds only what is there.
		/// </summary>
		private bool AskedByPrefab()
		{
			foreach (StackFrame frame in new StackTrace().GetFrames())
			{
				Type caller = frame.GetMethod()?.DeclaringType;
				if (caller == null || caller.Assembly == typeof(GameObject).Assembly)
					continue;
				while (caller.DeclaringType != null)
					caller = caller.DeclaringType;
				for (Transform holder = transform; holder != null; holder = holder.parent)
					if (holder.gameObject.components.Any(c => caller.IsInstanceOfType(c)))
						return true;
				return false;
			}
			return false;
		}

		/// <summary>
		/// Gives each unset object, component, array or list field of a placeholder's component a
		/// blank value, as the prefab would. A serializable class gets a blank one, and an array or
		/// list of a serializable class (a group of the prefab's objects) one blank entry, their
		/// fields filled the same way.
		/// </summary>
		private void FillPlaceholderFields(object component)
		{
			if (fillDepth > 6)
				return;
			fillDepth++;
			try
			{
				for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component) && type != typeof(object) && type != null; type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					{
						if (field.GetValue(component) != null)
							continue;
						Type fieldType = field.FieldType;
						if (fieldType.IsArray)
						{
							Array array = Array.CreateInstance(fieldType.GetElementType(), IsSerializableClass(fieldType.GetElementType()) ? 1 : 0);
							if (array.Length == 1)
								array.SetValue(BlankGroup(fieldType.GetElementType()), 0);
							field.SetValue(component, array);
						}
						else if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>))
						{
							IList list = (IList)Activator.CreateInstance(fieldType);
							if (IsSerializableClass(fieldType.GetGenericArguments()[0]))
								list.Add(BlankGroup(fieldType.GetGenericArguments()[0]));
							field.SetValue(component, list);
						}
						else if (fieldType == typeof(GameObject))
							field.SetValue(component, PlaceholderChild(field.Name));
						else if (typeof(Component).IsAssignableFrom(fieldType) && !fieldType.IsAbstract)
							field.SetValue(component, PlaceholderChild(field.Name).GetComponent(fieldType, true));
						else if (IsSerializableClass(fieldType))
							field.SetValue(component, BlankGroup(fieldType));
					}
				}
			}
			finally
			{
				fillDepth--;
			}
		}

		/// <summary>A plain [Serializable] class, which the engine never leaves null in a component it loads.</summary>
		private static bool IsSerializableClass(Type type)
		{
			return type.IsClass && type.IsSerializable && !type.IsAbstract && !type.IsGenericType && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type) && !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null;
		}

		/// <summary>A blank serializable class, its fields filled the way a placeholder's component's are.</summary>
		private object BlankGroup(Type type)
		{
			object group = Activator.CreateInstance(type);
			FillPlaceholderFields(group);
			return group;
		}

		private GameObject PlaceholderChild(string childName)
		{
			GameObject child = new GameObject(childName);
			child.fieldPlaceholder = true;
			child.transform.parent = transform;
			return child;
		}

		public T[] GetComponents<T>()
		{
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		/// <summary>The first in this object or its children; a placeholder with none carries it itself.</summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponentsInChildren<T>(false).FirstOrDefault();
			return found == null && (placeholder || fieldPlaceholder) ? GetComponent<T>() : found;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			CollectInChildren(found, includeInactive);
			return found.ToArray();
		}

		private void CollectInChildren<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			found.AddRange(GetComponents<T>());
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.CollectInChildren(found, includeInactive);
		}

		/// <summary>Calls the named method on every component of this object that has it.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				MethodInfo method = EngineLoop.FindMessage(component.GetType(), methodName);
				if (method == null)
					continue;
				received = true;
				method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.active = active;
			copy.placeholder = placeholder;
			copy.fieldPlaceholder = fieldPlaceholder;
			copy.layer = layer;
			copy.transform.CopyFrom(transform);
			copy.transform.parent = parent;
			foreach (Component component in components.Skip(1).ToArray())
			{
				Component clone = (Component)component.CloneObject();
				clone.Attach(copy);
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Clone(copy.transform);
			if (parent == null)
				EngineLoop.Activate(copy);
			return copy;
		}

		internal override void DestroyNow()
		{
			if (destroyed)
				return;
			// Deactivated once for the whole tree: the children and components that follow are no
			// longer active, so they are not sent OnDisable again.
			if (activeInHierarchy)
			{
				EngineLoop.Deactivate(this);
				active = false;
			}
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.DestroyNow();
			foreach (Component component in components.ToArray())
				EngineLoop.Destroyed(component);
			destroyed = true;
			all.Remove(this);
			if (transform.parent != null)
				transform.parent.children.Remove(transform);
		}
	}
}
