using UnityEngine;
using System.Collections;

/**
* CT_SelectNamePanel
*
*	Name selection panel for creation of club tournaments
*/
public class CT_SelectNamePanel : BasePanel {
	
	[Header("Inputs")]
	public UIInput tournamentName;
	public UIInput tournamentDescription;
	[Header("Button")]
	public UIButton continueButton;
	[Header("Labels")]
	public UILabel nameMaxChars;
	public UILabel descriptionMaxChars;
	[Header("Tweens")]
	public UIPlayTween playTween;
	
	/// <summary>
	/// Tween group ids for the shared UIPlayTween; the fade-out group is the negative of the
	/// fade-in group.
	/// </summary>
	public int fadeInTweenGroup = 11;
	public int fadeOutTweenGroup = -11;

	/// <summary>
	/// Static factory function where panels are created.
	/// </summary>
	public static CT_SelectNamePanel Create() { return PanelFactory.Instance().CreateCT_SelectNamePanel(); }

	/// <summary>
	/// Attach the listener to the tranform.
	/// </summary>
	public ClickListener CreateClicklistener() {
		ClickListener clickListener = new ClickListener();
		clickListener.Attach(continueButton);
		return clickListener;
	}

	/// <summary>
	/// Initialize the specified tournamentName and tournamentDescription.
	/// </summary>
	/// <param name="tournamentName">Tournament name.</param>
	/// <param name="tournamentDescription">Tournament description.</param>
	public void Init(string tournamentName, string tournamentDescription) {
		SetContinue(tournamentName);
		SetLabels(tournamentName, tournamentDescription);
	}

	/// <summary>
	/// Sets the name of the continue.
	/// </summary>
	/// <param name="tournamentName">Tournament name.</param>
	public void SetContinue(string tournamentName) {
		// Continue stays disabled while the name is null or empty; a description is never
		// required.
		continueButton.isEnabled = string.IsNullOrEmpty(tournamentName)? false: true;	
	}

	/// <summary>
	/// Sets the labels.
	/// </summary>
	/// <param name="tournamentName">Tournament name.</param>
	/// <param name="tournamentDescription">Tournament description.</param>
	void SetLabels(string tournamentName, string tournamentDescription) {
		// Empty values are skipped so the input keeps its current text and NGUI can show the
		// default text set below.
		if(!string.IsNullOrEmpty(tournamentName)) {
			this.tournamentName.value = tournamentName;
		}
		if(!string.IsNullOrEmpty(tournamentDescription)) {
			this.tournamentDescription.value = tournamentDescription;
		}

		// The limit label shows the input's characterLimit prefixed with an asterisk, e.g. a limit
		// of 30 gives "*30" inside the localized format.
		nameMaxChars.text = string.Format(StringTable.GetExpandedString("Tournaments.CharsMax"), MaxCharacterLimit(this.tournamentName.characterLimit));
		descriptionMaxChars.text = string.Format(StringTable.GetExpandedString("Tournaments.CharsMax"), MaxCharacterLimit(this.tournamentDescription.characterLimit));
		// Placeholder shown while the name input is empty.
		this.tournamentName.defaultText = StringTable.GetExpandedString("Tournaments.DefaultName");
	}

	public void AnimateIn() {
		PlayTweenHelper.PlayTweenGroup(playTween, fadeInTweenGroup);
	}
	
	public IEnumerator AnimateOut() {
		// Waits for the fade-out tween group to finish, so callers can yield on this before
		// removing the panel.
		yield return StartCoroutine( PlayTweenHelper.PlayTweenAndWaitForFinish(playTween, fadeOutTweenGroup) );
	}

	string MaxCharacterLimit(int inputValue) {
		return string.Format("*{0}", inputValue);
	}
}
