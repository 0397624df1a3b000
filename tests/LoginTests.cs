/*
 * Tests user-name login end to end against the local game server. It covers the order of requests
 * and the session state on success, and the messages for a wrong password, an unknown name, a
 * device-only account and invalid input. It also covers a failed profile load that returns to the
 * login, and cutting a password to ten characters. Each test starts on a freshly booted engine
 * with the session logged out.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LoginTests : EngineTest
{
	public LoginTests()
	{
		Boot();
	}

	[Fact]
	public void LogInLoadsTheProfileAndStartsTheSession()
	{
		UserNameLoginCommand login = UserNameLoginCommand.Create(null, "player1", "golf123");
		RunToEnd(login);
		Assert.Equal(UserNameLoginCommand.CommandResult.Success, login.Result);
		Assert.Equal("player1", PlayerLogic.CurrentPlayer.Username);
		Assert.Equal("player1", ClientSession.instance.username);
		Assert.True(SessionLogic.isSessionStarted);
		Assert.False(PlayerLogic.UnBindedPlayer);
		// Reduces the last four requests to their path plus any operation name. For example, a
		// router POST carrying op=Login&... becomes that path followed by " Login".
		string[] sent = StandIns.GameServer.received.Skip(StandIns.GameServer.received.Count - 4).Select(r => r.Split('?')[0] + (r.Contains("op=") ? " " + r.Split("op=")[1].Split('&')[0] : "")).ToArray();
		Assert.Equal(new[] { "GET /v1/captcha/token", "POST /v1/login/device", "POST /router/5_0f/TORRIFEN/default.ashx Login", "POST /gameserver/2_0f/default.ashx GetProfile" }, sent);
	}

	[Fact]
	public void WrongPasswordEndsInFailureWithItsMessage()
	{
		UserNameLoginCommand login = UserNameLoginCommand.Create(null, "player1", "bogey");
		RunToEnd(login);
		Assert.Equal(UserNameLoginCommand.CommandResult.Failure, login.Result);
		Assert.Equal("The password is not right for that user name.", login.LoginError.errorMessage);
		Assert.False(SessionLogic.isSessionStarted);

		login = UserNameLoginCommand.Create(null, "nobody", "x");
		RunToEnd(login);
		Assert.Equal("There is no account with that user name.", login.LoginError.errorMessage);

		// With an empty password stored on the server, login fails with the device message rather
		// than the wrong-password one.
		StandIns.GameServer.accounts["phoneonly"] = "";
		login = UserNameLoginCommand.Create(null, "phoneonly", "x");
		RunToEnd(login);
		Assert.Equal((UserNameLoginCommand.CommandResult.Failure, "This account belongs to a device on Android. Log in on that device."), (login.Result, login.LoginError.errorMessage));
	}

	[Fact]
	public void AFailedProfileLoadShowsItsErrorEndsBackAtTheLogInAndTheNextLogInWorks()
	{
		FrontEndCommand frontEnd = Find<FrontEndCommand>();
		TimeSpan lifetime = StandIns.GameServer.sessionLifetime;
		// A zero lifetime makes the profile load after login fail. The base constructor does not
		// reset this value, so it is restored in finally even if the wait times out.
		StandIns.GameServer.sessionLifetime = TimeSpan.Zero;
		ErrorDialogPanel dialog = null;
		try
		{
			FrontEndCommand.SetLogin("player1", "golf123");
			RunUntil(() => (dialog = Find<ErrorDialogPanel>()) != null);
		}
		finally
		{
			StandIns.GameServer.sessionLifetime = lifetime;
		}
		Assert.Equal("Something went wrong", dialog.titleLabel.text);
		UICamera.Notify(dialog.closeButton.gameObject, "OnClick", null);
		// Closing the dialog ends the login command, and the same credentials then log in through
		// the same front end.
		RunUntil(() => Find<UserNameLoginCommand>() == null);
		Assert.False(SessionLogic.isSessionStarted);

		FrontEndCommand.SetLogin("player1", "golf123");
		RunUntil(() => frontEnd.isComplete);
		Assert.True(SessionLogic.isSessionStarted);
	}

	[Fact]
	public void InvalidNamesStopBeforeAnyRequest()
	{
		int before = StandIns.GameServer.received.Count;
		UserNameLoginCommand login = UserNameLoginCommand.Create(null, "", "golf123");
		RunToEnd(login);
		Assert.Equal("Please enter your user name.", login.LoginError.errorMessage);

		login = UserNameLoginCommand.Create(null, "player1@nowhere", "golf123");
		RunToEnd(login);
		Assert.Equal("Please enter a valid email address.", login.LoginError.errorMessage);
		// Neither invalid name reached the server: the received count is unchanged.
		Assert.Equal(before, StandIns.GameServer.received.Count);
	}

	[Fact]
	public void PasswordIsCutToTenCharacters()
	{
		StandIns.GameServer.accounts["longpass"] = "abcdefghij";
		// Only the first ten characters of the typed password are stored, and the login still
		// succeeds.
		UserNameLoginCommand login = UserNameLoginCommand.Create(null, "longpass", "abcdefghijKLM");
		RunToEnd(login);
		Assert.Equal(UserNameLoginCommand.CommandResult.Success, login.Result);
	}
}
