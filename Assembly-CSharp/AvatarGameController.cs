/*
 * Extends the avatar with per-shot behaviour. It positions, aims and equips the avatar from
 * ShotParameters, picks a swing animation from the swing type and club class, and relays swing
 * meter and parameter events to the animation controller. BeginShotSetup subscribes to parameter
 * changes, and EndShotSetup or destruction removes that subscription. SetPlayerGameSession hooks
 * the swing meter and, for the local player only, the handedness option. UpdateTransparency fades
 * the avatar and club on the green, within range, when the avatar's screen box meets the pin's and
 * the camera looks along the avatar's facing toward the pin.
 */
using System;
using System.Collections;
using UnityEngine;

public class AvatarGameController : AvatarController
{
    public enum BlockMode
    {
        Contact,
        Complete
    }

    public GameObject depthObject;

    public float maxTransparentDistanceFeet = 33;
    public float avatarWidth = 3.2f;
    public float pinWidth = 1.5f;

    public float minCameraDot = 0.925f;
    public float minAvatarDot = 0.935f;

    private ShotParameters shotParameters;

    private bool listeningToHandedness;

    private PlayerGameSession playerGameSession;

    public void SetupShot(ShotParameters shotParameters)
    {
        // MoveTo has to come before LookAt, because LookAt sets the target to the avatar's current
        // height.
        UpdateHandedness(OptionsLogic.GetAvatartHandednessLeft());
        UpdateSwingAnimation(shotParameters, true);
        MoveTo(MathHelper.TorrifenToUnityPosition(shotParameters.StartPos));
        LookAt(MathHelper.TorrifenToUnityPosition(shotParameters.AimPos));
        SetActiveClub(shotParameters.ClubId);
        UpdateTransparency(false);

        UpdateAvatarScale(GameCamera.instance);
    }

    /// <summary>
    /// EndShotSetup and OnDestroy undo this subscription, and both check the stored parameters
    /// first.
    /// </summary>
    public void BeginShotSetup(ShotParameters shotParameters)
    {
        UpdateSwingAnimation(shotParameters);
        this.shotParameters = shotParameters;
        this.shotParameters.OnUpdate += OnShotParametersChanged;
    }

    private void UpdateSwingAnimation(ShotParameters shotParameters, bool forceTransition = false)
    {
        AvatarAnimationController.SwingType swingType = GetAvatarSwingAnimationType(shotParameters);
        animController.SetSwingType(swingType, true);
    }

    private void UpdatePower(ShotParameters shotParameters)
    {
        animController.SetBackswingPower(SwingMeterLogic.GetBackswingPosition(shotParameters));
    }

    /// <summary>
    /// Full or Punch picks FullFar for Driver, Wood or Hybrid clubs and FullClose for any other
    /// class; for example, a Punch with a Wood gives FullFar. Unlisted swing types fall back to
    /// FullClose.
    /// </summary>
    private AvatarAnimationController.SwingType GetAvatarSwingAnimationType(ShotParameters shotParameters)
    {
        ClubDef club = EquipmentDefRepository.instance.Find<ClubDef>(shotParameters.ClubId);

        switch(shotParameters.SwingType)
        {
            case SwingType.Full:
            case SwingType.Punch:
                if(club.clubClass == "Driver" || club.clubClass == "Wood" || club.clubClass == "Hybrid")
                {
                    return AvatarAnimationController.SwingType.FullFar;
                }
                else
                {
                    return AvatarAnimationController.SwingType.FullClose;
                }
            case SwingType.Flop:
                return AvatarAnimationController.SwingType.Flop;
            case SwingType.Pitch:
                return AvatarAnimationController.SwingType.Pitch;
            case SwingType.Chip:
                return AvatarAnimationController.SwingType.Chip;
            case SwingType.Putt:
                return AvatarAnimationController.SwingType.Putt;
            default:
                return AvatarAnimationController.SwingType.FullClose;
        }            
    }

    public void PlayDownswing()
    {
        animController.StartDownswing();
    }

    /// <summary>
    /// Returns the animation controller's enumerator for a coroutine to yield on. Contact waits
    /// until contact, while Complete and any unlisted mode wait for the whole downswing.
    /// </summary>
    public IEnumerator WaitForDownSwing(BlockMode blockMode)
    {
        switch(blockMode)
        {
            case BlockMode.Contact:
                return animController.WaitForDownswingContact();
            case BlockMode.Complete:
            default:
                return animController.WaitForDownswingComplete();
        }
    }

    public void EndShotSetup()
    {
        if(shotParameters != null)
        {
            this.shotParameters.OnUpdate -= OnShotParametersChanged;
            shotParameters = null;
        }

        // The avatar and club are forced opaque whether or not setup was begun.
        UpdateTransparency(true);
    }

