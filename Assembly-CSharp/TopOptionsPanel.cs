/*
 * Builds the options screen as tabs. Each Set*Options method highlights its tab button, clears
 * every entry from the previous tab, and fills the grid (or centerLocator, for account and FAQ)
 * with selector rows whose content OptionSettings supplies. Rows made through Selector or
 * CreateOptionEntry are recorded in allActiveOptions so ClearOptionEntries can destroy them. On
 * the mobile device tab, the panel subscribes to the EvriTix opt-in event and adds or removes four
 * sub-options as it changes; clearing a tab and OnDestroy both unsubscribe. CreateClicklistener
 * must run before the account tab opens, since that tab appends to clickListener.
 */
using UnityEngine;
using System.Collections.Generic;

public class TopOptionsPanel : BasePanel
{
   [Header("Interface Prefab")]
   public GameObject boolSelectorPrefab;
   public GameObject enumSelectorPrefab;
   public GameObject languageSelectorPrefab;
   public GameObject audioSelectorPrefab;
   public GameObject faqPagePrefab;
   public GameObject accountPrefab;
   
   [Header("Locators")]
   public GameObject centerLocator;
   
   [Header("GameObjects")]
   public GameObject mainScrollDragArea;
   
   [Header("Prefabs")]
   public GameObject noExternalDevicePrefab;
   
   [Header("Dynamic Buttons")]
   public DynamicButton homeButton;
   public DynamicButton graphicButton;
   public DynamicButton audioButton;
   public DynamicButton deviceButton;
   public DynamicButton accountButton;
   public DynamicButton faqButton;
   
   [Header("Mobile ScrollView")] 
   public UIScrollView mobileScrollView;
   public UIGrid mobileGrid;

   [Header("Desktop ScrollView")] 
   public UIScrollView desktopScrollView;
   public UIGrid desktopGrid;

   /// <summary>
   /// The tab button currently shown as activated; null until the first selection.
   /// </summary>
   DynamicButton selectedHeaderButton;
   AudioOption aOption;
   GameObject noExternalDeviceEntry;
   /// <summary>
   /// faqEntry and accountEntry sit under centerLocator, not in allActiveOptions, so these fields
   /// are the only way they get destroyed.
   /// </summary>
   GameObject faqEntry;
   TopAccountEntry accountEntry;
   List<GameObject> allActiveOptions = new List<GameObject>();
   /// <summary>
   /// EvriTix sub-options are also in allActiveOptions. This second list lets them be removed alone
   /// when the opt-in changes.
   /// </summary>
   List<OptionSelector> evriTixOptionList = new List<OptionSelector>();

   /// <summary>
   /// Built by CreateClicklistener; the account tab appends its entry's own listener to it.
   /// </summary>
   ClickListener clickListener;

   public static TopOptionsPanel Create()
   {
      return PanelFactory.Instance().CreateTopOptionsPanel();
   }

   public ClickListener CreateClicklistener() 
   {
      clickListener = new ClickListener();
      clickListener.Attach(homeButton.button);
      clickListener.Attach(graphicButton.button);
      clickListener.Attach(audioButton.button);
      clickListener.Attach(deviceButton.button);
      clickListener.Attach(accountButton.button);
      clickListener.Attach(faqButton.button);

      return clickListener;
   }

   public void Init()
   {
      SetInitialVisuals();
      SetHomeOptions();
   }

   /// <summary>
   /// These checks dereference accountEntry, which is set only while the account tab is open, so
   /// callers need that tab showing.
   /// </summary>
   public bool WantsToLogOut(GameObject clickTarget)
   {
      return clickTarget == accountEntry.logOutButton.gameObject;
   }

   public bool Facebook(GameObject clickTarget)
   {
      return clickTarget == accountEntry.facebookButton.gameObject;
   }

   public bool Platform(GameObject clickTarget)
   {
      return clickTarget == accountEntry.platformButton.gameObject;
   }

    public bool TermsAndPrivacy(GameObject clickTarget)
    {
        return clickTarget == accountEntry.termsAndPrivacyButton.gameObject;
    }

    public void OnUpdateFacebookSession()
   {
      // The account tab may not be open, so the update is forwarded only when an entry exists.
      if (accountEntry)
      {
         accountEntry.OnUpdateFacebookSession();
      }
   }

