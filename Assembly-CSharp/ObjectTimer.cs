/*
 * Each frame, removes expired power-up items from the active player and calls PlayerUpdate once
 * per removal.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ObjectTimer : MonoBehaviour
{
    void Update()
    {
		if(ClientSession.instance == null || ClientSession.instance.activePlayer == null)
			return;

        foreach (var item in ClientSession.instance.activePlayer.PowerUpItems.ToList()) //force copy of player items collection.
        {
            var utcNow = System.DateTime.UtcNow;
            // A null Expires counts as expired, so removable items without an expiry go on the
            // first frame.
            if (item.ShouldRemoveWhenExpired() && (item.Expires == null || utcNow >= item.Expires))
            {
                ClientSession.instance.activePlayer.PowerUpItems.Remove(item);
                ClientSession.instance.activePlayer.PlayerUpdate();
            }
        }
    }
}
