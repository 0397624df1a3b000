using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Results panel shown after a round: builds one entry per experience bonus, steps through them
/// filling the level bar, and plays a level-up animation for each new level message received from
/// the server.
/// </summary>
public class ExperiencePointsPanel : BasePanel {

	/*************************************
	 * Variables used in points tally on the Experience Points Panel.
	 * Comments describe the value of the variables.
	 * *************************************/
	
	/*************************************
	 * Points used for the scroll view and each experience view panel.
	 * ***********************************/
	[Header("Parent")]
	public GameObject progressBarParent = null;
	public GameObject finalLevelupParent = null;
	public GameObject scrollButtonsParent = null;
	public GameObject experiencePoitnsEntryPrefab = null;
	public GameObject sheenAnimationParent = null;
		
	/*************************************
	 * Points used to hold text values
	 * ***********************************/
	[Header("Label")]
	public UILabel finalLevelXpLabel = null;
	public UILabel currentLevelLabel = null;
	public UILabel currentLevelAnimationLabel = null;
	public UILabel nextLevelLabel = null;
	public UILabel nextLevelAnimationLabel = null;
	public UILabel progressLabel = null;
	
	/*************************************
	 * Points used with lerp'd variables.
	 * ***********************************/
	[Header("Slider")]
	public UISlider levelUpProgressBar = null;
	public UISlider startingtProgressBar = null;

	/*************************************
	 * Points that hold button functionality.
	 * ***********************************/
	[Header("Button")]
	public UIButton skipButton = null;
	public UIButton continueButton = null;
	public UIButton scrollLeftButton = null;
	public UIButton scrollRightButton = null;
	public UIButton videoButton = null;
	[Header("ScrollView")]
	public UIScrollView experiencePointsScrollView = null;
	public UIGrid experiencePointsEntryGrid = null;
	public UICenterOnChild centerOnChild = null;
	public UITable buttonTable = null;
	

	/*************************************
	 * Points for Tween animation
	 * ***********************************/
	public TweenAlpha initialAlphaTween = null;
	
	/*************************************
	 * Points that contain a list of Tweens.
	 * ***********************************/
	public List<GameObject> levelUpTweenParents;
	
	/*************************************
	 * Points starting with m_ are for internal variables.
	 * ***********************************/
	private List<ExperiencePointsEntry> m_Entries = null;
	private int m_EntryNumber = 0;
	private int playerCurrentLevelExperience;
	private int centereredObjectIndex;
	private int newLevelMessageIndex;
	public bool skipAnimation = false;
	
	/*************************************
	 * Values that passed that Experience Point Panel that need to be displayed. 
	 * ***********************************/
	private int newExperience;
	private int experienceAtNewLevel;
	private int experienceAtNewLevelRequireThisLevel;
	private int experienceAtNewLevelToNextLevel;
	private int xpToShowForLevelUp;
	
	// Values to keep track of tween completions.
	private int currentLevelTweensComplete;
	private int nextLevelTweensComplete;
	
	private bool checkLevelMessageQueue = false;
	private XpReward xpReward = null;
	private ExperiencePointsEntry videoRewardEntry = null;
	private AudioSource tallyAudioSource = null;
	
	
	private GetStatsInGameRequest.ExperiencePointAwardLevels [] awards = null;
	private Player player = null;

	public ClickListener CreateClickListener() {
		ClickListener listener = new ClickListener();
		listener.Attach(continueButton);
		listener.Attach(skipButton);		
		listener.Attach(scrollLeftButton);
		listener.Attach(scrollRightButton);
		listener.Attach(videoButton);
		return listener;
	}
	
	/// <summary>
	/// Init this panel with the session player's total Experience points and the entries that their 
	/// xp was from together with the player's total.
	/// </summary>
	public void Init(GetStatsInGameRequest.ExperiencePointAwardLevels [] expAwards, int experienceTotal, XpReward xpReward)
	{
		m_Entries = new List<ExperiencePointsEntry>();
		this.awards = expAwards;
		this.newExperience = experienceTotal;
		
		this.xpReward = xpReward;
		
		
		player = ClientSession.instance.activePlayer;
		
		experienceAtNewLevel = player.Experience;
		experienceAtNewLevelRequireThisLevel = player.ExperienceRequiredThisLevel;
		experienceAtNewLevelToNextLevel = player.ExperienceRequiredNextLevel;
		// Start the bar at the experience the player had before this round, e.g. 1500 now with 300
		// earned starts the tally at 1200.
		playerCurrentLevelExperience = player.Experience - experienceTotal;
		// isInitial also sets the starting bar, which keeps showing the pre-round progress until
		// the first level-up hides it.
		SetLevelProgressBar(playerCurrentLevelExperience, 0, true);
		progressLabel.gameObject.SetActive(false);
		finalLevelXpLabel.gameObject.SetActive(false);
		
		currentLevelLabel.text = player.Level.ToString();
		nextLevelLabel.text = (player.Level + 1).ToString();
		
		// Create an event for the complete of the inital alpha tween
		EventDelegate.Add(initialAlphaTween.onFinished, OnInitialTweenComplete);
		// The buttons stay hidden until ExperienceAnimationEnd so the player cannot continue
		// mid-tally.
		buttonTable.gameObject.SetActive(false);
		
		// Once we have experience points for the player can check to see if 
		// We can allow rewards videos from the start
		AllowRewardVideos();
		
	}
	
