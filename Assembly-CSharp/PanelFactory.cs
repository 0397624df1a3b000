/*
 * Builds UI panels from prefabs and finds or makes the scene's UI Root, through one object made on
 * first use by Instance. Each public Create method calls Create<T>, which loads the prefab named
 * after T, instantiates it, names and activates the copy, and returns T from the copy's root
 * object. The prefab is chosen by the returned type's name, not by the method's name.
 * GetFixedSizeRoot caches the root it finds or makes, and searches again once that root has been
 * destroyed.
 */
using UnityEngine;

/// <summary>
/// Creates the game's panels from their prefabs under Prefabs/Panels in the resources, each
/// active and at the root of the scene.
/// </summary>
public class PanelFactory
{
	private static PanelFactory instance;

	/// <summary>
	/// Makes the factory on the first call and returns that same object on every later call.
	/// </summary>
	public static PanelFactory Instance()
	{
		if (instance == null)
			instance = new PanelFactory();
		return instance;
	}

	private UIRoot fixedSizeRoot;

	/// <summary>
	/// The scene's "UI Root", or one made the first time none is found.
	/// </summary>
	public UIRoot GetFixedSizeRoot
	{
		get
		{
			// Unity's overloaded equality makes a destroyed UIRoot compare equal to null, so a
			// root lost with its scene is looked up again rather than returned stale.
			if (fixedSizeRoot == null)
			{
				// GameObject.Find only sees active objects, so an inactive "UI Root" is not found
				// and a second one is made.
				GameObject go = GameObject.Find("UI Root");
				// If the found object has no UIRoot, GetComponent gives null, the cache stays
				// empty and the next call searches again.
				fixedSizeRoot = go != null ? go.GetComponent<UIRoot>() : new GameObject("UI Root").AddComponent<UIRoot>();
			}
			return fixedSizeRoot;
		}
	}

	private T Create<T>() where T : Component
	{
		// The path comes from the type's simple name: Create<OptionsPanel> asks for
		// "Prefabs/Panels/OptionsPanel".
		GameObject prefab = TORRIFENResources.Load("Prefabs/Panels/" + typeof(T).Name, typeof(GameObject)) as GameObject;
		GameObject go = (GameObject)Object.Instantiate(prefab);
		// Replaces the "(Clone)" suffix Unity adds, so the object's name matches its type.
		go.name = typeof(T).Name;
		// Activates the copy even when the prefab was saved inactive.
		go.SetActive(true);
		// Looks only on the copy's root object; a T that sits on a child gives null.
		return go.GetComponent<T>();
	}

	public NoClickPanel CreateNoClickPanel()
	{
		return Create<NoClickPanel>();
	}

	public ProgressPanel CreateProgressPanel()
	{
		return Create<ProgressPanel>();
	}

	public ErrorDialogPanel CreateErrorDialogPanel()
	{
		return Create<ErrorDialogPanel>();
	}

	public CC_NavbarPanel CreateCC_NavbarPanel()
	{
		return Create<CC_NavbarPanel>();
	}

	public CC_NoTournamentsPanel CreateCC_NoTournamentsPanel()
	{
		return Create<CC_NoTournamentsPanel>();
	}

	public CT_SelectNamePanel CreateCT_SelectNamePanel()
	{
		return Create<CT_SelectNamePanel>();
	}

	public CT_SetFeesPanel CreateCT_SetFeesPanel()
	{
		return Create<CT_SetFeesPanel>();
	}

	public CT_SetLimitsPanel CreateCT_SetLimitsPanel()
	{
		return Create<CT_SetLimitsPanel>();
	}

	public CT_SummaryPanel CreateCT_SummaryPanel()
	{
		return Create<CT_SummaryPanel>();
	}

	public CT_TypeAndRoundsPanel CreateCT_TypeAndRoundsPanel()
	{
		return Create<CT_TypeAndRoundsPanel>();
	}

	public CoinRoomPostGamePanel CreateCoinRoomPostGamePanel()
	{
		return Create<CoinRoomPostGamePanel>();
	}

