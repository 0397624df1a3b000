/*
 * Same setup as the other join billboard: anchor, then RemoveCloneFromName.
 */
using UnityEngine;

public class JoinCountryClubLowBillboardEntry : TopHomeMenuBillboard
{
	public void Init(Transform anchor)
	{
		this.Anchor(anchor);
		this.RemoveCloneFromName();
	}
}
