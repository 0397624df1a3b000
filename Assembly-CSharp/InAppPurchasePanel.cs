/*
 * Builds and runs the in-app purchase screen for credit bundles. Init does its work once. If the
 * credits page is switched off in the mobile config, it shows a disabled message. Otherwise it
 * fills the first sub-panel's grid with one button per credit product, sorted by value, and starts
 * a short delay coroutine. After that delay, Update keeps replaying tween groups 1, 2 and 3 in
 * turn, and each finish handler advances the group. Sub-panel buttons switch the visible
 * sub-panel, and GetSelectedEntry maps a clicked button back to its bundle entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InAppPurchasePanel : BasePanel
{
    /// <summary>
    /// Bundle buttons in the order they were kept; the list's count also picks each new button's
    /// coin art.
    /// </summary>
    private List<PurchaseFlowCreditsButtonEntry> entries = new List<PurchaseFlowCreditsButtonEntry>();
    /// <summary>
    /// Tween group to play next; OnTweenComplete cycles it 1 → 2 → 3 → 1.
    /// </summary>
    private int currentGroup = 1;
    
    private const int MostPopularValue = 1999;

    // State/Flag management
    public UIPlayTween playTween;
    /// <summary>
    /// Set once Init completes; together with tweenComplete it gates the tween loop in Update.
    /// </summary>
    private bool initialized;
    /// <summary>
    /// True when a new tween group may start; cleared while a group plays.
    /// </summary>
    private bool tweenComplete;

    // Subpanel ( Credits / Coins / Minigames ) Navigation
    private SubPanel selectedSubPanel;
    [System.Serializable]
    public class SubPanel
    {
        public UIButton buttonSubPanel;
        public UIPlayTween selectedTween;
        public GameObject subPanelParent;
        public GameObject purchaseButtonPrefab;
        public UIGrid gridForButtons;
    }
    public List<SubPanel> subPanels;

    // Disabled Panel
    public GameObject noCreditsParent;
    public UILabel noCreditsLabel;

    /// <summary>
    ///  Init should be a custom InitializePanel but we haven't migrated to prefabs yet.
    /// </summary>
    /// <param name="subPanelCategory"></param>
    public void Init(string subPanelCategory = "")
    {
        // Repeat calls return here, so buttons are not added twice. The disabled path returns
        // before initialized is set, so a later call checks the config again.
        if (initialized)
        {
            return;
        }

        if (!MobileConfigRepository.instance.MobileConfigVars.creditsPage.enabled)
        {
            SetDisabledCreditsState();
            return;
        }

        // The first sub-panel is marked selected without playing its tween. SetupCreditBundles
        // also uses subPanels[0], so the list needs at least one entry.
        selectedSubPanel = subPanels[0];

        SetupCreditBundles();

        initialized = true;
        StartCoroutine(WaitForPanelLoad());
    }

    private void SetupCreditBundles()
    {
        List<ProductRepository.ProductDef> productList = ProductRepository.GetProductListByCategory("CREDITS", false);
        // Ascending by Value, so cheaper bundles come first and get the lower coin images.
        productList.Sort(delegate (ProductRepository.ProductDef x, ProductRepository.ProductDef y)
        {
            return x.Value.CompareTo(y.Value);
        });

        SubPanel subPanel = subPanels[0];
        UIGrid parentGrid = subPanel.gridForButtons;
        GameObject purchaseButtonPrefab = subPanel.purchaseButtonPrefab;
        if (productList.Count > 0)
        {
            foreach (var product in productList)
            {
                var description = product.Description;
                // skip adding if description is empty, so the 129 dollar add will be skipped
                if (string.IsNullOrEmpty(description))
                {
                    continue;
                }

                // The button is created before the description check below and is destroyed if
                // that check rejects it.
                GameObject getCreditButtonGameObject = NGUITools.AddChild(parentGrid.gameObject, purchaseButtonPrefab);

                PurchaseFlowCreditsButtonEntry getCreditButton = getCreditButtonGameObject.GetComponent<PurchaseFlowCreditsButtonEntry>();

                int torrifenIndex = description.IndexOf("TORRIFEN Credits");  // We dont want to show the torrifen bucks amount on non-TORRIFEN SKUs
                // Outside the editor, SKUs without "TORRIFEN Credits" in the description are dropped.
                // In the editor they are kept with placeholder price text.
                if (torrifenIndex < 0 && !Application.isEditor)
                {
                    NGUITools.Destroy(getCreditButtonGameObject);
                    continue;
                }
                if (torrifenIndex < 0)
                {
                    getCreditButton.ProductName.text = product.Credits.ToString();
                    getCreditButton.ProductPrice.text = "Editor";
                    getCreditButton.ProductCurrencyCode.text = "USD";
                }
                else
                {
                    // Keeps the text before "TORRIFEN Credits", e.g. "1,000 TORRIFEN Credits" becomes "1,000
                    // ".
                    getCreditButton.ProductName.text = string.Format("{0:n}", description.Remove(torrifenIndex));
                    getCreditButton.ProductPrice.text = product.FormattedPrice;
                    getCreditButton.ProductCurrencyCode.text = GetCurrencyCode(product.CurrencyCode);
                }

                getCreditButton.ProductId = product.Id;
                // Coin art index is the number of buttons kept so far, capped at 4: the first five
                // buttons get 0–4, and every later one gets 4.
                getCreditButton.SetActiveCoin(entries.Count < 4 ? entries.Count : 4);

                // Values 1999 and 9999 get fixed flags and are checked before the savings path, so
                // those bundles never show a percentage.
                if (product.Value == MostPopularValue)
                {
                    getCreditButton.Flag.SetActive(true);
                    getCreditButton.PercentFlag.SetActive(false);
                    getCreditButton.FlagText.text = "MOST POPULAR";
                }
                else if (product.Value == 9999)
                {
                    getCreditButton.Flag.SetActive(true);
                    getCreditButton.PercentFlag.SetActive(false);
                    getCreditButton.FlagText.text = "BEST VALUE";
                }
                else
                {
                    // 'credits' is the credits given in this bundle
                    // 'value' is how much this bundle should 'cost' in USD
                    int credits = product.Credits;
                    int value = product.Value;
                    // Savings compare credits given with the USD value. For example, credits 1200
                    // and value 1000 give (1200 − 1000) / 1000 × 100 = 20%. Bundles with fewer
                    // credits than value give a negative result and, like results of 1% or less,
                    // show no percent flag.
                    if (credits > 0 && value > 0 && credits != value)
                    {
                        int savePercent = Mathf.RoundToInt(((float)credits - (float)value) / value * 100f);
                        if (savePercent > 1)
                        {
                            getCreditButton.PercentFlag.SetActive(true);
                            getCreditButton.Flag.SetActive(false);
                            getCreditButton.SavePercent.text = savePercent + "%";
                        }
                    }
                }
                entries.Add(getCreditButton);
            }

            // Lays out the grid once, after all the new children have been added.
            parentGrid.Reposition();
        }
        else
        {
            // Only an empty product list shows the no-credits message. A non-empty list whose
            // products are all skipped leaves the grid empty with no message.
            SetNoCreditsState();
        }
    }

    private void SetupCoins()
    {
    }

    private void SetupMinigames()
    {
    }

    public PurchaseFlowCreditsButtonEntry GetSelectedEntry(GameObject clickTarget)
    {
        // Matches on the entry's button GameObject; returns null when the click target is not a
        // bundle button.
        PurchaseFlowCreditsButtonEntry selectedEntry = entries.Find((PurchaseFlowCreditsButtonEntry entry) => entry.button.gameObject == clickTarget);

        return selectedEntry;
    }

    public void SelectSubPanel(string buttonName)
    {
        SubPanel newSubPanel = null;

        // Matches the button's GameObject name. An unknown name returns early and leaves the
        // current sub-panel as it is.
        foreach (var subPanel in subPanels)
        {
            if (subPanel.buttonSubPanel.name == buttonName)
            {
                newSubPanel = subPanel;
                break;
            }
        }

        if (newSubPanel == null)
        {
            return;
        }

        // The old sub-panel's tween plays in reverse and its content is hidden before the new
        // one's tween plays forward and its content is shown.
        if (selectedSubPanel != null)
        {
            selectedSubPanel.selectedTween.Play(false);
            selectedSubPanel.subPanelParent.SetActive(false);
        }

        selectedSubPanel = newSubPanel;
        selectedSubPanel.selectedTween.Play(true);
        selectedSubPanel.subPanelParent.SetActive(true);
    }

    private string GetCurrencyCode(string c)
    {
        if (string.IsNullOrEmpty(c))
        {
            return "USD";
        }

        return c;
    }

    // Creates a populated ClickListener for this Panel.
    public ClickListener CreateClickListener()
    {
        ClickListener cl = new ClickListener();
        // Attaches every UIButton under the panel, including the bundle buttons. Calling this
        // before Init has built the bundles leaves those buttons out.
        UIButton[] buttons = GetComponentsInChildren<UIButton>();
        foreach (UIButton button in buttons)
        {
            cl.Attach(button);
        }

        return cl;
    }

    private IEnumerator WaitForPanelLoad()
    {
        // Half-second delay before the tween loop. The finish handler is registered only now, and
        // setting tweenComplete lets the next Update start the current group.
        yield return new WaitForSeconds(0.5f);

        tweenComplete = true;
        playTween.resetIfDisabled = true;
        EventDelegate.Add(playTween.onFinished, OnTweenComplete);
    }

    private void SetDisabledCreditsState()
    {
        noCreditsLabel.text = StringTable.GetExpandedString("DisabledCredits");
        noCreditsParent.SetActive(true);
    }

    private void SetNoCreditsState()
    {
        noCreditsLabel.text = PurchaseLogic.GetNoCreditsString();
        noCreditsParent.SetActive(true);
    }

    private void PlayTweenGroup()
    {
        tweenComplete = false;
        // Each Play covers only the tweens in currentGroup on the tween object and its children.
        playTween.includeChildren = true;
        playTween.tweenGroup = currentGroup;
        playTween.Play(true);
    }

    private void OnTweenComplete()
    {
        // Disables the tweens of the group that just finished, then advances the group: 1→2, 2→3,
        // and 3 → (3 % 3) + 1 = 1.
        UITweener[] spins = playTween.GetComponentsInChildren<UITweener>();
        foreach (UITweener tween in spins)
        {
            if (tween.tweenGroup == currentGroup)
            {
                tween.enabled = false;
            }
        }

        currentGroup = (currentGroup % 3) + 1;
        tweenComplete = true;
    }

    private void Update()
    {
        // Checked every frame, but a group starts only after the previous one finishes, because
        // PlayTweenGroup clears tweenComplete.
        if (tweenComplete && initialized)
        {
            PlayTweenGroup();
        }
    }

    private void OnDestroy()
    {
        // Destroys each entry's button component rather than its GameObject, then drops the list.
        foreach (var entry in entries)
        {
            Destroy(entry.button);
        }

        entries = null;
    }
}
