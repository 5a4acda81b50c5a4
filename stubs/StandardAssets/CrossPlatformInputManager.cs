// Stand-in for Unity Standard Assets (outside library): CrossPlatformInputManager. Axes read
// the values kept for them; nothing here sets one, so every axis reads 0.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name)
        {
            float v;
            return axes.TryGetValue(name, out v) ? v : 0f;
        }
    }
}