    private void OnShotParametersChanged(ShotParameters shotParameters, ShotParameters.EventFlags flags)
    {
        if((flags & ShotParameters.EventFlags.AimPos) != 0)
        {
            LookAt(MathHelper.TorrifenToUnityPosition(shotParameters.AimPos));   
        }

        if((flags & ShotParameters.EventFlags.ClubId) != 0)
        {
            SetActiveClub(shotParameters.ClubId);
        }

        // Swing type, path or power shape changes only reach the animation while the controller is
        // idle; changes that arrive mid-swing are not applied here.
        if((flags & (ShotParameters.EventFlags.SwingType |
                     ShotParameters.EventFlags.SwingPath |
                     ShotParameters.EventFlags.PowerShape)) != 0)
        {
            if(animController.IsIdle())
            {
                UpdateSwingAnimation(shotParameters);
            }
        }

        if((flags & ShotParameters.EventFlags.Power) != 0)
        {
            UpdatePower(shotParameters);
        }
    }

    private void OnSwingMeterUpdate(
        SwingMeterParameters s, 
        SwingMeterParameters.EventFlags e)
    {
        // If both flags arrive together, idle starts first and the backswing call comes last.
        if((e & SwingMeterParameters.EventFlags.Inactive) == 
            SwingMeterParameters.EventFlags.Inactive)
        {
            animController.StartIdle();
        }
        if((e & SwingMeterParameters.EventFlags.Active) == 
            SwingMeterParameters.EventFlags.Active)
        {
            animController.StartBackwing();
        }
    }

    public void OnCoverageActivated(GameCamera camera, bool isShotSetupActive)
    {
        UpdateAvatarScale(camera);
        
        // When shot setup is active, the second call recomputes transparency and overrides the
        // opaque state forced for advanced putting.
        if(GameLogic.IsInAdvancedPuttingView())
        {
            UpdateTransparency(true);
        }

        if(isShotSetupActive)
        {
            UpdateTransparency(false);
        }
    }

    /// <summary>
    /// Runs the base cleanup, then removes each handler this class may have added.
    /// </summary>
    private void OnDestroy()
    {
        base.OnDestroy();

        if(this.shotParameters != null)
        {
            this.shotParameters.OnUpdate -= OnShotParametersChanged;
        }

        if(this.playerGameSession != null)
        {
            this.playerGameSession.SwingMeterParameters.OnUpdate -= OnSwingMeterUpdate;
        }

        UnHookHandedness();
    }

    private void UpdateAvatarScale(GameCamera camera)
    {
        var td = CameraLogic.GetActiveTeeDef();

        // The tee's avatarScale applies only when the active tee belongs to the camera's active
        // coverage; for example, avatarScale 1.2 gives localScale (1.2, 1.2, 1.2). Otherwise scale
        // resets to one.
        if(td != null && camera != null
            && camera.activeCoverageDef != null 
            && td.coverageId == camera.activeCoverageDef.id)
        {
            UpdateAvatarScale(td.avatarScale * Vector3.one);
        }
        else
        {
            UpdateAvatarScale(Vector3.one);
        }
    }

