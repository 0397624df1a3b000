// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: parts of a GameObject,
// with the engine's messages (Awake, OnEnable, Start, Update...) and coroutines run by EngineLoop.
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		private GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		internal void Attach(GameObject gameObject)
		{
			owner = gameObject;
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return owner.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return owner.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return owner.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return owner.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return owner.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			owner.SendMessage(methodName, value, options);
		}

		internal override void DestroyNow()
		{
			if (destroyed)
				return;
			EngineLoop.Destroyed(this);
			owner.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (gameObject != null && gameObject.activeInHierarchy && this is MonoBehaviour behaviour)
					EngineLoop.Send(behaviour, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		/// <summary>A copy is a new behaviour: it wakes and starts on its own.</summary>
		internal override Object CloneObject()
		{
			MonoBehaviour copy = (MonoBehaviour)base.CloneObject();
			copy.awoken = false;
			copy.started = false;
			return copy;
		}

		/// <summary>
		/// On an inactive object the coroutine just stops in this stub, with no log, while Unity
		/// logs an error and does not start it.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineLoop.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator routine = (IEnumerator)EngineLoop.FindMessage(GetType(), methodName).Invoke(this, null);
			return EngineLoop.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
				routine.Stop();
		}

		public void StopAllCoroutines()
		{
			EngineLoop.StopCoroutines(this);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine routine in EngineLoop.coroutines.Where(c => c.owner == this && c.methodName == methodName).ToArray())
				routine.Stop();
		}
	}
}
