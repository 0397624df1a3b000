using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

// meta script for all elements on the play taskbar tab
public class TopMenuPlayCommand : TypedBaseCommand<TopMenuPlayCommand>
{
	public enum Result
	{
		Nothing,
		Single,
		Multi,
		Jallevia,
		ProShop,
		CountryClub,
		FTE,
		CreateMPGame,
		SwingTraining,
		TORRIFENPuttPractice,
		CTTH,
		SpecialEvent,
		Shootout,
		MainMenu,
		PlayFriends
	}
	
	HeaderCommand.NavHandle navHandle;
	TopMenuPlayPanel topMenuPlayPanel;
	BaseCommand activeCommand;

	// panels / commands created during this flow
	public MPVersusPanel versusPanel;

	// allows caller to see what sub command was run
	public Result result;
	
	public TopMenuPlayCommand()
	{
	}

	protected override IEnumerator RunInternal()
	{
		CreatePanel();
		CreateHandle();
		var click = CreateClicklistener();

		// Sub flows and instant picks end the loop only by setting result; a sub flow that leaves
		// it at Nothing brings the panel back on the next pass.
		while (result == Result.Nothing)
		{
			ShowPanels();
			click.EnableDeviceKeys();
			yield return StartCoroutine(click);
			click.DisableDeviceKeys();

			var clickTarget = click.Pop();

			// Back is checked before the panel is hidden, so leaving for the main menu goes
			// through OnBackButton, which removes the header handle and notifies the caller.
			if (clickTarget == ApplicationEventManager.androidBackKeyObject)
			{
				OnBackButton();
				yield break;
			}

			ShowPanels(false);

			var playEntry = clickTarget.GetComponent<TopMenuPlayEntry>();
			// A click on anything that is not a mode entry hides the panel and goes round again,
			// so it is shown again at once.
			if (!playEntry) continue;

			// The focused card is stored before the sub flow runs, so on return the same mode card
			// stays selected.
			TopMenuLogic.focusedCardIndex = topMenuPlayPanel.GetCardIndex(playEntry.mode);
			switch (playEntry.mode)
			{
				case TopMenuPlayEntry.Mode.Courses:
					yield return StartCoroutine(RunCourses());
					continue;
				case TopMenuPlayEntry.Mode.Tournaments:
					yield return StartCoroutine(RunTournaments());
					continue;
				case TopMenuPlayEntry.Mode.PlayFriends:
					result = Result.PlayFriends;
					continue;
				case TopMenuPlayEntry.Mode.HeadToHead:
					result = Result.CreateMPGame;
					continue;
				case TopMenuPlayEntry.Mode.PlayJalleVia:
					yield return StartCoroutine(RunJallevia());
					continue;
				case TopMenuPlayEntry.Mode.CountryClubs:
					result = Result.CountryClub;
					continue;
				case TopMenuPlayEntry.Mode.SwingTraining:
					result = Result.SwingTraining;
					continue;
				case TopMenuPlayEntry.Mode.TORRIFENPuttPractice:
					yield return StartCoroutine(RunCourses(puttingGreen: true));
					continue;
				case TopMenuPlayEntry.Mode.CTTH:
					result = Result.CTTH;
					continue;
				case TopMenuPlayEntry.Mode.SpecialEvent:
					result = Result.SpecialEvent;
					continue;
			}
		}
	}

	ClickListener CreateClicklistener()
	{
		return topMenuPlayPanel.CreateClickListener();
	}

	void RemoveHandle()
	{
		if (HeaderCommand.instance != null)
		{
			HeaderCommand.instance.DestroyHandle(navHandle);
		}
	}

	void RemoveHandleAndNotify()
	{
		RemoveHandle();
		NotifyComplete();
	}

	void OnBackButton()
	{
		// While a sub flow is running, back only exits that flow and RunInternal carries on; the
		// main menu result is set only from the bare play panel.
		if (activeCommand != null)
		{
			activeCommand.Exit();
		}
		else
		{
			// reset last selected game type when going back to main menu
			TopMenuLogic.focusedCardIndex = 0;
			result = Result.MainMenu;
			RemoveHandleAndNotify();
		}
	}

	void CreateHandle()
	{
		navHandle = HeaderCommand.TemplateAllVisible();
		navHandle.Init("PlayMenu.Header", ColorLogic.TORRIFENGreen, HeaderPanel.Mode.Sub, OnBackButton);
		navHandle.OnHardCurrency += OnHardCurrency;
		navHandle.OnSoftCurrency += OnSoftCurrency;
		navHandle.forceFullAnimation = true;

		HeaderCommand.instance.CreateHandle(navHandle);
	}

	void OnHardCurrency()
	{
		PurchaseFlow(PurchaseFlowCommand.Create(this, PurchaseFlowCommand.InAppSubPanel.Credits));
	}

