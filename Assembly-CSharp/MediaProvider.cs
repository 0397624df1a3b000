/*
 * Builds media, asset and site URLs by joining base URLs from EnvironmentConfig with path
 * prefixes, mostly through one of two version manifests. Most paths end in GetMediaUrl or
 * GetTabletMediaUrl, which need mediaVersionManifest or tabletVersionManifest assigned first.
 * Promo and clash URLs skip the manifests. The asset methods pick the manifest from the file
 * extension.
 */
using UnityEngine;

public static class MediaProvider
{
    /// <summary>
    /// Must be assigned before any call that reaches GetMediaUrl; the tablet manifest plays the
    /// same role for GetTabletMediaUrl.
    /// </summary>
    public static VersionManifest mediaVersionManifest { get; set; }
    public static VersionManifest tabletVersionManifest { get; set; }

    private static EnvironmentConfig.Media config
    {
        // Read through EnvironmentConfig.instance on every access, so no value is cached here.
        get
        {
            return EnvironmentConfig.instance.media;
        }
    }

    private static EnvironmentConfig.CommunitySite communitySiteConfig
    {
        get
        {
            return EnvironmentConfig.instance.communitySite;
        }
    }

    public static string GetCommunitySiteUrl(string url, bool isSecure)
    {
        // The scheme is https or http by isSecure, followed by host and path joined with slashes;
        // a path that starts with a slash yields a double slash.
        return string.Format( "{0}://{1}/{2}", isSecure ? "https" : "http", communitySiteConfig.hostname, url );
    }

    public static string GetMediaUrl(string url)
    {
        // The relative path goes through the manifest's GetVersionUrl before the base URL is put
        // in front.
        return config.mediaBaseUrl + mediaVersionManifest.GetVersionUrl(url);
    }

    public static string AddNoCacheQueryParam(string url)
    {
        // Random.Range with int bounds excludes the maximum, so the value lies from 0 to
        // int.MaxValue / 2 - 1.
        return AddNoCacheQueryParam(url, Random.Range(0, int.MaxValue / 2));
    }

    public static string AddNoCacheQueryParam(string url, int param)
    {
        // Picks the separator from whether the URL already has a query: a.png becomes
        // a.png?noCache=7, and a.png?x=1 becomes a.png?x=1&noCache=7.
        return url + (url.Contains("?") ? "&" : "?") + "noCache=" + param;
    }

