/*
 * Chooses which prepared camera coverage of the current hole to show while a shot is set up and
 * played, and where to pan within it. Every lookup reads the active game session from
 * ClientSession at the time of the call, so results follow the current hole, pin, tee and the
 * active player's shot parameters. Avatar and zoom selection first honour tee-specific coverage
 * ids when the shot starts at the active tee, then fall back to CameraSelection searches.
 * PrepareCameraChanges attaches a loader to each camera change of a shot result, and
 * CleanupCameraChanges later disposes those the loader cache does not hold. SetPanForShotSetup
 * projects the avatar, aim panel and pin into image space to frame them.
 */
using UnityEngine;

public static class CameraLogic
{
    /// <summary>
    /// This is the horizontal distance within which the shot start counts as being on the active
    /// tee, which enables the tee's coverage overrides.
    /// </summary>
    private const float teeOverrideRadius = 1;
    /// <summary>
    /// This fraction of the screen's pixel height is kept free at the bottom when framing; at 1080
    /// pixels that is 189.
    /// </summary>
    private const float bottomMarginNormalized = 0.175f;
    /// <summary>
    /// The avatar is only framed if its scaled height reaches this fraction of screen height, which
    /// is 135 pixels at 1080.
    /// </summary>
    private const float minAvatarHeightNormalized = 0.125f;
    
    /// <summary>
    /// These accessors re-read the session on every use rather than holding on to it.
    /// </summary>
    private static GameSession gameSession
    {
        get
        {
            return ClientSession.instance.activeGameSession;
        }
    }

    private static HoleDef holeDef
    {
        get
        {
            return gameSession.ActiveHoleSession.HoleDef;
        }
    }

    private static HoleDef.CoverageDef[] coverageDefs
    {
        get
        {
            return gameSession.ActiveHoleData.coverageDefs;
        }
    }

    private static ShotParameters shotParameters
    {
        get
        {
            return gameSession.ActivePlayerGameSession.ShotParameters;
        }
    }

    /// <summary>
    /// A tee coverage override wins when the shot starts on the tee and its id resolves. Otherwise
    /// the ground-forward camera is tried, and it is swapped for green-reverse when none exists, or
    /// when the pin is within 360 of the ball while that camera sits more than 75 from it. For
    /// example, a ball 300 from the pin with the camera 100 away switches to green reverse.
    /// </summary>
    public static HoleDef.CoverageDef FindAvatarCamera()
    {
        TeeDef activeTeeDef = GetActiveTeeDef();
        if ((activeTeeDef != null) && !string.IsNullOrEmpty(activeTeeDef.coverageId))
        {
            HoleDef.CoverageDef result = FindCoverageDef(activeTeeDef.coverageId);
            if (result != null)
            {
                return (FindCoverageDef(activeTeeDef.coverageId));
            }
        }
        
        CameraSelection selection = CameraSelection.Create();
        HoleDef.CoverageDef coverageDef = selection.FindAvatarGroundForward();

        Vector2 vector2BallPos = shotParameters.StartPos;
        // Casting to Vector2 drops z, so these distances are measured in the horizontal plane
        // only.
        Vector2 vector2CameraPos = (coverageDef == null) ? Vector2.zero : (Vector2)coverageDef.cameraPos.position;
        Vector2 vector2PinPos = holeDef.FindRenderObjectPosition(gameSession.ActiveHoleSession.PinId).position;
        if ((coverageDef == null) || (((vector2PinPos - vector2BallPos).magnitude < 360f) && ((vector2CameraPos - vector2BallPos).magnitude > 75f)))
        {
            coverageDef = selection.FindAvatarGreenReverse();
        }
        
        return coverageDef;
    }

    /// <summary>
    /// The tee's zoom coverage id takes priority; otherwise ShouldUseReverseZoom picks between the
    /// reverse putt and aerial zoom cameras.
    /// </summary>
    public static HoleDef.CoverageDef FindZoomCamera()
    {
        TeeDef activeTeeDef = GetActiveTeeDef();
        if ((activeTeeDef != null) && !string.IsNullOrEmpty(activeTeeDef.zoomCoverageId))
        {
            return (FindCoverageDef(activeTeeDef.zoomCoverageId));
        }
        
        CameraSelection selection = CameraSelection.Create();
        if (ShouldUseReverseZoom())
        {
            return (selection.FindReversePuttCamera());
        }
        else
        {
            return (selection.FindAerialZoomCamera());
        }
    }

