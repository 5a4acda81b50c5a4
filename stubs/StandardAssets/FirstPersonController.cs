// Stand-in for Unity Standard Assets (outside library): the first-person character controller and
// its mouse look. Plain: no movement or look happens here; values set are kept.
using System;
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    [Serializable]
    public class MouseLook
    {
        public float XSensitivity = 2f;
        public float YSensitivity = 2f;
    }

    public class FirstPersonController : MonoBehaviour
    {
        // Public here (private [SerializeField] in the asset) because Gracz sets its sensitivity.
        public MouseLook m_MouseLook = new MouseLook();
    }
}
