using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The header bar over the menus: one instance, made and run on first use and kept in instance
/// until it is destroyed. Each screen hands it a NavHandle saying how the header looks for it; the
/// last handle created is the one its panel shows, and removing it plays it out and shows the one
/// before, or hides the panel when none is left. Its buttons act for the shown handle.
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
		/// action; whether the back button shows stays as the template set it.
		/// </summary>
		public void Init(string key, Color swooshColor, HeaderPanel.Mode mode, Action back)
		{
			headerLine = StringTable.GetExpandedString(key);
			this.swooshColor = swooshColor;
			this.mode = mode;
			OnBackButton = back;
		}

		/// <summary>
		/// Tells the screen that the header's credits (hard) or coins (soft) button was pressed.
		/// </summary>
		public void PushCurrency(bool hard)
		{
			Action action = hard ? OnHardCurrency : OnSoftCurrency;
			if (action != null)
			{
				action();
			}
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
				_instance.Run();
			}
			return _instance;
		}
	}

	public event Action<bool> OnDisplayBoost;

	public event Action<PowerUpDef> OnMembershipRenewal;

	public Action<DeepLink> onButtonPushed;

	private readonly List<NavHandle> handles = new List<NavHandle>();
	private HeaderPanelSubMenus headerPanel;
	private ClickListener clickListener;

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
	/// Makes the panel, kept across scene loads as the header is and hidden until a handle shows,
	/// and starts taking its clicks.
	/// </summary>
	protected override void OnRun()
	{
		headerPanel = PanelFactory.Instance().CreateHeaderPanelSubMenus();
		DontDestroyOnLoad(headerPanel.gameObject);
		headerPanel.gameObject.SetActive(false);
		clickListener = headerPanel.RegisterClicks(new ClickListener());
		StartCoroutine(ClickLoop());
	}

	/// <summary>
	/// Hands each click to the shown handle: back to its back action, credits and coins to its
	/// currency actions; the club button's link goes to onButtonPushed.
	/// </summary>
	IEnumerator ClickLoop()
	{
		while (true)
		{
			yield return StartCoroutine(clickListener);
			GameObject clickTarget = clickListener.Pop();
			NavHandle handle = activeHandle;
			if (handle == null)
			{
				continue;
			}
			if (clickTarget == headerPanel.backButton.gameObject && handle.OnBackButton != null)
			{
				handle.OnBackButton();
			}
			else if (clickTarget == headerPanel.creditsButton.gameObject || clickTarget == headerPanel.softCurrencyButton.gameObject)
			{
				handle.PushCurrency(clickTarget == headerPanel.creditsButton.gameObject);
			}
			else if (clickTarget == headerPanel.ccButton.gameObject && onButtonPushed != null)
			{
				onButtonPushed(new CountryClubsDeepLink(CountryClubsDeepLink.ExitLink.Home, CountryClubCommand.InitDisplay.Normal));
			}
		}
	}

	/// <summary>
	/// Shows the active handle on the panel, or hides the panel when no screen has one or the
	/// screen's handle hides the header.
	/// </summary>
	void ShowActiveHandle()
	{
		bool show = activeHandle != null && activeHandle.mode != HeaderPanel.Mode.Hide;
		headerPanel.gameObject.SetActive(show);
		if (show)
		{
			headerPanel.StartCoroutine(headerPanel.UpdateVisuals(activeHandle));
		}
	}

	/// <summary>
	/// Shows the handle, over the one shown before.
	/// </summary>
	public void CreateHandle(NavHandle handle)
	{
		handles.Remove(handle);
		handles.Add(handle);
		ShowActiveHandle();
	}

	/// <summary>
	/// Shows the changes made to the handle, when it is the one shown.
	/// </summary>
	public void UpdateHandle(NavHandle handle)
	{
		if (handle == activeHandle)
		{
			ShowActiveHandle();
		}
	}

	/// <summary>
	/// Takes the handle away at once; the header plays it out and shows the handle before it.
	/// </summary>
	public void DestroyHandle(NavHandle handle)
	{
		StartCoroutine(PlayOut(handle));
	}

	/// <summary>
	/// Takes the handle away, ending once the header played it out and shows the handle before it;
	/// the header finishes this on its own when the caller's routine is stopped.
	/// </summary>
	public IEnumerator RemoveHandle(NavHandle handle)
	{
		yield return StartCoroutine(PlayOut(handle));
	}

	IEnumerator PlayOut(NavHandle handle)
	{
		bool shown = handle == activeHandle && headerPanel.gameObject.activeSelf;
		handles.Remove(handle);
		if (shown)
		{
			yield return headerPanel.StartCoroutine(headerPanel.RemoveVisuals(handle, activeHandle != null));
			ShowActiveHandle();
		}
	}

	/// <summary>
	/// Takes the object's clicks too, as the header's own buttons'.
	/// </summary>
	public void AddClickObject(GameObject clickObject)
	{
		clickListener.Attach(clickObject);
	}

	public void RemoveClickObject(GameObject clickObject)
	{
		clickListener.Detach(clickObject);
	}

	/// <summary>
	/// Once the player's profile is no longer selected, shows the active handle again with the
	/// player's data as the profile left it.
	/// </summary>
	public void OnProfileSelection(bool selected)
	{
		if (!selected)
		{
			ShowActiveHandle();
		}
	}

	protected override void OnDestroy()
	{
		if (headerPanel != null)
		{
			headerPanel.Destroy();
		}
		base.OnDestroy();
	}
}
