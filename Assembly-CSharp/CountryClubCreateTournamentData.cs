using System.Collections.Generic;

/// <summary>
/// A country club tournament being made: its name, type, rounds and each round's course and
/// settings, fees and purse, with the club's limits on how many tournaments it may run.
/// </summary>
public class CountryClubCreateTournamentData
{
	public enum TournamentRounds
	{
		SingleRound,
		DoubleRound,
		TripleRound,
		QuadrupleRound,
		QuadrupleBracket
	}

	/// <summary>
	/// One round: its course, holes, play type, duration, shot clock and course conditions.
	/// </summary>
	public class RoundData
	{
		public CCCourse selectedCourse;

		public StrokePlayEntry.StrokePlayType holeSelection;

		public CountryClubCourseSettings.LevelOption playTypeSelection;

		/// <summary>
		/// Value is the round's length in hours.
		/// </summary>
		public CountryClubCourseSettings.LevelOption roundDurationSelection;

		public CountryClubCourseSettings.LevelOption shotClockSelection;

		public CountryClubCourseSettings.LevelOption teeSelection;

		public CountryClubCourseSettings.LevelOption windSelection;

		public CountryClubCourseSettings.LevelOption greenSpeedSelection;

		public CCCourse.PinConfigOption pinSelection;

		/// <summary>
		/// The round is played with the set of the week's clubs.
		/// </summary>
		public bool useCustomClubs;
	}

	public string tournamentName;

	public GameType gameType;

	public TournamentRounds rounds;

	public int entryFee { get; set; }

	public int purse;

	public CountryClubCourseSettings.LevelOption payOutSelection;

	public CCGetCourseSettingsRequest.Response settingsData;

	public List<RoundData> roundData = new List<RoundData>();

	/// <summary>
	/// Index in roundData of the round being set up.
	/// </summary>
	public int currentRound;

	public int activeFreeTournaments;

	public int maxFreeTournaments;

	public int activePaidTournaments;

	public int maxPaidTournaments;

	public int memberCount;

	public int minMemberCountForBrackets;

	public bool CanCreateFreeTournament
	{
		get { return activeFreeTournaments < maxFreeTournaments; }
	}

	public bool CanCreatePaidTournament
	{
		get { return activePaidTournaments < maxPaidTournaments; }
	}

	public bool CanCreateAnyTournament
	{
		get { return CanCreateFreeTournament || CanCreatePaidTournament; }
	}

	/// <summary>
	/// A bracket needs enough members to fill it.
	/// </summary>
	public bool CanCreateBracket
	{
		get { return memberCount >= minMemberCountForBrackets; }
	}

	public bool IsBracket
	{
		get { return rounds == TournamentRounds.QuadrupleBracket; }
	}

	public int NumberOfRounds
	{
		get
		{
			switch (rounds)
			{
				case TournamentRounds.SingleRound:
					return 1;
				case TournamentRounds.DoubleRound:
					return 2;
				case TournamentRounds.TripleRound:
					return 3;
				default:
					return 4;
			}
		}
	}

	public RoundData RoundDataForRound(int round)
	{
		return roundData[round];
	}

	public RoundData CurrentRoundData
	{
		get { return roundData[currentRound]; }
	}

	public CCCourse CourseForCurrentRound
	{
		get { return CurrentRoundData.selectedCourse; }
	}
}