    /// <summary>
    /// Returns the first coverage, in the hole data's order, that is tagged with the given colour.
    /// Failing that, it makes the same reverse or aerial choice as FindZoomCamera.
    /// </summary>
    public static HoleDef.CoverageDef FindJalleviaZoomCamera(string color)
    {
        foreach (HoleDef.CoverageDef coverageDef in coverageDefs)
        {
            if (coverageDef.HasTag(color))
            {
                return (coverageDef);
            }
        }

        CameraSelection selection = CameraSelection.Create();
        if (ShouldUseReverseZoom())
        {
            return (selection.FindReversePuttCamera());
        }
        else
        {
            return (selection.FindAerialZoomCamera());
        }
    }

    /// <summary>
    /// z is zeroed so only horizontal distance from the tee counts: a start 0.5 away gives the
    /// tee's def, while one 2 away gives null.
    /// </summary>
    public static TeeDef GetActiveTeeDef()
    {
        string teeId = CourseLogic.FindActiveTeeCode();
        Vector3 teePosition = holeDef.FindRenderObjectPosition(teeId).position;
        Vector3 shotPosition = shotParameters.StartPos;
        Vector3 offset = shotPosition - teePosition;
        offset.z = 0f;
        if (offset.magnitude < teeOverrideRadius)
        {
            return (holeDef.FindTeeDef(teeId));
        }
        
        return (null);
    }

    /// <summary>
    /// Each returned change carries a loader, either taken from the loader cache or newly created
    /// and started. The caller owns the new ones and should pass the same array to
    /// CleanupCameraChanges once done.
    /// </summary>
    public static ShotCameraSelection.CameraChange[] PrepareCameraChanges
        (ShotResult shotResult, HoleDef.CoverageDef avatarCoverageDef)
    {
        ShotCameraSelection selection = ShotCameraSelection.Create(shotResult, avatarCoverageDef);
        ShotCameraSelection.CameraChange[] cameraChanges = selection.GetCameraChanges();
        // Gather list of coverage defs to use in building the list of loaders to use for the changes.
        var coverageDatas = new System.Collections.Generic.List<HoleDef.CoverageDef>();
        // Fallback coverages are gathered too, so the cache keeps them through the intersect
        // below, even though loaders are only assigned for the primary coverage.
        for (int i = 0; i < cameraChanges.Length; ++i)
        {
            coverageDatas.Add(cameraChanges[i].coverageDef);
            if (cameraChanges[i].fallbackCoverageDef != null)
            {
                coverageDatas.Add(cameraChanges[i].fallbackCoverageDef);
            }
        }

        if (!GameLogic.IsJalleViaGame())
        {
            // The cache is narrowed to this shot's coverages, except in JalleVia games where it
            // stays as it is.
            CoverageLoaderCache.instance.Intersect(coverageDatas.ToArray());
        }
        
        // The map lets several changes that share a coverage reuse one new loader instead of
        // starting a second load. Cached loaders are looked up again each time and never enter the
        // map.
        var loaderMap = new System.Collections.Generic.Dictionary<HoleDef.CoverageDef, GameCamera.CoverageLoader>();
        foreach (ShotCameraSelection.CameraChange cameraChange in cameraChanges)
        {
            GameCamera.CoverageLoader loader;
            if (!loaderMap.TryGetValue(cameraChange.coverageDef, out loader))
            {
                loader = CoverageLoaderCache.instance.Find(cameraChange.coverageDef);
                if (loader == null)
                {
                    loader = new GameCamera.CoverageLoader(cameraChange.coverageDef);
                    loader.StartLoading();
                    loaderMap.Add(cameraChange.coverageDef, loader);
                }
            }
            
            cameraChange.coverageLoader = loader;
        }

        return (cameraChanges);
    }
    
    
    /// <summary>
    /// Disposes only loaders the cache does not contain, which are those created in
    /// PrepareCameraChanges, while cached loaders stay alive for reuse. A null or empty array does
    /// nothing.
    /// </summary>
    public static void CleanupCameraChanges
        (ShotCameraSelection.CameraChange[] cameraChanges)
    {
        if (cameraChanges == null || cameraChanges.Length == 0)
        {
            return;
        }
        
        foreach (var cameraChange in cameraChanges)
        {
            var loader = cameraChange.coverageLoader;
            if (loader != null && !CoverageLoaderCache.instance.Contains(loader))
            {
                loader.Dispose();
            }
        }
    }

