/*
 * Toggles between a 3D control setup and a Cardboard VR setup with an on-screen button, and draws
 * a frame-rate counter in the corner. switchTo3D and switchToVR flip is3D, the Cardboard VR flag
 * and the objVR objects, and show or hide obj3D[0] and the Canvas on obj3D[1], so obj3D needs at
 * least two entries.
 */
using UnityEngine;

public class ChangeControlSystem : MonoBehaviour
{

    void OnGUI()
    {
        GUI.Label(new Rect(10, 10, 100, 80), mFPS);

        if (is3D)
        {
            if (GUI.Button(new Rect(Screen.width - 100, Screen.height - 100, 100, 100), "VR"))
            {
                switchToVR();
            }
        }
        else
        {
            if (GUI.Button(new Rect(Screen.width - 100, Screen.height - 100, 100, 100), "3D"))
            {
                switchTo3D();
            }
        }
    }

    void Awake()
    {
        // Runs before Start, so VR mode is already off before switchTo3D sets the first layout.
        Cardboard.SDK.VRModeEnabled = false;
    }

    // Use this for initialization
    void Start()
    {
        // Makes this component reachable through the static field once Start runs.
        instance = this;
        m_FpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;
        switchTo3D();
    }

    public bool is3DGame()
    {
        return is3D;
    }

    public void disableControls()
    {
        foreach (GameObject go in obj3D)
            go.SetActive(false);
        foreach (GameObject go in objVR)
            go.SetActive(false);
    }

    public void switchTo3D()
    {
        is3D = true;
        Cardboard.SDK.VRModeEnabled = false;
        obj3D[0].SetActive(true);
        obj3D[1].GetComponent<Canvas>().enabled = true;

        foreach (GameObject go in objVR)
            go.SetActive(false);
    }
    
    public void switchToVR()
    {
        is3D = false;
        Cardboard.SDK.VRModeEnabled = true;
        foreach (GameObject go in objVR)
            go.SetActive(true);

        obj3D[0].SetActive(false);
        obj3D[1].GetComponent<Canvas>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        m_FpsAccumulator++;
        if (Time.realtimeSinceStartup > m_FpsNextPeriod) {
            // The frames counted over each half-second window are divided by its length, so 30
            // frames gives 60 FPS. Advancing the deadline by the period, not from the current
            // time, keeps the windows evenly spaced.
            m_CurrentFps = (int)(m_FpsAccumulator / fpsMeasurePeriod);
            m_FpsAccumulator = 0;
            m_FpsNextPeriod += fpsMeasurePeriod;
            mFPS = string.Format(display, m_CurrentFps);
        }
    }

    private const float fpsMeasurePeriod = 0.5f;
    private const string display = "{0} FPS";
    public GameObject[] obj3D;
    public GameObject[] objVR;
    private bool is3D;
    public static ChangeControlSystem instance;

    private int m_FpsAccumulator;
    private float m_FpsNextPeriod;
    private int m_CurrentFps;
    private string mFPS;
}
