/*
 * Sets up the account section. Init shows or hides the buttons depending on the build type, fills
 * in the Facebook status and the platform label on mobile builds, and repositions the grid.
 * OnUpdateFacebookSession refreshes only the Facebook status, and CreateClicklistener returns a
 * single ClickListener attached to all four buttons.
 */
using UnityEngine;

public class TopAccountEntry : MonoBehaviour
{
    [Header("Buttons")]
    public UIButton facebookButton;
    public UIButton platformButton;
    public UIButton logOutButton;
    public UIButton termsAndPrivacyButton;

    [Header("Sprites")]
    public UISprite facebookButtonSprite;

    [Header("Labels")]
    public UILabel facebookButtonLabel;
    public UILabel platformLabel;
    
    [Header("Grids")]
    public UIGrid grid;

    [Header("Table")]
    public UITable platformTable;
    
    public ClickListener CreateClicklistener()
    {
        ClickListener clickListener = new ClickListener();
        
        clickListener.Attach(facebookButton);
        clickListener.Attach(platformButton);
        clickListener.Attach(logOutButton);
        clickListener.Attach(termsAndPrivacyButton);
        
        return clickListener;
    }

    public void Init()
    {
        SetButtons();
    }

    public void OnUpdateFacebookSession()
    {
        SetFacebookButton();
    }

    void SetButtons()
    {
		// On non-mobile builds only the log-out button stays active, and the Facebook and platform
		// setup is skipped.
		bool isMobileBuild = DeviceLogic.IsMobileBuild;
        facebookButton.gameObject.SetActive(isMobileBuild);
        platformButton.gameObject.SetActive(isMobileBuild);
        termsAndPrivacyButton.gameObject.SetActive(isMobileBuild);
        logOutButton.gameObject.SetActive(true);

        if (isMobileBuild == true)
        {
            SetFacebookButton();
            SetPlatformButton();
        }

        // The grid is repositioned after the active flags change so that it lays out the buttons
        // now shown. StartCoroutine requires this GameObject to be active.
        StartCoroutine(PanelLogic.RepositionGrid(grid));
    }

    void SetFacebookButton()
    {
        // The button shows as connected only when a session exists and
        // TORRIFENFacebook.isLoginEnabled is true. If either is false, the button turns red and
        // shows the disconnected text.
        bool isFBConnected = PlayerLogic.HasFacebookSession() && TORRIFENFacebook.isLoginEnabled;
        facebookButtonSprite.color = isFBConnected ? ColorLogic.ButtonGreen : ColorLogic.ButtonRed;
        facebookButtonLabel.text = isFBConnected ? StringTable.GetExpandedString("Facebook.Connected") : StringTable.GetExpandedString("Facebook.Disconnected");
    }

    void SetPlatformButton()
    {
        string platformString = "googleplay";

        // The label uses GetString rather than GetExpandedString with a fixed key. The table is
        // then repositioned because the label text has just changed.
        platformLabel.text = StringTable.GetString(platformString);
        StartCoroutine(PanelLogic.RepositionTable(platformTable));
    }
}
