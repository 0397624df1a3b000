/*
 * Sets up the club-tournament fee step from a CountryClubCreateTournamentData and preselects the
 * current choices. Init runs in a fixed order: it enables or disables the free and paid fee
 * toggles, then narrows the paid ones to the club's fee range, binds the payout toggles to rule
 * options, labels and limits the purse toggles, and finally adds the availability entry.
 * InitAllowedSelections must come before InitEntryFees, because the fee checks AND into the
 * enabled flags it leaves. Fee highlighting may write a corrected entryFee back into the shared
 * data object. CreateClicklistener only attaches the bottom payout toggle when it is active, and
 * InitPayouts decides that, so it belongs after Init.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
* CT_SetFeesPanel
*
*	FeesPanel selection panel for creation of club tournaments
*/
public class CT_SetFeesPanel : BasePanel {

    [Header("Prefabs")]
    public GameObject tournamentsAvailableEntry;

    [Header("Locators")]
    public GameObject tournamentsAvailableLocator;

    [Header("Buttons")]
	public UIButton continueButton;
	public UIButton payoutInfoButton;

	[Header("Toggles")]
	public DynamicToggle entryFeeFreeToggle;
	public DynamicToggle entryFeeLowestToggle;
	public DynamicToggle entryFeeLowToggle;
	public DynamicToggle entryFeeMediumToggle;
	public DynamicToggle entryFeeHigToggle;
	public DynamicToggle entryFeeHighestToggle;
	public TournamentCreationOption payoutTopToggle;
	public TournamentCreationOption payoutMiddleToggle;
	public TournamentCreationOption payoutBottomToggle;
	public DynamicToggle purseNoneToggle;
	public DynamicToggle purse100Toggle;
	public DynamicToggle purse500Toggle;
	public DynamicToggle purse1000Toggle;

	[Header("PayoutHighlightReferences")]
	public List<TournamentCreationOption> payoutHighlights;

	[Header("Table")] 
	public UITable table;

	[Header("AllowedValues")] 
	public List<int> availableEntryFeeValues = new List<int> { 10, 25, 50, 100, 250 };
	/// <summary>
	/// Read by index 0 to 2 after sorting, mapped in order to the 100, 500 and 1000 purse toggles
	/// whatever the actual values are.
	/// </summary>
	public List<int> availablePurseValues = new List<int> { 100, 500, 1000 };

	[Header("Tweens")]
	public UIPlayTween playTween;

	public int fadeInTweenGroup = 11;
	public int fadeOutTweenGroup = -11;


	/// <summary>
	/// Static factory function where panels are created.
	/// </summary>
	public static CT_SetFeesPanel Create() { return PanelFactory.Instance().CreateCT_SetFeesPanel(); }

	/// <summary>
	/// Attach the listener to the tranform.
	/// </summary>
	public ClickListener CreateClicklistener() {
		ClickListener clickListener = new ClickListener();
		clickListener.Attach(continueButton);
		clickListener.Attach(payoutInfoButton);
		clickListener.Attach(entryFeeFreeToggle.toggle);
		clickListener.Attach(entryFeeLowestToggle.toggle);
		clickListener.Attach(entryFeeLowToggle.toggle);
		clickListener.Attach(entryFeeMediumToggle.toggle);
		clickListener.Attach(entryFeeHigToggle.toggle);
		clickListener.Attach(entryFeeHighestToggle.toggle);
		clickListener.Attach(payoutTopToggle.dynamicToggle.toggle);
		clickListener.Attach(payoutMiddleToggle.dynamicToggle.toggle);
		// Bracket tournaments deactivate this toggle in InitPayouts, so it gets no listener then.
		if(payoutBottomToggle.gameObject.activeInHierarchy) {
			clickListener.Attach(payoutBottomToggle.dynamicToggle.toggle);
		}
		clickListener.Attach(purseNoneToggle.toggle);
		clickListener.Attach(purse100Toggle.toggle);
		clickListener.Attach(purse500Toggle.toggle);
		clickListener.Attach(purse1000Toggle.toggle);
		return clickListener;
	}

	/// <summary>
	/// Initialize this instance.
	/// </summary>
	public void Init(CountryClubCreateTournamentData tournamentData) {
		InitAllowedSelections(tournamentData);
		InitEntryFees(tournamentData);
		InitPayouts(tournamentData);
		InitPurse(tournamentData);
        CreateTournamentsAvailableEntry(tournamentData);
        // Started last, so the table repositions after the availability entry has been added as a
        // child.
        StartCoroutine(RepositionTable(table));
	}

	public void AnimateIn() {
		PlayTweenHelper.PlayTweenGroup(playTween, fadeInTweenGroup);
	}
	
	public IEnumerator AnimateOut() {
		yield return StartCoroutine( PlayTweenHelper.PlayTweenAndWaitForFinish(playTween, fadeOutTweenGroup) );
	}

