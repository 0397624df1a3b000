using UnityEngine;
using System;
using static MobileConfigVars;

public class PromoBundleLogic {
  // True if the MobileConfig has enabled the PromoBundle feature
  private static bool HasPromoBundles() {
    return PromoBundles != null && PromoBundles.isEnabled && !SwingDeviceManager.IsDeviceMode;
  }

  /// Returns null if there is no promo bundle active
  public static PromoBundles.TimeSlot ActivePromoBundle() {
    if(!HasPromoBundles()) {
      return null;
    }
    return ActiveBundleTimeSlot();
  }

  // Returns the time that the promo bundle will no longer be purchasable
  public static DateTime PromoBundleEndTime(PromoBundles.TimeSlot timeSlot) {
    DateTime startTime = ClientSession.instance.activePlayer.MemberSince;
    DateTime activeStartAt = startTime + timeSlot.timeOffset;
    return activeStartAt + timeSlot.availableFor;

  }

  // Returns the current PromoBundles.TimeSlot or null if there is no active PromoBundle
  private static PromoBundles.TimeSlot ActiveBundleTimeSlot() {
    // Slots are checked in list order, so the earliest listed matching slot wins.
    foreach(var timeSlot in PromoBundles.timeSlots) {
      // MemberSince is compared against UtcNow, so it is treated as UTC.
      DateTime startTime = ClientSession.instance.activePlayer.MemberSince;
      DateTime activeStartAt = startTime + timeSlot.timeOffset;
      DateTime activeEndsAt = activeStartAt + timeSlot.availableFor;

      // If this time slot is not active, move to next
      if(!timeSlot.isEnabled) { continue; }
      if(DateTime.UtcNow < activeStartAt) { continue; }
      // The window is half-open, from start up to but not including end. With an offset of 2 days
      // and availableFor 3 days, it runs from sign-up plus 2 days to sign-up plus 5 days.
      if(DateTime.UtcNow >= activeEndsAt) { continue; }

      // If this is the active time slot, make sure that IAP items are available
      if(PurchaseLogic.AreProductsAvailable()) {
        return timeSlot;
      }

      // No available time slot
      break;
    }
    return null;
  }

  // MobileConfigVars
  private static PromoBundles PromoBundles {
    get { return MobileConfigRepository.instance.MobileConfigVars.promoBundles; }
  }
}
