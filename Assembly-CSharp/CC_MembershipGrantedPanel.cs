/*
 * Holds references to the membership-granted panel's widgets; it has no behaviour of its own.
 */
using UnityEngine;

public class CC_MembershipGrantedPanel : BasePanel
{
    public UIButton closeButton;
    public UILabel clubName;
    public UILabel message;
    public UILabel title;
    public UITexture clubLogo;
}
