/*
 * Fills one question-and-answer item, then starts the PanelLogic coroutine that repositions its
 * table after the labels change.
 */
using UnityEngine;

public class FAQEntry : MonoBehaviour
{
	[Header("Labels")]
	public UILabel question;

	public UILabel answer;

	[Header("Tables")]
	public UITable table;

	public void Init(string questionText, string answerText)
	{
		question.text = questionText;
		answer.text = answerText;
		StartCoroutine(PanelLogic.RepositionTable(table));
	}
}