    /// <summary>
    /// Reverse zoom is used for putts and for any shot from the green. It is also used for drives
    /// whose distance to pin divided by 3 is at most 50, and for pitches whose divided distance is
    /// within the club's maximum for the swing type. For example, a drive with distanceToPin 120
    /// gives 40, which is at most 50, so reverse zoom is chosen.
    /// </summary>
    private static bool ShouldUseReverseZoom()
    {
        ShotParameters shotParameters = CameraLogic.shotParameters;
        SwingType swingType = shotParameters.SwingType;
        float distance = shotParameters.distanceToPin / 3f;
        ClubDef clubDef = EquipmentDefRepository.instance.Find<ClubDef>(shotParameters.ClubId);
        // The club's maximum distance is looked up by the swing type's name.
        float height = clubDef.clubDistances.getMaxDistance(swingType.ToString());
        bool isReverse = swingType == SwingType.Putt ||
                         GameLogic.IsOnGreen() ||
                         (swingType == SwingType.Drive && distance <= ((int)(150f / 3f))) ||
                         (swingType == SwingType.Pitch && distance <= height);
        return isReverse;
    }

    /// <summary>
    /// Does a linear search by id over the active hole's coverages and returns null when no id
    /// matches.
    /// </summary>
    public static HoleDef.CoverageDef FindCoverageDef(string id)
    {
        foreach (HoleDef.CoverageDef coverageDef in coverageDefs)
        {
            if (coverageDef.id == id)
            {
                return (coverageDef);
            }
        }
        return (null);
    }

    /// <summary>
    /// Projects the avatar and the default aim position into the active coverage image, decides
    /// what to frame, and sets a pan target at the camera's minimum pan scale. The avatar is framed
    /// first, together with the aim panel if that is visible. Otherwise the aim panel and/or pin
    /// are framed, with the window moved down by a third of the free space below them. When nothing
    /// is visible, the default pan is used.
    /// </summary>
    public static void SetPanForShotSetup()
    {
        GameCamera gameCamera = GameCamera.instance;
        Camera worldCamera = gameCamera.worldCamera;
        float scale = gameCamera.minPanScale;
        float imageHeight = worldCamera.pixelHeight;

        Vector3 shotStartPos = MathHelper.TorrifenToUnityPosition(shotParameters.StartPos);
        // The avatar is represented by a vertical segment 6 units tall from the shot start; the
        // pin below is treated the same way.
        Vector3 shotStartTop = shotStartPos + Vector3.up * 6f;
        Rect avatarRect;
        bool shouldShowAvatar = GetImageRect(gameCamera, shotStartPos, shotStartTop, out avatarRect);

        AimPanel aimPanel = RenderObjectController.instance.aimPanel;
        Vector3 aimPanelPos = MathHelper.TorrifenToUnityPosition(shotParameters.DefaultAimPos);
        float aimPanelDepth = 0f;
        Rect aimPanelRect = aimPanel.GetImageBounds(aimPanelPos, out aimPanelDepth);

        Rect imageRect = new Rect(0f, 0f, gameCamera.activeCoverageDef.imageWidth, gameCamera.activeCoverageDef.imageHeight);
        avatarRect = imageRect.Crop(avatarRect);
        aimPanelRect = imageRect.Crop(aimPanelRect);

        float avatarHeightNormalized = (avatarRect.size.y * scale);
        // For example, with scale 1 on a 1080 pixel screen, an avatar 100 pixels tall is under 135
        // and is treated as not visible.
        shouldShowAvatar = shouldShowAvatar && (avatarHeightNormalized >= (minAvatarHeightNormalized * imageHeight));

        // A negative depth puts the aim panel behind the camera, and a crop with no area means it
        // lies outside the image.
        bool shouldShowAimPanel = (aimPanelDepth >= 0f) && (aimPanelRect.width > 0f && aimPanelRect.height > 0f);
        
        bool shouldShowPin = false;
        Rect pinRect = Rect.zero;
        // The pin is only considered when the avatar is hidden, and never in JalleVia games.
        if (!shouldShowAvatar && !GameLogic.IsJalleViaGame())
        {
            Vector3 pinRenderBase = GetPinPosition();
            Vector3 pinRenderTop = pinRenderBase + Vector3.up * 6f;
            shouldShowPin = GetImageRect(gameCamera, pinRenderBase, pinRenderTop, out pinRect);
            if (shouldShowPin)
            {
                pinRect = imageRect.Crop(pinRect);
                shouldShowPin = (pinRect.width > 0f && pinRect.height > 0f);
            }
        }

        float verticalBias = 0f;
        Rect unionRect;
        if (shouldShowAvatar && shouldShowAimPanel)
        {
            unionRect = avatarRect.Union(aimPanelRect);
        }
        else if (shouldShowAvatar)
        {
            unionRect = avatarRect;
        }
        else if (shouldShowAimPanel && shouldShowPin)
        {
            verticalBias = 0.33f;
            unionRect = aimPanelRect.Union(pinRect);
        }
        else if (shouldShowAimPanel)
        {
            verticalBias = 0.33f;
            unionRect = aimPanelRect;
        }
        else if (shouldShowPin)
        {
            verticalBias = 0.33f;
            unionRect = pinRect;
        }
        else
        {
            gameCamera.SetDefaultPanValues(true);
            return;
        }

        float bottomMargin = (imageHeight * bottomMarginNormalized);
        // The window size is the screen size converted to image pixels by dividing by scale. The
        // bottom margin is removed so targets are centred in the space above it.
        Rect visibleImageRect = new Rect(0f, 0f, (worldCamera.pixelWidth / scale), ((imageHeight - bottomMargin) / scale));
        if (shouldShowAimPanel && !shouldShowAvatar && !shouldShowPin)
        {
            // With only the aim panel visible, the window is centred on the panel's max y edge
            // rather than on its centre.
            visibleImageRect.center = new Vector2(aimPanelRect.center.x, aimPanelRect.max.y);
        }
        else
        {
            visibleImageRect.center = unionRect.center;
        }

        float verticalOffsetRemainingTop = unionRect.y - visibleImageRect.y;
        float verticalOffsetRemainingBottom = (visibleImageRect.yMax - unionRect.yMax);
        if ((verticalBias < 0f) && (verticalOffsetRemainingTop > 0f))
        {
            visibleImageRect.y += (verticalOffsetRemainingTop * verticalBias);
        }
        else if ((verticalBias > 0f) && (verticalOffsetRemainingBottom > 0f))
        {
            visibleImageRect.y += (verticalOffsetRemainingBottom * verticalBias);
        }

        // The aim panel's max y edge is kept inside the window, even if that undoes the centring
        // above.
        if (shouldShowAimPanel && (aimPanelRect.yMax > visibleImageRect.yMax))
        {
            visibleImageRect.y = (aimPanelRect.yMax - visibleImageRect.height);
        }

        // The bottom margin is added back before clamping, so the final window spans the full
        // screen height. For example, an image height of 1000 at scale 1 gives 825, then 1000
        // again.
        visibleImageRect.height = (visibleImageRect.height + (bottomMargin / scale));
        visibleImageRect = imageRect.Clamp(visibleImageRect);

        // The vertical pan is the gap between the image's yMax and the window's yMax, and both
        // components are multiplied by scale to return to screen pixels.
        Vector2 panPixels = new Vector2
            (visibleImageRect.x, (imageRect.yMax - visibleImageRect.yMax)) * scale;
        gameCamera.SetPanTarget(panPixels, scale, false);
    }

