/*
 * Builds a putting grid that covers the ball and the pin when a shot is set up, and answers the
 * grid's terrain queries. Awake hands PuttGreen four callbacks that read the terrain field, which
 * BeginShotSetup sets and EndShotSetup clears. The grid is laid out in this object's frame, placed
 * at the camera's horizontal position and the ball's height and turned only by the camera's yaw.
 * The object is deactivated in Start, and each enable restarts the ball reset coroutine.
 */
using UnityEngine;

public class PuttGreenController : MonoBehaviour {
    public PuttGreen puttGreen;

    /// <summary>
    /// Walks the active session down to the active hole on every read and looks up the pin by its
    /// id, so it always follows the current hole.
    /// </summary>
    Vector3 pinPosition {
        get {
            GameSession gameSession = ClientSession.instance.activeGameSession;
            HoleSession holeSession = gameSession.ActiveHoleSession;
            return holeSession.HoleDef.FindRenderObjectPosition(holeSession.PinId).unityPosition;
        }
    }

    Terrain terrain;

    /// <summary>
    /// The callbacks are assigned here, before Start deactivates the object, so PuttGreen has them
    /// even while hidden.
    /// </summary>
    void Awake() {
        puttGreen.heightFunc = GetHeight;
        puttGreen.greenFunc = IsOnGreen;
        puttGreen.steepFunc = GetSteep;
        puttGreen.dirFunc = GetDirection;
    }

    void Start() {
        gameObject.SetActive(false);
    }

    void OnDestroy() {
    }

    public void BeginShotSetup(ShotParameters s) {
        terrain = ClientSession.instance.activeGameSession.ActiveHoleData.terrain;
        puttGreen.Clear();
        SetupPuttGrid(s);
    }

    public void EndShotSetup(ShotParameters s) {
        terrain = null;
    }

    void SetupPuttGrid(ShotParameters s) {
        Vector3 startPos = MathHelper.TorrifenToUnityPosition(s.StartPos);

        Transform cameraTransform = GameCamera.instance.worldCamera.transform;
        Vector3 cameraPos = cameraTransform.position;
        Vector3 cameraRot = cameraTransform.eulerAngles;

        transform.localScale = Vector3.one;
        // With yaw-only rotation, local z is the distance ahead of the camera along its heading,
        // and local x is the sideways offset.
        transform.position = new Vector3(cameraPos.x, startPos.y, cameraPos.z);
        transform.eulerAngles = new Vector3(0.0f, cameraRot.y, 0.0f);

        Vector3 localPinPos = transform.InverseTransformPoint(pinPosition);
        Vector3 localStartPos = transform.InverseTransformPoint(startPos);

        GamePlayVars.AimGridVars aimGridVars = GamePlayVarRepository.instance.GamePlayVars.aimGridVars;
        float gridSize = aimGridVars.puttGridSize;
        float gridMargin = aimGridVars.puttGridMargin;

        // Takes the local bounding box of the pin and the ball, then pads it by the margin: a pin
        // at (2, 20) and a ball at (-1, 5) with margin 3 give x from -4 to 5 and z from 2 to 23.
        float minX = Mathf.Min(localPinPos.x, localStartPos.x);
        float maxX = Mathf.Max(localPinPos.x, localStartPos.x);
        float minZ = Mathf.Min(localPinPos.z, localStartPos.z);
        float maxZ = Mathf.Max(localPinPos.z, localStartPos.z);

        minX -= gridMargin;
        maxX += gridMargin;
        minZ -= gridMargin;
        maxZ += gridMargin;

        // Keeps the near edge at least one unit in front of the camera.
        if (minZ < 1.0f) {
            minZ = 1.0f;
        }

        float maxPuttGridDistance = 300.0f;

        // Limits the depth to 300 units and doubles the cell size, so a long span uses coarser
        // cells: minZ 1 and maxZ 400 become 1 to 301.
        if ((maxZ - minZ) >= maxPuttGridDistance) {
            maxZ = minZ + maxPuttGridDistance;
            gridSize *= 2.0f;
        }

        Vector2 gridOffset = Vector2.zero;
        Rect gridRect = new Rect(minX, minZ, maxX - minX, maxZ - minZ);

        puttGreen.SetGridRect(gridRect, gridSize, gridOffset);    
        puttGreen.heightRange = 1.0f;
        puttGreen.relativeObject = null;
        puttGreen.transform.localScale = Vector3.one;

        // The mesh and the drop balls are rebuilt only after the new rect, height range and scale
        // are in place.
        puttGreen.UpdateMesh();
        puttGreen.UpdateDropBalls();
    }

    public void OnEnable() {
        StartCoroutine(puttGreen.ResetBall());
    }

    float GetHeight(Vector3 worldPos) {
        return terrain.GetElevation(worldPos);
    }

    float IsOnGreen(Vector3 worldPos) {
        return terrain.GetDistanceToGreen(worldPos, 10.0f);
    }

    float GetSteep(Vector3 worldPos) {
        return terrain.GetSteepness(worldPos, 7.0f, 1.0f);
    }

    Vector3 GetDirection(Vector3 worldPos) {
        return terrain.GetDirection(worldPos, 2.0f);
    }

    public void FadeIn() {
        puttGreen.FadeIn();
    }

    public void FadeOut() {
        puttGreen.FadeOut();
    }

    /// <summary>
    /// Copies the game camera's pose so that the skybox camera renders from the same viewpoint.
    /// </summary>
    public void SyncSkybox() {
        puttGreen.skyBoxCamera.transform.position = GameCamera.instance.transform.position;
        puttGreen.skyBoxCamera.transform.rotation = GameCamera.instance.transform.rotation;
    }
}
