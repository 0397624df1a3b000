using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The header bar over the menus: one instance, made on first use and kept in instance until it
/// is destroyed. Each screen hands it a NavHandle saying how the header looks for it; the last
/// handle created is the one shown, and destroying it shows the one before. The header also
/// keeps the screen's back action, currency actions and link reporting. Its panel is not in this
/// tree, so the objects whose clicks it would take and the profile selection have nowhere to show.
/// </summary>
public class HeaderCommand : TypedBaseCommand<HeaderCommand>
{
	/// <summary>
	/// The player data shown on the right of the header.
	/// </summary>
	[Flags]
	public enum PlayerDataFlags
	{
		None = 0,
		SoftCurrency = 1,
		HardCurrency = 2,
		CountryClub = 4,
		All = SoftCurrency | HardCurrency | CountryClub
	}

	public enum VisibilityFlags
	{
		On,
		Off
	}

	/// <summary>
	/// How the header looks for one screen, and what its buttons do there.
	/// </summary>
	public class NavHandle
	{
		public HeaderPanel.Mode mode;
		public Color swooshColor { get; set; }
		public string headerLine { get; set; }
		public string subheaderLine;
		public PlayerDataFlags profileData { get; set; }
		public VisibilityFlags showButton;
		public GameObject buttonPrefab;
		public bool backButtonActive;
		public bool forceFullAnimation;

		public Action OnBackButton;

		public event Action OnHardCurrency;

		public event Action OnSoftCurrency;

		/// <summary>
		/// Sets the header text from its string id, the swoosh color, the mode and the back
		/// action; the back button shows when there is a back action.
		/// </summary>
		public void Init(string key, Color swooshColor, HeaderPanel.Mode mode, Action back)
		{
			headerLine = StringTable.GetExpandedString(key);
			this.swooshColor = swooshColor;
			this.mode = mode;
			OnBackButton = back;
			backButtonActive = back != null;
		}
	}

	private static HeaderCommand _instance;

	public static HeaderCommand instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = Create(null);
			}
			return _instance;
		}
	}

	public event Action<bool> OnDisplayBoost;

	public event Action<PowerUpDef> OnMembershipRenewal;

	public Action<DeepLink> onButtonPushed;

	private readonly List<NavHandle> handles = new List<NavHandle>();

	/// <summary>
	/// The handle the header shows, or null when no screen has one.
	/// </summary>
	public NavHandle activeHandle
	{
		get { return handles.Count > 0 ? handles[handles.Count - 1] : null; }
	}

	/// <summary>
	/// A handle with a back button and no player data.
	/// </summary>
	public static NavHandle TemplateNoPlayerData()
	{
		NavHandle handle = TemplateAllVisible();
		handle.profileData = PlayerDataFlags.None;
		return handle;
	}

	/// <summary>
	/// A sub-menu handle with a back button and all the player data.
	/// </summary>
	public static NavHandle TemplateAllVisible()
	{
		NavHandle handle = new NavHandle();
		handle.mode = HeaderPanel.Mode.Sub;
		handle.swooshColor = Color.white;
		handle.headerLine = string.Empty;
		handle.subheaderLine = string.Empty;
		handle.profileData = PlayerDataFlags.All;
		handle.showButton = VisibilityFlags.Off;
		handle.backButtonActive = true;
		return handle;
	}

	/// <summary>
	/// Shows the handle, over the one shown before.
	/// </summary>
	public void CreateHandle(NavHandle handle)
	{
		handles.Remove(handle);
		handles.Add(handle);
	}

	/// <summary>
	/// The header shows its handles as they are, so the changes made to a handle already hold.
	/// </summary>
	public void UpdateHandle(NavHandle handle)
	{
	}

	/// <summary>
	/// Takes the handle away at once; the handle before it is shown again.
	/// </summary>
	public void DestroyHandle(NavHandle handle)
	{
		handles.Remove(handle);
	}

	/// <summary>
	/// Takes the handle away, ending once the header shows the handle before it.
	/// </summary>
	public IEnumerator RemoveHandle(NavHandle handle)
	{
		handles.Remove(handle);
		yield return null;
	}

	public void AddClickObject(GameObject clickObject)
	{
	}

	public void RemoveClickObject(GameObject clickObject)
	{
	}

	public void OnProfileSelection(bool selected)
	{
	}
}
