/*
 * Shows and hides the home screen footer's navigation cells, buttons and notification badges
 * according to the active swing-device mode, and plays its enter and exit tweens. CheckDevice and
 * SetFriendsLabel change which cells are visible or how wide the friends label is, then start the
 * table reposition coroutine so the layout closes the gaps. CreateClickListener attaches buttons
 * in stages, with fewer of them in each device mode. InAnimation switches the object on before it
 * tweens in. OutAnimationAux switches it off only after the out tween has finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TopFooterNavPanel : BasePanel
{
        public UIPlayTween playTween;

        /// <summary>
        /// The in and out tweens are separate groups, 10 and -10, and both play Forward, so the
        /// exit motion is its own tween group rather than the entry played in reverse.
        /// </summary>
        private const int tweenGroupIn = 10;
        private const int tweenGroupOut = -10;

        [Header ("Labels")]
        public UILabel friends;

        [Header ("Tables")]
        public UITable table;

        [Header ("FTE References")]
        public UISprite fteSprite;

        [Header("Cells")] 
        public GameObject countryClubs;
        public GameObject proShop;
        public GameObject dailyBonus;
        public GameObject freeCredits;

		[Header("Buttons")]
		public UIButton buttonProShop;
		public UIButton buttonCountryClubs;
		public UIButton buttonFriends;
		public UIButton buttonDailyBonus;
		public UIButton buttonOptions;
        public UIButton buttonFreeCredits;

		[Header("Notifications")]
		public GameObject proShopNotification;
		public GameObject countryClubNotification;
		public GameObject friendNotification;
		public GameObject dailyBonusNotification;

	    public void CheckDevice()
	    {
	        var deviceMode = SwingDeviceManager.IsDeviceMode;

	        // Only the four cells are hidden in device mode; the friends and options entries stay
	        // visible, which is why the table must then be repositioned.
	        countryClubs.SetActive(!deviceMode);
	        proShop.SetActive(!deviceMode);
	        dailyBonus.SetActive(!deviceMode);
            freeCredits.SetActive(!deviceMode);

            StartCoroutine(RepositionTable(table));
        }

		/// <summary>
		/// Friends and options are always attached. Store, daily bonus and free credits are
		/// attached unless IsSkyTrakMode is set. Country clubs is attached only when neither mode
		/// flag is set, so a listener built with no flags set has all six buttons.
		/// </summary>
		public ClickListener CreateClickListener()
		{
			var click = new ClickListener ();
			click.Attach (buttonFriends);
			click.Attach (buttonOptions);

			if (SwingDeviceManager.IsSkyTrakMode)
            {
                return click;
            }

            click.Attach(buttonProShop);
            click.Attach(buttonDailyBonus);
            click.Attach(buttonFreeCredits);

            // Evritix mode adds the store and bonus buttons but still leaves country clubs
            // unattached.
            if (SwingDeviceManager.IsEvritixMode)
            {
                return click;
            }

			click.Attach (buttonCountryClubs);

			return click;
		}

		public UISprite FooterFTESprite
		{
			get { return fteSprite; }
		}

        public void SetFriendsLabel(bool invites = false, int total = 0)
		{
			// For example, with invites true and total 3 the label becomes the "Generic.Invites"
			// string followed by " (3)" in red; the default arguments give the plain friends
			// string in white.
			var label = invites ? string.Format("{0} ({1})", StringTable.GetString("Generic.Invites"), total) : StringTable.GetString("Generic.Friends");
            friends.text = label;
            friends.color = invites ? Color.red : Color.white;
            
            // Unity cannot start a coroutine on an inactive GameObject, so the label is still
            // updated but the reposition is skipped while the panel is hidden.
            if (!gameObject.activeSelf) return;
            
            StartCoroutine(RepositionTable(table));
		}

		/// <summary>
		/// Each Toggle method only shows or hides its badge object and triggers no table
		/// reposition.
		/// </summary>
		public void ToggleProShopNotification(bool state)
		{
			proShopNotification.SetActive (state);
		}
		
		public void ToggleCountryClubNotification(bool state)
		{
			countryClubNotification.SetActive (state);
		}

		public void ToggleFriendNotification(bool state)
		{
			friendNotification.SetActive (state);
		}

		public void ToggleDailyBonusNotification(bool state)
		{
            dailyBonusNotification.SetActive(state);
		}

        public void InAnimation()
        {
            // The object is activated first because the coroutine below cannot start on an
            // inactive object.
            gameObject.SetActive(true);
            StartCoroutine(InAnimationAux());
        }
        
        public void OutAnimation()
        {
            StartCoroutine(OutAnimationAux());
        }
        
        public IEnumerator InAnimationAux()
        {
            yield return StartCoroutine(PlayTweenHelper.PlayTweenAndWaitForFinish(playTween, tweenGroupIn, AnimationOrTween.Direction.Forward, gameObject, true));
            // resetOnPlay is set only after the first entry finishes, so that first play keeps the
            // tweens' current state, while later plays restart them from the beginning.
            playTween.resetOnPlay = true;
        }
        
        public IEnumerator OutAnimationAux()
        {
            playTween.resetOnPlay = true;
            yield return StartCoroutine(PlayTweenHelper.PlayTweenAndWaitForFinish(playTween, tweenGroupOut, AnimationOrTween.Direction.Forward, gameObject, true));
            gameObject.SetActive(false);
        }
}
