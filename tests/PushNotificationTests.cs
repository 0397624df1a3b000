/*
 * Checks push setup: DeviceTokenCommand and the front end register with GoogleCloudMessaging and
 * schedule local reminders through EtceteraAndroid, whose scheduledNotifications list is cleared
 * after booting so each test counts only its own.
 */
using System;
using Prime31;
using UnityEngine;
using Xunit;

public class PushNotificationTests : EngineTest
{
	public PushNotificationTests()
	{
		Boot();
		EtceteraAndroid.scheduledNotifications.Clear();
	}

	[Fact]
	public void DeviceTokenCommandRegistersForPushAndSchedulesTheRemindersOncePerVersion()
	{
		RunToEnd(DeviceTokenCommand.Create(null));
		Assert.Equal("0", GoogleCloudMessaging.registeredSenderId);
		EtceteraAndroid.Notification reminder = Assert.Single(EtceteraAndroid.scheduledNotifications);
		Assert.Equal(("reminder.day1", "Play", "Your clubs are waiting. Come back for a round!"), (reminder.id, reminder.title, reminder.body));
		// One day is 86400 seconds; the range allows for time passing before it is read.
		Assert.InRange(reminder.secondsFromNow, 86398, 86400);

		RunToEnd(DeviceTokenCommand.Create(null));
		Assert.Single(EtceteraAndroid.scheduledNotifications);
		// A second run adds nothing; this command clears the once-per-version record so the next
		// run schedules again.
		CommandHook.Dispatch("Push LOCAL reset");
		RunToEnd(DeviceTokenCommand.Create(null));
		Assert.Equal(2, EtceteraAndroid.scheduledNotifications.Count);
	}

	[Fact]
	public void AfterLogInTheFrontEndRegistersOnceBeforeTheMainMenu()
	{
		GoogleCloudMessaging.registeredSenderId = null;
		FrontEndCommand.SetLogin("player1", "golf123");
		// Registration is checked as soon as the main menu command exists, so it must have
		// happened before it.
		RunUntil(() => Find<TopMainMenuCommand>() != null);
		Assert.Equal("0", GoogleCloudMessaging.registeredSenderId);
		RunUntil(() => Find<TopHomeMenuCommand>() != null && Find<TopHomeMenuCommand>().loaded);
		Assert.Single(EtceteraAndroid.scheduledNotifications);
	}

	[Fact]
	public void AnAbsoluteReminderCountsFromMidnightAndDisabledOnesAreLeftOut()
	{
		MobileConfigVars.Notification evening = new MobileConfigVars.Notification { id = "evening", enabled = true, delayType = MobileConfigVars.Notification.DelayType.absolute, delayString = "23:59:59" };
		MobileConfigVars.Notification off = new MobileConfigVars.Notification { id = "off", enabled = false, delayString = "01:00:00" };
		MobileConfigRepository.instance.MobileConfigVars.notifications.AddRange(new[] { evening, off });
		try
		{
			PushNotificationLogic.Register();
		}
		finally
		{
			// The config list is shared, so the added entries are removed even if registering
			// fails.
			MobileConfigRepository.instance.MobileConfigVars.notifications.RemoveAll(n => n == evening || n == off);
		}
		Assert.Equal(new[] { "reminder.day1", "evening" }, EtceteraAndroid.scheduledNotifications.ConvertAll(n => n.id));
		// An absolute delay of 23:59:59 counts from today's midnight, so the reminder falls due
		// one second before tomorrow.
		long expected = (long)(DateTime.Today.AddDays(1).AddSeconds(-1) - DateTime.Now).TotalSeconds;
		Assert.InRange(EtceteraAndroid.scheduledNotifications[1].secondsFromNow, expected - 1, expected + 2);
	}
}
