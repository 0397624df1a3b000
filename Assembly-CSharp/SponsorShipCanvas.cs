using UnityEngine;

/// <summary>
/// The home screen's sponsorship area; canvasReference marks where sponsorship tips point.
/// </summary>
public class SponsorShipCanvas : MonoBehaviour
{
	public UISprite canvasReference;
}
