/*
 * Builds the stroke play scorecard for the active player. It creates one row per hole in the game
 * session, a subtotal row after every kHalfCourseCount holes, and a grand total row under
 * totalScoreLocator. Each player hole session is fed into scoreTracker before its row is created,
 * so subtotal and total rows read sums that include every earlier hole. A coroutine then waits a
 * frame and scrolls to the end once enough holes are complete.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Stroke Play Scorecard Entry
/// </summary>
public class StrokePlayScorecardEntry : MonoBehaviour
{
    [Header("Prefabs")]//------------------------------------------- Prefabs
    public GameObject scoreEntryPrefab;

    [Header("Locator")]//------------------------------------------- Locator
    public GameObject totalScoreLocator;

    [Header("Sections")]//---------------------------------------------- Sections
    public GameObject battleSection;

    [Header("Sprites")]//----------------------------------------------- Sprites
    public UISprite teeColor;

    [Header("Textures")]//---------------------------------------------- Textures
    public UITexture flagTexture;

    [Header("Buttons")]//---------------------------------------------- Buttons
    public UIButton battleInfoButton;

    [Header("Labels")]// ------------------------------------------------ Labels
    public UILabel teeName;
    public UILabel playerName;
    public UILabel totalBattleAwarded;

    [Header("ScrollView")]//----------------------------------------------- ScrollView
    public UIScrollView scoreScroll;

    [Header("Tables")]//--------------------------------------------------------------------------//Tables
    public UITable entryTable;

    [Header("Tweens")]//--------------------------------------------------------------------------//Tweens
    public UIPlayTween playTween;

    public StrokePlayScoreTracker scoreTracker;
    public int battleTweenGroup = 1;

    #region MemberVariables

    /// <summary>
    /// Incremented once per completed hole in CreateEntries, so it holds the number of completed
    /// holes. AdjustScroll compares it with the half-course size.
    /// </summary>
    private int lastCompletedIndex;

    #endregion


    #region Initialization
    /// <summary>
    /// For the battle info button.
    /// </summary>
    public ClickListener CreateClicklistener()
    {
        // Each call attaches a new ClickListener to the battle info button and returns it to the
        // caller.
        var clickListener = new ClickListener();

        clickListener.Attach(battleInfoButton);

        return clickListener;
    }

    /// <summary>
    /// Create entire scorecard on call.
    /// </summary>
    public void Init(bool inGame)
    {
        // With no active game session, no rows are built and no coroutine starts.
        if (GameSession == null) { return; }

        CreateEntries();
        SetPlayer();
        SetTee();
        SetBattle();
    }
    #endregion
    #region Accessors

    public int TotalScore { get { return scoreTracker.TotalScore; } }
    
    #endregion
    #region IEnumerator

    public IEnumerator AdjustScroll()
    {
        // In a Unity coroutine, yielding a non-null value resumes on the next frame, so the scroll
        // is set a frame after the rows were added.
        yield return 1;

        // With kHalfCourseCount 9 and nine or more holes complete, the view is dragged fully to
        // the end; with fewer, it stays where it is.
        if (lastCompletedIndex >= scoreTracker.kHalfCourseCount)
        {
            scoreScroll.SetDragAmount(1f, 1f, false);
        }
    }
    #endregion

    #region MonoScripts
    private void CreateEntries()
    {
        int holeIndex = 0;

        foreach (HoleSession holeSession in GameSession.HoleSessions)
        {
            CreateScore(holeIndex, holeSession);

            // With kHalfCourseCount 9, holeIndex 8 and 17 give 9 and 18, so subtotal rows follow
            // the ninth and eighteenth holes. By then CreateScore has already added that hole to
            // the tracker.
            if ((holeIndex + 1) % scoreTracker.kHalfCourseCount == 0) { CreateSubTotal(holeIndex); }

            holeIndex++;

            if (holeSession.IsComplete) { lastCompletedIndex++; }
        }

        // holeIndex now equals the number of holes, so on 18 holes the total row is named Hole 19
        // followed by the upper-cased localized total string.
        CreateTotalEntry(holeIndex);

        StartCoroutine(AdjustScroll());
    }

    private void CreateScore(int holeIndex, HoleSession holeSession)
    {
        HoleDef holeDef = holeSession.HoleDef;
        int distance = CourseLogic.GetScorecardDistance(holeSession, CourseLogic.FindActiveTeeCode(), holeSession.PinId);

        // The player's hole session is picked by the same index as the game's hole session, so
        // both lists must share order and the player list must be at least as long.
        PlayerHoleSession playerHoleSession = ClientSession.instance.activeGameSession.ActivePlayerGameSession.HoleSessions[holeIndex];
        // Every hole, complete or not, is passed to the tracker with its par and scorecard
        // distance before its row is created.
        scoreTracker.ScorePlayerHoleSession(playerHoleSession, holeDef.holeData.par, distance);
        var scoreEntry = CreateEntry(entryTable.gameObject);

        scoreEntry.name = EntryName(holeIndex);
        scoreEntry.Init(holeIndex, distance, holeSession, playerHoleSession);
    }

    private void CreateSubTotal(int holeIndex)
    {
        var subEntry = CreateEntry(entryTable.gameObject);
        
        subEntry.InitSubTotals(holeIndex, scoreTracker);
        subEntry.gameObject.name = EntryName(holeIndex) + " " + StringTable.GetString("Generic.Subtotal").ToUpper();
    }

    private void CreateTotalEntry(int holeIndex)
    {
        // The total row is parented to totalScoreLocator, not entryTable, so it is not placed
        // among the hole rows.
        StrokePlayScoreEntry totalEntry = CreateEntry(totalScoreLocator);
        totalEntry.InitTotals(scoreTracker);

        totalEntry.gameObject.name = EntryName(holeIndex) + " " + StringTable.GetString("Generic.Total").ToUpper();
    }

    private void SetPlayer()
    {
        playerName.text = ActivePlayer.Username.ToString();

        ImageLoader.instance.Load(this, MediaProvider.GetCountryFlagUrl(ActivePlayer.Region + ".png"), OnCountryFlag);
    }
    
    private void SetTee()
    {
        TeeDef teeDef = GameSession.ActiveHoleSession.HoleDef.FindTeeDef(CourseLogic.FindActiveTeeCode());
        teeColor.color = HexColorHelper.HexToRGB(HexColorHelper.GetTeeColor(teeDef));
        
        // The unit label follows the measurement option, yards for standard and meters otherwise,
        // and is appended in parentheses after the tee name.
        string yardageString = OptionsLogic.UsesStandardMeasurement ? 
            StringTable.GetString("unit.YDS.longName") : StringTable.GetString("unit.METER.longName");

        string teeNameString = CourseLogic.HasCustomTees(GameSession.ActivePlayer.UserId) ? 
            StringTable.GetString("scoreCardCustomTee") : CourseLogic.TeeColorToName(teeDef.id);

        teeName.text = teeNameString + " (" + yardageString + ")";
    }

    private void SetBattle()
    {
        // The battle section is shown only in battle games, matching the battle award cells that
        // the score rows fill.
        battleSection.SetActive(GameLogic.IsBattle);
    }

    private void OnCountryFlag(string url, Texture2D texture)
    {
        flagTexture.mainTexture = texture;
    }
    #endregion

    #region Helpers
    private StrokePlayScoreEntry CreateEntry(GameObject parent)
    {
        var go = NGUITools.AddChild(parent, scoreEntryPrefab);
        return go.GetComponent<StrokePlayScoreEntry>();
    }
    #endregion
    #region Accessors

    ClientSession ClientSession { get { return ClientSession.instance; } }
    GameSession GameSession { get { return ClientSession.activeGameSession; } }
    PlayerGameSession PlayerSession { get { return GameSession.ActivePlayerGameSession; } }
    StrokePlayStats StrokePlayStats { get { return PlayerSession.StrokePlayStats; } }
    Player ActivePlayer { get { return ClientSession.activePlayer; } }

    string EntryName(int holeIndex) { return "Hole " + (holeIndex + 1); }
    #endregion
    #region MonoBehaviour
    void OnDestroy()
    {
        // Removes this component from ImageLoader, where SetPlayer registered it when requesting
        // the flag.
        ImageLoader.instance.Remove(this);
    }
    #endregion
}