	/// <summary>
	/// The returned type names the prefab, so this loads
	/// "Prefabs/Panels/CountryClubClashBillboardEntry".
	/// </summary>
	public CountryClubClashBillboardEntry CreateCountryClubClashHomePanel()
	{
		return Create<CountryClubClashBillboardEntry>();
	}

	public EquipmentPanel CreateEquipmentPanel()
	{
		return Create<EquipmentPanel>();
	}

	public EquipmentSavedPanel CreateEquipmentSavedPanel()
	{
		return Create<EquipmentSavedPanel>();
	}

	public EventCalendarSelectionPanel CreateEventCalendarSelectionPanel()
	{
		return Create<EventCalendarSelectionPanel>();
	}

	public EvritixConnectPanel CreateEvritixConnectPanel()
	{
		return Create<EvritixConnectPanel>();
	}

	public FTEAccuracyPanel CreateFTEAccuracyPanel()
	{
		return Create<FTEAccuracyPanel>();
	}

	public FlashSalesBundleBillboardEntry CreateFlashSalesPanel()
	{
		return Create<FlashSalesBundleBillboardEntry>();
	}

	/// <summary>
	/// The prefab loaded is "Prefabs/Panels/TopFooterNavPanel", after the returned type.
	/// </summary>
	public TopFooterNavPanel CreateFooterPanel()
	{
		return Create<TopFooterNavPanel>();
	}

	public HeaderPanelSubMenus CreateHeaderPanelSubMenus()
	{
		return Create<HeaderPanelSubMenus>();
	}

	public InAppPurchasePanel CreateInAppPurchasePanel()
	{
		return Create<InAppPurchasePanel>();
	}

	public JoinCountryClubBillboardEntry CreateJoinCountryClubHomePanel()
	{
		return Create<JoinCountryClubBillboardEntry>();
	}

	public LogoutConfirmPanel CreateLogoutConfirmPanel()
	{
		return Create<LogoutConfirmPanel>();
	}

	public LowMemoryWarningPanel CreateLowMemoryWarningPanel()
	{
		return Create<LowMemoryWarningPanel>();
	}

	public OptionsPanel CreateOptionsPanel()
	{
		return Create<OptionsPanel>();
	}

	public PurchaseFlowPanel CreatePurchaseFlowPanel()
	{
		return Create<PurchaseFlowPanel>();
	}

	public SkyTrakAutoPuttPanel CreateSkyTrakAutoPuttPanel()
	{
		return Create<SkyTrakAutoPuttPanel>();
	}

	public SkytrakBillboardEntry CreateSkytrakBillboardPanel()
	{
		return Create<SkytrakBillboardEntry>();
	}

	public SpecialBillboardEntry CreateSpecialBillboardPanel()
	{
		return Create<SpecialBillboardEntry>();
	}

	public SwingDeviceSwingPanel CreateSwingDeviceSwingPanel()
	{
		return Create<SwingDeviceSwingPanel>();
	}

	public TopHomeMenuPanel CreateTopHomeMenuPanel()
	{
		return Create<TopHomeMenuPanel>();
	}

	public TopMenuPlayPanel CreateTopMenuPlayPanel()
	{
		return Create<TopMenuPlayPanel>();
	}

	public TopOptionsPanel CreateTopOptionsPanel()
	{
		return Create<TopOptionsPanel>();
	}

	public TournamentDetailsPanel CreateTournamentDetailsPanel()
	{
		return Create<TournamentDetailsPanel>();
	}

	public TurfWarBillboardEntry CreateTurfWarPanel()
	{
		return Create<TurfWarBillboardEntry>();
	}

	public LevelUpBundleHomeBillboardEntry CreateLevelUpBundleHomePanel()
	{
		return Create<LevelUpBundleHomeBillboardEntry>();
	}

	public PromoBundleHomeBillboardEntry CreatePromoBundleHomePanel()
	{
		return Create<PromoBundleHomeBillboardEntry>();
	}

	public RecommendedItemBillboardEntry CreateRecommendedItemHomePanel()
	{
		return Create<RecommendedItemBillboardEntry>();
	}
}
