// Stand-in for the Unity engine's Input: no keys or touches come in unless a test sets them.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Space = 32
	}

	public enum DeviceOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight,
		FaceUp,
		FaceDown
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		public static KeyCode keyDown = KeyCode.None;

		public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.Portrait;

		public static Touch[] touches { get; set; } = new Touch[0];

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keyDown == key;
		}
	}
}
