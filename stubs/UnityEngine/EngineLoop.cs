// Stand-in for the Unity engine's player loop: sends the MonoBehaviour messages (Awake, OnEnable,
// Start, Update, LateUpdate, OnDisable, OnDestroy), steps coroutines each frame and advances Time.
// The example and the tests drive it with Frame and Frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<(Object target, float time)> pendingDestroys = new List<(Object, float)>();
		private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Runs one frame of the given length in seconds.</summary>
		public static void Frame(float deltaTime = 1f / 60f)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			SceneManager.FinishLoads();
			foreach (MonoBehaviour behaviour in Running())
			{
				if (!behaviour.started && IsRunning(behaviour))
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in Running())
				Send(behaviour, "Update");
			foreach (Coroutine routine in coroutines.ToArray())
				routine.Step();
			foreach (MonoBehaviour behaviour in Running())
				Send(behaviour, "LateUpdate");
			foreach (var pending in pendingDestroys.ToArray())
			{
				if (pending.time <= Time.time)
				{
					pendingDestroys.Remove(pending);
					pending.target.DestroyNow();
				}
			}
		}

		public static void Frames(int count, float deltaTime = 1f / 60f)
		{
			for (int i = 0; i < count; i++)
				Frame(deltaTime);
		}

		/// <summary>Destroys every object and clears the loaded scenes and the clock.</summary>
		public static void Reset()
		{
			foreach (GameObject go in GameObject.all.ToArray())
				go.DestroyNow();
			coroutines.Clear();
			behaviours.Clear();
			pendingDestroys.Clear();
			SceneManager.Reset();
			Time.Reset();
		}

		private static List<MonoBehaviour> Running()
		{
			return behaviours.Where(IsRunning).ToList();
		}

		/// <summary>Whether the behaviour gets its messages this frame: alive, enabled and on an active object.</summary>
		private static bool IsRunning(MonoBehaviour behaviour)
		{
			return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		internal static MethodInfo FindMessage(Type type, string name)
		{
			if (!messages.TryGetValue((type, name), out MethodInfo method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1)
						.OrderBy(m => m.GetParameters().Length)
						.FirstOrDefault();
				messages[(type, name)] = method;
			}
			return method;
		}

		/// <summary>Calls a message with no arguments on a behaviour, if it has it; a coroutine message starts as a coroutine.</summary>
		internal static void Send(MonoBehaviour behaviour, string message)
		{
			MethodInfo method = FindMessage(behaviour.GetType(), message);
			if (method == null || method.GetParameters().Length != 0)
				return;
			try
			{
				object result = method.Invoke(behaviour, null);
				if (result is IEnumerator routine)
					behaviour.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		internal static void Awaken(Component component)
		{
			if (!(component is MonoBehaviour behaviour) || behaviour.awoken)
				return;
			behaviour.awoken = true;
			behaviours.Add(behaviour);
			Send(behaviour, "Awake");
			if (behaviour.enabled && !behaviour.destroyed)
				Send(behaviour, "OnEnable");
		}

		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component component in go.components.ToArray())
			{
				if (component is MonoBehaviour behaviour && behaviour.awoken && behaviour.enabled)
					Send(behaviour, "OnEnable");
				else
					Awaken(component);
			}
			foreach (Transform child in go.transform.children.ToArray())
				Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component component in go.components.ToArray())
			{
				if (component is MonoBehaviour behaviour && behaviour.awoken && behaviour.enabled)
				{
					Send(behaviour, "OnDisable");
					StopCoroutines(behaviour);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					Deactivate(child.gameObject);
		}

		internal static void Destroyed(Component component)
		{
			if (component is MonoBehaviour behaviour && behaviour.awoken)
			{
				if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
					Send(behaviour, "OnDisable");
				Send(behaviour, "OnDestroy");
				StopCoroutines(behaviour);
				behaviours.Remove(behaviour);
			}
			component.destroyed = true;
		}

		internal static void QueueDestroy(Object target, float delay = 0f)
		{
			pendingDestroys.Add((target, Time.time + delay));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine coroutine = new Coroutine(owner, routine, methodName);
			coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine routine in coroutines.Where(c => c.owner == owner).ToArray())
				routine.Stop();
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>A running coroutine: a stack of iterators, waiting on what the top one yielded.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		private Func<bool> waiting;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			stack.Push(routine);
		}

		internal void Stop()
		{
			done = true;
			EngineLoop.coroutines.Remove(this);
		}

		internal void Step()
		{
			while (!done)
			{
				if (!owner || !owner.gameObject.activeInHierarchy)
				{
					Stop();
					return;
				}
				if (waiting != null)
				{
					if (!waiting())
						return;
					waiting = null;
				}
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Stop();
					return;
				}
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0)
						Stop();
					continue;
				}
				object current = top.Current;
				int frame = Time.frameCount;
				switch (current)
				{
					case WaitForSeconds wait:
						float until = Time.time + wait.seconds;
						waiting = () => Time.time >= until;
						return;
					case Coroutine other:
						waiting = () => other.done;
						return;
					case IEnumerator nested:
						stack.Push(nested);
						continue;
					case AsyncOperation operation:
						waiting = () => operation.isDone;
						return;
					case WWW request:
						waiting = () => request.isDone;
						return;
					// WaitForEndOfFrame lands here too, so it resumes in the next frame, while
					// Unity resumes it at the end of the same frame, after rendering.
					default:
						waiting = () => Time.frameCount > frame;
						return;
				}
			}
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public static class Time
	{
		private static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }

		public static int frameCount { get; internal set; }

		public static float realtimeSinceStartup
		{
			get { return (float)clock.Elapsed.TotalSeconds; }
		}

		internal static void Reset()
		{
			deltaTime = 0f;
			time = 0f;
			frameCount = 0;
		}
	}
}
