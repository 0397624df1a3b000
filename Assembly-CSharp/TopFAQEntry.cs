/*
 * Fills the FAQ table with question and answer entries chosen by whether the player is unbound,
 * then scrolls the view back to the top. After that it waits on the help button in an endless loop
 * and calls OptionsLogic.Feedback on each click. Init should run once, because each call adds more
 * entries and starts another listener.
 */
using UnityEngine;
using System.Collections;

public class TopFAQEntry : MonoBehaviour
{
    [Header("Prefabs")]
    public GameObject faqEntryPrefab;

    [Header("Buttons")]
    public UIButton helpButton;

    [Header("ScrollViews")]
    public UIScrollView faqScrollView;
    public UITable faqTable;

    public void Init()
    {
        CreateFAQs();
        StartCoroutine(ListenForClick());
    }

    void CreateFAQs()
    {
        bool isUnboundPlayer = PlayerLogic.UnBindedPlayer;
        // Unbound players get three entries and bound players get two.
        CreateFAQEntry(isUnboundPlayer, "1");
        CreateFAQEntry(isUnboundPlayer, "2");
        if (isUnboundPlayer)
            CreateFAQEntry(isUnboundPlayer, "3");

        StartCoroutine(PanelLogic.RepositionScrollViewAndShowTopOfView(faqTable, faqScrollView, false));
    }

    private void CreateFAQEntry(bool isUnboundPlayer, string faqAppendix)
    {
        GameObject faqEntry = NGUITools.AddChild(faqTable.gameObject, faqEntryPrefab);
        FAQEntry faqLogic = faqEntry.GetComponent<FAQEntry>();

        string faqStatus = isUnboundPlayer ? "Unbound" : "Bound";
        // For example, an unbound player with appendix "3" reads the keys
        // Account.Unbound.FAQ.Question3 and Account.Unbound.FAQ.Answer3.
        string stringKey = string.Format("Account.{0}.FAQ.Question{1}", faqStatus, faqAppendix);
        string question = StringTable.GetExpandedString(stringKey);
        stringKey = string.Format("Account.{0}.FAQ.Answer{1}", faqStatus, faqAppendix);
        string answer = StringTable.GetExpandedString(stringKey);
        
        faqLogic.Init(question, answer);
    }

    IEnumerator ListenForClick()
    {
        ClickListener click = new ClickListener();
        click.Attach(helpButton);

        while (true)
        {
            // Waits until the help button is clicked, then calls Pop before the next wait. The
            // loop ends only when the coroutine is stopped or this GameObject is deactivated or
            // destroyed.
            yield return StartCoroutine(click);
            click.Pop();

            OptionsLogic.Feedback(string.Empty);
        }
    }

    IEnumerator ResetScroll()
    {
        // Waits until the end of the current frame before starting the table reposition.
        yield return new WaitForEndOfFrame();
        StartCoroutine(PanelLogic.RepositionTable(faqTable));
    }
    
}
