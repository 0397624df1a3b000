/*
 * Places a skeleton asset under skeletonRoot and drives it from outside. Clubs hang from the
 * skeleton's club bone and are switched by child name, the root is moved and turned about the
 * vertical axis only, and handedness rotates skeletonRoot and is passed to the skeleton's
 * animation controller. SetAvatarSkeleton must run first, because the club, handedness and
 * animation calls all read the skeleton or animController that it sets.
 */
using UnityEngine;

public class AvatarController :  MonoBehaviour
{
    [Header("Skeleton Properties")]
    public Transform skeletonRoot;
    protected AvatarSkeletonAsset skeleton;
    protected AvatarAnimationController animController;

    private bool isLeftHanded;

    public SkinTextureChanger.TextureSwap textureSwap { get; private set; }

    public Vector3 stanceRotationLeft = new Vector3(0, -90, 0);
    public Vector3 stanceRotationRight = new Vector3(0, 90, 0);

    private GameObject activeClub;

    private void Start()
    {
        isLeftHanded = false;
    }

    /// <summary>
    /// Each club starts hidden and sits at its grip offset from the club bone. SetActiveClub later
    /// finds it by GameObject name, so that name has to equal the id used there.
    /// </summary>
    public void AddClubAsset(string id, ClubAsset club)
    {
        club.gameObject.SetActive(false);
        GameObjectHelper.AddChild(skeleton.clubRootBone, club.transform);
        club.transform.localPosition = club.gripOffset;
    }

    /// <summary>
    /// At most one club is shown: the previous one is hidden first, and an id with no matching
    /// child leaves no club visible.
    /// </summary>
    public void SetActiveClub(string id)
    {
        if(activeClub != null)
        {
            activeClub.SetActive(false);
        }

        activeClub = FindClub(id);

        if(activeClub != null)
        {   
            activeClub.SetActive(true);
        }
    }

    private GameObject FindClub(string id)
    {
        var found = skeleton.clubRootBone.Find(id);

        if(found)
        {
            return found.gameObject;
        }

        return null;
    }

    /// <summary>
    /// Adds a Transparency component to both the club bone and the wearable root, then takes the
    /// animation controller from the same skeleton.
    /// </summary>
    public void SetAvatarSkeleton(AvatarSkeletonAsset skeleton)
    {
        GameObjectHelper.AddChild(skeletonRoot, skeleton.transform);
        this.skeleton = skeleton;

        Transparency t = skeleton.clubRootBone.gameObject.gameObject.AddComponent<Transparency>();
        t.Init(false, "TORRIFEN/TransparentClub", Transparency.ShadowMode.Update);

        t = skeleton.skinnedWearableRoot.gameObject.gameObject.AddComponent<Transparency>();
        t.Init(true, "TORRIFEN/TransparentAvatar", Transparency.ShadowMode.Update);

        SetAvatarController(skeleton);
    }

    public AvatarSkeletonAsset GetAvatarSkeleton()
    {
        return this.skeleton;
    }

    public void SetAvatarController(AvatarSkeletonAsset skeleton)
    {
        this.animController =  skeleton.avatarController;
    }

    public void MoveTo(Vector3 position)
    {
        transform.position = position;
    }

    public void LookAt(Vector3 target)
    {
        // Setting the target to the avatar's own height keeps the turn horizontal.
        target.y = transform.position.y;
        transform.LookAt(target);
    }

    /// <summary>
    /// The toggle leaves isLeftHanded equal to left. The stance is reapplied even when nothing
    /// changed; for example, left=false gives (0, 90, 0).
    /// </summary>
    public void UpdateHandedness(bool left)
    {
        if(left && !isLeftHanded || !left && isLeftHanded)
        {
            isLeftHanded = !isLeftHanded;
        }

        skeletonRoot.localEulerAngles = isLeftHanded ? stanceRotationLeft : stanceRotationRight;

        animController.UpdateHandedness(isLeftHanded);
    }

    protected void OnDestroy()
    {
        OptionsLogic.OnAvatarHandednessChange -= this.UpdateHandedness;
    }

    protected void UpdateAvatarScale(Vector3 scale)
    {
        transform.localScale = scale;
    }

    public void SetAvatarLayer(int layer)
    {
        // The true argument includes renderers on inactive objects, such as hidden clubs. Only the
        // renderers' own GameObjects change layer.
        var renderers = skeletonRoot.GetComponentsInChildren<Renderer>(true);

        foreach(Renderer r in renderers)
        {
            r.gameObject.layer = layer;
        }
    }

    public AvatarAnimationController GetAnimationController()
    {
        return animController;
    }
}