	void InitEntryFees(CountryClubCreateTournamentData tournamentData) {
		// Sorting in place lets index 0 be the smallest fee. This holds even if the list was
		// edited out of order in the inspector.
		availableEntryFeeValues.Sort();
		// Each fee toggle stays enabled only when paid tournaments are allowed and its value lies
		// within the club's inclusive min/max entry fee.
		entryFeeLowestToggle.enabled &= IsWithinEntryFeeLimit(tournamentData.settingsData, availableEntryFeeValues[0]);
		SetToggleLabelForCredits(entryFeeLowestToggle, availableEntryFeeValues[0]);

		entryFeeLowToggle.enabled &= IsWithinEntryFeeLimit(tournamentData.settingsData, availableEntryFeeValues[1]);
		SetToggleLabelForCredits(entryFeeLowToggle, availableEntryFeeValues[1]);
		
		entryFeeMediumToggle.enabled &= IsWithinEntryFeeLimit(tournamentData.settingsData, availableEntryFeeValues[2]);
		SetToggleLabelForCredits(entryFeeMediumToggle, availableEntryFeeValues[2]);
		
		entryFeeHigToggle.enabled &= IsWithinEntryFeeLimit(tournamentData.settingsData, availableEntryFeeValues[3]);
		SetToggleLabelForCredits(entryFeeHigToggle, availableEntryFeeValues[3]);
		
		entryFeeHighestToggle.enabled &= IsWithinEntryFeeLimit(tournamentData.settingsData, availableEntryFeeValues[4]);
		SetToggleLabelForCredits(entryFeeHighestToggle, availableEntryFeeValues[4]);

		// This must come after the enabled flags above are final, since the fallback picks among
		// enabled toggles.
		SetEntryFeeHighlight(tournamentData);
	}

	void SetEntryFeeHighlight(CountryClubCreateTournamentData tournamentData) {
		// When the free toggle's enabled flag is set, free is preselected and any stored paid fee
		// is ignored.
		if(entryFeeFreeToggle.enabled) {
			entryFeeFreeToggle.toggle.Set(true, true);
			return;
		}
		int entryFee = tournamentData.entryFee;
		if(entryFee == availableEntryFeeValues[0]) {
			entryFeeLowestToggle.toggle.Set(true, true);
		} else if(entryFee == availableEntryFeeValues[1]) {
			entryFeeLowToggle.toggle.Set(true, true);
		} else if(entryFee == availableEntryFeeValues[2]) {
			entryFeeMediumToggle.toggle.Set(true, true);
		} else if(entryFee == availableEntryFeeValues[3]) {
			entryFeeHigToggle.toggle.Set(true, true);
		} else if(entryFee == availableEntryFeeValues[4]) {
			entryFeeHighestToggle.toggle.Set(true, true);
		} else {
			HighlightLowestEnabled(tournamentData);
		}
	}

	/// <summary>
	/// Scans from cheapest to dearest and also stores that fee in the data. For example, with fees
	/// {10,25,50,100,250} and a range of 25 to 100, 10 is out of range, so 25 is picked and saved.
	/// If no paid toggle is enabled, nothing is selected and entryFee is left unchanged.
	/// </summary>
	void HighlightLowestEnabled(CountryClubCreateTournamentData tournamentData) {
		if(entryFeeLowestToggle.enabled) {
			entryFeeLowestToggle.toggle.Set(true, true);
			tournamentData.entryFee = availableEntryFeeValues[0];
		} else if(entryFeeLowToggle.enabled) {
			entryFeeLowToggle.toggle.Set(true, true);
			tournamentData.entryFee = availableEntryFeeValues[1];
		} else if(entryFeeMediumToggle.enabled) {
			entryFeeMediumToggle.toggle.Set(true, true);
			tournamentData.entryFee = availableEntryFeeValues[2];
		} else if(entryFeeHigToggle.enabled) {
			entryFeeHigToggle.toggle.Set(true, true);
			tournamentData.entryFee = availableEntryFeeValues[3];
		} else if(entryFeeHighestToggle.enabled) {
			entryFeeHighestToggle.toggle.Set(true, true);
			tournamentData.entryFee = availableEntryFeeValues[4];
		}
	}

	void SetToggleLabelForCredits(DynamicToggle toggle, int value) {
		toggle.SetLabel(string.Format("{0} {1}", value, StringTable.GetExpandedString("Generic.Credits")));
	}

	void SetToggleLabel(DynamicToggle toggle, int value) {
		// The localized format gets the place count, such as 1, 3 or 10.
		toggle.SetLabel(string.Format(StringTable.GetExpandedString("cutlineTypeTop"), value));
	}

