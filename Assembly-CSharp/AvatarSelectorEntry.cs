/*
 * Drives one avatar customisation row, where back and forward rockers cycle the options for a body
 * part. Init tags both rockers with the body part and their direction. It then locks the row if a
 * game session is running and not complete, and DisableBodyPart applies to that part. ChangeOption
 * records the chosen option and puts the same sprite on both the normal and disabled images, so
 * the lock swap keeps the icon.
 */
using UnityEngine;

public class AvatarSelectorEntry : MonoBehaviour {
    [Header("Rocker")]
    public AvatarSelectionRocker rockerBack;
    public AvatarSelectionRocker rockerForward;

    [Header("Labels")]
    public UILabel selection;

    [Header("Sprites")]
    public UISprite selectionImage;
    public UISprite selectionDisabledImage;
    public UISprite[] gradientSprites;

    [Header("Textures")]
    public UITexture avatar;

    public AvatarCustomizationConfig.BodyPart BodyPart { get; private set; }
    public AvatarCustomizationConfig.ConfigOption.OptionValue OptionValue { get; private set; }

    public void Init(AvatarCustomizationConfig.BodyPart bodyPart) {
        BodyPart = bodyPart;
        SetRockers(bodyPart);
        CheckIfNeedsToBeDisabled(bodyPart);
    }

    public ClickListener CreateClicklistener() {
        var clickListener = new ClickListener();
        clickListener.Attach(rockerBack.gameObject);
        clickListener.Attach(rockerForward.gameObject);
        return clickListener;
    }

    public void ChangeOption(AvatarCustomizationConfig.ConfigOption.OptionValue option) {
        SetOption(option, option.spriteName);
    }

    /// <summary>
    /// The icon name is derived from the option sprite and the player's sex through AvatarLogic.
    /// </summary>
    public void ChangeOption(AvatarCustomizationConfig.ConfigOption.OptionValue option, bool isMale) {
        SetOption(option, AvatarLogic.OptionsIconName(option.spriteName, isMale));
    }

    void CheckIfNeedsToBeDisabled(AvatarCustomizationConfig.BodyPart bodyPart) {
        // With no session, or a completed one, nothing is locked.
        if (NotInActiveGame) return;
        if (DisableBodyPart(bodyPart))
            Disable();
    }

    /// <summary>
    /// Greys both rockers, switches off child colliders so they take no clicks, removes gradients
    /// and shows the disabled image. This class has no method that reverses it.
    /// </summary>
    void Disable() {
        DisableRocker(rockerBack);
        DisableRocker(rockerForward);
        DisableColliders();
        DisableGradientSprites();
        SwapSpriteDisplay();
    }

    private void DisableRocker(AvatarSelectionRocker rocker) {
        var buttonColors = rocker.GetComponents<UIButtonColor>();
        foreach (var color in buttonColors) {
            color.SetState(UIButtonColor.State.Disabled, true);
        }
    }

    private void DisableColliders() {
        // Unity's default overload includes this object but skips inactive children.
        var colliders = GetComponentsInChildren<BoxCollider>();
        foreach (var collider in colliders) {
            collider.enabled = false;
        }
    }

    private void DisableGradientSprites() {
        foreach (var sprite in gradientSprites) {
            sprite.applyGradient = false;
        }
    }

    void SwapSpriteDisplay() {
        selectionDisabledImage.gameObject.SetActive(true);
        selectionImage.gameObject.SetActive(false);
    }

    void SetOption(AvatarCustomizationConfig.ConfigOption.OptionValue option, string spriteName) {
        OptionValue = option;
        selection.text = StringTable.GetString(option.name);
        selectionImage.spriteName = spriteName;
        // Both images are kept in sync, so SwapSpriteDisplay shows the current option.
        selectionDisabledImage.spriteName = spriteName;
    }

    void SetRockers(AvatarCustomizationConfig.BodyPart bodyPart) {
        rockerBack.direction = SettingsRocker.Direction.Back;
        rockerBack.BodyPart = bodyPart;
        rockerForward.direction = SettingsRocker.Direction.Forward;
        rockerForward.BodyPart = bodyPart;
    }

    bool NotInActiveGame {
        get { return ClientSession.instance.activeGameSession == null || ClientSession.instance.activeGameSession.IsComplete; }
    }

    /// <summary>
    /// In a JalleVia game every part locks; otherwise every part except Hand locks while a round is
    /// running.
    /// </summary>
    bool DisableBodyPart(AvatarCustomizationConfig.BodyPart bodyPart) {
        if (GameLogic.IsJalleViaGame()) return true;

        return !(bodyPart == AvatarCustomizationConfig.BodyPart.Hand);
    }
}
