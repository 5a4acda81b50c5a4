// Stand-in for the Google Cardboard SDK for Unity (outside library): Cardboard, StereoController,
// CardboardHead and GazeInputModule. Plain: nothing is rendered or tracked; values set are kept.
using UnityEngine;

public class Cardboard : MonoBehaviour
{
    private static Cardboard sdk;

    /// <summary>The scene's Cardboard, found or made on first use as the SDK does.</summary>
    public static Cardboard SDK
    {
        get
        {
            if (sdk == null)
                sdk = FindObjectOfType<Cardboard>();
            if (sdk == null)
            {
                var go = new GameObject("Cardboard");
                sdk = go.AddComponent<Cardboard>();
            }
            return sdk;
        }
    }

    public bool VRModeEnabled { get; set; } = true;

    void Awake()
    {
        if (sdk == null) sdk = this;
    }

    void OnDestroy()
    {
        if (sdk == this) sdk = null;
    }
}

public class CardboardHead : MonoBehaviour
{
    public bool trackRotation = true;
    public bool trackPosition = true;
}

public class StereoController : MonoBehaviour
{
    public float stereoMultiplier = 1.0f;

    /// <summary>The CardboardHead on this object or its nearest parent with one; null if none.</summary>
    public CardboardHead Head
    {
        get
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                CardboardHead head = t.GetComponent<CardboardHead>();
                if (head != null) return head;
            }
            return null;
        }
    }
}

public class GazeInputModule : MonoBehaviour
{
}