    /// <summary>
    /// Both points must project in front of the camera, with positive z, or false is returned with
    /// an empty rect. Min and max are taken per axis, so the rect is valid whichever end projects
    /// higher.
    /// </summary>
    private static bool GetImageRect(GameCamera gameCamera, Vector3 worldBottom, Vector3 worldTop, out Rect rect)
    {
        rect = Rect.zero;

        Vector3 imageBottom= gameCamera.WorldToImagePoint(worldBottom);
        if (imageBottom.z <= 0f)
        {
            return (false);
        }
        
        Vector3 imageTop = gameCamera.WorldToImagePoint(worldTop);
        if (imageTop.z <= 0f)
        {
            return (false);
        }

        Vector3 min = Vector3.Min(imageBottom, imageTop);
        Vector3 max = Vector3.Max(imageBottom, imageTop);
        rect = Rect.MinMaxRect(min.x, min.y, max.x, max.y);
        return (true);
    }

    /// <summary>
    /// The pin's render position is snapped onto the hole's terrain surface, so the framed pin
    /// starts at ground level.
    /// </summary>
    private static Vector3 GetPinPosition()
    {
        GameSession gameSession = ClientSession.instance.activeGameSession;
        HoleSession holeSession = gameSession.ActiveHoleSession;
        HoleData holeData = gameSession.ActiveHoleData;
        
        Vector3 groundPosition = holeDef.FindRenderObjectPosition(holeSession.PinId).unityPosition;
        return (holeData.terrain.GetGroundPoint(groundPosition));
    }

    private static string DebugRect(Rect r)
    {
        return (string.Format("{0} center: {1} max: {2}", r, r.center, r.max));
    }
}
