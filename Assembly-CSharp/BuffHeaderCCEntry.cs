/*
 * Shows which Country Club pass this session used. The super pass is checked last, so it wins if
 * both are set. If neither is set, the sprite stays unchanged.
 */
using UnityEngine;

public class BuffHeaderCCEntry : MonoBehaviour {

    [Header("Sprites")]
    public UISprite passSprite;

    [Header("SpriteNames")]
    public string standardPassSpriteName = "cc_pass_large";
    public string superPassSpriteName = "cc_superpass_large";

    public void Init() {

        if (SessionLogic.UsedCCPass) passSprite.spriteName = standardPassSpriteName;
        if (SessionLogic.UsedCCSuperPass) passSprite.spriteName = superPassSpriteName;
    }
}
