// Stand-in for the Unity engine's delivery of messages from native plug-ins (UnitySendMessage):
// an answer that an SDK or device stand-in posts is queued and runs on the main thread in the
// next frame of the engine loop, as the engine delivers a plug-in's messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>The queue of plug-in answers; a hidden object's Update runs them in the next frame.</summary>
	internal static class PluginMessages
	{
		private static PluginMessagePump pump;

		/// <summary>Queues a call to run in the next frame.</summary>
		internal static void Post(Action call)
		{
			if (pump == null)
			{
				GameObject go = new GameObject("PluginMessages");
				Object.DontDestroyOnLoad(go);
				pump = go.AddComponent<PluginMessagePump>();
			}
			pump.queued.Add(call);
		}
	}

	/// <summary>Runs the calls queued before this frame; calls they post wait for the next one.</summary>
	internal sealed class PluginMessagePump : MonoBehaviour
	{
		internal readonly List<Action> queued = new List<Action>();

		private void Update()
		{
			Action[] calls = queued.ToArray();
			queued.Clear();
			foreach (Action call in calls)
			{
				try
				{
					call();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}
	}
}
