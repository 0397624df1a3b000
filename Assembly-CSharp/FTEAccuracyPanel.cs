using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Tutorial panel that plays the balloon tween group.
/// </summary>
public class FTEAccuracyPanel : BasePanel {
	[Header("Tweens")]
	public UIPlayTween playTween;
	public int ballonTweenGroup = 10;
	
	public FTEAccuracyPanel()
	{
	}
	
	public static FTEAccuracyPanel Create()
	{
		return PanelFactory.Instance().CreateFTEAccuracyPanel();
	}
	
	/// <summary>
	/// Plays the balloon tweens and waits for them to finish.
	/// </summary>
	public IEnumerator ShowBalloons()
	{
		// Returns only after every tween in the group has finished playing forward.
		yield return StartCoroutine(PlayTweenHelper.PlayTweenAndWaitForFinish(playTween, ballonTweenGroup, AnimationOrTween.Direction.Forward));
	}	
}