    public static string StreamingAssetsPath
    {
        get
        {
            // Each platform gets its own URL form for the streaming-assets folder; the Android
            // form points inside the package archive.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return "file://" + Application.dataPath + "/Raw";
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                return "jar:file://" + Application.dataPath + "!/assets/";
            }
            else
            {
                return "file://" + Application.dataPath + "/StreamingAssets";
            }
        }
    }

    public static string GetTabletMediaUrl(string url)
    {
        return config.tabletMediaBaseUrl + tabletVersionManifest.GetVersionUrl(url);
    }

    public static string GetTabletMediaBundleUrl(string url)
    {
        return config.tabletMediaBaseUrl + tabletVersionManifest.GetVersionUrl(config.tabletMediaBundlePath + url);
    }

    public static string GetProShopUrl(string url)
    {
        return GetMediaUrl(config.proShopUrlPrefix + url);
    }

    public static string GetCountryFlagUrl(string url)
    {
        return GetMediaUrl(config.flagUrlPrefix + url);
    }

    public static string GetPrizeUrl(string url)
    {
        return GetMediaUrl(config.prizeUrlPrefix + url);
    }

    public static string GetPromoUrl(string url)
    {
        return config.promoBaseUrl + url;
    }

    public static string GetClashUrl(string url)
    {
        return config.clashBaseUrl + url;
    }

    public static string GetGameLoaderUrl(string url)
    {
        return GetTabletMediaUrl(config.gameLoaderUrlPrefix + url);
    }

    public static string GetCountryClubImageUrl(string url)
    {
        return GetMediaUrl(config.countryClubImageUrlPrefix + url);
    }

    public static string GetAvatarImageUrl(string url, bool isCustom)
    {
        // Null or empty falls back to the guest image, never custom. A URL that holds none of the
        // three markers, matched ignoring case, is forced to custom; one that holds a marker keeps
        // the caller's isCustom.
        if (string.IsNullOrEmpty(url))
        {
            isCustom = false;
            url = "avatar_guest.png";
        }
        else if (url.IndexOf("avatar_guest", System.StringComparison.OrdinalIgnoreCase) == -1 
                 && url.IndexOf("signup_avatar", System.StringComparison.OrdinalIgnoreCase) == -1 
                 && url.IndexOf("TORRIFEN_AVATAR_", System.StringComparison.OrdinalIgnoreCase) == -1)
        {
            isCustom = true;
        }

        if (isCustom)
        {
            // Custom images skip the manifest and use the custom prefix directly.
            return config.customImageUrlPrefix + url;
        }
        else
        {
            return GetMediaUrl(config.avatarImageUrlPrefix + url);
        }
    }

    public static string GetProfileImageUrl(string userId)
    {
        // Always https, built from the API host, the request handler's API version and the user
        // id.
        return string.Format("https://{0}/{1}/images/user/{2}/avatar", EnvironmentConfig.instance.golfApi.hostname, ProShopRequestHandler.instance.APIVersion, userId);
    }

    public static string GetCountryClubLogoUrl(string logoUrl, bool isCustomLogo)
    {
        if (isCustomLogo)
        {
            return config.customImageUrlPrefix + logoUrl;
        }
        else
        {
            return GetCountryClubImageUrl(logoUrl);
        }
    }

    public static string GetProShopLogoUrl(string logoUrl)
    {
        // .gif logos are served as .png from the tablet media path; Replace swaps every .gif in
        // the string, not only the ending.
        if (logoUrl.EndsWith(".gif"))
        {
            return GetTabletMediaUrl("Proshop/" + logoUrl.Replace(".gif", ".png"));
        }
        return GetMediaUrl(config.proShopUrlPrefix + logoUrl);
    }


    public static string GetPromoBundleImageUrl(string imageName)
    {
        return MediaProvider.GetTabletMediaUrl("assets/images/torrifen/promobundles/" + imageName);
    }

    public static string GetAssetUrl(string url, string classId)
    {
        if (string.IsNullOrEmpty(url) && string.IsNullOrEmpty(classId))
        {
            // Only logs; the method goes on and returns an empty string.
            DebugUtils.LogError("CREATE DEFAULT IN PROJECT RESOURCES URL");
        }

        if (!string.IsNullOrEmpty(url))
        {
            if (url.EndsWith(".swf"))
            {
                // x.swf with class Ball gives x.swf/Ball.png through the tablet manifest.
                return GetTabletMediaUrl(url + "/" + classId + ".png");
            }
            else if (url.EndsWith(".gif"))
            {
                return GetTabletMediaUrl(url);
            }
            else
            {
                return GetMediaUrl(url);
            }
        }
        else
        {
            // An empty url returns empty even when classId is set.
            return string.Empty;
        }
    }

    public static string GetAssetUrl2(string url, string classId)
    {
        if (!string.IsNullOrEmpty(url))
        {
            if (url.EndsWith(".swf"))
            {
                // Unlike GetAssetUrl, the .swf becomes an underscore: x.swf with class Ball gives
                // x_Ball.png; every .swf in the path is replaced.
                return GetTabletMediaUrl(url.Replace(".swf", "_") + classId + ".png");
            }
            else if (url.EndsWith(".gif"))
            {
                return GetTabletMediaUrl(url);
            }
            else
            {
                return GetMediaUrl(url);
            }
        }
        else
        {
            return string.Empty;
        }
    }

    public static string GetCustomCourseAssetUrl(string url, string classId)
    {
        if (!string.IsNullOrEmpty(url))
        {
            if (url.EndsWith(".swf"))
            {
                // Drops the leading slash: /courses/a/CourseAssets.swf with class Hole1 becomes
                // courses/a/Hole1.png, and every /courses in the path is changed.
                url = url.Replace("/courses", "courses");
                return GetTabletMediaUrl(url.Replace("CourseAssets.swf", string.Empty) + classId + ".png");
            }
            else if (url.EndsWith(".gif"))
            {
                return GetTabletMediaUrl(url);
            }
            else
            {
                return GetMediaUrl(url);
            }
        }
        else
        {
            return string.Empty;
        }
    }

    public static string GetInGameAdUrl(string url)
    {
        return GetTabletMediaUrl(config.inGameAdUrlPrefix + url);
    }

    public static string GetSmallWearableImageUrl(string imageName)
    {
        return GetTabletMediaUrl("assets/images/torrifen/wearables/" + imageName + "_sml.png");
    }

    public static string GetLargeWearableImageUrl(string imageName)
    {
        return GetTabletMediaUrl("assets/images/torrifen/wearables/" + imageName + "_lrg.png");
    }

    public static string GetPremierMembershipImageUrl(string imageName)
    {
        return GetMediaUrl(config.equipmentPrefx + imageName + ".png");
    }

    public static string GetSponsorBundleImageUrl(string imageName)
    {
        // The name is lowercased before it goes into the path.
        return GetMediaUrl("assets/community/images/torrifen/proshop/assets/gear/packs/generic_bundle_box_" + imageName.ToLower() + "_large.jpg");
    }

    public static string GetStaticBundleImageUrl(string imageName)
    {
        return GetTabletMediaUrl("assets/images/torrifen/promobundles/" + imageName + ".png");
    }
}
