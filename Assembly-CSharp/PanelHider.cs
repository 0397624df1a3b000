/*
 * Hides a UI element while its key or the entry all is in PanelLogic.hiddenDebugPanels. It checks
 * on start and again after each CommandHook command that has three or more tokens and whose first
 * token is ui, case-insensitively.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class PanelHider : MonoBehaviour
{
    public string key;
    public BasePanel panel;
    public Behaviour target;

    //==============================================
    // METHODS
    //==============================================

    private void Start()
    {
        CommandHook.OnCommand += HandleOnCommand;

        StartCoroutine(Refresh());
    }

    private void OnDestroy()
    {
        CommandHook.OnCommand -= HandleOnCommand;
    }

    private void HandleOnCommand(string[] tokens)
    {
        if (tokens.Length >= 3 && tokens[0].ToLower() == "ui")
        {
            StartCoroutine(Refresh());
        }
    }

    private IEnumerator Refresh()
    {
        yield return new WaitForEndOfFrame();
        Hide(PanelLogic.hiddenDebugPanels.Contains(key) || PanelLogic.hiddenDebugPanels.Contains("all"));
    }

    /// <summary>
    /// Uses the first available way to hide: the target component, then a panel that has a UIPanel,
    /// otherwise the whole GameObject.
    /// </summary>
    private void Hide(bool hide)
    {
        if (target != null)
        {
            target.enabled = !hide;
        }
        else if (panel != null && panel.GetComponent<UIPanel>() != null)
        {
            panel.Hide(hide);
        }
        else
        {
            gameObject.SetActive(!hide);
        }
    }
}
