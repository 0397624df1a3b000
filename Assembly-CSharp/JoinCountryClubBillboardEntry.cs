/*
 * Anchors this billboard to the given transform, then calls RemoveCloneFromName.
 */
using UnityEngine;

public class JoinCountryClubBillboardEntry : TopHomeMenuBillboard
{
	public void Init(Transform anchor)
	{
		this.Anchor(anchor);
		this.RemoveCloneFromName();
	}
}
