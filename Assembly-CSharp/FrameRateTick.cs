/*
 * Holds a public UILabel named text and has no behavior of its own.
 */
using UnityEngine;

public class FrameRateTick : MonoBehaviour
{
	public UILabel text;
}
