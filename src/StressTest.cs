/*
 * Toggles a stress view from a UI button. The first click disables SmoothFollow, stores the camera
 * container's position, moves it to stressPosition and, if stopTime is set, freezes time. The next
 * click puts the stored position back, re-enables SmoothFollow and, if stopTime is set, sets the
 * time scale to 1. The state lives in doStress, so clicks must alternate through this one
 * instance.
 */
using UnityEngine.UI;
using UnityEngine;

public class StressTest : MonoBehaviour
{

    //----------------------------------------------
    //			Public Variables
    //----------------------------------------------

    public Button stressButton;
    public SmoothFollow smoothFollow;
    public Vector3 stressPosition;
    public Transform cameraContainerTransform;

    [Tooltip("Sets timeScale = 0, do not use for Update Testing")]
    public bool stopTime;

    //----------------------------------------------
    //			Private Variables
    //----------------------------------------------

    private Vector3 storePosition;
    private bool doStress;

    //----------------------------------------------
    //			Unity Functions
    //----------------------------------------------

    // Use this for initialization
    void Start()
    {

        // The listener is added once at Start, so stressButton must be assigned before then.
        Button btn = stressButton.GetComponent<Button>();
        btn.onClick.AddListener(Stress);

    }

    //----------------------------------------------
    //			Private Functions
    //----------------------------------------------

    void Stress()
    {
        if (!doStress)
        {
            doStress = true;
            // SmoothFollow stays disabled for the whole stress view and is re-enabled only by the
            // second click.
            smoothFollow.enabled = false;
            storePosition = cameraContainerTransform.position;
            cameraContainerTransform.position = stressPosition;
            if (stopTime)
            {
                // At time scale 0 FixedUpdate stops and scaled deltaTime is 0, which makes this
                // mode unsuitable for testing Update work.
                Time.timeScale = 0;
            }

        }
        else
        {
            doStress = false;
            cameraContainerTransform.position = storePosition;
            smoothFollow.enabled = true;
            if (stopTime)
            {
                // Resets to exactly 1, not to any earlier scale, and only if stopTime is still
                // set, so clearing it between clicks leaves time frozen.
                Time.timeScale = 1;
            }
        }
    }
}