	/// <summary>
	/// Scrolls the entry list left or right.
	/// </summary>
	/// <param name='type'>
	/// The scroll button that was pressed.
	/// </param>
	public void ScrollEntryList(GameObject type)
	{
		// ShowVideoRewards and the end of the tally can leave the index at the last entry; this
		// guard keeps it a valid list index before stepping.
		if (centereredObjectIndex == m_Entries.Count)
		{
			centereredObjectIndex--;
		}
		
		if (type == scrollLeftButton.gameObject)
		{
			if (centereredObjectIndex - 1 >= 0)
			{
				centereredObjectIndex--;
				
				// Disable left once the first entry is centred, so the button state matches the
				// bounds checked above.
				if (centereredObjectIndex - 1 < 0)
				{
					scrollLeftButton.isEnabled = false;
				}
				
				scrollRightButton.isEnabled = true;
			}
		}
		else if (type == scrollRightButton.gameObject)
		{
			if (centereredObjectIndex + 1 < m_Entries.Count)
			{
				centereredObjectIndex++;	
				
				// Disable right once the last entry is centred.
				if (centereredObjectIndex + 1 == m_Entries.Count)
				{
					scrollRightButton.isEnabled = false;
				}
				scrollLeftButton.isEnabled = true;
			}	
		}
		
		// Throws if no entries exist, since the index is used directly.
		centerOnChild.CenterOn(m_Entries[centereredObjectIndex].transform);
	}
	
	/// <summary>
	/// Blocks the additional reward videos.
	/// </summary>
	public void BlockAdditionalRewardVideos()
	{
		videoButton.isEnabled = false;
		
		// Make sure we disable the continue button so players have to watch the video.
		continueButton.isEnabled = false;
	}
	
	/// <summary>
	/// Hides the video and continue button once the video has been watched.
	/// </summary>
	public void HideRewardVideoSelector()
	{
		videoButton.gameObject.SetActive(false);
		
		// Make sure the continue button is enable before we just hide the video button.
		continueButton.isEnabled = true;
		
		// Hiding a button changes the table layout, so the table is repositioned on a later frame.
		StartCoroutine(RepositionTable(buttonTable));
	}
	
	/// <summary>
	/// Shows the video rewards entry.
	/// </summary>
	public void ShowVideoRewards(int xpAmount)
	{
		videoRewardEntry.ShowVideoRewards(StringTable.GetString("ExpPanel.Title9"), xpAmount);
		
		centerOnChild.CenterOn(videoRewardEntry.transform);
		// The video entry is added last, so it is always the final index.
		centereredObjectIndex = m_Entries.Count-1;
	}
			
	/*************************************
     * Coroutines used while animating the experience points
     * ***********************************/		
	// Starts the experinece scrolling animation
	IEnumerator ExperienceAnimationStart()
	{
		// Wait one frame so the newly created entries exist in the grid before they are positioned
		// and centred.
		yield return 1;
		levelUpProgressBar.value = 0;
		experiencePointsEntryGrid.gameObject.SetActive(true);
		// Checks for a level-up already covered by the starting experience, before any entry is
		// added.
		yield return StartCoroutine(CheckIfPlayerHasLeveled(m_Entries[0].transform.localPosition));
		
		centerOnChild.CenterOn(m_Entries[0].transform);
		yield return new WaitForSeconds(0.5f);
		
		
		foreach(ExperiencePointsEntry entry in m_Entries)
		{
			// Check if skip buttons was pushed and break out of loop
			if (skipAnimation)
			{
				break;
			}
			
			// Check if this entry will be display on the first time
			if (!entry.gameObject.activeInHierarchy)
			{
				continue;
			}
				
			centerOnChild.CenterOn(entry.transform);
			centereredObjectIndex++;
			
			// Only add experience points that are awards.
			if (entry.isAward)
			{
				playerCurrentLevelExperience += entry.GetValue();
				xpToShowForLevelUp += entry.GetValue();
				
				// display the correct experiece
				if (playerCurrentLevelExperience > player.Experience)
				{
					playerCurrentLevelExperience = player.Experience;
				}
					
				SetLevelProgressBar(playerCurrentLevelExperience, 0.5f);
			}
				
			yield return new WaitForSeconds(0.5f);
			yield return StartCoroutine(CheckIfPlayerHasLeveled(entry.transform.localPosition));
		}
		
		// Skip breaks the loop early; the panel still ends on the last entry with its final state.
		centereredObjectIndex = m_Entries.Count-1;
		ExperienceAnimationEnd(m_Entries[centereredObjectIndex].transform);
	}
	
