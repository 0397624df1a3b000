/*
 * Shows a configurable prompt after a game in one named coin room, unless the config is missing or
 * inactive, the player hid it, or it reached its view cap. The view count and hidden flag are kept
 * in PlayerPrefs under keys built from the promptId. WaitForInput keeps reading clicks, opening
 * the link without closing the panel, until the close button is pressed. The toggle state is then
 * saved, and OnDestroy removes the panel.
 */
using System.Collections;
using UnityEngine;

public class CoinRoomPostGameCommand : TypedBaseCommand<CoinRoomPostGameCommand>
{
    private CoinRoomPostGamePanel coinRoomPostGamePanel;
    private MobileConfigVars.Advertisement.CoinRoomPostGamePrompt coinRoomPostGamePromptData;

    protected override IEnumerator RunInternal()
    {
        coinRoomPostGamePromptData = MobileConfigRepository.instance.MobileConfigVars.advertisement.coinRoomPostGamePrompt;
        if (coinRoomPostGamePromptData == null || !coinRoomPostGamePromptData.IsActive)
        {
            yield break;
        }

        if (coinRoomPostGamePromptData.coinRoomName != GameLogic.GetCurrentRiskPool().name)
        {
            yield break;
        }

        string hidePromptKey = PlayerPrefsKey.GetCoinRoomEndGamePromptHidden(coinRoomPostGamePromptData.promptId);
        int hidePrompt = PlayerPrefsHelper.GetInt(hidePromptKey, 0);
        if (hidePrompt == 1)
        {
            yield break;
        }

        string currentViewsKey = PlayerPrefsKey.GetCoinRoomEndGamePromptViews(coinRoomPostGamePromptData.promptId);
        int currentViews = PlayerPrefsHelper.GetInt(currentViewsKey, 0);
        if (currentViews >= coinRoomPostGamePromptData.maxViews)
        {
            yield break;
        }

        // The view is counted before the panel appears. With maxViews 3, the stored counts 0, 1
        // and 2 each show the prompt, and a stored 3 skips it.
        PlayerPrefsHelper.SetInt(currentViewsKey, currentViews + 1);
        // This compares the count from before this view. With hideOptionMinViews 1, the first
        // showing (count 0) offers no hide option and the second showing does.
        bool allowHidePromptToggle = currentViews >= coinRoomPostGamePromptData.hideOptionMinViews;

        coinRoomPostGamePanel = PanelFactory.Instance().CreateCoinRoomPostGamePanel();
        coinRoomPostGamePanel.Init(coinRoomPostGamePromptData, allowHidePromptToggle);

        yield return StartCoroutine(WaitForInput());

        if (coinRoomPostGamePanel.DontShowThisAgain())
        {
            PlayerPrefsHelper.SetInt(hidePromptKey, 1);
        }
    }

    private IEnumerator WaitForInput()
    {
        while (true)
        {
            // A fresh listener is made on each pass because clicks on other targets fall through
            // and loop again.
            ClickListener click = coinRoomPostGamePanel.CreateClickListener();
            yield return StartCoroutine(click);

            GameObject clickTarget = click.Pop();

            if (clickTarget == coinRoomPostGamePanel.linkButton.gameObject)
            {
                OpenUrl();
                continue;
            }

            if (clickTarget == coinRoomPostGamePanel.closeButton.gameObject)
            {
                yield break;
            }
        }
    }

    private void OpenUrl()
    {
        Application.OpenURL(coinRoomPostGamePromptData.linkUrl);
    }
    protected override void OnDestroy()
    {
        // The panel is only assigned once every check has passed, so it is still null after an
        // early exit.
        if (coinRoomPostGamePanel != null)
        {
            coinRoomPostGamePanel.Destroy();
        }
    }
}
