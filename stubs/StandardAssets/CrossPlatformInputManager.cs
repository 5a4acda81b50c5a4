// Stand-in for Unity Standard Assets (outside library): CrossPlatformInputManager. Axes read
// values the host or a test set with SetAxis (kept until set again); unset axes read 0.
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

        public static float GetAxisRaw(string name)
        {
            return GetAxis(name);
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        public static void SetAxisZero(string name)
        {
            axes[name] = 0f;
        }
    }
}
