/*
 * Checks that the game's static PeanutLabsManager wrapper forwards each setter and rewards-center
 * opener to the SDK object from Sdk.getInstance, which records every call with its method name and
 * whether it ran on the UI thread.
 */
using System.Linq;
using Sdk = com.peanutlabs.plsdk.PeanutLabsManager;
using com.unity3d.player;
using Xunit;

public class PeanutLabsTests : EngineTest
{
	[Fact]
	public void EachCallReachesTheSdkOnTheUiThread()
	{
		Sdk sdk = Sdk.getInstance();
		sdk.calls.Clear();
		global::PeanutLabsManager.setDateOfBirth("1990-04-01");
		global::PeanutLabsManager.setGender("f");
		global::PeanutLabsManager.addCustomParam("level", "12");
		global::PeanutLabsManager.openRewardsCenterWithAppId(42, "key", "end-user");
		Assert.Equal(("1990-04-01", "f", "12"), (sdk.dob, sdk.sex, sdk.customParameters["level"]));
		Assert.Equal((42, "key", "end-user"), (sdk.applicationId, sdk.applicationKey, sdk.endUserId));
		Assert.Same(UnityPlayer.currentActivity, sdk.rewardsCenterActivity);

		// Cleared so the next assertion proves that opening by user id hands over the current
		// activity again.
		sdk.rewardsCenterActivity = null;
		global::PeanutLabsManager.openRewardsCenterWithUserId("player-7");
		Assert.Equal("player-7", sdk.userId);
		Assert.Same(UnityPlayer.currentActivity, sdk.rewardsCenterActivity);
		global::PeanutLabsManager.openRewardsCenterWithCustomParams("player-8");
		Assert.Equal("player-8", sdk.userId);
		Assert.All(sdk.calls, call => Assert.True(call.onUiThread));
		// Each opener ends in openRewardsCenter; the app-id one sets id, key and end user first.
		Assert.Equal(new[] { "setDob", "setSex", "addCustomParameters", "setApplicationId", "setApplicationKey", "setEndUserId", "openRewardsCenter", "setUserId", "openRewardsCenter", "setUserId", "openRewardsCenter" }, sdk.calls.Select(c => c.method));
	}
}
