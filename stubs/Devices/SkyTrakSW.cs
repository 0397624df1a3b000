// Stand-in for the SkyTrak launch monitor's native binding (MelriTix.SkyTrakSW and the types of its
// API that the game's MelriTix types do not hold). No box is found unless a test or the example
// places one in SkyTrakSW.placedBox; a placed box is discovered, connects under its name and gives
// the feature flags it was placed with. The binding answers through the callbacks set on it, raised
// from its message pump (Perform).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MelriTix
{
	/// <summary>The result of a binding call.</summary>
	public enum RIPEErrType
	{
		Success,
		BoxNotFound,
		BoxNotConnected
	}

	/// <summary>The feature flags of the connected box's membership data.</summary>
	public enum STSWMMSFeatureFlagType
	{
		CoursePlay_TORRIFEN_CTTH_SingleCourse = 37,
		CoursePlay_TORRIFEN_CTTH_AllCourses = 38,
		CoursePlay_TORRIFEN_StrokePlay_AllCourses = 39
	}

	/// <summary>The ball's speed and launch of a shot: speed in metres per second, angles in degrees.</summary>
	public struct STSWSpeedParamsType
	{
		public float totalSpeed;
		public float launchAngle;
		public float horizontalAngle;
		public float totalSpeedConfidence;
	}

	/// <summary>The ball's spin of a shot, in revolutions per minute.</summary>
	public struct STSWSpinParamsType
	{
		public float backSpin;
		public float sideSpin;
		public float measurementConfidence;
	}

	/// <summary>One shot the box measured.</summary>
	public struct STSWShotParamsType
	{
		public STSWSpeedParamsType speedParams;
		public STSWSpinParamsType spinParams;
	}

	/// <summary>The binding's log writer.</summary>
	public class SWLogger
	{
	}

	public class SkyTrakSW
	{
		/// <summary>A box within reach: its name and the feature flags of its membership data.</summary>
		public sealed class Box
		{
			public string boxName = "SkyTrak";
			public readonly List<STSWMMSFeatureFlagType> featureFlags = new List<STSWMMSFeatureFlagType>();
		}

		/// <summary>The membership data copied from the connected box.</summary>
		public sealed class MMSData
		{
			private readonly HashSet<STSWMMSFeatureFlagType> featureFlags;

			internal MMSData(IEnumerable<STSWMMSFeatureFlagType> featureFlags)
			{
				this.featureFlags = new HashSet<STSWMMSFeatureFlagType>(featureFlags);
			}

			public bool GetFeatureFlag(STSWMMSFeatureFlagType flag)
			{
				return featureFlags.Contains(flag);
			}
		}

		/// <summary>Set only by tests and the example: the box within reach. Null by default, so no box is found.</summary>
		public static Box placedBox;

		/// <summary>The callbacks the binding raises from Perform as the boxes answer.</summary>
		public Action OnConnected;
		public Action<RIPEErrType> OnConnectFail;
		public Action OnMMSDataReady;
		public Action<RIPEErrType> OnDiscoverFail;
		private Action<List<string>> onDiscoverUpdated;

		private Box connectedBox;
		private readonly Queue<Action> answers = new Queue<Action>();

		/// <summary>
		/// Sets the callback that gets the boxes found, as the API's box records (TBox, whose boxName
		/// the binding fills).
		/// </summary>
		public void SetDiscoverUpdated<TBox>(Action<List<TBox>> callback) where TBox : struct
		{
			FieldInfo boxName = typeof(TBox).GetField("boxName");
			onDiscoverUpdated = names => callback(names.Select(name =>
			{
				object box = default(TBox);
				boxName.SetValue(box, name);
				return (TBox)box;
			}).ToList());
		}

		/// <summary>Looks for boxes; the boxes found, or the failure, come with the next Perform.</summary>
		public RIPEErrType Discover()
		{
			Box box = placedBox;
			if (box == null)
			{
				answers.Enqueue(() => OnDiscoverFail?.Invoke(RIPEErrType.BoxNotFound));
				return RIPEErrType.BoxNotFound;
			}
			answers.Enqueue(() => onDiscoverUpdated?.Invoke(new List<string> { box.boxName }));
			return RIPEErrType.Success;
		}

		/// <summary>Connects to the box of that name; the connection and then its membership data, or the failure, come with the next Perform.</summary>
		public RIPEErrType BoxConnect(string boxName)
		{
			if (placedBox == null || placedBox.boxName != boxName)
			{
				answers.Enqueue(() => OnConnectFail?.Invoke(RIPEErrType.BoxNotFound));
				return RIPEErrType.BoxNotFound;
			}
			connectedBox = placedBox;
			answers.Enqueue(() => OnConnected?.Invoke());
			answers.Enqueue(() => OnMMSDataReady?.Invoke());
			return RIPEErrType.Success;
		}

		/// <summary>Runs the binding's message pump: raises the callbacks due; it answers BoxNotConnected while no box is connected.</summary>
		public RIPEErrType Perform()
		{
			while (answers.Count > 0)
				answers.Dequeue()();
			if (connectedBox != null && connectedBox != placedBox)
				connectedBox = null;
			return connectedBox != null ? RIPEErrType.Success : RIPEErrType.BoxNotConnected;
		}

		/// <summary>A copy of the connected box's membership data; null while no box is connected.</summary>
		public MMSData CopyConnectedBoxMMSData()
		{
			return connectedBox != null ? new MMSData(connectedBox.featureFlags) : null;
		}
	}
}
