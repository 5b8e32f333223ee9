/*
 * Moves the camera rig each frame. While tactical pause is on, WASD pans it. Otherwise it snaps to
 * the weapon aim anchor when the player's actor is aiming, or follows the player tightly or
 * loosely by the chosen pattern. Scrolling changes the main camera's orthographic size, and in
 * combat the halfway point between the player's battle token and the reticle is stored.
 * FindAnchors reruns whenever Common.CameraAnchorRequest fires, since the anchors hang off
 * Master's current player token.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    #region Variables
    public GameObject playerToken;
    public GameObject reticleToken;
    public GameObject weaponAimAnchor;

    public float cameraPanSpeed = 0.75f;
    public enum FollowPattern {Tight, Loose, Lock};
    /// <summary>
    /// Identity rotation used to keep the main camera unrotated after snapping.
    /// </summary>
    readonly Quaternion zeroPoint = Quaternion.Euler(0, 0, 0);
    public FollowPattern following = FollowPattern.Loose;
    /// <summary>
    /// In Loose mode the rig only moves once the player is outerCircle units or more away on an
    /// axis.
    /// </summary>
    public float outerCircle = 3f, innerCircle = 1f;

    public float cameraScootBase = 4f;
    public float cameraScootMultiplier = 1f;

    Camera cam;

    public Vector3 midpoint, anchorPoint;

    public bool sightLock;

    bool debugLogging;
    #endregion

    #region AntiConfusion
    void OnEnable()
    {
        if (debugLogging)
        {
            Debug.Log("Camera enabled...");
        }

        cam = Camera.main;
        // The handler is added here and removed in OnDisable, so a disabled camera is not called
        // on anchor requests.
        Common.CameraAnchorRequest += FindAnchors;

        FindAnchors();
    }

    private void OnDisable()
    {
        Common.CameraAnchorRequest -= FindAnchors;
    }
    #endregion

    #region AttackActions
    void Update()
    {
        FollowLogic();

        if (Master.Scale == Master.GameScale.Combat)
        {
            midpoint = CalcMidpoint();
        }

        Zoom();
    }
    void FindAnchors()
    {
        if (debugLogging)
        {
            Debug.Log("Camera seeking anchor...");
        }

        playerToken = Master.staticMaster.playerTokenTrue;

        // The token needs a child Player Sprite with its own child Camera Scoot Anchor; if Find
        // returns null, reading gameObject throws.
        weaponAimAnchor = playerToken.transform.Find("Player Sprite").gameObject.transform.Find("Camera Scoot Anchor").gameObject;

        if (debugLogging)
        {
            Debug.Log("Camera found anchor successfully");
        }
    }

    Vector3 CalcMidpoint()
    {
        Vector3 origin = BattleMaster.playerBattleToken.gameObject.transform.position;
        Vector3 reticle = reticleToken.gameObject.transform.position;

        // Example: a token at (0, 0) and a reticle at (4, 2) give (2, 1, -1).
        float xMid = (origin.x + reticle.x) / 2;
        float yMid = (origin.y + reticle.y) / 2;

        return new Vector3(xMid, yMid, -1);
    }

    void FollowLogic()
    {
        if (!TacticalMode.tacticalPause)
        {
            if (playerToken.gameObject.Control().actor.aiming)
            {
                AimOffset();
            }

            else
            {
                switch (following)
                {
                    case FollowPattern.Tight:
                        FollowTight();
                        break;

                    case FollowPattern.Loose:
                        FollowLoose();
                        break;

                    default:
                        FollowTight();
                        break;
                }
            }
        }

        else if (TacticalMode.tacticalPause)
        {
            PanCamera();
        }
    }

    void FollowTight()
    {
        Vector3 rawPos = playerToken.transform.position;
        // A z of -1.5 keeps the rig nearer than board tiles at 0 and settlements at -0.1.
        Vector3 follow = new Vector3(rawPos.x, rawPos.y, -1.5f);

        gameObject.transform.position = follow;

        cam.transform.rotation = zeroPoint;
    }

    void AimOffset()
    {
        Vector3 aimLoc = weaponAimAnchor.transform.position;

        aimLoc.z = -1.5f;

        gameObject.transform.position = aimLoc;

        cam.transform.rotation = zeroPoint;
    }

    void FollowLoose()
    {
        if (Master.Scale == Master.GameScale.Combat)
        {
            anchorPoint = BattleMaster.playerBattleToken.transform.position;
        }

        else if (Master.Scale == Master.GameScale.Planet)
        {
            anchorPoint = GameObject.Find("Player").gameObject.transform.position;
        }

        // Example with outerCircle 3: an anchor 3.5 units right triggers GlideReturn, while one 2
        // units right leaves the rig still. Either axis alone suffices, and both checks can glide
        // in one frame.
        float xDelta = anchorPoint.x - gameObject.transform.position.x;
        float yDelta = anchorPoint.y - gameObject.transform.position.y;

        if (!sightLock)
        {
            if ((xDelta >= outerCircle) | (yDelta >= outerCircle))
            {
                GlideReturn();
            }

            if ((xDelta <= -outerCircle) | (yDelta <= -outerCircle))
            {
                GlideReturn();
            }
        }
    }

    /// <summary>
    /// Turns the rig toward the player token, plus Rules.rotationAdjust degrees. It then moves
    /// along its own rotated y axis at cameraScootBase × cameraScootMultiplier units a second (4 by
    /// default) and copies its position to the main camera.
    /// </summary>
    void GlideReturn()
    {
        Vector3 follow = playerToken.transform.position, current = transform.position;

        follow.x = follow.x - current.x;
        follow.y = follow.y - current.y;
        follow.z = 0;

        // rotationAdjust corresponds to the z-rotation of the tank for the pursuit linger
        // it's in degrees

        float rotationAngle = Mathf.Atan2(follow.y, follow.x) * Mathf.Rad2Deg;
        rotationAngle += Rules.rotationAdjust;
        gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotationAngle));

        float cameraScootValue = cameraScootBase * cameraScootMultiplier;
        gameObject.transform.Translate(new Vector3(0f, Time.deltaTime * cameraScootValue, 0f));

        cam.gameObject.transform.position = gameObject.transform.position;
    }

    void PanCamera()
    {
        Vector2 cameraDelta = new Vector2(0, 0);

        // S is checked after W and D after A, so with both of a pair held the later key wins.
        if (Input.GetKey(KeyCode.W))
        {
            cameraDelta.y = 1;
        }
        if (Input.GetKey(KeyCode.S))
        {
            cameraDelta.y = -1;
        }

        if (Input.GetKey(KeyCode.A))
        {
            cameraDelta.x = -1;
        }
        if (Input.GetKey(KeyCode.D))
        {
            cameraDelta.x = 1;
        }

        // Normalizing makes diagonals as fast as straight moves; the step is 0.75 units each
        // frame, not scaled by frame time.
        gameObject.transform.Translate(cameraDelta.normalized * cameraPanSpeed);
    }

    void Zoom()
    {
        if (Input.mouseScrollDelta.y != 0)
        {
            short value;

            // Scrolling down grows the view by one while it is under 10; a full notch up shrinks
            // it by one while it is above 1. Sizes therefore stay between about 1 and 10.
            if (Input.mouseScrollDelta.y <= 0 && cam.orthographicSize < 10f)
            {
                value = 1;

                cam.orthographicSize += value;
            }

            else if (Input.mouseScrollDelta.y >= 1 && cam.orthographicSize > 1f)
            {
                value = -1;
                cam.orthographicSize += value;
            }
        }
    }
    #endregion
}
