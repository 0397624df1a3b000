using UnityEngine;

/// <summary>
/// Entry for the chat list for a country club
/// </summary>
public class CC_SystemMessageEntry : MonoBehaviour 
{
    /// <summary>
    /// Base entry holding only a text label; CC_ChatMessageEntry adds the player fields.
    /// </summary>
    public UILabel message;
}
