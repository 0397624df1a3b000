/*
 * Boots the engine, checks the loaded globals, environment and strings, then drives the front end
 * through a rejected and an accepted login.
 */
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
		// Sorting the child names makes the check ignore their order, but any extra or missing
		// child under _Globals fails it.
		Assert.Equal(new[] { "AutomationRequestHandler", "CallRouterRequestHandler", "EvritixRequestHandler", "NeutronRequestHandler", "ProShopRequestHandler", "SwingDeviceManager" }, globals.Cast<Transform>().Select(t => t.name).OrderBy(n => n));
		Assert.Equal("Local", EnvironmentConfig.instance.environmentName);
		Assert.Equal("Close", StringTable.GetString("button.close"));
		FrontEndCommand frontEnd = GameObject.Find("FrontEndCommand").GetComponent<FrontEndCommand>();

		FrontEndCommand.SetLogin("player2", "wrong");
		RunUntil(() => frontEnd.loginError != null);
		// A wrong password must set loginError without completing the front end.
		Assert.False(frontEnd.isComplete);
		FrontEndCommand.SetLogin("player2", "birdie");
		RunUntil(() => frontEnd.isComplete);
		Assert.Equal("player2", PlayerLogic.CurrentPlayer.Username);
	}
}
