using UnityEngine;

/// <summary>
/// Base for the steps of the purchase flow; PurchaseFlowPanel shows one step at a time.
/// </summary>
public class PurchaseFlowBasePanel : MonoBehaviour
{
}
