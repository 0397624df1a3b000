/*
 * Runs a GetProfileRequest through a child ExecuteRequestCommand, waits for it, and stores a reply
 * as the session's active player.
 */
using System.Collections;

/// <summary>
/// Loads the player's profile into the session, ending with Success or Failure.
/// </summary>
public class LoadProfileCommand : TypedBaseCommand<LoadProfileCommand>
{
	public enum Result
	{
		Failure,
		Success
	}

	public bool cancelOpenGames = true;
	public bool includeInventory;
	public bool showImmediateLevelUp = true;

	/// <summary>
	/// Reads Failure until a run succeeds, because Failure is the enum's first value and so its
	/// default.
	/// </summary>
	public Result result { get; private set; }

	protected override IEnumerator RunInternal()
	{
		GetProfileRequest request = new GetProfileRequest();
		request.includeInventory = includeInventory;
		request.cancelOpenGames = cancelOpenGames;
		ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, request, StringTable.GetString("webrequest.loadprofile"));
		yield return StartCoroutine(erc.RunAndWait());
		erc.Destroy();
		// A successful request with no parsed reply still counts as a failure, and the session's
		// active player is left as it was.
		if (erc.result != ExecuteRequestCommand.Result.Success || request.response == null)
		{
			result = Result.Failure;
			yield break;
		}
		ClientSession.instance.activePlayer = request.response;
		result = Result.Success;
	}
}
