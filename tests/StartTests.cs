using System;
using System.Linq;
using System.Text;
using TORRIFEN.DAO.CallRouter;
using UnityEngine;
using Xunit;

public class StartTests : EngineTest
{
	[Fact]
	public void BootLoadsConfigAndRunsTheFrontEndWhichLogsIn()
	{
		Boot();
		Transform globals = GameObject.Find("_Globals").transform;
		Assert.Equal(new[] { "AutomationRequestHandler", "CallRouterRequestHandler", "EvritixRequestHandler", "NeutronRequestHandler", "ProShopRequestHandler", "SwingDeviceManager" }, globals.Cast<Transform>().Select(t => t.name).OrderBy(n => n));
		Assert.Equal("Local", EnvironmentConfig.instance.environmentName);
		Assert.Equal("Close", StringTable.GetString("button.close"));
		FrontEndCommand frontEnd = GameObject.Find("FrontEndCommand").GetComponent<FrontEndCommand>();

		FrontEndCommand.SetLogin("player2", "wrong");
		RunUntil(() => frontEnd.loginError != null);
		Assert.False(frontEnd.isComplete);
		FrontEndCommand.SetLogin("player2", "birdie");
		RunUntil(() => frontEnd.isComplete);
		Assert.Equal("player2", PlayerLogic.CurrentPlayer.Username);
	}

	[Fact]
	public void ConfigsAnswerTheirCallers()
	{
		Boot();
		Assert.Equal("Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("torrifen:local")), WWWFactory.instance.GetAuthorizationTokenForHost("api.localhost"));
		Assert.Null(WWWFactory.instance.GetAuthorizationTokenForHost("game.localhost"));
		Assert.Equal("https://media.localhost/v/1/assets/flags/us.png", MediaProvider.GetMediaUrl("assets/flags/us.png"));
		Assert.Equal("https://media.localhost/tablet/1.0.0/promo.png", MediaProvider.GetTabletMediaUrl("promo.png"));
		Assert.Equal("local-first-birdie", GameServiceIDsConfig.instance.FindIdByName("FirstBirdie"));
		Assert.Equal(string.Empty, GameServiceIDsConfig.instance.FindIdByName("Albatross"));
		Assert.Equal(2f, GamePlayVarRepository.instance.GimmeTier(Tier.Amateur).distance);
		Assert.Null(GamePlayVarRepository.instance.GimmeTier(Tier.TourChampion));
		Assert.Equal("default", DeviceConfig.instance.FindByDeviceModel("Pixel 7").name);
		Assert.Equal("flag_default", FlagAssetConfig.instance.FindById("default").flag.id);
		Assert.NotNull(MobileConfigRepository.instance.MobileConfigVars);
		Assert.Equal("Something went wrong: Close", StringTable.Expand("${error.title}: ${button.close}"));
		Assert.Equal("missing.id", StringTable.GetString("missing.id"));
	}

	[Fact]
	public void ErrorDialogsAreChosenByTheRequestsFailure()
	{
		Boot();
		CCGetSettingsRequest request = new CCGetSettingsRequest(1);
		request.transportError = Request.TransportError.NetworkError;
		ErrorDialogConfig.Dialog dialog = ExecuteRequestCommand.FindErrorDialog(ErrorDialogConfig.instance, request);
		Assert.Equal(new[] { ErrorDialogAction.Retry, ErrorDialogAction.Close }, dialog.buttons.Select(b => b.action));
		request.transportError = Request.TransportError.RemoteError;
		dialog = ExecuteRequestCommand.FindErrorDialog(ErrorDialogConfig.instance, request);
		Assert.Equal("${error.server.text}", dialog.subText);
	}
}
