// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass): calls into Java are logged.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string name;

        internal AndroidJavaObject(string name) { this.name = name; }

        /// <summary>A static field of the Java class; the scripts read only objects (T = AndroidJavaObject).</summary>
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(name + "." + fieldName); }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("AndroidJava " + name + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
