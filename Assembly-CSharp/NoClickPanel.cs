/*
 * A panel, made through the PanelFactory, that places a loader prefab under loaderLocator and
 * fades itself by playing a tween group on playTween; FadeIn and FadeOut are coroutines that
 * finish only when their tween does.
 */
using UnityEngine;
using System.Collections;

public class NoClickPanel : BasePanel
{
   [Header("Locators")]
   public GameObject loaderLocator;
   [Header("Tweens")]
   public UIPlayTween playTween;
   public int fadeInTweenGroup  = 10;
   /// <summary>
   /// Both fades play forward; fading out uses its own group number instead of the in group played
   /// in reverse.
   /// </summary>
   public int fadeOutTweenGroup = -10;

   public static NoClickPanel Create()
   {
      return PanelFactory.Instance().CreateNoClickPanel();
   }

   public void ShowLoader(GameObject loaderPrefab)
   {
      NGUITools.AddChild(loaderLocator, loaderPrefab);
   }
   
   public IEnumerator FadeIn()
   {
      yield return StartCoroutine(
         PlayTweenHelper.PlayTweenAndWaitForFinish(
            playTween, 
            fadeInTweenGroup, 
            AnimationOrTween.Direction.Forward));
   }

   public IEnumerator FadeOut()
   {
      yield return StartCoroutine(
         PlayTweenHelper.PlayTweenAndWaitForFinish(
            playTween, 
            fadeOutTweenGroup, 
            AnimationOrTween.Direction.Forward));
   }
}