   public void SetCategorySelection(GameObject target)
   {
      DynamicButton dButton = target.GetComponent<DynamicButton>();
      // Targets without a DynamicButton are ignored, and re-selecting the current tab changes
      // nothing.
      if (!dButton || dButton == selectedHeaderButton)
      {
         return;
      }

      if (selectedHeaderButton)
      {
         selectedHeaderButton.SetDeactivated();
      }
      dButton.SetActivated();
      selectedHeaderButton = dButton;
   }

   public void SetHomeOptions()
   {
      // Home, graphic, audio and device tabs use the scrolling grid, so the drag area and scroll
      // view are enabled.
      SetMainDragArea(true);
      SetCategorySelection(homeButton.gameObject);
      ClearOptionEntries();
      CreateSwingMeterOption();
      CreateHoleInfoOption();
      CreateCCPassOption();
      CreateCustomEquipmentOption();
      CreateChatOption();
      CreateShotDisplayOption();
      CreateHIOChallengOption();
      CreateVibrationOption();
      CreateLanguageOption();
      CreateMeasurementOption();
      ResetScroll();
   }
   
   public void SetGraphicOptions()
   {
      SetMainDragArea(true);
      SetCategorySelection(graphicButton.gameObject);
      ClearOptionEntries();
      CreateApproachGridOption();
      CreateShotPalOption();
      CreatePutterPalOption();
      CreatePuttPowerOption();
      CreateShadowOption();
      CreateSlowMeterOption();
      ResetScroll();
   }
   
   public void SetAudioOptions()
   {
      SetMainDragArea(true);
      SetCategorySelection(audioButton.gameObject);
      ClearOptionEntries();
      CreateAudioOption();
      ResetScroll();
   }
   
   public void SetDeviceOptions()
   {
      SetMainDragArea(true);
      SetCategorySelection(deviceButton.gameObject);
      ClearOptionEntries();
      // Desktop builds get a single no-external-device entry; the SkyTrak and EvriTix rows exist
      // only on mobile.
      if (!DeviceLogic.IsMobileBuild)
      {
         CreateNoExternalDeviceOption();
         ResetScroll();
         return;
      }
      CreateSkyTrakOption();
      CreateEvriTixOption();
      CreateEvriTixSubOptions();
      // Subscribing keeps the EvriTix sub-options in sync with the opt-in toggle while this tab is
      // open.
      SubscribeEvents();
      ResetScroll();
   }

   public void SetAccountOptions()
   {
      // Account and FAQ content goes under centerLocator, so the scroll view and drag area are
      // switched off.
      SetMainDragArea(false);
      SetCategorySelection(accountButton.gameObject);
      ClearOptionEntries();
      CreateAccountOptions();
   }

   public void SetFAQOptions()
   {
      SetMainDragArea(false);
      SetCategorySelection(faqButton.gameObject);
      ClearOptionEntries();
      CreateFAQOptions();
   }

   void SubscribeEvents()
   {
      // Removing first means repeated visits to the device tab never add the handler twice.
      OptionsLogic.OnEvritixOptInChange -= OnEvriTixOptInChange;
      OptionsLogic.OnEvritixOptInChange += OnEvriTixOptInChange;
   }
   
   void SetInitialVisuals()
   {
      homeButton.SetDeactivated();
      graphicButton.SetDeactivated();
      audioButton.SetDeactivated();
      deviceButton.SetDeactivated();
      accountButton.SetDeactivated();
      faqButton.SetDeactivated();
   }

   void SetMainDragArea(bool canBeUsed)
   {
      mainScrollDragArea.SetActive(canBeUsed);
      // The scroll view chosen depends on the build type; see ScrollView.
      ScrollView.gameObject.SetActive(canBeUsed); 
   }

   void ClearOptionEntries()
   {
      // Leaving the current tab stops the EvriTix opt-in handler; the device tab subscribes again.
      UnsubscribeEvents();
      // Entries destroyed by DeleteEvriTixSubOptions are still in this list. Unity treats them as
      // null, so they are skipped; the sub-options are always removed from both
      // lists together here.
      for (int i = 0; i < allActiveOptions.Count; i++)
      {
         if (allActiveOptions[i])
         {
            Destroy(allActiveOptions[i].gameObject);
         }
      }
      allActiveOptions.Clear();
      evriTixOptionList.Clear();

      // faqEntry and accountEntry are destroyed only here; the aOption and noExternalDeviceEntry
      // fields are also nulled so later checks see no entry.
      if (aOption)
      {
         Destroy(aOption.gameObject);
         aOption  = null;
      }
      if (noExternalDeviceEntry)
      {
         Destroy(noExternalDeviceEntry);
         noExternalDeviceEntry = null;
      }
      if (faqEntry)
      {
         Destroy(faqEntry);
         faqEntry = null;
      }
      if (accountEntry)
      {
         Destroy(accountEntry.gameObject);
         accountEntry = null;
      }
   }

