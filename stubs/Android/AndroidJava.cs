// Stand-in for Unity's Android Java bridge (outside runtime): AndroidJavaObject and
// AndroidJavaClass. No Java runs here: static fields keep the values set on them, and calls are
// recorded (AndroidJavaObject.CallsForTest) and answer nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private static readonly object sync = new object();
        private static readonly Dictionary<string, Dictionary<string, object>> statics = new Dictionary<string, Dictionary<string, object>>();
        private static readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            ClassName = className;
        }

        internal string ClassName { get; private set; }

        /// <summary>For tests: "Class.method" of every call made, in order.</summary>
        public static IList<string> CallsForTest
        {
            get { lock (sync) return calls.ToArray(); }
        }

        private void Record(string method)
        {
            lock (sync) calls.Add(ClassName + "." + method);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Record(methodName);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            lock (sync)
            {
                Dictionary<string, object> f;
                object v;
                return statics.TryGetValue(ClassName, out f) && f.TryGetValue(fieldName, out v) && v is FieldType t ? t : default(FieldType);
            }
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
