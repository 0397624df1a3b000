/*
 * Drives the sub-menu header: it sets the title and optional subtitle, an optional header button
 * built from the nav handle's prefab, the back button, and a right-hand player-data area that
 * tweens in or out. UpdateVisuals applies the handle's settings and then defers to the base
 * animation, while RemoveVisuals refreshes player data and runs the out animation.
 * playerDataShowing stops the in and out tweens from replaying. swingDeviceType holds the swing
 * device mode seen at the last update, so a mode change forces a full animation instead of a
 * left-only one.
 */
using UnityEngine;
using System.Collections;

public class HeaderPanelSubMenus : HeaderPanelBase
{
   public GameObject buttonCell;

   [Header("Buttons")]
   public UIButton backButton;
   public UIButton softCurrencyButton;
   public UIButton creditsButton;
   public UIButton ccButton;

   [Header("Labels")]
   public UILabel headerLabel;
   public UILabel subHeaderLabel;

   [Header("Tables")]
   public UITable headerTextTable;

   [HideInInspector]
   public UIButton headerButton;

   private GameObject headerButtonPrefab;
   /// <summary>
   /// True once the right-nav in tween group has played; UpdateFlagVisuals reads it to avoid
   /// replaying either tween.
   /// </summary>
   private bool playerDataShowing;
   /// <summary>
   /// Written only by UpdateVisuals, so RemoveVisuals compares the current mode against the mode at
   /// the last update.
   /// </summary>
   private SwingDeviceType swingDeviceType;

   /// <summary>
   /// headerButton is not attached here; CreateButton registers it with HeaderCommand when it is
   /// built.
   /// </summary>
   public override ClickListener RegisterClicks(ClickListener clickListener)
   {
      clickListener.Attach(backButton);
      clickListener.Attach(softCurrencyButton);
      clickListener.Attach(creditsButton);
      clickListener.Attach(ccButton);

      return clickListener;
   }

   public override IEnumerator UpdateVisuals(HeaderCommand.NavHandle navHandle, bool leftOnly = false)
   {
      // Clearing the flags in device mode hides the player-data area unless a header button is
      // present.
      if (SwingDeviceManager.IsDeviceMode)
      {
         navHandle.profileData = HeaderCommand.PlayerDataFlags.None;
      }
      
      // Must run before UpdateFlagVisuals, which reads the headerButtonPrefab this call sets or
      // clears.
      SetHeaderButton(navHandle);
      SetHeaders(navHandle);
      UpdateFlagVisuals(navHandle.profileData);
      backButton.gameObject.SetActive(navHandle.backButtonActive);
      
      // After a mode change the whole header animates, and the new mode is recorded.
      if (swingDeviceType != SwingDeviceManager.swingDeviceMode)
      {
         leftOnly = false;
         swingDeviceType = SwingDeviceManager.swingDeviceMode;
      }

      yield return base.UpdateVisuals(navHandle, leftOnly);
   }

   public override IEnumerator RemoveVisuals(HeaderCommand.NavHandle navHandle, bool leftOnly = false)
   {
      OnPlayerUpdate(PlayerLogic.CurrentPlayer);
      headerPanel.SetSwooshColor(navHandle.swooshColor);

      // A changed mode forces a full out animation; with no change, SkyTrak mode always animates
      // the left side only, and otherwise the caller's value stands.
      if (swingDeviceType != SwingDeviceManager.swingDeviceMode)
      {
         leftOnly = false;
      }
      else if (SwingDeviceManager.IsSkyTrakMode)
      {
         leftOnly = true;
      }
      yield return StartCoroutine(OutAnimation(leftOnly));
   }

   void SetHeaders(HeaderCommand.NavHandle navHandle)
   {
      headerLabel.text = navHandle.headerLine;
      subHeaderLabel.text = navHandle.subheaderLine;
      // A null or empty subheader hides its label.
      subHeaderLabel.gameObject.SetActive(!string.IsNullOrEmpty(navHandle.subheaderLine));
      StartCoroutine(RepositionTable(headerTextTable));
   }

   void UpdateFlagVisuals(HeaderCommand.PlayerDataFlags playerDataFlags)
   {
      // The area hides only when there are no flags and no header button; for example, None with a
      // button present still shows it.
      if (playerDataFlags == HeaderCommand.PlayerDataFlags.None && 
          !headerButtonPrefab)
      {
         if (playerDataShowing) PlayTweenHelper.PlayTweenGroup(playTween, headerPanel.rightNavOutTweenGroup);
         playerDataShowing = false;
         return;
      }
      
      // The table is repositioned on every call, even while already showing; the early return only
      // skips replaying the in tween.
      StartCoroutine(RepositionTable(playerDataTable));
      if (playerDataShowing) return;

      PlayTweenHelper.PlayTweenGroup(playTween, headerPanel.rightNavInTweenGroup);
      playerDataShowing   = true;
   }

   void SetHeaderButton(HeaderCommand.NavHandle navHandle)
   {
      // Any value other than On hides the cell and destroys the current button.
      var buttonOn = navHandle.showButton == HeaderCommand.VisibilityFlags.On;
      
      buttonCell.SetActive(buttonOn);
      if (!buttonOn)
      {
         DestroyButton();
         return;
      }

      // If the flag is On but the prefab is null, the existing button is kept.
      if (navHandle.buttonPrefab != null)
      {
         CreateButton(navHandle);
      }
   }

   void CreateButton(HeaderCommand.NavHandle navHandle)
   {
      // The button is always rebuilt, even for the same prefab; the old one is first unregistered
      // and destroyed.
      DestroyButton();
      var button = NGUITools.AddChild(buttonCell, navHandle.buttonPrefab);
      headerButtonPrefab = navHandle.buttonPrefab;
      headerButton = button.GetComponent<UIButton>();
      HeaderCommand.instance.AddClickObject(headerButton.gameObject);
   }

   void DestroyButton()
   {
      if (headerButton == null) return;
      HeaderCommand.instance.RemoveClickObject(headerButton.gameObject);
      Destroy(headerButton.gameObject);
      // Clearing this lets UpdateFlagVisuals hide the player-data area when no flags are set.
      headerButtonPrefab = null;
   }
}
