/*
 * Sets up one country list row with a fixed-size hit box and a highlight sprite sized to match. It
 * also shows or hides the highlight for selection.
 */
using UnityEngine;

/// <summary>
/// For Country Spinner List
/// </summary>
public class CountrySelectionEntry : MonoBehaviour
{ 
    public UILabel textLabel;
    public GameObject selectedHighlight;

    public void Init(string text, bool isSelected)
    {
        // Scale is reset so the fixed collider and sprite sizes below apply unscaled.
        this.transform.localScale = Vector3.one;
        this.textLabel.text = text;

        BoxCollider boxCollider = GetComponent<BoxCollider>();
        boxCollider.center = new Vector3(90.0f, 0.0f, -3.0f);
        boxCollider.size = new Vector3(220f, 50f, 0f);

        // The offset is zero, so the highlight's position is left as it was.
        float additionalHighltWidth = 0f;
        UISprite selectedHighlightSprite = selectedHighlight.GetComponent<UISprite>();
        Vector3 localPos = selectedHighlightSprite.transform.localPosition;
        selectedHighlightSprite.transform.localPosition = localPos + new Vector3(additionalHighltWidth, 0f, 0f);
        // The highlight matches the collider at 220 by 50.
        selectedHighlightSprite.width = (int)boxCollider.size.x;
        selectedHighlightSprite.height = (int)boxCollider.size.y;

        SetHighlight(isSelected);
    }

    public void SetHighlight(bool active)
    {
        selectedHighlight.SetActive(active);
    }
}
