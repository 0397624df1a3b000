/*
 * Checks that a club settings request sent through the call router handler parses the reply for
 * club 7, fails with the reply's error code 1 and message for club 0, and fails with code 0 and
 * its own message for a negative id.
 */
using Xunit;

public class CallRouterTests : EngineTest
{
	private static CCGetSettingsRequest Send(int clubId)
	{
		CCGetSettingsRequest request = new CCGetSettingsRequest(clubId);
		CallRouterRequestHandler.instance.StartCoroutine(CallRouterRequestHandler.instance.execute(request));
		RunUntil(() => request.isComplete);
		return request;
	}

	[Fact]
	public void RepliesAreParsedAndFaultsOrCodesFail()
	{
		Boot();
		CCGetSettingsRequest request = Send(7);
		Assert.Equal(Request.State.Successful, request.state);
		Assert.Equal((0, "club 7"), (request.errorCode, request.debugMessage));
		Assert.Equal("None", request.GetCountryClubData().invitePermissions);

		request = Send(0);
		Assert.Equal((Request.State.Failed, 1, "Club not found"), (request.state, request.errorCode, request.debugMessage));
		Assert.Null(request.GetCountryClubData());

		request = Send(-1);
		Assert.Equal((Request.State.Failed, 0, "Club ids are not negative"), (request.state, request.errorCode, request.debugMessage));
	}
}
