/*
 * Builds the skill challenge scorecard from the tee, the player and one row per completed hole,
 * then shows totals. Init runs the steps in a fixed order. CreateEntries must come before
 * SetTotals, because each row it creates also feeds its hole into scoreTracker, and SetTotals
 * reads the totals from there. The country flag arrives later, through the ImageLoader callback.
 */
using UnityEngine;

/// <summary>
/// Live display of scorecard in skill challenge.
/// </summary>
public class SkillChallengeScorecardEntry : MonoBehaviour
{
    [Header("Prefabs")]//------------------------------------------- Prefabs
    public GameObject scoreEntryPrefab;

    [Header("Grid")]//---------------------------------------------- Grid
    public UIGrid entryGrid;

    [Header("Labels")]//---------------------------------------------- Labels
    public UILabel playerName;
    public UILabel challengeName;
    public UILabel teeName;
    public UILabel totalDistance;
    public UILabel totalPenalty;
    public UILabel totalScore;

    [Header("Sprites")]//---------------------------------------------- Sprites
    public UISprite teeColor;

    [Header("Textures")]//---------------------------------------------- Textures
    public UITexture flagTexture;

    public SkillChallengeScoreTracker scoreTracker;



    #region Initialization

    /// <summary>
    /// Create entire scorecard on call.
    /// </summary>
    public void Init(bool inGame)
    {
        SetTee();
        SetPlayer();
        CreateEntries();
        SetTotals();
    }

    private void SetTee()
    {
        // Looks up the tee definition for the active tee code on the current hole, then converts
        // that tee's hex colour to an RGB tint for the sprite.
        TeeDef teeDef = GameSession.ActiveHoleSession.HoleDef.FindTeeDef(CourseLogic.FindActiveTeeCode());
        teeColor.color = HexColorHelper.HexToRGB(HexColorHelper.GetTeeColor(teeDef));
        
        // Players with custom tees get the localized custom-tee label instead of a name derived
        // from the tee id.
        string teeNameString = CourseLogic.HasCustomTees(GameSession.ActivePlayer.UserId) ? 
            StringTable.GetString("scoreCardCustomTee") : CourseLogic.TeeColorToName(teeDef.id);
        teeName.text = teeNameString;
    }

    private void SetPlayer()
    {
        playerName.text = ActivePlayer.Username.ToString();
        // The name is set at once, but the flag texture is requested asynchronously and only
        // applied when OnCountryFlag is called back.
        ImageLoader.instance.Load(this, MediaProvider.GetCountryFlagUrl(ActivePlayer.Region + ".png"), OnCountryFlag);
    }

    void OnCountryFlag(string url, Texture2D texture)
    {
        flagTexture.mainTexture = texture;
    }

    private void CreateEntries()
    {
        // holeIndex counts only completed holes, so rows are numbered with no gaps; if holes 1 and
        // 3 are complete, the rows are named 1 and 2.
        int holeIndex = 0;
        PlayerGameSession pgs = ClientSession.instance.activeGameSession.ActivePlayerGameSession;

        foreach (PlayerHoleSession holeSession in pgs.HoleSessions)
        {
            if (!holeSession.IsComplete) { continue; }

            CreateScoreEntry(holeIndex, holeSession);
            // Adds this hole to the tracker totals that SetTotals displays afterwards.
            scoreTracker.ScorePlayerHoleSession(holeSession);
            holeIndex++;
        }
    }

    private void CreateScoreEntry(int holeIndex, PlayerHoleSession playerHoleSession)
    {
        var go = NGUITools.AddChild(entryGrid.gameObject, scoreEntryPrefab);
        var scoreEntry = go.GetComponent<SkillChallengeScoreEntry>();

        scoreEntry.name = (holeIndex + 1).ToString();

        scoreEntry.Init(holeIndex, playerHoleSession);
    }
    /// <summary>
    /// Set total distance, penalty, and score based on the scoreTracker.
    /// </summary>
    private void SetTotals()
    {
        totalDistance.text = NumberToDecimalString(scoreTracker.TotalDistance);
        totalPenalty.text = NumberToDecimalString(scoreTracker.TotalPenalty);
        totalScore.text = NumberToDecimalString(scoreTracker.TotalScore);
    }

    public static string NumberToDecimalString(float number)
    {
        // Tracker values are divided by 100 and printed with at most two decimals and no trailing
        // zeros: 12345 becomes 123.45, 150 becomes 1.5 and 1200 becomes 12.
        return (number / 100f).ToString("0.##");
    }
    #endregion
    
    #region Accessors

    GameSession GameSession { get { return ClientSession.activeGameSession; } }
    PlayerGameSession PlayerSession { get { return GameSession.ActivePlayerGameSession; } }
    ClientSession ClientSession { get { return ClientSession.instance; } }
    Player ActivePlayer { get { return ClientSession.activePlayer; } }

    #endregion
}
