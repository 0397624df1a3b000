using System.Collections;
using UnityEngine;

/// <summary>
/// Moves the equipment list between its place beside the specs and its wider place without them,
/// keeping the item in view centred.
/// </summary>
public class EquipmentPanelAnimation : MonoBehaviour
{
	public UIPlayTween playTween;
	public UICenterOnChild centerOnChild;
	public int widenTweenGroup = 20;
	public int narrowTweenGroup = 21;

	public IEnumerator Position(bool widened, GameObject selection)
	{
		yield return StartCoroutine(PlayTweenHelper.PlayTweenAndWaitForFinish(playTween, widened ? widenTweenGroup : narrowTweenGroup, AnimationOrTween.Direction.Forward));
		if (selection != null)
		{
			centerOnChild.CenterOn(selection.transform);
		}
	}
}
