/*
 * Drives one row of the stroke play scorecard; the same prefab serves as a played hole, a
 * half-course subtotal or the grand total. Init fills a hole row from the hole definition and the
 * player's hole session. InitSubTotals and InitTotals instead read accumulated sums from a
 * StrokePlayScoreTracker. SetHolePlayedData shows scoreSection and hides totalsSection, while
 * SetTotalScoreVisuals does the opposite and clears the sprites and checkmarks.
 */
using UnityEngine;

/// <summary>
/// Score Entry
/// </summary>
public class StrokePlayScoreEntry : MonoBehaviour
{
    [Header("Sections")]//---------------------------------------------- Sections
    public GameObject scoreSection;
    public GameObject totalsSection;

    [Header("Labels")]//---------------------------------------------- Labels
    public UILabel holeNumber;
    public UILabel yardage;
    public UILabel score;
    public UILabel putts;
    public UILabel par;
    public UILabel battleAwards;
    public UILabel fairwayTotal;
    public UILabel greenTotal;

    [Header("Sprited")]//---------------------------------------------- Sprites
    public UISprite birdie;
    public UISprite bogey;
    public UISprite doubleBogey;
    public UISprite eagle;
    public UISprite fairwarCheckmark;
    public UISprite greenCheckmark;


    #region Initialize

    public void Init(int holeIndex, int distance, HoleSession holeSession, PlayerHoleSession playerHoleSession)
    {
        HoleDef holeDef = holeSession.HoleDef;
        // Hole number, distance and par are written for every hole, whether played or not.
        SetHoleData(holeIndex, distance, holeDef);
        
        // An unfinished hole has its played columns cleared first. SetHolePlayedData still runs
        // afterwards and sets the sections, checkmarks and putts from the player's hole session.
        if (!holeSession.IsComplete)
        {
            SetBlank();
        }

        SetHolePlayedData(holeDef, playerHoleSession);
    }

    public void InitSubTotals(int holeIndex, StrokePlayScoreTracker scoreTracker)
    {
        HideCheckmarks();
        HideScoreVisuals();

        // On a back-course round the indices still start at zero but belong to the second half, so
        // the half size is added before choosing the label.
        bool isBack = GameLogic.IsBackCourse;

        if (isBack)
            holeIndex += scoreTracker.kHalfCourseCount;

        // With kHalfCourseCount 9, a subtotal after index 8 gives 8 <= 8 and shows OUT with the
        // front sums. After index 17, or after index 8 on a back course (8 + 9 = 17), it shows IN
        // with the back sums.
        bool isFront = holeIndex <= scoreTracker.kHalfCourseCount - 1;

        holeNumber.text = isFront ? StringTable.GetExpandedString("OUT") : StringTable.GetExpandedString("IN");
        score.text = isFront ? scoreTracker.frontTotalScore.ToString() : scoreTracker.backTotalScore.ToString();
        putts.text = isFront ? scoreTracker.frontTotalPutts.ToString() : scoreTracker.backTotalPutts.ToString();
        par.text = isFront ? scoreTracker.frontTotalPar.ToString() : scoreTracker.backTotalPar.ToString();
        yardage.text = isFront ? scoreTracker.frontTotalDistance.ToString() : scoreTracker.backTotalDistance.ToString();
        fairwayTotal.text = isFront ? scoreTracker.frontTotalFairWays.ToString() : scoreTracker.backTotalFairWays.ToString();
        greenTotal.text = isFront ? scoreTracker.frontTotalGreens.ToString() : scoreTracker.backTotalGreens.ToString();

        // The battle award cell is written only in battle games; otherwise the label keeps its
        // existing text.
        if (GameLogic.IsBattle)
            battleAwards.text = isFront ? scoreTracker.frontTotalAwarded.ToString() : scoreTracker.backTotalAwarded.ToString();
    }

    public void InitTotals(StrokePlayScoreTracker scoreTracker)
    {
        // Switches to the totals section and clears all sprites and checkmarks before filling in
        // the round-wide sums.
        SetTotalScoreVisuals();

        holeNumber.text = StringTable.GetExpandedString("Generic.Totals");
        score.text = scoreTracker.TotalScore.ToString();
        putts.text = scoreTracker.TotalPutts.ToString();
        par.text = scoreTracker.TotalPars.ToString();
        yardage.text = scoreTracker.TotalDistance.ToString();
        fairwayTotal.text = scoreTracker.TotalFairways.ToString();
        greenTotal.text = scoreTracker.TotalGreens.ToString();

        if (GameLogic.IsBattle)
            battleAwards.text = scoreTracker.TotalAwarded.ToString();
    }

    private void SetBlank()
    {
        putts.text = string.Empty;
        score.text = string.Empty;
        fairwayTotal.text = string.Empty;
        greenTotal.text = string.Empty;

        HideCheckmarks();
        SetTotalScoreVisuals();
    }

    private void SetTotalScoreVisuals()
    {
        totalsSection.SetActive(true);
        scoreSection.SetActive(false);

        HideScoreVisuals();
        HideCheckmarks();
    }

    private void HideScoreVisuals()
    {
        bogey.gameObject.SetActive(false);
        doubleBogey.gameObject.SetActive(false);
        eagle.gameObject.SetActive(false);
        birdie.gameObject.SetActive(false);
    }

    private void HideCheckmarks()
    {
        fairwarCheckmark.gameObject.SetActive(false);
        greenCheckmark.gameObject.SetActive(false);
    }
    
    private void SetHoleData(int holeIndex, int distance, HoleDef holeDef)
    {
        holeNumber.text = (holeIndex + 1).ToString();
        yardage.text = distance.ToString();
        par.text = holeDef.holeData.par.ToString();
    }

    private void SetHolePlayedData(HoleDef holeDef, PlayerHoleSession playerHoleSession)
    {
        totalsSection.SetActive(false);
        scoreSection.SetActive(true);

        fairwarCheckmark.gameObject.SetActive(playerHoleSession.HitFairway);
        greenCheckmark.gameObject.SetActive(playerHoleSession.GreenInRegulation);
        // A putt count of zero leaves the putts cell blank instead of showing 0.
        putts.text = playerHoleSession.PuttCount != 0 ? playerHoleSession.PuttCount.ToString() : string.Empty;

        // A score of zero or less returns here, so the score label, score sprites and battle award
        // are not set for this row.
        if(playerHoleSession.Score <= 0) { return; }

        score.text = playerHoleSession.Score.ToString();
        SetScoreSprites(holeDef, playerHoleSession);
        
        if (GameLogic.IsBattle)
            battleAwards.text = playerHoleSession.awardedScore.ToString();
    }

    private void SetScoreSprites(HoleDef holeDef, PlayerHoleSession playerHoleSession)
    {
        int playerScore = playerHoleSession.Score;
        int holePar = holeDef.holeData.par;

        // Only exact differences from par light a sprite. On a par 4, a 5 shows the bogey, 6 the
        // double bogey, 3 the birdie and 2 the eagle, while 4 or 7 show none.
        bogey.gameObject.SetActive(playerScore == (holePar + 1));
        doubleBogey.gameObject.SetActive(playerScore == (holePar + 2));
        birdie.gameObject.SetActive(playerScore == (holePar - 1));
        eagle.gameObject.SetActive(playerScore == (holePar - 2));
    }    

    #endregion
}
