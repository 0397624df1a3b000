// Stand-in for the Cashplay real-money match SDK (Cashplay.Client, Cashplay.ErrorCode). No money
// moves and no account is asked for. The game finder, opened with the tournaments the game lists,
// asks for the first tournament not yet asked for since Init (instance_id_required); with none
// left the player leaves the finder (OnCanceled). A joined tournament starts its match
// (OnGameStarted). Only a test's own setting makes the player pick a head-to-head match instead
// (playerPicksHeadToHead) or makes the finder meet an error (error), once: the setting is then
// cleared and, unless the error is one of location (the finder does not open), the player leaves
// the finder. Answers come in the next frame, as from the SDK's own screens.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cashplay
{
	public enum ErrorCode
	{
		None,
		LocationUnavailable,
		LocationDenied,
		AlreadyInGame,
		CanNotProlongGame,
		NotEnoughFunds,
		NetworkError,
		FunGameNotConfigured,
		NotInGame,
		ConfigError,
		DroppedForInactivity,
		UnknownError
	}

	public static class Client
	{
		public static event Action<string> OnGameStarted;
		public static event Action<string> OnGameFinished;
		public static event Action OnCanceled;
		public static event Action<ErrorCode> OnError;
		public static event Action<string, string> OnCustomEvent;

		/// <summary>The player picks a head-to-head match in the finder rather than a tournament.</summary>
		public static bool playerPicksHeadToHead;

		/// <summary>The error the finder meets the next time it opens; None for none.</summary>
		public static ErrorCode error;

		private static readonly HashSet<string> askedTournaments = new HashSet<string>();
		private static string matchId;
		private static int matchCount;

		public static void Init()
		{
			askedTournaments.Clear();
		}

		public static void SetUserInfo(string userId, string email, string username, string firstName, string lastName, string phone)
		{
		}

		/// <summary>Opens the finder with the game's tournaments, keyed "1", "2"..., each with its courseID, EntryFee and tourney_root_id.</summary>
		public static void FindGameWithCustomParams(Dictionary<object, object> customParams)
		{
			if (error != ErrorCode.None)
			{
				ErrorCode met = error;
				error = ErrorCode.None;
				PluginMessages.Post(() => OnError?.Invoke(met));
				if (met != ErrorCode.LocationUnavailable && met != ErrorCode.LocationDenied)
					PluginMessages.Post(() => OnCanceled?.Invoke());
				return;
			}
			if (playerPicksHeadToHead)
			{
				StartMatch();
				return;
			}
			foreach (object entry in customParams.Values)
			{
				if (entry is Dictionary<object, object> tournament && tournament.TryGetValue("tourney_root_id", out object rootId) && rootId != null && askedTournaments.Add(rootId.ToString()))
				{
					string jsonParams = MiniJSON.Json.Serialize(new Dictionary<string, object> { { "tourney_root_id", rootId.ToString() } });
					PluginMessages.Post(() => OnCustomEvent?.Invoke("instance_id_required", jsonParams));
					return;
				}
			}
			PluginMessages.Post(() => OnCanceled?.Invoke());
		}

		/// <summary>The game joined the tournament asked for: its match starts.</summary>
		public static void TournamentJoined(string tournamentId)
		{
			StartMatch();
		}

		private static void StartMatch()
		{
			matchCount++;
			string started = matchId = "match-" + matchCount;
			PluginMessages.Post(() => OnGameStarted?.Invoke(started));
		}

		public static void ForfeitGame()
		{
			EndMatch();
		}

		public static void AbandonGame()
		{
			EndMatch();
		}

		private static void EndMatch()
		{
			string finished = matchId;
			matchId = null;
			if (finished != null)
				PluginMessages.Post(() => OnGameFinished?.Invoke(finished));
		}
	}
}