	void InitPayouts(CountryClubCreateTournamentData tournamentData) {
		bool isBracket = tournamentData.IsBracket;
		// Bracket and standard tournaments use different rule values. List.Find returns null when
		// a value is absent, which leaves that toggle with a null option.
		string payoutValueToFind = isBracket? "BracketWinnerTakesAll": "Top1";
		payoutTopToggle.option = tournamentData.settingsData.payOutRuleOptions.Find(rd => rd.value == payoutValueToFind);
		if(isBracket) {
			payoutTopToggle.dynamicToggle.SetLabel(StringTable.GetExpandedString("TournamentResultsPanel.Winner"));
		} else {
			SetToggleLabel(payoutTopToggle.dynamicToggle, 1);
		}
		
		payoutValueToFind = isBracket ? "BracketTop4" : "Top3";
		payoutMiddleToggle.option = tournamentData.settingsData.payOutRuleOptions.Find(rd => rd.value == payoutValueToFind);
		SetToggleLabel(payoutMiddleToggle.dynamicToggle, isBracket ? 4 : 3);
		
		// Top10 is looked up even for brackets, but the toggle is then hidden.
		payoutBottomToggle.option = tournamentData.settingsData.payOutRuleOptions.Find(rd => rd.value == "Top10");
		payoutBottomToggle.gameObject.SetActive(!isBracket);
		SetToggleLabel(payoutBottomToggle.dynamicToggle, 10);

		SetPayoutHighlight(tournamentData);
	}

	void SetPayoutHighlight(CountryClubCreateTournamentData tournamentData) {
		if(tournamentData.payOutSelection == null) {
			return;
		}
		// Toggles whose option was not found are skipped, so a stored selection with no matching
		// rule leaves nothing highlighted.
		TournamentCreationOption toggle = payoutHighlights.Find(op => op.option != null && op.option.value == tournamentData.payOutSelection.value);
		if(toggle == null) {
			return;
		}
		toggle.dynamicToggle.toggle.Set(true, true);
	}

	void InitPurse(CountryClubCreateTournamentData tournamentData) {
		availablePurseValues.Sort();
		SetPurseOnToggle(purse100Toggle, tournamentData, availablePurseValues[0]);
		SetPurseOnToggle(purse500Toggle, tournamentData, availablePurseValues[1]);
		SetPurseOnToggle(purse1000Toggle, tournamentData, availablePurseValues[2]);
		
		SetPurseHighlight(tournamentData);
	}

	void InitAllowedSelections(CountryClubCreateTournamentData tournamentData) {
		// When both flags are false, every fee toggle is disabled and the continue button below
		// stays off.
		bool canCreateFreeTournament = tournamentData.CanCreateFreeTournament;
		bool canCreatePaidTournament = tournamentData.CanCreatePaidTournament;
		if(canCreateFreeTournament) {
			entryFeeFreeToggle.Enable();
		} else {
			entryFeeFreeToggle.Disable();
			// The enabled flag is cleared explicitly so SetEntryFeeHighlight will not preselect
			// free.
			entryFeeFreeToggle.enabled = false;
		}
		if(canCreatePaidTournament) {
			entryFeeLowestToggle.Enable();
			entryFeeLowToggle.Enable();
			entryFeeMediumToggle.Enable();
			entryFeeHigToggle.Enable();
			entryFeeHighestToggle.Enable();
		} else {
			entryFeeLowestToggle.Disable();
			entryFeeLowToggle.Disable();
			entryFeeMediumToggle.Disable();
			entryFeeHigToggle.Disable();
			entryFeeHighestToggle.Disable();
		}

		continueButton.isEnabled = canCreateFreeTournament || canCreatePaidTournament;
	}

    void CreateTournamentsAvailableEntry(CountryClubCreateTournamentData tournamentData) {
        // Each call adds a new child under the locator. Calling Init again adds another entry
        // rather than reusing the first one.
        GameObject entryObj = NGUITools.AddChild(tournamentsAvailableLocator, tournamentsAvailableEntry);
        CountryClubTournamentsAvailableEntry questsAvailableEntry = entryObj.GetComponent<CountryClubTournamentsAvailableEntry>();
        questsAvailableEntry.Init(tournamentData);
    }

	void SetPurseOnToggle(DynamicToggle toggle, CountryClubCreateTournamentData tournamentData, int value) {
		SetToggleLabelForCredits(toggle, value);
		// Only values the settings reject are disabled. A toggle that passes is left in whatever
		// state it already had.
		if(!CountryClubCreateTournamentLogic.CanPurseBeSelected(tournamentData.settingsData, value)) {
			toggle.Disable();
		}
	}

	/// <summary>
	/// Any purse that matches none of the three values, such as 0, falls back to the none toggle.
	/// </summary>
	void SetPurseHighlight(CountryClubCreateTournamentData tournamentData) {
		int purseValue = tournamentData.purse;
		if(purseValue == availablePurseValues[0]) {
			purse100Toggle.toggle.Set(true, true);
		} else if(purseValue == availablePurseValues[1]) {
			purse500Toggle.toggle.Set(true, true);
		} else if(purseValue == availablePurseValues[2]) {
			purse1000Toggle.toggle.Set(true, true);
		} else {
			purseNoneToggle.toggle.Set(true, true);
		}
	}

	/// <summary>
	/// Both bounds are inclusive. For example, with min 25 and max 100, the values 25 and 100 pass
	/// while 10 and 250 fail. If min exceeds max, every value fails.
	/// </summary>
	bool IsWithinEntryFeeLimit(CCGetCourseSettingsRequest.Response settingsData, int value) {
		int min = settingsData.minEntryFee;
		int max = settingsData.maxEntryFee;
		return (min <= value) && (value <= max);
	}
}
