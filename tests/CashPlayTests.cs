using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CashPlayTests : EngineTest, IDisposable
{
	public CashPlayTests()
	{
		Boot();
		StandIns.GameServer.accounts["lee"] = "pw";
		LogIn("lee", "pw");
	}

	public void Dispose()
	{
		Cashplay.Client.playerPicksHeadToHead = false;
		Cashplay.Client.error = Cashplay.ErrorCode.None;
		Application.platform = RuntimePlatform.Android;
	}

	private static CreateQuickCashGameCommand.Result Play()
	{
		CreateQuickCashGameCommand cash = CreateQuickCashGameCommand.Create(null, true);
		RunToEnd(cash);
		return cash.result;
	}

	private static int Sent(string operation)
	{
		return StandIns.GameServer.received.Count(r => r.Contains(operation));
	}

	[Fact]
	public void AFoundTournamentIsJoinedAndPlayedAsReadyGoOrAHeadToHeadMatchIsPlayed()
	{
		int joins = Sent("op=JoinTournament");
		Assert.Equal(CreateQuickCashGameCommand.Result.PlayReadyGoGame, Play());
		Assert.Contains("lee", StandIns.GameServer.tournaments[0].entrants);
		Assert.Equal(joins + 1, Sent("op=JoinTournament"));

		Cashplay.Client.playerPicksHeadToHead = true;
		Assert.Equal(CreateQuickCashGameCommand.Result.PlayGame, Play());
		// Picking head to head plays the match without joining a tournament, so the join count
		// stays where the first game left it.
		Assert.Equal(joins + 1, Sent("op=JoinTournament"));
	}

	[Fact]
	public void AFailedJoinIsTriedOnceMoreThenTheFinderOffersTheNextTournament()
	{
		StandIns.GameServer.Tournament dear = new StandIns.GameServer.Tournament { name = "High Stakes", entryFee = 1000, cashplayEntryFee = 20 };
		StandIns.GameServer.tournaments.Insert(0, dear);
		try
		{
			int joins = Sent("op=JoinTournament"), lists = Sent("GetActiveReadyGoTournaments");
			Assert.Equal(CreateQuickCashGameCommand.Result.PlayReadyGoGame, Play());
			Assert.Empty(dear.entrants);
			Assert.Contains("lee", StandIns.GameServer.tournaments[1].entrants);
			// Three more joins: two on High Stakes, which never enters the player, and one on the
			// tournament after it; the finally block takes High Stakes out of the shared list
			// again.
			Assert.Equal((joins + 3, lists + 3), (Sent("op=JoinTournament"), Sent("GetActiveReadyGoTournaments")));
		}
		finally
		{
			StandIns.GameServer.tournaments.Remove(dear);
		}
	}

	[Fact]
	public void AfterAnErrorTheGameDoesNotEndOnThePlayerLeavesTheFinderAndItCancels()
	{
		foreach (Cashplay.ErrorCode error in new[] { Cashplay.ErrorCode.NotEnoughFunds, Cashplay.ErrorCode.AlreadyInGame, Cashplay.ErrorCode.NetworkError })
		{
			Cashplay.Client.error = error;
			Assert.Equal(CreateQuickCashGameCommand.Result.Cancel, Play());
		}
	}

	[Fact]
	public void WithoutCashplayOrWhereLocationIsDeniedItCancels()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		int lists = Sent("GetActiveReadyGoTournaments");
		Assert.Equal(CreateQuickCashGameCommand.Result.Cancel, Play());
		// On iPhone the command cancels before asking for the tournament list.
		Assert.Equal(lists, Sent("GetActiveReadyGoTournaments"));

		Application.platform = RuntimePlatform.Android;
		Cashplay.Client.error = Cashplay.ErrorCode.LocationDenied;
		float start = Time.time;
		Assert.Equal(CreateQuickCashGameCommand.Result.Cancel, Play());
		// With location denied, the cancel comes only after at least one second of game time.
		Assert.True(Time.time - start >= 1f);
	}
}