   /// <summary>
   /// Each Create*Option follows one pattern: add a typed selector row to the grid, then let
   /// OptionSettings fill it in.
   /// </summary>
   void CreateCCPassOption()
   {
      OptionSelectorEnum selector = EnumSelector();
      OptionSettings.CreateCCPassOption(selector);
   }

   void CreateLanguageOption()
   {
      OptionSelectorLanguage selector = LanguageSelector();
      OptionSettings.CreateLanguageOption(selector);
   }

   void CreateSwingMeterOption()
   {
      OptionSelectorEnum selector = EnumSelector();
      OptionSettings.CreateSwingMeterOption(selector);
   }
   
   void CreateHoleInfoOption()
   {
      OptionSelectorBoolean selector = BooleanSelector();
      OptionSettings.CreateHoleInfoOptions(selector);
   }
   
   void CreateCustomEquipmentOption()
   {
      OptionSelectorBoolean selector = BooleanSelector();
      OptionSettings.CreateCustomEquipmentOption(selector);
   }

   void CreateChatOption()
   {
      OptionSelectorBoolean selector = BooleanSelector();
      OptionSettings.CreateChatOptions(selector);
   }
   OptionSelectorBoolean BooleanSelector()
   {
      //selentry prefab boolean
      GameObject selEntry = Selector(boolSelectorPrefab);
      return selEntry.GetComponent<OptionSelectorBoolean>();
   }

   OptionSelectorEnum EnumSelector()
   {
      GameObject selEntry = Selector(enumSelectorPrefab);
      return selEntry.GetComponent<OptionSelectorEnum>();
   }

   OptionSelectorLanguage LanguageSelector()
   {
      GameObject selEntry = Selector(languageSelectorPrefab);
      return selEntry.GetComponent<OptionSelectorLanguage>();
   }
   
   GameObject Selector(GameObject prefab)
   {
      // Rows are parented under the build's grid and recorded so the next ClearOptionEntries
      // removes them.
      GameObject selEntry = NGUITools.AddChild(Grid.gameObject, prefab);
      allActiveOptions.Add(selEntry);

      return selEntry;
   }

   void CreateShotDisplayOption()
   {
      OptionSelectorBoolean selector = BooleanSelector();
      OptionSettings.CreateShotDisplayOption(selector);
   }
   
   void CreateHIOChallengOption()
   {
      OptionSelectorBoolean selector = BooleanSelector();
      OptionSettings.CreateHIOChallengeOption(selector);
   }
   
   void CreateVibrationOption()
   {
      // The vibration row is left out entirely when the setting cannot be changed.
      if (!OptionsLogic.vibrationEnabled.CanChange())
         return;

      OptionSelectorBoolean selector = BooleanSelector();
      OptionSettings.CreateVibrationOption(selector);
   }
   
   void CreateMeasurementOption()
   {
      OptionSelectorEnum selector = EnumSelector();
      OptionSettings.CreateUnitOption(selector);
   }

   void CreateShotPalOption()
   {
      OptionSelectorBoolean selector = BooleanSelector();
      OptionSettings.CreateShotPalOption(selector);
   }

   void CreatePutterPalOption()
   {
      OptionSelectorBoolean selector = BooleanSelector();
      OptionSettings.CreatePutterPalOption(selector);
   }

   void CreatePuttPowerOption()
   {
      OptionSelectorBoolean selector = BooleanSelector();
      OptionSettings.CreatePuttPowerOption(selector);
   }

   void CreateApproachGridOption()
   {
      OptionSelectorBoolean selector = BooleanSelector();
      OptionSettings.CreateApproachGridOption(selector);
   }
   void CreateShadowOption()
   {
      OptionSelectorBoolean selector = BooleanSelector();
      OptionSettings.CreateShadowOption(selector);
   }
   void CreateSlowMeterOption()
   {
      OptionSelectorBoolean selector = BooleanSelector();
      OptionSettings.CreateSlowMeterOption(selector);
   }

   void CreateAudioOption()
   {
      GameObject aOptionEntry = CreateOptionEntry(audioSelectorPrefab);
      aOption = aOptionEntry.GetComponent<AudioOption>();
      // Init runs on the freshly added audio entry; the field keeps it so ClearOptionEntries can
      // remove it.
      aOption.Init();
   }