	void OnSoftCurrency()
	{
		PurchaseFlow(PurchaseFlowCommand.Create(this, PurchaseFlowCommand.InAppSubPanel.Coins));
	}

	void PurchaseFlow(PurchaseFlowCommand purchaseFlowCommand)
	{
		// The menu is suspended so the purchase flow covers it, and OnPurchaseFlowComplete resumes
		// it and destroys the purchase command.
		Suspend();
		purchaseFlowCommand.disableParentOnSaveAccountPrompt = false;
		// The purchase page is set to Credits for both the hard and the soft currency buttons.
		PurchaseFlowLogic.selectedPage = PurchaseFlowLogic.FlowPage.Credits;
		purchaseFlowCommand.OnComplete += OnPurchaseFlowComplete;
		purchaseFlowCommand.Run();
	}

	void OnPurchaseFlowComplete(BaseCommand c)
	{
		Resume();
		c.Destroy();
	}

	void CreatePanel()
	{
		topMenuPlayPanel = PanelFactory.Instance().CreateTopMenuPlayPanel();
		topMenuPlayPanel.Init();
	}

	protected override void OnResume()
	{
		ResumeChildCommands();
		ShowPanels();
	}

	protected override void OnSuspend()
	{
		SuspendChildCommands();
		ShowPanels(false);
	}

	// show or hide the panels associated with this command
	void ShowPanels(bool show = true)
	{
		if (topMenuPlayPanel != null) topMenuPlayPanel.gameObject.SetActive(show);
	}

	IEnumerator RunTournaments()
	{
		TournamentHomeCommand command = TournamentHomeCommand.Create(this, TournamentDeepLink());
		// activeCommand routes the back button to this sub flow while it runs, and is cleared
		// after it returns so back leaves the menu again.
		activeCommand = command;

		// plays command we created and does fancy stuff to wait till we are done
		// an IE only becomes a coroutine here and when we make this call
		yield return StartCoroutine(command.RunAndWait());

		// after playing command, cleanup and set reference to active command to null
		command.Destroy();
		activeCommand = null;

		// The tournament flow only finishes this menu when it ends in PlayGame or CountryClub; any
		// other state leaves result at Nothing, so the loop shows the panel again.
		switch (command.curState)
		{
			case TournamentHomeCommand.SubState.PlayGame:
				result = Result.Single;
				break;
			case TournamentHomeCommand.SubState.CountryClub:
				result = Result.CountryClub;
				break;
		}
	}

	// the chain playpanel -> game mode select -> course select -> tee off -> tourney lb panel -> club -> tee off -> tourney lb panel
	// is handled inside GameSelectionCommand.cs
	IEnumerator RunCourses(bool puttingGreen = false)
	{
		GameSelectionCommand command = GameSelectionCommand.Create(this, puttingGreen);
		activeCommand = command;

		// plays command we created and does fancy stuff to wait till we are done
		// an IE only becomes a coroutine here and when we make this call
		yield return StartCoroutine(command.RunAndWait());

		// after playing command, cleanup and set reference to active command to null
		command.Destroy();
		activeCommand = null;

		// PlayGame and TeeOff both map to Single, and FTE maps to FTE; any other sub state keeps
		// result at Nothing and returns to the play panel.
		switch (command.subState)
		{
			case GameSelectionCommand.SubState.PlayGame:
			case GameSelectionCommand.SubState.TeeOff:
				result = Result.Single;
				break;
			case GameSelectionCommand.SubState.FTE:
				result = Result.FTE;
				break;
		}
	}

	IEnumerator RunJallevia()
	{
		var cmd = CreateJalleViaGameCommand.Create(this);
		activeCommand = cmd;

		// plays command we created and does fancy stuff to wait till we are done
		// an IE only becomes a coroutine here and when we make this call
		yield return StartCoroutine(cmd.RunAndWait());

		// after playing command, cleanup and set reference to active command to null
		cmd.Destroy();
		activeCommand = null;

		// Only PlayGame ends the menu with Jallevia; any other outcome returns to the play panel.
		if (cmd.result == CreateJalleViaGameCommand.Result.PlayGame)
		{
			result = Result.Jallevia;
		}
	}

	TournamentHomeDeepLink TournamentDeepLink()
	{
		// The object initializer runs after the constructor, so returnPanel ends up as PlayMenu
		// rather than Home.
		return new TournamentHomeDeepLink(TournamentHomeCommand.ReturnPanel.Home, TournamentHomeCommand.DeepLink.None, false)
		{
			type = TournamentHomeCommand.DeepLink.None,
			returnPanel = TournamentHomeCommand.ReturnPanel.PlayMenu,
			eventType = EventCalendarType.EventCalendar,
			returnToMainOnExit = false,
		};
	}

	protected override void OnDestroy()
	{
		// The header handle is removed here as well, so a destroy without a back press does not
		// leave it in the header.
		PanelLogic.DestroyPanel(topMenuPlayPanel);
		RemoveHandle();
	}
}