	/// <summary>
	/// Plays level-ups owed by the current tally. The first level-up waits for a server message;
	/// after that, later messages in the queue are played in order while the tally reaches each
	/// level's threshold.
	/// </summary>
	IEnumerator CheckIfPlayerHasLeveled(Vector3 position)
	{
		int xpAccum = playerCurrentLevelExperience;
		bool complete = false;
		bool hasLeveled = false;
		while (!complete)
		{
			if (checkLevelMessageQueue)
			{
				// Before checkingLevelMessageQueue must be true, checkLevelMessageQueue is only true after ShowingLevelUp.
				
				if (ClientSession.instance.newLevelMessages.Count > 0 && newLevelMessageIndex < ClientSession.instance.newLevelMessages.Count)
				{
					// Only advance when the tally passed the current level's threshold and a later
					// message exists; otherwise there are no more levels for this tally.
					if (xpAccum >= ClientSession.instance.newLevelMessages[newLevelMessageIndex].ExperienceRequiredNextLevel && newLevelMessageIndex + 1 < ClientSession.instance.newLevelMessages.Count)
					{
						NewLevelMessage msg = ClientSession.instance.newLevelMessages[newLevelMessageIndex + 1];
						yield return StartCoroutine(ShowLevelUpAnimation(position, msg, true));
						hasLeveled = true;
						newLevelMessageIndex++;
						
						// The newly shown level's threshold is above the tally, so the remaining
						// levels wait for later entries.
						if (experienceAtNewLevelToNextLevel - xpAccum > 0)
						{
							// This means the lastest message animated was above the xp from the scroll list.  Go to the animation to the latest xp before
							// continue to do levelup checks.
							complete = true;
						}
					}
					else
					{
						// No more levels, stop the levelup checks
						complete = true;
						break;
					}
				}
			}
			else
			{
				// Before checkingLevelMessageMessage turns to true there must be a level up
				if (xpAccum >= GameLogic.LocalMultiplayer().ExperienceRequiredNextLevel)
				{
					// Poll faster while waiting for the level message, and remove the interval
					// afterwards so the normal rate returns.
					PollGameServerEventsCommand.instance.AddPollingInterval(1.0f);
					// Waits up to 1.1 s of real time; an empty queue afterwards ends the check
					// without a level-up.
					yield return StartCoroutine(WaitForLevelMessage(1.1f));
					PollGameServerEventsCommand.instance.RemovePollingInterval(1.0f);


					if(ClientSession.instance.newLevelMessages.Count > 0)
					{
						yield return StartCoroutine(ShowLevelUpAnimation(position, ClientSession.instance.newLevelMessages[0], false));
						hasLeveled = true;
						checkLevelMessageQueue = true;
						
						// Stop when the tally does not exceed the first level's threshold; any
						// surplus is checked by the queued messages.
						if (xpAccum - ClientSession.instance.newLevelMessages[0].ExperienceRequiredNextLevel <= 0)
						{
							// This means the xp needed for the level does not complete the actual xp from the scroll list.  Break out of
							// the loop
							complete = true;
						}
					}
					else
					{
						// No more new level messages so break out of the loop.
						complete = true;
						break;
					}
				}
				else
				{
					// This means that we have not achieved a level up yet.  This simple means that
					// one of the xp reward along the way made cause a level up so break and start checking the 
					// ClientSession.instance.newLevelMessagesqueue.
					complete = true;
					break;
				}
			}
		}
		
		// A bar left full by a level-up is emptied and refilled with the same tally against the
		// new level's bounds.
		if (levelUpProgressBar.value.Equals(1f) && hasLeveled)
		{
			levelUpProgressBar.value = 0f;
			SetLevelProgressBar(playerCurrentLevelExperience, 0.5f);
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	IEnumerator WaitForLevelMessage(float wait_time)
	{
		// Real time is used so the timeout still runs when the time scale is changed.
		float timeout = Time.realtimeSinceStartup + wait_time;
		while (Time.realtimeSinceStartup < timeout && ClientSession.instance.newLevelMessages.Count == 0)
			yield return 0;
	}
	
	// Shows the Tween animation where we switch the players levelup
	IEnumerator ShowLevelUpAnimation(Vector3 position, NewLevelMessage msg, bool doReposition)
	{
		// Reset the tween parents states.
		finalLevelupParent.SetActive(false);
		ResetLevelUpTweens();
		if (startingtProgressBar.gameObject.activeSelf)
		{
			startingtProgressBar.gameObject.SetActive(false);
		}
		
		// The new level's bounds drive every later SetLevelProgressBar call.
		experienceAtNewLevel = msg.Experience;
		experienceAtNewLevelRequireThisLevel = msg.ExperienceRequiredThisLevel;
		experienceAtNewLevelToNextLevel = msg.ExperienceRequiredNextLevel;
		
		if (!skipAnimation)
		{
			if (doReposition)
			{
				// Re-position the level up prefab to the lastest item.
				Vector3 newPos = new Vector3(position.x, finalLevelupParent.transform.localPosition.y, finalLevelupParent.transform.localPosition.z);
				finalLevelupParent.transform.localPosition = newPos;
			}
			
			if (xpToShowForLevelUp > 0)
			{
				finalLevelXpLabel.gameObject.SetActive(true);
				finalLevelXpLabel.text = ("+ " + xpToShowForLevelUp.ToString()).ToUpper();
				// Reset so the next level-up shows only the experience earned since this one.
				xpToShowForLevelUp = 0;
			}
			else
			{
				finalLevelXpLabel.gameObject.SetActive(false);
			}
			
			finalLevelupParent.SetActive(true);
	
			// Assign events for the animation complete of the level up labels.
			EventDelegate.Add(currentLevelAnimationLabel.GetComponent<TweenAlpha>().onFinished, OnCurrentLevelAlphaTweenComplete);
			EventDelegate.Add(currentLevelAnimationLabel.GetComponent<TweenScale>().onFinished, OnCurrentLevelScaleTweenComplete);
			
			// Current level bg
			currentLevelAnimationLabel.text = currentLevelLabel.text;
			currentLevelAnimationLabel.gameObject.SetActive(true);
			currentLevelLabel.gameObject.SetActive(false);
			currentLevelLabel.text = msg.Level.ToString();
			
			// Assign events for the animation complete of the level up labels.
			EventDelegate.Add(nextLevelAnimationLabel.GetComponent<TweenAlpha>().onFinished, OnNextLevelAlphaTweenComplete);
			EventDelegate.Add(nextLevelAnimationLabel.GetComponent<TweenScale>().onFinished, OnNextLevelScaleTweenComplete);
	
			// Next level 	
			nextLevelAnimationLabel.text = nextLevelLabel.text;
			nextLevelAnimationLabel.gameObject.SetActive(true);
			nextLevelLabel.gameObject.SetActive(false);
			nextLevelLabel.text = (msg.Level + 1).ToString();
		}
		else
		{
			// When skipping, mark both tweens done so the static labels show the new level at
			// once.
			currentLevelTweensComplete = 2;
			nextLevelTweensComplete = 2;
			currentLevelLabel.text = msg.Level.ToString();
			nextLevelLabel.text = (msg.Level + 1).ToString();
			OnCurrentLevelLabelAnimationCompelete();
			OnNextLevelLabelAnimationCompelete();
		}
		
		// Every level-up, skipped or not, holds for 2 seconds.
		yield return new WaitForSeconds(2f);
	}
	
	// Main coroutine to handle running up the level progress bar
	IEnumerator ExperiencePointsIncrementer(float start, float end, float duration)
	{
		float timer = 0;
		PlayTallyLoop();
		// The loop ends once the bar reaches end or the timer reaches 1; the final value is then
		// set exactly.
		while (levelUpProgressBar.value < end && timer < 1f)
		{
			levelUpProgressBar.value = Mathf.Lerp(start, end, timer);
			// Timer runs 0 to 1 over duration seconds, e.g. 0.5 s reaches 1 in half a second.
			timer += Time.deltaTime / duration;
			levelUpProgressBar.ForceUpdate();
			yield return 0;
		}
		StopTallyLoop();
		
		levelUpProgressBar.value = end;
	}
	
	#region Initial panel setup
	
	/*************************************
	 * Methods used for setting up the Experience Panel for the player
	 * ***********************************/
	
	/// <summary>
	/// Listens for the initial tween animation to complete before populating the experience points.
	/// </summary>
	private void OnInitialTweenComplete()
	{
		//Remove the delegate once the event has been completed.
		EventDelegate.Remove(initialAlphaTween.onFinished, OnInitialTweenComplete);
		// Resets the scroll view to its start before entries are added.
		experiencePointsScrollView.SetDragAmount(0f, 0f, false); // Make sure we are at level 0
		CreateExperienceEntires(awards);
	}
	
	/// <summary>
	/// Creates the experience entires.
	/// </summary>
	private void CreateExperienceEntires(GetStatsInGameRequest.ExperiencePointAwardLevels [] expAwards)
	{
		if (expAwards == null)
		{
			return;
		}
		
		// Without an active game session no entries are made and the tally never starts.
		if (ClientSession.instance.activeGameSession != null)
		{
			bool isTourney = ClientSession.instance.activeGameSession.isTournament;

			continueButton.GetComponent<Collider>().enabled = true;
			// The entry display are not in order of type or value in the Designed panel we need to change since we are resuming this.
			ExperiencePointStats xpStats = GameLogic.LocalMultiplayerSession().ExperiencePointStats;
			
			// Conditonal things may or may not have value depending on situations.
			// This is for display purpose.
			
			// Award bonuses.
			if (xpStats.Awards > 0)
			{
				foreach (GetStatsInGameRequest.ExperiencePointAwardLevels awardLevel in expAwards)
				{
					AwardDef awardDef = AwardDefRepository.instance.Get(awardLevel.AwardId);
					if (awardDef == null)
					{
						continue;
					}
					
					string awardName = AwardLogic.GetAwardName(awardDef.id);
					string awardDesc = AwardLogic.GetAwardDesc(awardDef.id);
					string awardTitle = string.Format(StringTable.GetString("ExpPanel.Award"), awardLevel.AwardLevel.ToString(), awardName);
					CreateExperienceEntry(awardTitle, awardLevel.Xp, awardDesc, ExperiencePointsEntry.AWARD.DYNAMIC, true,
					                      awardDef.GetLargeIconUrl(awardLevel.AwardLevel));
				}
			}
			
			// Challenge bonus.
			if (xpStats.ChallengeAccepted > 0)
			{
				CreateExperienceEntry(StringTable.GetString("ExpPanel.Title1"), xpStats.ChallengeAccepted, GolfStrings.ExperienceChallengeBonusSummary);
			}

			// Completion bonus.
			if (xpStats.Completion > 0)
			{
				string typeString = string.Empty;
				
				if (ClientSession.instance.activeGameSession.gameType == GameType.StrokePlay)
				{
					typeString = isTourney ? StringTable.GetString("ExpPanel.Tourney") : StringTable.GetString("ExpPanel.Stroke");
					if (ClientSession.instance.activeGameSession.strokePlayType == StrokePlayEntry.StrokePlayType.Full18)
					{
						CreateExperienceEntry(StringTable.GetString("ExpPanel.Finished18") + typeString,
						                      xpStats.Completion, GolfStrings.ExperienceCompletionSummary, ExperiencePointsEntry.AWARD.COMPLETION, true);
						
					}
					else if (ClientSession.instance.activeGameSession.strokePlayType == StrokePlayEntry.StrokePlayType.Back9 ||
						ClientSession.instance.activeGameSession.strokePlayType == StrokePlayEntry.StrokePlayType.Front9)
					{		
						CreateExperienceEntry(StringTable.GetString("ExpPanel.Finished9") + typeString,
						                      xpStats.Completion, GolfStrings.ExperienceCompletionSummary, ExperiencePointsEntry.AWARD.COMPLETION, true);
					}
					else if (ClientSession.instance.activeGameSession.strokePlayType == StrokePlayEntry.StrokePlayType.Random3)
					{
						CreateExperienceEntry(StringTable.GetString("ExpPanel.Finished3") + typeString,
						                      xpStats.Completion, GolfStrings.ExperienceCompletionSummary, ExperiencePointsEntry.AWARD.COMPLETION, true);
					}
					else if (ClientSession.instance.activeGameSession.strokePlayType == StrokePlayEntry.StrokePlayType.Random1)
					{
						CreateExperienceEntry(StringTable.GetString("ExpPanel.Finished1") + typeString,
						                      xpStats.Completion, GolfStrings.ExperienceCompletionSummary, ExperiencePointsEntry.AWARD.COMPLETION, true);
					}
				}
				else
				{
				
					// Game completion bonus.
					typeString = isTourney ? StringTable.GetString("ExpPanel.Tourney") : StringTable.GetString("ExpPanel.Game");
					CreateExperienceEntry(StringTable.GetString("ExpPanel.FinishedCTTH") + typeString,
					                      xpStats.Completion, GolfStrings.ExperienceCompletionSummary, ExperiencePointsEntry.AWARD.COMPLETION, true);
				}		
			}

			// Consecutive day bonus.
			if (xpStats.Consecutive > 0)
			{
				string consecXpDaysString = string.Format(StringTable.GetString("ExpPanel.ConsecutiveXP"), xpStats.ConsecutiveDaysPlayed.ToString());
				CreateExperienceEntry(consecXpDaysString, xpStats.Consecutive, 
				                      GolfStrings.ExperienceConsequtiveDaysSummary);
			}
			
			// Hit Ball bonus.
			if (xpStats.HitBalls > 0)
			{
				CreateExperienceEntry(StringTable.GetString("ExpPanel.Title2"), xpStats.HitBalls, 
				                      GolfStrings.ExperienceHitBallSummary, ExperiencePointsEntry.AWARD.HITBALL, true);
			}
			
			// Hole In One bonus.
			if (xpStats.HoleInOne > 0)
			{
				CreateExperienceEntry(StringTable.GetString("ExpPanel.Title3"), xpStats.HoleInOne, 
				                      GolfStrings.ExperienceHoleInOneSummary);
			}
			
			// Objective Complete bonus.
			if (xpStats.Objectives > 0)
			{
				CreateExperienceEntry(StringTable.GetString("ExpPanel.Title4"), xpStats.Objectives, 
				                      GolfStrings.ExperienceObjectiveCompletionSummary);
			}
			
			// PowerUps captured bonus.
			if (xpStats.PowerUps > 0)
			{
				CreateExperienceEntry(StringTable.GetString("ExpPanel.Title5"), xpStats.PowerUps, 
				                      GolfStrings.ExperiencePowerUpSummary);
			}
			
			// Promotion bonus.
			if (xpStats.PromotionBonus > 0)
			{
				CreateExperienceEntry(string.Format(StringTable.GetString("ExpPanel.Title6"), xpStats.PromotionPercent), 
				                      xpStats.PromotionBonus, GolfStrings.ExperiencePromotionBonusSummary);
			}

			// Country Club Share bonus.
			if (xpStats.ClubBonusXP > 0)
			{
				CreateExperienceEntry(StringTable.GetString("ExpPanel.Title7"), xpStats.ClubBonusXP, 
				                      StringTable.GetString("ExpPanel.BonusMessage"), ExperiencePointsEntry.AWARD.CC, true,
				                      ClientSession.instance.activePlayer.CountryClubLogoImageUrl);
			}
			
				
			// Premier Membership
			if (xpStats.PremierMembershipXP > 0)
			{
				// Currently if a player has Premium + membership during game we will show the correct
				// bonus multiplier.  No need to keep track of current MembershipStatus along with game.
				// Note: We can't play off game replay but still no harm in doing so.
				if (PlayerLogic.CurrentMembershipStatus == TORRIFENMembershipStatus.Plus)
				{
					CreateExperienceEntry(StringTable.GetString("ExpPanel.Title11"), xpStats.PremierMembershipXP, 
					                      string.Empty, ExperiencePointsEntry.AWARD.MEMBERSHIP);
				}
				else
				{
					CreateExperienceEntry(StringTable.GetString("ExpPanel.Title10"), xpStats.PremierMembershipXP, 
					                      string.Empty, ExperiencePointsEntry.AWARD.MEMBERSHIP);
				}
			}
			if (GameLogic.LocalMultiplayerSession().usedCountryClubPass)
			{
				// The total entry is always created and comes after every bonus.
				CreateExperienceEntry(StringTable.GetString("ExpPanel.Title8"), newExperience, 
				                      string.Format(StringTable.GetString("ExpPanel.ClubXPMessage"), newExperience), 
				                      ExperiencePointsEntry.AWARD.CLUBPASS,true);
			}
			else
			{
				// Player Total XP.
				CreateExperienceEntry(StringTable.GetString("ExpPanel.Title8"), newExperience, 
				                      string.Format(StringTable.GetString("ExpPanel.BonusMessage"), newExperience), ExperiencePointsEntry.AWARD.NONE,true);
			}
			
			// Video Rewards entry
			// This entry is created through a rewards control and not with the original experience list.
			if (CanSeeRewardVideo)
			{
				CreateVideoRewardEntry();
			}
			
			StartCoroutine(ExperienceAnimationStart());
		}
	}
	
	/// <summary>
	/// Creates the experience entry.
	/// </summary>
	/// <param name='name'>
	/// Entry name.
	/// </param>
	/// <param name='amount'>
	/// The amount of Xp.
	/// </param>
	/// <param name='description'>
	/// Entry description.
	/// </param>
	/// <param name='type'>
	/// The type of Entry.
	/// </param>
	private void CreateExperienceEntry(string name, float amount, string description,
		ExperiencePointsEntry.AWARD type = ExperiencePointsEntry.AWARD.NONE, bool showInLevelUp = false, string textureUrl = null)
	{
		GameObject tempEntry = (GameObject)Instantiate(experiencePoitnsEntryPrefab);
		
		// Pad single digits, e.g. 7 becomes ExperienceEntry_07, so names sort in creation order.
		tempEntry.name = "ExperienceEntry_" + (m_EntryNumber < 10 ? "0" + m_EntryNumber.ToString() : m_EntryNumber.ToString());
		// The prefab's own UIPanel is removed so the entry is drawn by the scroll view's panel.
		DestroyImmediate(tempEntry.GetComponent<UIPanel>());
		tempEntry.transform.parent = experiencePointsEntryGrid.gameObject.transform;

		ExperiencePointsEntry entry = tempEntry.GetComponent<ExperiencePointsEntry>();
		entry.Init(name, amount, description, type, textureUrl, showInLevelUp);
		m_Entries.Add(entry);
		m_EntryNumber++;
	}
	
	/// <summary>
	/// Creates the experience entry for video rewards.
	/// </summary>
	private void CreateVideoRewardEntry()
	{
		// This is created through a reward. so child the object.
        GameObject tempEntry = NGUITools.AddChild(experiencePointsEntryGrid.gameObject, experiencePoitnsEntryPrefab);
		
		// The high number sorts this entry after all numbered entries.
		tempEntry.name = "ExperienceEntry_2000";
		
		ExperiencePointsEntry entry = tempEntry.GetComponent<ExperiencePointsEntry>();
		videoRewardEntry = entry;
		videoRewardEntry.Init(StringTable.GetString("ExpPanel.Title9"), StringTable.GetString("ExpPanel.BonusMessage"),
			ExperiencePointsEntry.AWARD.TOTALXP);
		m_Entries.Add(entry);
		
		// Added after creation, so the grid is repositioned on a later frame.
		StartCoroutine(RepositionGrid(experiencePointsEntryGrid));
	}
	#endregion
	
	//
	// Methods for tween alpha and tween scale for the current and next level label.
	//
	
	private void OnCurrentLevelAlphaTweenComplete()
	{
		// Remove the delegate once the event has been completed.
		EventDelegate.Remove(currentLevelAnimationLabel.GetComponent<TweenAlpha>().onFinished, OnCurrentLevelLabelAnimationCompelete);
		currentLevelTweensComplete++;
		OnCurrentLevelLabelAnimationCompelete();
	}
	
	private void OnCurrentLevelScaleTweenComplete()
	{
		// Remove the delegate once the event has been completed.
		EventDelegate.Remove(currentLevelAnimationLabel.GetComponent<TweenScale>().onFinished, OnCurrentLevelScaleTweenComplete);
		currentLevelTweensComplete++;
		OnCurrentLevelLabelAnimationCompelete();
	}
	
	private void OnNextLevelAlphaTweenComplete()
	{
		// Remove the delegate once the event has been completed.
		EventDelegate.Remove(nextLevelAnimationLabel.GetComponent<TweenAlpha>().onFinished, OnNextLevelAlphaTweenComplete);
		nextLevelTweensComplete++;
		OnNextLevelLabelAnimationCompelete();
	}
	
	private void OnNextLevelScaleTweenComplete()
	{
		// Remove the delegate once the event has been completed.
		EventDelegate.Remove(nextLevelAnimationLabel.GetComponent<TweenScale>().onFinished, OnNextLevelScaleTweenComplete);
		nextLevelTweensComplete++;
		OnNextLevelLabelAnimationCompelete();
	}
	
	private void OnCurrentLevelLabelAnimationCompelete()
	{
		// Both the alpha and the scale tween must finish before the labels are swapped back.
		if (currentLevelTweensComplete >= 2)
		{
			currentLevelAnimationLabel.gameObject.SetActive(false);
			currentLevelLabel.gameObject.SetActive(true);
		}
	}
	
	private void OnNextLevelLabelAnimationCompelete()
	{
		if (nextLevelTweensComplete >= 2)
		{
			nextLevelAnimationLabel.gameObject.SetActive(false);
			nextLevelLabel.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Completion of the players total experinece points.
	/// </summary>
	/// <param name='trans'>
	/// Trans.
	/// </param>
	private void ExperienceAnimationEnd(Transform trans)
	{
		// Hide the skip button
		skipButton.gameObject.SetActive(false);
		
		// Activate buttons
		buttonTable.gameObject.SetActive(true);
		
		// Center the lastest item.
		centerOnChild.CenterOn(trans);
		
		//************************************
		// Hide/Activate relevent labels for the control panels
		//************************************
		
		// Final level up hide the level up prefab.
		finalLevelupParent.SetActive(false);
		
		// Activate the scroll button - visaul only
		scrollButtonsParent.SetActive(true);
		
		//************************************
		// End of Label Changes
		//************************************

		//************************************
		// Level bar animation
		//************************************

		// Ensure the experience bar is at the players exposed xp progress
		if (ClientSession.instance.newLevelMessages.Count > 0)
		{
			// The last message holds the newest level, so the bar ends at the player's final level
			// bounds.
			int index = ClientSession.instance.newLevelMessages.Count - 1;
			experienceAtNewLevel = ClientSession.instance.newLevelMessages[index].Experience;
			experienceAtNewLevelRequireThisLevel = ClientSession.instance.newLevelMessages[index].ExperienceRequiredThisLevel;
			experienceAtNewLevelToNextLevel = ClientSession.instance.newLevelMessages[index].ExperienceRequiredNextLevel;
		}
		
		// Redo the experience bar check
		SetLevelProgressBar(experienceAtNewLevel);

		//************************************
		// End of Level bar animation
		//************************************		
		
		foreach (ExperiencePointsEntry xpEntry in m_Entries)
		{
			xpEntry.ShowFinalEntryState();
		}
		
		//**************************************
		// Controls and control scrolling change
		//**************************************
		
		scrollLeftButton.isEnabled = true;
		// The last entry is centred, so only scrolling left is possible.
		scrollRightButton.isEnabled = false;
		
		// Play Reward Video Animation
		PlayRewardVideoAnimation();
	}
	
	/// <summary>
	/// Plays the reward video animation.
	/// </summary>
	private void PlayRewardVideoAnimation()
	{
		if (videoRewardEntry != null)
		{
			videoRewardEntry.ShowRewardVideoVisual();
		}
	}
	
	/// <summary>
	/// Tweens the progress bar.
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	/// <param name='duration'>
	/// Duration.
	/// </param>
	private void SetLevelProgressBar(float value, float duration = 0, bool isInitial = false)
	{
		// Fraction of the current level, e.g. 1200 with bounds 1000 and 2000 gives 0.2; clamped to
		// 0 to 1. Equal bounds would divide by zero.
		float newValue = Mathf.Clamp((value - experienceAtNewLevelRequireThisLevel) / (experienceAtNewLevelToNextLevel - experienceAtNewLevelRequireThisLevel), 0, 1);
		
		// Force the update for the control.
		levelUpProgressBar.ForceUpdate();
		
		if (duration > 0)
		{
			StartCoroutine(ExperiencePointsIncrementer(levelUpProgressBar.value, newValue, duration));
		}
		else
		{
			levelUpProgressBar.value = newValue;
		}
		
		// The label shows total experience over the next level's threshold, not the progress
		// within the level.
		progressLabel.text = CreateProgressText((int)value, experienceAtNewLevelToNextLevel);
		
		if (isInitial)
		{
			startingtProgressBar.value = newValue;
		}
	}
	
	/// <summary>
	/// Resets the level up tween.
	/// </summary>
	private void ResetLevelUpTweens()
	{
		// Counters restart so the swap waits for this animation's tweens.
		currentLevelTweensComplete = 0;
		nextLevelTweensComplete = 0;
		
		foreach (GameObject toggleButtonObject in levelUpTweenParents)
		{
			TweenAlpha[] alphaTweens = toggleButtonObject.GetComponents<TweenAlpha>();
			TweenPosition[] positionTweens = toggleButtonObject.GetComponents<TweenPosition>();
			TweenScale[] scaleTweens = toggleButtonObject.GetComponents<TweenScale>();
			

			foreach (TweenAlpha alphaTween in alphaTweens)
			{				
				alphaTween.ResetToBeginning(); 
				alphaTween.enabled = true;
			}
			foreach (TweenPosition positionTween in positionTweens)
			{				
				positionTween.ResetToBeginning(); 
				positionTween.enabled = true;
			}
			foreach (TweenScale scaleTween in scaleTweens)
			{
				scaleTween.ResetToBeginning();
				scaleTween.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Allows the player to view video for additional xp.
	/// </summary>
	private void AllowRewardVideos()
	{
		videoButton.gameObject.SetActive(UnityAdsManager.isEnabled);
		StartCoroutine(RepositionTable(buttonTable));
	}
	
	/// <summary>
	/// Creates the progress text.
	/// </summary>
	/// <returns>
	/// The progress text.
	/// </returns>
	/// <param name='baseExperience'>
	/// Base experience.
	/// </param>
	/// <param name='nextLevelExperience'>
	/// Next level experience.
	/// </param>
	private string CreateProgressText(int baseExperience, int nextLevelExperience)
	{
		return baseExperience.ToString() + " / " + nextLevelExperience.ToString();
	}

	private bool CanSeeRewardVideo
	{
		get
		{
			return xpReward != null && !TORRIFENUtilities.IsLowMemoryDevice();
		}
	}

	private void PlayTallyLoop()
	{
		// Guards against starting a second loop when tallies overlap.
		if (tallyAudioSource != null)
			return;
		
		tallyAudioSource = SoundLogic.LoopGUIAudioEvent(gameObject,"tally_loop");
	}
	
	private void StopTallyLoop()
	{			
		if (tallyAudioSource != null) 
		{
			tallyAudioSource.Stop();
			Destroy(tallyAudioSource);
			tallyAudioSource = null;
		}
	}

}
