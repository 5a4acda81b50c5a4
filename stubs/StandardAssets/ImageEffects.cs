// Stand-in for Unity Standard Assets (outside library): the camera image effects the game names.
// Plain components: nothing is drawn here.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ScreenSpaceAmbientOcclusion : MonoBehaviour
    {
    }

    public class ContrastEnhance : MonoBehaviour
    {
    }
}
