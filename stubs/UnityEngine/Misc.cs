// Stand-in for the Unity engine (outside library): Screen, SystemInfo, immediate-mode GUI
// (GUI, GUIStyle), the inspector and component attributes, MissingReferenceException, and
// UnityEngine.Audio's AudioMixer. Nothing is drawn or
// mixed: values given are kept. The device is a desktop; with the environment variable
// GAME_DEVICE=phone it is a phone (a 5-inch screen with motion sensors, as in a Cardboard viewer).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // ------------------------------------------------------------------ screen and device

    /// <summary>A desktop window of 1280 x 720 at 96 dpi; on a phone, the same pixels at 294 dpi (5 inches).</summary>
    public static class Screen
    {
        internal static bool Phone { get { return Environment.GetEnvironmentVariable("GAME_DEVICE") == "phone"; } }

        private static int w = 1280;
        private static int h = 720;

        public static int width { get { return w; } }
        public static int height { get { return h; } }
        public static float dpi { get { return Phone ? 294f : 96f; } }
    }

    /// <summary>A desktop machine without motion sensors; a phone has them.</summary>
    public static class SystemInfo
    {
        public static bool supportsGyroscope { get { return Screen.Phone; } }
    }

    // ------------------------------------------------------------------ immediate-mode GUI

    [Serializable]
    public class GUIStyle
    {
        public GUIStyle() { }
    }

    /// <summary>Immediate-mode GUI: nothing is drawn and no button is ever pressed (there is no pointer over it).</summary>
    public static class GUI
    {
        public static void Label(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return false; }
    }

    // ------------------------------------------------------------------ attributes

    public abstract class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    // ------------------------------------------------------------------ exceptions

    public class MissingReferenceException : SystemException
    {
        public MissingReferenceException() : base("The object of type has been destroyed but you are still trying to access it.") { }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public AudioMixer() { }

        /// <summary>Keeps the value of an exposed parameter.</summary>
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        /// <summary>Reads back a value given by SetFloat; false when none was given.</summary>
        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
    }
}