    public void UpdateTransparency(bool forceOpaque)
    {
        Transparency tru = skeleton.GetTransparencyRoot(AvatarSkeletonAsset.TransparencyObject.Avatar);
        Transparency tre = skeleton.GetTransparencyRoot(AvatarSkeletonAsset.TransparencyObject.Club);

        if(tru == null || tre == null)
        {
            return;
        }

        // Forcing opaque is handled before the scene checks, so it works even without a camera,
        // pin or ball.
        if(forceOpaque)
        {
            tru.SetTransparent(false);
            tre.SetTransparent(false);
            return;
        }

        if(GameCamera.instance == null || RenderObjectController.instance == null
            || RenderObjectController.instance.pin == null
            || RenderObjectController.instance.ball == null)
        {
            return;
        }

        Vector3 camRight = GameCamera.instance.worldCamera.transform.right;
        Vector3 camForward = GameCamera.instance.worldCamera.transform.forward;
        Vector3 worldUp = new Vector3(0, 1, 0);

        Vector3 avatarForward = RenderObjectController.instance.avatar.gameObject.transform.forward;
        Vector3 pinToAvatar = RenderObjectController.instance.pin.transform.position
            - RenderObjectController.instance.avatar.transform.position;

        // convert to horizontal plane since we're comparing horizontal sizes
        Vector3 camRightHorizontal = new Vector3(camRight.x, 0, camRight.z);

        // Distance is tested before pinToAvatar is normalized, since normalizing would make its
        // length one. For example, a pin 40 units away exceeds the default 33 and keeps both parts
        // opaque.
        if(pinToAvatar.magnitude > maxTransparentDistanceFeet)
        {
            tru.SetTransparent(false);
            tre.SetTransparent(false);
            return;
        }

        camRightHorizontal.Normalize();
        pinToAvatar.Normalize();

        Vector3 pinPos = RenderObjectController.instance.pin.transform.position;

        // The pin gets a box pinWidth wide, centred on the pin along the camera's horizontal right
        // axis, and 6 units tall.
        Vector3 pinBottomLeft = pinPos - (camRightHorizontal * pinWidth / 2);
        Vector3 pinBottomRight = pinPos + (camRightHorizontal * pinWidth / 2);
        Vector3 pinTopLeft = pinBottomLeft + (worldUp * 6);

        Vector3 screenPinBL = GameCamera.instance.worldCamera.WorldToScreenPoint(pinBottomLeft);
        Vector3 screenPinBR = GameCamera.instance.worldCamera.WorldToScreenPoint(pinBottomRight);
        Vector3 screenPinTL = GameCamera.instance.worldCamera.WorldToScreenPoint(pinTopLeft);

        Vector3 avatarPos = RenderObjectController.instance.avatar.transform.position;

        // The avatar's box is lopsided by handedness. Right-handed, it extends avatarWidth to the
        // camera's left and 1 to its right, so -3.2 to +1 with the default width; left-handed, it
        // is mirrored.
        Vector3 avatarBottomLeft = avatarPos - (camRightHorizontal 
            * (OptionsLogic.GetAvatartHandednessLeft() ? 1 : avatarWidth));
        Vector3 avatarBottomRight = avatarPos + (camRightHorizontal 
            * (OptionsLogic.GetAvatartHandednessLeft() ? avatarWidth : 1));
        Vector3 avatarTopLeft = avatarBottomLeft + (worldUp * 6);

        Vector3 screenAvatarBL = GameCamera.instance.worldCamera.WorldToScreenPoint(avatarBottomLeft);
        Vector3 screenAvatarBR = GameCamera.instance.worldCamera.WorldToScreenPoint(avatarBottomRight);
        Vector3 screenAvatarTL = GameCamera.instance.worldCamera.WorldToScreenPoint(avatarTopLeft);

        // Width and height come from differences between projected corners, so they are in pixels,
        // and the projected depth is dropped.
        Rect pinScreenRect = new Rect(
            screenPinBL.x, 
            screenPinBL.y, 
            screenPinBR.x - screenPinBL.x, 
            screenPinTL.y - screenPinBL.y);

        Rect avatarScreenRect = new Rect(
            screenAvatarBL.x,
            screenAvatarBL.y,
            screenAvatarBR.x - screenAvatarBL.x,
            screenAvatarTL.y - screenAvatarBL.y);

        // pinToAvatar is the pin minus the avatar position, so avatarDot measures how squarely the
        // avatar faces the pin. With the defaults, 0.935 allows about 21 degrees, and cameraDot's
        // 0.925 allows about 22 degrees between camera view and avatar facing.
        float cameraDot = Vector3.Dot(camForward, avatarForward);
        float avatarDot = Vector3.Dot(avatarForward, pinToAvatar);
        bool onGreen = GameLogic.IsOnGreen();

        // All four conditions must hold; otherwise both parts are set opaque.
        bool showTransparent = pinScreenRect.Intersects(avatarScreenRect) 
            && cameraDot >= minCameraDot
            && avatarDot >= minAvatarDot
            && onGreen;
        

        tru.SetTransparent(showTransparent);
        tre.SetTransparent(showTransparent);
    }

    /// <summary>
    /// Besides toggling transparency, alpha is set to 0 when hiding and 1 when showing. A missing
    /// club root leaves the avatar change in place.
    /// </summary>
    public void SetTransparent(bool hide)
    {
        Transparency tru = skeleton.GetTransparencyRoot(AvatarSkeletonAsset.TransparencyObject.Avatar);

        if(tru == null)
        {
            return;
        }

        tru.SetTransparent(hide);
        tru.Alpha = hide ? 0f : 1f;

        Transparency tre = skeleton.GetTransparencyRoot(AvatarSkeletonAsset.TransparencyObject.Club);
        
        if(tre == null)
        {
            return;
        }

        tre.SetTransparent(hide);
        tre.Alpha = hide ? 0f : 1f;
    }

    private Transparency transparency
    {
        get 
        { 
            return skeleton.GetTransparencyRoot(AvatarSkeletonAsset.TransparencyObject.Avatar); 
        }
    }

    /// <summary>
    /// Reads only the avatar root, not the club.
    /// </summary>
    public bool isTransparent
    {
        get { return transparency.IsTransparent(); }
    }

    public bool visible
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    public void SetToIdle()
    {
        animController.StartIdle();
    }

    /// <summary>
    /// The swing meter is hooked for every session passed in, and OnDestroy unhooks it only from
    /// the last stored one.
    /// </summary>
    public void SetPlayerGameSession(PlayerGameSession pgs)
    {
        this.playerGameSession = pgs;
        playerGameSession.SwingMeterParameters.OnUpdate += OnSwingMeterUpdate;

        // Only listen to the handedness for the local player's avatar
        if(pgs.Player.UserId == ClientSession.instance.activePlayer.UserId)
        {
            HookHandedness();
        }
    }

    /// <summary>
    /// listeningToHandedness keeps the handler from being added twice and lets UnHookHandedness
    /// return early when nothing was added.
    /// </summary>
    private void HookHandedness()
    {
        if(listeningToHandedness)
        {
            return;
        }

        OptionsLogic.OnAvatarHandednessChange += this.UpdateHandedness;
        listeningToHandedness = true;
    }

    private void UnHookHandedness()
    {
        if(!listeningToHandedness)
        {
            return;
        }

        OptionsLogic.OnAvatarHandednessChange -= this.UpdateHandedness;
        listeningToHandedness = false;
    }
}