   void CreateNoExternalDeviceOption()
   {
      noExternalDeviceEntry = CreateOptionEntry(noExternalDevicePrefab);
   }

   void CreateSkyTrakOption()
   {
      OptionSelectorBoolean selector = BooleanSelector();
      OptionSettings.CreateSkyTrakOption(selector);
   }

   void CreateEvriTixOption()
   {
      OptionSelectorBoolean selector = BooleanSelector();
      OptionSettings.CreateEvriTixOption(selector);
   }
   
   void CreateEvriTixSubOptions()
   {
      // Sub-options are appended after the opt-in row; the method repositions the scroll itself
      // because the opt-in handler also calls it.
      CreateEvriTixHandednessOption();
      CreateEvriTixClubOption();
      CreateEvriTixAvatarOption();
      CreateEvriTixAutoPuttOption();
      ResetScroll();
   }

   void CreateFAQOptions()
   {
      faqEntry = NGUITools.AddChild(centerLocator, faqPagePrefab);
      TopFAQEntry faq = faqEntry.GetComponent<TopFAQEntry>();
      faq.Init();
   }

   void CreateAccountOptions()
   {
      GameObject accountOption = NGUITools.AddChild(centerLocator, accountPrefab);
      accountEntry = accountOption.GetComponent<TopAccountEntry>();
      accountEntry.Init();
      // The account entry's buttons join the panel's listener, so clickListener must already
      // exist.
      clickListener.Append(accountEntry.CreateClicklistener());
   }

   void DeleteEvriTixSubOptions()
   {
      // Only the four sub-options are destroyed; the opt-in row and all other rows stay.
      foreach(OptionSelector option in evriTixOptionList)
      {
         Destroy(option.gameObject);
      }

      evriTixOptionList.Clear();
   }

   void CreateEvriTixClubOption()
   {
      OptionSelectorBoolean selector = BooleanSelector();
      OptionSettings.CreateEvriTixClubOption(selector);
      // Each sub-option goes in both lists: allActiveOptions for tab clearing and
      // evriTixOptionList for opt-in removal.
      evriTixOptionList.Add(selector);
   }
   
   void CreateEvriTixAutoPuttOption()
   {
      OptionSelectorBoolean selector = BooleanSelector();
      OptionSettings.CreateEvriTixAutoPuttOption(selector);
      evriTixOptionList.Add(selector);
   }

   void CreateEvriTixAvatarOption()
   {
      OptionSelectorBoolean selector = BooleanSelector();
      OptionSettings.CreateEvriTixAvatarOption(selector);
      evriTixOptionList.Add(selector);
   }
   
   void CreateEvriTixHandednessOption()
   {
      OptionSelectorBoolean selector = BooleanSelector();
      OptionSettings.EvriTixHandednessOption(selector);
      evriTixOptionList.Add(selector);
   }
   
   void ResetScroll()
   {
      // Repositions the current grid and scrolls the current view back to its top.
      StartCoroutine(RepositionScrollViewAndShowTopOfView(Grid, ScrollView));
   }
   
   /// <summary>
   /// Called by OptionsLogic while the device tab is open.
   /// </summary>
   void OnEvriTixOptInChange(bool isActive)
   {
      // Opting in adds the four sub-options to the end of the grid; opting out removes them.
      if (isActive)
      {
         CreateEvriTixSubOptions();
      }
      else
      {
         DeleteEvriTixSubOptions();
      }
   }

   void UnsubscribeEvents()
   {
      OptionsLogic.OnEvritixOptInChange -= OnEvriTixOptInChange;
   }

   /// <summary>
   /// Like Selector, but returns the bare GameObject for prefabs that are not option selectors.
   /// </summary>
   GameObject CreateOptionEntry(GameObject prefab)
   {
      var optionEntry = NGUITools.AddChild(Grid.gameObject, prefab);
      allActiveOptions.Add(optionEntry);
      return optionEntry;
   }

   /// <summary>
   /// ScrollView and Grid both switch on DeviceLogic.IsMobileBuild, so rows always land in the view
   /// that is shown.
   /// </summary>
   UIScrollView ScrollView => DeviceLogic.IsMobileBuild 
      ? mobileScrollView
      : desktopScrollView;

   UIGrid Grid => DeviceLogic.IsMobileBuild 
      ? mobileGrid
      : desktopGrid;

   void OnDestroy()
   {
      // Unsubscribing here keeps the opt-in event from calling into a destroyed panel.
      UnsubscribeEvents();
   }
}
