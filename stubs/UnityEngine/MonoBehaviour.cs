// Stand-in for the Unity engine: scripts, their coroutines and delayed calls.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartRoutine(this, routine, null);
        }

        public void StartCoroutine(string methodName)
        {
            Host.StartRoutine(this, (IEnumerator)Host.CallMethod(this, methodName), methodName);
        }

        public void StartCoroutine(string methodName, object value)
        {
            Host.StartRoutine(this, (IEnumerator)Host.CallMethod(this, methodName, value), methodName);
        }

        // Stops every coroutine of this behaviour started under that name, the running one included.
        public void StopCoroutine(string methodName)
        {
            foreach (Host.Routine routine in Host.routines.Where(r => r.owner == this && r.name == methodName))
                routine.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Call { owner = this, name = methodName, due = Host.clock + time });
        }

        // Finds a method by name on the class and its base classes, private ones included.
        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                if (method != null)
                    return method;
            }
            return null;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
