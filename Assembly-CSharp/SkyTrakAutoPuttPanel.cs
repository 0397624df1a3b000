using UnityEngine;

/// <summary>
/// Offers to take the putt with the device (ButtonTryPutt) or to hole out for the strokes the
/// putting rules give at this distance (ButtonStroke).
/// </summary>
public class SkyTrakAutoPuttPanel : BasePanel
{
	public UILabel distanceLabel;
	public UILabel strokesLabel;
	public UIButton ButtonTryPutt;
	public UIButton ButtonStroke;
	public UIPlayTween playTween;
	public int animateInTweenGroup = 10;

	public void Init(GamePlayVars.SkyTrakAutoPuttDef autoPuttDef, float distanceToPin)
	{
		distanceLabel.text = UnitHelper.GetDistanceAndUnitsFromFeet(distanceToPin);
		strokesLabel.text = string.Format(StringTable.GetString("autoPutt.strokes"), autoPuttDef.strokes);
	}

	public void AnimateIn()
	{
		PlayTweenHelper.PlayTweenGroup(playTween, animateInTweenGroup);
	}

	public ClickListener CreateClickListener()
	{
		ClickListener click = new ClickListener();
		click.Attach(ButtonTryPutt);
		click.Attach(ButtonStroke);
		return click;
	}
}
