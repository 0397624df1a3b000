using UnityEngine;
using System;

/// <summary>
/// Base for owned equipment. The Id is fixed when the item is built; rental state is set from
/// outside.
/// </summary>
public abstract class EquipmentItem {
    public EquipmentItem (string id) {
        Id = id;
    }

    public string Id {get; private set;}
    public bool IsEquipped;
    public int Revision;
    public int Degradation;

    public bool IsRental;
    public bool IsRentalExpired;
    public DateTime RentalExpiration = DateTime.MinValue;

    public bool HasRentalDiscount {
        // if we're not expired, we have the full discount, no need to check dates
        get {
            // A rental that has not expired always counts as discounted. After expiry it only
            // counts for rentalPurchaseDiscountSeconds.
            if(!IsRentalExpired) {
                return true;
            }
            
            TimeSpan timeSinceExpiry = DateTime.UtcNow - RentalExpiration;
            return timeSinceExpiry.TotalSeconds < PurchaseFlowLogic.rentalPurchaseDiscountSeconds;
        }
    }

    public bool IsExpiredRental() {
        Debug.LogError( Id + " + " + DateTime.UtcNow + " + " + RentalExpiration);
        // Counts as expired at exactly the expiration instant. With the default MinValue this is
        // always true.
        return DateTime.Compare(DateTime.UtcNow, RentalExpiration) >= 0;
    }

    public abstract EquipmentDef EquipmentDef { get; }
}
