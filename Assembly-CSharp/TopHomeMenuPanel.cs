/*
 * Controls the home menu's play, free credits and options buttons and plays the menu's enter and
 * exit tweens. In device mode CheckDevices hides those three buttons, and CreateClickListener
 * returns a listener with nothing attached, so the hidden buttons never get handlers. InAnimation
 * and OutAnimation are coroutines that callers must start and can wait on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TopHomeMenuPanel : BasePanel
{
    public GameObject playButton;
    public UISprite playSprite;
    public GameObject freeCreditsButton;
    public UISprite playNowSprite;
    public UISprite headerSprite;
    public UIButton newOptionsButton;
    public Transform[] cardAnchors;
    public UIPlayTween playTween;
    public UITable billboardTable;

    private const int tweenGroupIn = 10;
    private const int tweenGroupOut = -10;

    private PromoBundleHomeBillboardEntry promoBundle;
    private CopyAutoTween tweenEnter;
    private PromoBundleBillboardCommand promoBundleBillboardCommand;

    public SponsorShipCanvas sponsorShipCanvas { get; private set; }

    public UISprite SponsorFTEUnlockReference
    {
        get { return sponsorShipCanvas.canvasReference; }
    }

    public void CheckDevices()
    {
        var deviceMode = SwingDeviceManager.IsDeviceMode;
        
        playButton.gameObject.SetActive(!deviceMode);
        freeCreditsButton.gameObject.SetActive(!deviceMode);
        newOptionsButton.gameObject.SetActive(!deviceMode);
    }

    public void RepositionTable()
    {
        billboardTable.Reposition();
    }

    /// <summary>
    /// Outside device mode all three buttons are attached; in device mode the listener is returned
    /// empty.
    /// </summary>
    public ClickListener CreateClickListener()
    {
        var click = new ClickListener();

        if (SwingDeviceManager.IsDeviceMode)
        {
            return click;
        }

        click.Attach(playButton);
        click.Attach(freeCreditsButton);
        click.Attach(newOptionsButton);
        
        return click;

    }
    
    public IEnumerator InAnimation()
    {
        // The billboard table is laid out before the panel becomes visible and tweens in.
        RepositionTable();
        gameObject.SetActive(true);
        yield return StartCoroutine(PlayTweenHelper.PlayTweenAndWaitForFinish(playTween, tweenGroupIn, AnimationOrTween.Direction.Forward, gameObject, true));
        // Setting resetOnPlay only after the first entry lets that play continue from the current
        // tween state, while later entries restart from the beginning.
        playTween.resetOnPlay = true;
    }
    
    public IEnumerator OutAnimation()
    {
        playTween.resetOnPlay = true;
        yield return StartCoroutine(PlayTweenHelper.PlayTweenAndWaitForFinish(playTween, tweenGroupOut, AnimationOrTween.Direction.Forward, gameObject, true));
        // The panel is switched off only after the exit tween group -10 has finished, so the
        // animation stays visible until it ends.
        gameObject.SetActive(false);
    }
}
