/*
 * Holds references to a club item, its button label and its checkbox, with no behaviour.
 */
using UnityEngine;

public class ClubSelector : MonoBehaviour
{
    public ClubItem item;
    public UILabel buttonLabel;
    public UIToggle checkbox;
}
