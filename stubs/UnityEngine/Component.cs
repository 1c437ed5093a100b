// Stand-in for Unity's Component, Behaviour and MonoBehaviour: lifecycle messages, coroutines, Invoke, SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectField;

        public GameObject gameObject { get { return gameObjectField; } }
        public Transform transform { get { return gameObjectField.transform; } }
        public string tag { get { return gameObjectField.tag; } set { gameObjectField.tag = value; } }
        public override string name { get { return gameObjectField.name; } set { gameObjectField.name = value; } }
        internal override bool IsDead { get { return destroyed || gameObjectField == null || gameObjectField.destroyed; } }

        public Collider collider { get { return gameObjectField.collider; } }
        public Animation animation { get { return gameObjectField.animation; } }

        public T GetComponent<T>() where T : class { return gameObjectField.GetComponent<T>(); }
        public T[] GetComponents<T>() where T : class { return gameObjectField.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : class { return gameObjectField.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return gameObjectField.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return gameObjectField.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName, SendMessageOptions options) { gameObjectField.SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectField.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;

        /// <summary>A change calls OnEnable or OnDisable at once when the object is active and awake.</summary>
        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (value == enabledField) return;
                enabledField = value;
                if (this is MonoBehaviour mb && mb.awoken && !mb.IsDead && gameObject.activeInHierarchy)
                    mb.CallMessage(value ? "OnEnable" : "OnDisable", null, false);
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal bool done;
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            Engine.coroutines.Add(co);
            Engine.Step(co);
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Engine.coroutines) if (co.owner == (object)this) co.done = true;
        }

        /// <summary>Calls the method after that many seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time });
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal MethodInfo FindMethod(string name, int parameters)
        {
            var key = (GetType(), name, parameters);
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = GetType(); found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
                methods[key] = found;
            }
            return found;
        }

        /// <summary>Calls a message by name, as Unity does: private methods too, the one-parameter form for a value and the
        /// parameterless one without (each falling back to the other), an IEnumerator result started as a coroutine, exceptions logged. False when there is no such method.</summary>
        internal bool CallMessage(string name, object value, bool withValue)
        {
            MethodInfo m = withValue && value != null ? FindMethod(name, 1) : null;
            if (m == null) m = FindMethod(name, 0);
            if (m == null && withValue) m = FindMethod(name, 1);
            if (m == null) return false;
            object[] args = null;
            if (m.GetParameters().Length == 1) args = new[] { Convert(value, m.GetParameters()[0].ParameterType) };
            try
            {
                object result = m.Invoke(this, args);
                if (result is IEnumerator routine) StartCoroutine(routine);
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException t ? t.InnerException : e;
                Debug.Log(inner.GetType().Name + ": " + inner.Message + " in " + GetType().Name + "." + name + "\n" + inner.StackTrace);
            }
            return true;
        }

        /// <summary>A word typed at the example becomes the handler's string, number or enum.</summary>
        static object Convert(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            // A string sent to a number or enum parameter is parsed here, so "3" reaches an int
            // handler as 3, but Unity's SendMessage does no such parsing.
            if (value is string s)
            {
                if (type.IsEnum) return Enum.Parse(type, s, true);
                if (type.IsPrimitive) return System.Convert.ChangeType(s, type, System.Globalization.CultureInfo.InvariantCulture);
            }
            return value;
        }
    }
}
