using UnityEngine;

/// <summary>
/// Home screen banner for a running country club clash, with the time left in it.
/// </summary>
public class CountryClubClashBillboardEntry : TopHomeMenuBillboard
{
	public void Init(Transform anchor)
	{
		Anchor(anchor);
		RemoveCloneFromName();
	}
}
