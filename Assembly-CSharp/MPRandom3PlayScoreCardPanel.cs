/*
 * Fills a two-player scorecard and stats dialog for a multiplayer game and runs a countdown once
 * that game is complete. Init must run first: it looks up the local and remote PlayerGameSession,
 * blanks and refills the per-hole number, par and yardage labels, hands each player's score row to
 * a MultiplayerNineEntry, and picks the tab its caller names. SetActivePanel switches between the
 * Score and Stats tabs, and the four stat toggles choose which category group is shown and filled
 * with both players' values. After the active game session completes, Update shows a five-minute
 * countdown and raises OnGameSessionComplete once when it runs out.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class MPRandom3PlayScoreCardPanel : BasePanel 
{
	[Serializable]
	public class PlayerScoreCardEntry 
	{
		public UILabel statNameLabel;
		public UITexture statFlagTexture;
		public UILabel teeNameLabel;
		public UISprite teeColorSprite;
		public UILabel outYardageLabel;
		public UILabel totalYardageLabel;
		public MultiplayerNineEntry holeScoreEntry;
		public List<UILabel> yardageLabels;
	}

	/// <summary>
	/// Rows for the two players. Every per-player method picks the local row when its session is
	/// the same object as localPlayerGameSession and the remote row in all other cases.
	/// </summary>
	public PlayerScoreCardEntry localPlayerScoreEntry;
	public PlayerScoreCardEntry remotePlayerScoreEntry;
	public GameObject scoreCardPanelParent;
	public GameObject statsPanelParent;
	public GameObject scoreCardPlayEntry;
	public GameObject statCatagloryEntryPrefab;
	/// <summary>
	/// Starts with an empty delegate, so Update can invoke it with no subscribers and no null
	/// check.
	/// </summary>
	public event Action OnGameSessionComplete = delegate{};
	public enum TimerType
	{
		ResumeGame = 0,
		EndOfGame
	}

	/// <summary>
	/// Indexed by hole position, from zero. parLabels and both players' yardageLabels are read with
	/// the same index, so each must hold at least as many entries as this array.
	/// </summary>
	public UILabel[] holeNumberLabels;			// text array of n holes
	public UILabel[] parLabels;				   // text array of n holes par
	public UILabel outParLabel;                // text par of n holes
	public UILabel totalParLabel;             // text par of n holes
	public UIButton tabScoreCardButton;
	public UISprite tabScoreCardTabColor;
	public UILabel tabScoreCardTextColor;
	public UIButton tabStatsButton;
	public UISprite tabStatsTabColor;
	public UILabel tabStatsTextColor;
	public UIScrollView statDraggablePanel;
	public GUIStreamedTexture statCourseLogo;
	public UIGrid statCatagloryListParent;
	public UIToggle statScoringCheckbox;
	public UIToggle statDrivingCheckbox;
	public UIToggle statApproachCheckbox;
	public UIToggle statPuttingCheckbox;
	public UIButton shareButton;
	public UIButton replayButton;
	public UIButton continueButton;
	public UIButton exitButton;
	public UIButton rematchButton;
	public UIButton giftButton;
	public GameObject autoResumeTimerParent;
	public GameObject timerObject;
	public UILabel timerLabel;
	public GameObject gameCompleteTimerParent;
	public UILabel gameCompleteTimerLabel;
	public Color activeTabColor;
	public Color inactiveTabColor;
	public Color activeTextColor;
	public Color inactiveTextColor;
	public Color activeButtonColor;
	public Color inactiveButtonColor;

	/// <summary>
	/// Both are set at the start of Init and read by every stat filler, so nothing that reads them
	/// may run before Init.
	/// </summary>
	private PlayerGameSession localPlayerGameSession;
	private PlayerGameSession remotePlayerGameSession;
	/// <summary>
	/// These three totals are added to on every UpdateYardage pass and are reset to zero at the
	/// start of each Init yardage pass.
	/// </summary>
	private int m_FrontTotalDistance;
	/// <summary>
	/// Init runs a yardage pass for each of the two players and each pass adds every hole's par, so
	/// after Init this holds twice the course par.
	/// </summary>
	private int m_FrontTotalPar;
	private int m_FrontEntryIndex;
	/// <summary>
	/// Length of the end-of-game countdown, five minutes, measured from
	/// gameSessionCompleteTimeStart.
	/// </summary>
	TimeSpan gameSessionCompleteTimeOut = new TimeSpan(0, 5, 0);
	
	public override bool DoWeNeedAPanelInitFade {
		get { return true; }
	}

	/// <summary>
	/// Returns at once if there is no active game session, and then leaves every label, button and
	/// session field as it was.
	/// </summary>
	public void Init (string panelToDisplay, bool inGame) 
	{
		if(ClientSession.instance.activeGameSession == null)
			return;

		localPlayerGameSession = GameLogic.LocalMultiplayerSession();
		remotePlayerGameSession = GameLogic.RemoteMultiplayerSessionFor2GameMatch();

		// Outside a game the continue button is left in whatever state it already had.
		if(inGame) 
		{
			continueButton.gameObject.SetActive(true);
			continueButton.GetComponentInChildren<UILabel>().text = "CLOSE";
		}
		
		replayButton.gameObject.SetActive(false);
		shareButton.gameObject.SetActive(ClientSession.instance.activeGameSession.IsComplete);
		exitButton.gameObject.SetActive(ClientSession.instance.activeGameSession.IsComplete);

		// Runs after both sessions are assigned, because choosing "Stats" fills the scoring values
		// from those sessions straight away.
		SetActivePanel(panelToDisplay);
		EventDelegate.Set(statScoringCheckbox.onChange, OnStatChange);
		EventDelegate.Set(statDrivingCheckbox.onChange, OnStatChange);
		EventDelegate.Set(statApproachCheckbox.onChange, OnStatChange);
		EventDelegate.Set(statPuttingCheckbox.onChange, OnStatChange);

		// Set Tee color, name and Remote player name
		TeeDef localPlayerTeeDef = ClientSession.instance.activeGameSession.ActiveHoleSession.HoleDef.FindTeeDef(localPlayerGameSession.TeeId);
		// Both tee definitions come from the active hole's HoleDef, looked up by each player's
		// TeeId.
		TeeDef remotePlayerTeeDef = ClientSession.instance.activeGameSession.ActiveHoleSession.HoleDef.FindTeeDef(remotePlayerGameSession.TeeId);

		localPlayerScoreEntry.teeColorSprite.color = HexColorHelper.HexToRGB(GetTeeColor(localPlayerTeeDef));
		remotePlayerScoreEntry.teeColorSprite.color = HexColorHelper.HexToRGB(GetTeeColor(remotePlayerTeeDef));

		localPlayerScoreEntry.teeNameLabel.text = TeeColorToName(localPlayerTeeDef.id);
		remotePlayerScoreEntry.teeNameLabel.text = TeeColorToName(remotePlayerTeeDef.id);

		m_FrontTotalPar = 0;
		m_FrontTotalDistance = 0;
		m_FrontEntryIndex = 0;
		// Clearing first hides any hole slots the previous Init showed; the yardage passes then
		// show only the slots for holes in this session.
		ClearTeeInfo();
		UpdateYardage(localPlayerGameSession);
		UpdateYardage(remotePlayerGameSession);

		// The panel passes itself as owner, and OnDestroy removes it from the loader by that same
		// owner.
		ImageLoader.instance.Load(this, PanelLogic.GetDialogSponsorImageUrls(), statCourseLogo, ImageLoader.Flags.PixelPerfect);

		CreatePlayerEntry(localPlayerGameSession);
		CreatePlayerEntry(remotePlayerGameSession);
		UpdateTotalScores();
		
		// Halves the doubled par sum. For three holes of par 4, 3 and 5, each pass adds 12, so the
		// total reaches 24 and both labels show 12.
		outParLabel.text = (m_FrontTotalPar/2).ToString();
		totalParLabel.text = (m_FrontTotalPar/2).ToString();
		
		if(ClientSession.instance.activeGameSession.IsComplete)
		{
			// SetEndOfGameTimeRemainingString sets this start time again when it finds the timer
			// hidden, so the countdown starts over the first time it is shown.
			gameSessionCompleteTimeStart = DateTime.Now;
		}

		// Read by ActivateTimer, which the end-of-game countdown reaches from Update; that path
		// needs this line to have run.
		timerAlphaTween = timerObject.GetComponent<TweenAlpha>();
	}

	/// <summary>
	/// Each call builds a new listener with all eight of the panel's buttons attached.
	/// </summary>
	public ClickListener CreateClickListener () 
	{
		ClickListener listener = new ClickListener();
		listener.Attach(tabScoreCardButton);
		listener.Attach(tabStatsButton);
		listener.Attach(shareButton);
		listener.Attach(replayButton);
		listener.Attach(continueButton);
		listener.Attach(exitButton);
		listener.Attach(rematchButton);
		listener.Attach(giftButton);
		return listener;
	}


	public void UpdateTotalScores()
	{
		localPlayerScoreEntry.holeScoreEntry.SetFrontScore();
		localPlayerScoreEntry.holeScoreEntry.SetTotalScore();
		remotePlayerScoreEntry.holeScoreEntry.SetFrontScore();
		remotePlayerScoreEntry.holeScoreEntry.SetTotalScore();
	}

	public void HideEntries()
	{
		// Deactivates the whole panel object, not only the score rows.
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Writes hole numbers, pars and this player's per-hole yardage, then writes the summed yardage
	/// into both the out and total labels. For holes of 400, 150 and 520 yards both labels show
	/// 1070. The number of hole sessions must not exceed the label arrays.
	/// </summary>
	void UpdateYardage(PlayerGameSession gameSession)
	{
		// This local starts at zero on each call, so both players' passes write the same label
		// slots; it hides the field of the same name, which CreateRandom3Entry advances
		// separately.
		int m_FrontEntryIndex = 0;
		int playerYardage = 0;

		foreach (HoleSession holeSession in ClientSession.instance.activeGameSession.HoleSessions)
		{
			HoleDef holeDef = holeSession.HoleDef;
			holeNumberLabels[m_FrontEntryIndex].gameObject.SetActive(true);
			holeNumberLabels[m_FrontEntryIndex].text = (m_FrontEntryIndex+1).ToString();
			
			// Hole numbers and pars are shared by both players, so the second pass rewrites them
			// with the same values.
			parLabels[m_FrontEntryIndex].text = holeDef.holeData.par.ToString();
			// Each hole's yardage is measured to that hole's own pin.
			int holeYardage = CourseLogic.GetScorecardDistance(holeDef, gameSession.TeeId, holeSession.PinId);

			if(gameSession == localPlayerGameSession)
			{
				localPlayerScoreEntry.yardageLabels[m_FrontEntryIndex].text = holeYardage.ToString();
			}
			else
			{
				remotePlayerScoreEntry.yardageLabels[m_FrontEntryIndex].text = holeYardage.ToString();
			}

			playerYardage += holeYardage;

			CreateRandom3Entry(holeSession, holeYardage);
			m_FrontEntryIndex++;
		}
		
		if(gameSession == localPlayerGameSession)
		{
			localPlayerScoreEntry.totalYardageLabel.text = playerYardage.ToString();
			localPlayerScoreEntry.outYardageLabel.text = playerYardage.ToString();
		}
		else
		{
			remotePlayerScoreEntry.totalYardageLabel.text = playerYardage.ToString();
			remotePlayerScoreEntry.outYardageLabel.text = playerYardage.ToString();
		}
	}

	/// <summary>
	/// Adds the hole's par and distance to the shared totals; Init clears them before the two
	/// passes.
	/// </summary>
	void CreateRandom3Entry(HoleSession holeSession, int distance) 
	{
		HoleDef holeDef = holeSession.HoleDef;

		m_FrontTotalPar += holeDef.holeData.par;
		m_FrontTotalDistance += distance;

		m_FrontEntryIndex++;
	}

	void ClearTeeInfo()
	{
		// Blanks every slot up to the length of holeNumberLabels and hides its number label, so
		// slots beyond the current hole count stay hidden.
		for (int i = 0; i < holeNumberLabels.Length; i++) 
		{
			holeNumberLabels[i].text = string.Empty;
			parLabels[i].text = string.Empty;
			localPlayerScoreEntry.yardageLabels[i].text = string.Empty;
			remotePlayerScoreEntry.yardageLabels[i].text = string.Empty;
			holeNumberLabels[i].gameObject.SetActive(false);
		}
	}
	
	void CreatePlayerEntry(PlayerGameSession gs) 
	{
		MultiplayerNineEntry m_FrontNineEntry;
		if(gs == localPlayerGameSession)
		{
			m_FrontNineEntry = localPlayerScoreEntry.holeScoreEntry;
		}
		else
		{
			m_FrontNineEntry = remotePlayerScoreEntry.holeScoreEntry;
		}
		// Hands that player's session, the hole sessions and the stroke play type to the score
		// row, which fills the per-hole scores.
		m_FrontNineEntry.Init(gs, ClientSession.instance.activeGameSession.HoleSessions, 
		                      ClientSession.instance.activeGameSession.strokePlayType);
		// Copies whatever the score row's name label and flag texture hold at this point, so it
		// has to run after that row's Init.
		SetPlayerStatData(gs , m_FrontNineEntry);
	}

	void SetPlayerStatData(PlayerGameSession gs, MultiplayerNineEntry entry)
	{
		PlayerScoreCardEntry playerEntry;
		if(gs == localPlayerGameSession)
		{
			playerEntry = localPlayerScoreEntry;
		}
		else
		{
			playerEntry = remotePlayerScoreEntry;
		}
		playerEntry.statNameLabel.text = entry.playerName.text;
		playerEntry.statFlagTexture.mainTexture = entry.flagTexture.mainTexture;
	}

	void OnStatChange () 
	{
		// Scrolls back to the start only when the toggle that fired was switched on, not when it
		// was switched off.
		if(UIToggle.current.value)
		{
			statDraggablePanel.ResetPosition();
		}
		
		// When more than one toggle is on, putting comes first, then scoring, driving and
		// approach; with none on, the shown group doesn't change.
		if(statPuttingCheckbox.value)
		{
			SetStatsActiveCheckBox("PuttingParent");
		}
		else if(statScoringCheckbox.value)
		{
			SetStatsActiveCheckBox("ScoringParent");
		}
		else if(statDrivingCheckbox.value)
		{
			SetStatsActiveCheckBox("DrivingParent");
		}
		else if(statApproachCheckbox.value)
		{
			SetStatsActiveCheckBox("ApproachChipParent");
		}
	}
	
	/// <summary>
	/// Only "Score" and "Stats" are recognised; any other string changes nothing.
	/// </summary>
	public void SetActivePanel (string panel)
	{
		if(panel == "Score")
		{
			scoreCardPanelParent.SetActive(true);
			tabScoreCardButton.GetComponentInChildren<UISprite>().color = activeTabColor;
			tabScoreCardTextColor.color = activeTextColor;
			statsPanelParent.SetActive(false);
			tabStatsButton.GetComponentInChildren<UISprite>().color = inactiveTabColor;
			tabStatsTextColor.color = inactiveTextColor;
		}
		else if(panel == "Stats")
		{
			tabStatsButton.GetComponentInChildren<UISprite>().color = activeTabColor;
			tabStatsTextColor.color = activeTextColor;
			statsPanelParent.SetActive(true);
			scoreCardPanelParent.SetActive(false);
			tabScoreCardButton.GetComponentInChildren<UISprite>().color = inactiveTabColor;
			tabScoreCardTextColor.color = inactiveTextColor;

			SetStatsActiveCheckBox("ScoringParent");
			// The other three toggles are cleared before scoring is set, so any change handler
			// that runs in between finds only scoring checked.
			statDrivingCheckbox.value = false;
			statApproachCheckbox.value = false;
			statPuttingCheckbox.value = false;
			statScoringCheckbox.value = true;
		}
	}
	
	/// <summary>
	/// Shows the child of the category list whose GameObject name equals type, fills its values,
	/// and hides every other child. The name has to match both the child in the scene and a case
	/// below, or the group is shown but left unfilled.
	/// </summary>
	private void SetStatsActiveCheckBox (string type) 
	{
		foreach(Transform t in statCatagloryListParent.transform)
		{
			if(t.name == type)
			{
				t.gameObject.SetActive(true);
				switch(type)
				{
					case "ScoringParent":
						SetStatsScoringChildValues(t.gameObject);
						break;
					case "PuttingParent":
						SetStatsPuttingChildValues(t.gameObject);
						break;
					case "DrivingParent":
						SetStatsDrivingChildValues(t.gameObject);
						break;
					case "ApproachChipParent":
						SetStatsApproachChipChildValues(t.gameObject);
						break;
				}
			}
			else
			{
				t.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Every child of the group must carry an MPStatCategoryEntry with at least two amount labels:
	/// index 0 for the local player, 1 for the remote player. Children whose names match no case
	/// keep their text.
	/// </summary>
	private void SetStatsScoringChildValues (GameObject parent)
	{
		if(ClientSession.instance.activeGameSession != null)
		{
			foreach(Transform t in parent.transform)
			{
				MPStatCategoryEntry entry = t.gameObject.GetComponent<MPStatCategoryEntry>();
				UILabel[] labels = entry.categoryAmountLabel;
				switch(entry.gameObject.name)
				{
					case "Birdies":
						labels[0].text = localPlayerGameSession.StrokePlayStats.Birdies.ToString();
						labels[1].text = remotePlayerGameSession.StrokePlayStats.Birdies.ToString();
						break;
					case "Bogeys":
						labels[0].text = localPlayerGameSession.StrokePlayStats.Bogeys.ToString();
						labels[1].text = remotePlayerGameSession.StrokePlayStats.Bogeys.ToString();
						break;
					case "CurrentScore":
						labels[0].text = localPlayerGameSession.TotalScore.ToString();
						labels[1].text = remotePlayerGameSession.TotalScore.ToString();
						break;
					case "DoubleBogeys":
						labels[0].text = localPlayerGameSession.StrokePlayStats.DoubleBogeysOrWorse.ToString();
						labels[1].text = remotePlayerGameSession.StrokePlayStats.DoubleBogeysOrWorse.ToString();
						break;
					case "EaglesOrBetter":
						labels[0].text = localPlayerGameSession.StrokePlayStats.EaglesOrBetter.ToString();
						labels[1].text = remotePlayerGameSession.StrokePlayStats.EaglesOrBetter.ToString();
						break;
					case "Par3AVG":
						labels[0].text = localPlayerGameSession.StrokePlayStats.AverageScorePar3.ToString();
						labels[1].text = remotePlayerGameSession.StrokePlayStats.AverageScorePar3.ToString();
						break;
					case "Par4AVG":
						labels[0].text = localPlayerGameSession.StrokePlayStats.AverageScorePar4.ToString();
						labels[1].text = remotePlayerGameSession.StrokePlayStats.AverageScorePar4.ToString();
						break;
					case "Par5AVG":
						labels[0].text = localPlayerGameSession.StrokePlayStats.AverageScorePar5.ToString();
						labels[1].text = remotePlayerGameSession.StrokePlayStats.AverageScorePar5.ToString();
						break;
					case "Pars":
						labels[0].text = localPlayerGameSession.StrokePlayStats.Pars.ToString();
						labels[1].text = remotePlayerGameSession.StrokePlayStats.Pars.ToString();
						break;
				}
			}
		}
	}

	private void SetStatsPuttingChildValues (GameObject parent)
	{
		if(ClientSession.instance.activeGameSession != null)
		{
			foreach(Transform t in parent.transform)
			{
				MPStatCategoryEntry entry = t.gameObject.GetComponent<MPStatCategoryEntry>();
				UILabel[] labels = entry.categoryAmountLabel;
				switch(entry.gameObject.name)
				{
					case "LongestPuttMade":
						labels[0].text = localPlayerGameSession.StrokePlayStats.MaxMadePuttDistance.ToString();
						labels[1].text = remotePlayerGameSession.StrokePlayStats.MaxMadePuttDistance.ToString();
						break;
					case "OnePutts":
						labels[0].text = localPlayerGameSession.StrokePlayStats.OnePutts.ToString();
						labels[1].text = remotePlayerGameSession.StrokePlayStats.OnePutts.ToString();
						break;
					case "PuttsPerHoleAverage":
						labels[0].text = localPlayerGameSession.StrokePlayStats.AveragePuttsPerHole.ToString();
						labels[1].text = remotePlayerGameSession.StrokePlayStats.AveragePuttsPerHole.ToString();
						break;
					case "ThreePuttsOrMore":
						labels[0].text = localPlayerGameSession.StrokePlayStats.ThreePuttsOrMore.ToString();
						labels[1].text = remotePlayerGameSession.StrokePlayStats.ThreePuttsOrMore.ToString();
						break;
					case "TotalDistanceMadePutts":
						labels[0].text = localPlayerGameSession.StrokePlayStats.TotalMadePuttDistance.ToString();
						labels[1].text = remotePlayerGameSession.StrokePlayStats.TotalMadePuttDistance.ToString();
						break;
					case "TotalPutts":
						labels[0].text = localPlayerGameSession.StrokePlayStats.TotalPutts.ToString();
						labels[1].text = remotePlayerGameSession.StrokePlayStats.TotalPutts.ToString();
						break;
					case "TwoPutts":
						labels[0].text = localPlayerGameSession.StrokePlayStats.TwoPutts.ToString();
						labels[1].text = remotePlayerGameSession.StrokePlayStats.TwoPutts.ToString();
						break;
				}
			}
		}
	}

	private void SetStatsDrivingChildValues (GameObject parent)
	{
		if(ClientSession.instance.activeGameSession != null)
		{
			foreach(Transform t in parent.transform)
			{
				MPStatCategoryEntry entry = t.gameObject.GetComponent<MPStatCategoryEntry>();
				UILabel[] labels = entry.categoryAmountLabel;
				switch(entry.gameObject.name)
				{
					case "DrivingAccuracy":
						// The ratio is scaled to a percent and uses the float's default
						// formatting, so 0.25 shows as "25%".
						labels[0].text = (localPlayerGameSession.StrokePlayStats.DrivingAccuracyRatio*100f) + "%";
						labels[1].text = (remotePlayerGameSession.StrokePlayStats.DrivingAccuracyRatio*100f) + "%";
						break;
					case "DrivingAverage":
						// Converts with MathHelper.Feet2Yards and formats to two decimal places
						// with a " YDS" suffix.
						labels[0].text = (MathHelper.Feet2Yards(localPlayerGameSession.StrokePlayStats.AverageDrivingDistance)).ToString("N2") + " YDS";
						labels[1].text = (MathHelper.Feet2Yards(remotePlayerGameSession.StrokePlayStats.AverageDrivingDistance)).ToString("N2") + " YDS";
						break;
					case "LongestDrive":
						labels[0].text = (MathHelper.Feet2Yards(localPlayerGameSession.StrokePlayStats.MaxDrivingDistance)).ToString("N2") + " YDS";
						labels[1].text = (MathHelper.Feet2Yards(remotePlayerGameSession.StrokePlayStats.MaxDrivingDistance)).ToString("N2") + " YDS";
						break;
				}
			}
		}
	}


	private void SetStatsApproachChipChildValues (GameObject parent)
	{
		if(ClientSession.instance.activeGameSession != null)
		{
			foreach(Transform t in parent.transform)
			{
				MPStatCategoryEntry entry = t.gameObject.GetComponent<MPStatCategoryEntry>();
				UILabel[] labels = entry.categoryAmountLabel;
				switch(entry.gameObject.name)
				{
					case "AverageDistanceToPin":
						labels[0].text = localPlayerGameSession.StrokePlayStats.AverageApproachDistance.ToString();
						labels[1].text = remotePlayerGameSession.StrokePlayStats.AverageApproachDistance.ToString();
						break;
					case "GreenInRegulation":
						labels[0].text = (localPlayerGameSession.StrokePlayStats.GreenInRegulation*100f) + "%";
						labels[1].text = (remotePlayerGameSession.StrokePlayStats.GreenInRegulation*100f) + "%";
						break;
					case "SandSaves":
						labels[0].text = (localPlayerGameSession.StrokePlayStats.SandSavePercentage*100f) + "%";
						labels[1].text = (remotePlayerGameSession.StrokePlayStats.SandSavePercentage*100f) + "%";
						break;
					case "Scrambling":
						labels[0].text = (localPlayerGameSession.StrokePlayStats.ScramblePercentage*100f) + "%";
						labels[1].text = (remotePlayerGameSession.StrokePlayStats.ScramblePercentage*100f) + "%";
						break;
				}
			}
		}
	}

	/// <summary>
	/// Uses the tee's own color if set, or else the first tee node with the same id and a non-empty
	/// color, or else the fixed default string. Init passes the result to HexColorHelper.HexToRGB.
	/// </summary>
	public string GetTeeColor(TeeDef tee)
	{
		if (!string.IsNullOrEmpty(tee.color))
		{
			return tee.color;
		}

		foreach (TeeNode teeNode in ClientSession.instance.activeGameSession.teeNodes)
		{
			if (teeNode.id == tee.id && !string.IsNullOrEmpty(teeNode.color))
			{
				return teeNode.color;
			}
		}

		return "0xffffffff";
	}

	/// <summary>
	/// Uses the first tee node whose id matches, upper-cased, with " TEE" appended; for example
	/// "Champion" becomes "CHAMPIONSHIP TEE". When no node matches, the result is just " TEE" with
	/// a leading space.
	/// </summary>
	public string TeeColorToName(string id)
	{
		string name = string.Empty;

		foreach (TeeNode teeNode in ClientSession.instance.activeGameSession.teeNodes)
		{
			if (teeNode.id == id)
			{
				name = teeNode.name.ToUpper();
				if(name == "CHAMPION")
				{
					name += "SHIP";
				}
				break;
			}
		}

		return name + " TEE";
	}
	
	/// <summary>
	/// Activates the timer.  Either the timer to resume the game or the timer to end the game
	/// </summary>
	/// <param name='type'>
	/// Type.
	/// </param>
	public void ActivateTimer(TimerType type)
	{
		// Exactly one of the two timer groups stays active: the resume group for ResumeGame and
		// the end-of-game group in all other cases.
		timerObject.SetActive(true);
		
		if(type == TimerType.ResumeGame)
		{
			gameCompleteTimerParent.SetActive(false);
			autoResumeTimerParent.SetActive(true);
		}
		else
		{
			gameCompleteTimerParent.SetActive(true);
			autoResumeTimerParent.SetActive(false);
		}
		
		// Activate the alpha tween
		timerAlphaTween.PlayForward();
	}
	
	/// <summary>
	/// Sets the timer's time remaining string.  If the timer isn't currently active then the
	/// timer is activated since this is the end of game timer.
	/// </summary>
	private void SetEndOfGameTimeRemainingString()
	{
		if(timerObject.activeInHierarchy == false)
		{
			ActivateTimer(TimerType.EndOfGame);
			gameSessionCompleteTimeStart = DateTime.Now;
		}
		
		string minutesString;
		string secondsString;
		// Time left is the timeout minus the time elapsed since the start. After 1 minute 37
		// seconds this is 3:23, which the padding below shows as "03:23".
		TimeSpan timeRemaining = gameSessionCompleteTimeOut - (DateTime.Now - gameSessionCompleteTimeStart);
		
		// Only the Minutes and Seconds parts of the TimeSpan are shown; each gets a leading zero
		// when below 10.
		if(timeRemaining.Minutes < 10)
		{
			minutesString = ("0" + timeRemaining.Minutes.ToString());	
		}
		else
		{
			minutesString = timeRemaining.Minutes.ToString();
		}
		
		if(timeRemaining.Seconds < 10)
		{
			secondsString = ("0" + timeRemaining.Seconds.ToString());	
		}
		else
		{
			secondsString = timeRemaining.Seconds.ToString();
		}
		
		gameCompleteTimerLabel.text = minutesString + ":" + secondsString;
	}
	
	/// <summary>
	/// Runs every frame while the game is complete and the countdown hasn't finished. Subscribers
	/// on any tier other than Free see the gift button, the label refreshes, and once five minutes
	/// have passed the event fires once and the timer hides.
	/// </summary>
	void Update()
	{
		if(ClientSession.instance.activeGameSession.IsComplete && timerComplete == false)
		{							
			if(ClientSession.instance.activePlayer.Tier != SubscriptionTier.Free)
			{
				giftButton.gameObject.SetActive(true);
			}
			
			SetEndOfGameTimeRemainingString();
			if(DateTime.Now >= gameSessionCompleteTimeStart + gameSessionCompleteTimeOut)
			{
				// timerComplete is set straight after the event fires, so later frames skip this
				// whole block and the event isn't raised again.
				OnGameSessionComplete();
				timerComplete = true;
				timerObject.SetActive(false);
			}
		
			return;
		}
	}

	[HideInInspector]
	public System.DateTime gameSessionCompleteTimeStart;
	/// <summary>
	/// Becomes true once the countdown has fired OnGameSessionComplete; nothing shown here sets it
	/// back to false.
	/// </summary>
	bool timerComplete;
	TweenAlpha timerAlphaTween;

	private void OnDestroy() {
		// Drops every image load this panel registered as owner in Init.
		ImageLoader.instance.Remove(this);
	}
}
