// Stand-in for Unity Standard Assets (outside library): the AI third-person character control.
// Plain: it keeps the target it is given; no navigation runs here.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class AICharacterControl : MonoBehaviour
    {
        public Transform target;

        public void SetTarget(Transform target)
        {
            this.target = target;
        }
    }
}
