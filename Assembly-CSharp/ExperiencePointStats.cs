/// <summary>
/// Plain data holder: integer counters, three fractional values and a consecutive-days count, with
/// no behavior of its own.
/// </summary>
public class ExperiencePointStats {
    public int Awards;
    public int ChallengeAccepted;
    public int Completion;
    public int Consecutive;
    public int HitBalls;
    public int HoleInOne;
    public int Objectives;
    public int PowerUps;
    public int PromotionBonus;

    public float PromotionPercent;
    public float ClubBonusXP;
    public float PremierMembershipXP;

    public int ConsecutiveDaysPlayed;
}
