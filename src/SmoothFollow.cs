/*
 * A camera follow. Following eases x and y toward the target plus a height offset, and drifts z
 * toward a zoom depth chosen from speed and GameManager's zoom settings. Without isZoomReady the
 * camera starts at farPosition and plays the level's walkthrough animation. InitStartLevel then
 * stops the animator, places the camera and turns following on, and OnWalkthroughAnimationFinished
 * asks GameManager to start the level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SmoothFollow : MonoBehaviour
{
    public Rigidbody rigidTarget;
    public Transform target;
    public Transform replacementTarget;
    /// <summary>
    /// Set in the Inspector; true skips the walkthrough and follows from the first physics step.
    /// </summary>
    public bool isZoomReady;
    public Rect inspectModeCameraBorders;

    /// <summary>
    /// The runtime gate for following in FixedUpdate, set by Start or by InitStartLevel.
    /// </summary>
    bool zoomReady;
    Vector3 camera_pos;
    /// <summary>
    /// SmoothDamp velocity state for x and y, carried between physics steps.
    /// </summary>
    float xVel, yVel;

    public float heightDisplacement = 4.3f;
    public float widthDamping = 1f;
    public float heightDamping = 1f;

    public float swaySpeed = 0.7f;
    public float baseSwayAmount = 0.5f;
    public float trackingSwayAmount = 2f;

    Vector2 panningStartPosition;
    Vector2 panningDeltaPosition;
    Vector3 startPanningPosition;

    float startZoomDistance;
    float zoomDeltaDistance;
    int zoomingIndex;
    float zoomingPositionZ;

    public Vector3 farPosition = Vector3.zero;

    bool isIntro;

    Animator walkthroughAnimator;

    void Awake()
    {
        camera_pos = new Vector3(0, 0, 0);


        // With no GameManager the rest is skipped, leaving the animator null and isIntro false.
        if (GameManager.manager == null) return;
        walkthroughAnimator = GetComponent<Animator>();
        GameManager.manager.inInspectMode = false;
        GameManager.manager.inspectModeInitialised = false;

        // The scene named Intro uses a fixed depth range instead of GameManager's zoom levels.
        isIntro = SceneManager.GetActiveScene().name == "Intro";
    }

    void Start()
    {
        if (isZoomReady)
        {
            zoomReady = true;
        }
        else
        {
            transform.position = farPosition;
            if (walkthroughAnimator != null)
            {
                // Example: gameLevelIndex 0 plays the state named Level1.
                walkthroughAnimator.Play("Level" + (GameManager.manager.gameLevelIndex + 1));
            }
        }
    }

    public void OnSpawnLander()
    {
    }

    public void OnWalkthroughAnimationFinished()
    {
        GameManager.manager.InitStartLevel(false);
    }

    public void InitStartLevel()
    {
        if (walkthroughAnimator != null)
        {
            walkthroughAnimator.StopPlayback();
            walkthroughAnimator.enabled = false;
        }

        zoomReady = true;

        // Snaps to the target's x, 3 units above it, at the far zoom depth; target must be set.
        transform.position = new Vector3(target.transform.position.x, target.transform.position.y + 3, GameManager.manager.zoomFarLevel);
    }

    void ResetCameraPosition()
    {
        float posX, posY, posZ;

        posX = target.position.x;
        posY = target.position.y + heightDisplacement;
        // Depth rule: following replacementTarget uses zoomCloseLevel. Otherwise rigidTarget's
        // speed, not target's, goes to Utils.Map with the input range 1 to 20. The output runs
        // from the far or close level, chosen by doZoomOutCamera, to zoomDistanceDifference below
        // it. Here the result is applied at once, not eased.
        posZ = target == replacementTarget ? GameManager.manager.zoomCloseLevel : GameManager.manager.doZoomOutCamera ? Utils.Map(rigidTarget.velocity.magnitude, 1, 20, GameManager.manager.zoomFarLevel, GameManager.manager.zoomFarLevel - GameManager.manager.zoomDistanceDifference) : Utils.Map(rigidTarget.velocity.magnitude, 1, 20, GameManager.manager.zoomCloseLevel, GameManager.manager.zoomCloseLevel - GameManager.manager.zoomDistanceDifference);

        // Invalid way of building new instance
        camera_pos.x = posX;
        camera_pos.y = posY;
        camera_pos.z = posZ;

        transform.position = camera_pos;
    }

    void FixedUpdate()
    {
        // GameManager must exist here. During inspect mode or after the ship is destroyed, the
        // camera stays where it is.
        if (GameManager.manager.inInspectMode || GameManager.manager.shipIsDestroyed)
        {
            return;
        }



        // The Unity object test is also false for a destroyed target, so the camera switches to
        // replacementTarget once the target is destroyed.
        if (!target)
            target = replacementTarget;

        if (zoomReady)
        {
            if (target)
            {
                float posX, posY, posZ;
                // The damping values act as smooth times, roughly the seconds taken to catch up.
                posX = Mathf.SmoothDamp(transform.position.x, target.position.x, ref xVel, widthDamping);
                posY = Mathf.SmoothDamp(transform.position.y, target.position.y + heightDisplacement, ref yVel, heightDamping);
                if (isIntro)
                {
                    // In the Intro scene the target needs its own Rigidbody, and its speed is
                    // mapped onto depths -14 to -13.
                    posZ = Utils.Map(target.GetComponent<Rigidbody>().velocity.magnitude, 1, 20, -14, -13);
                }
                else
                {
                    posZ = target == replacementTarget ? GameManager.manager.zoomCloseLevel : GameManager.manager.doZoomOutCamera ? Utils.Map(rigidTarget.velocity.magnitude, 1, 20, GameManager.manager.zoomFarLevel, GameManager.manager.zoomFarLevel - GameManager.manager.zoomDistanceDifference) : Utils.Map(rigidTarget.velocity.magnitude, 1, 20, GameManager.manager.zoomCloseLevel, GameManager.manager.zoomCloseLevel - GameManager.manager.zoomDistanceDifference);
                }

                // Only 0.6% of the gap is closed per physics step, so zoom changes slowly: about
                // 11% after 20 steps.
                posZ = Mathf.Lerp(transform.position.z, posZ, 0.006f);

                // Invalid way of building new instance
                camera_pos.x = posX;
                camera_pos.y = posY;
                camera_pos.z = posZ;

                transform.position = camera_pos;


            }
        }
    }
}
