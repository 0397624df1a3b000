using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers shared by panels and the commands that show them, and the debug list of hidden
/// panels: the console command "ui hide KEY" adds a key, "ui show KEY" removes it, and every
/// PanelHider with that key (or any, for "all") follows.
/// </summary>
public static class PanelLogic
{
	public static readonly HashSet<string> hiddenDebugPanels = new HashSet<string>();

	static PanelLogic()
	{
		CommandHook.OnCommand += OnCommand;
	}

	private static void OnCommand(string[] tokens)
	{
		if (tokens.Length < 3 || tokens[0].ToLower() != "ui")
		{
			return;
		}
		switch (tokens[1].ToLower())
		{
		case "hide":
			hiddenDebugPanels.Add(tokens[2]);
			break;
		case "show":
			hiddenDebugPanels.Remove(tokens[2]);
			break;
		}
	}

	/// <summary>
	/// Lays the table out a frame later, once the panel has taken in new rows.
	/// </summary>
	public static IEnumerator RepositionTable(UITable table)
	{
		yield return null;
		table.Reposition();
	}

	public static IEnumerator RepositionGrid(UIGrid grid)
	{
		yield return null;
		grid.Reposition();
	}

	/// <summary>
	/// Lays the table out and then shows the top of the view.
	/// </summary>
	public static IEnumerator RepositionScrollViewAndShowTopOfView(UITable table, UIScrollView scrollView, bool scrollBars)
	{
		yield return null;
		table.Reposition();
		scrollView.ResetPosition();
		yield return null;
		scrollView.SetDragAmount(0f, 0f, scrollBars);
	}

	/// <summary>
	/// Destroys the panel if there is one.
	/// </summary>
	public static void DestroyPanel(BasePanel panel)
	{
		if (panel != null)
		{
			panel.Destroy();
		}
	}

	/// <summary>
	/// Shows or hides the panel if there is one.
	/// </summary>
	public static void SetPanelVisibility(BasePanel panel, bool isVisible)
	{
		if (panel != null)
		{
			panel.Hide(!isVisible);
		}
	}

	/// <summary>
	/// The dark logo of the first coin room whose sponsorship is running, for the dialogs that
	/// carry it; empty when no sponsorship runs.
	/// </summary>
	public static string GetDialogSponsorImageUrls()
	{
		MobileConfigVars.PoolDetail[] pools = MobileConfigRepository.instance.MobileConfigVars.softCurrency.poolDetails;
		if (pools != null)
		{
			foreach (MobileConfigVars.PoolDetail pool in pools)
			{
				if (pool.IsSponsorActive)
				{
					return MediaProvider.GetMediaUrl(pool.sponsorLogoDarkUrl);
				}
			}
		}
		return string.Empty;
	}
}
