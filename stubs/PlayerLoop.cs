// Stand-in for the Unity engine: its part of the player loop, for every component under a root.
using System;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private static Thread mainThread;

        /// <summary>
        /// As a player built from the scene starts: OnValidate ran in the editor before the scene
        /// was saved, and the scene keeps only the scripts' public and [SerializeField] fields that
        /// are not delegates; the others are as a new instance has them. Then Start, once each.
        /// </summary>
        public static void Play(GameObject root)
        {
            mainThread = Thread.CurrentThread;
            root.BroadcastMessage("OnValidate");
            foreach (var component in root.GetComponentsInChildren<Component>()) { Load(component); }
            root.BroadcastMessage("Start");
        }

        public static void Frame(GameObject root)
        {
            root.BroadcastMessage("FixedUpdate");
            root.BroadcastMessage("Update");
            foreach (var behaviour in root.GetComponentsInChildren<MonoBehaviour>()) { behaviour.StepCoroutines(); }
        }

        internal static void CheckMainThread(string member)
        {
            if (mainThread != null && Thread.CurrentThread != mainThread) { throw new InvalidOperationException(member + " can only be called from the main thread"); }
        }

        private static void Load(Component component)
        {
            var fresh = Activator.CreateInstance(component.GetType());

            for (var type = component.GetType(); type.Namespace == null || !type.Namespace.StartsWith("UnityEngine"); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var kept = (field.IsPublic || field.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(field.FieldType);
                    if (!kept) { field.SetValue(component, field.GetValue(fresh)); }
                }
            }
        }
    }
}
