/*
 * Shows a notice that the active sponsor was auto-purchased or auto-activated, and lets a caller
 * wait for it. AnimateInAndWait loads the logo, fills the labels and plays tween group 0. It
 * yields until the tween's finished callback sets completedAnimation, then waits exitDelay seconds
 * more.
 */
using System.Collections;
using UnityEngine;

public class SponsorAutoActivation : BasePanel
{
  [Header("Parameters")]
  public float exitDelay = 0.25f;
  [Header("Sprite")]
  public UILabel activeLabel;
  public UILabel costLabel;
  [Header("Sprite")]
  public UITexture sponsorLogo;
  [Header("Game Object")]
  public GameObject costObject;
  private bool completedAnimation;

  public IEnumerator AnimateInAndWait(bool purchased, int cost)
  {
    this.SetSponsorLogo();
    this.costObject.SetActive(purchased);
    // A positive cost gets a minus sign, so 50 shows as "-50"; zero or a negative cost shows
    // unchanged.
    this.costLabel.text = cost > 0 ? "-" + cost.ToString() : cost.ToString();
    this.activeLabel.text = purchased ? StringTable.GetString("Sponsor.SponsorshipAutoPurchased") : StringTable.GetString("Sponsor.SponsorshipAutoActivated");
    UIPlayTween playTween = this.GetComponent<UIPlayTween>();
    EventDelegate.Add(playTween.onFinished, new EventDelegate.Callback(this.OnExitFinished), true);
    playTween.tweenGroup = 0;
    playTween.Play(true);
    while (!this.completedAnimation)
      yield return null;
    yield return new WaitForSeconds(this.exitDelay);
  }

  private void OnExitFinished()
  {
    this.completedAnimation = true;
  }

  private void SetSponsorLogo()
  {
    ImageLoader.instance.Load(this, SponsorLogic.SponsorLogoMedium(SponsorLogic.ActiveSponsorDef.code), this.sponsorLogo, ImageLoader.Flags.None);
  }

  /// <summary>
  /// Unregisters this panel, the owner passed to ImageLoader.Load in SetSponsorLogo.
  /// </summary>
  private void OnDestroy()
  {
    ImageLoader.instance.Remove(this);
  }
}
