using UnityEngine;

/// <summary>
/// Entry for a message display panel.
/// </summary>
public class CC_MessageEntry : MonoBehaviour 
{
    /// <summary>
    /// Label and page indicator tween for one page of a message display panel.
    /// </summary>
    public UILabel message;
    public TweenScale pageDot;
}
