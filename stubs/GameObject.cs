// Stand-in for the Unity engine: objects, components and coroutines, as far as src/ and the example use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class GameObject
    {
        public string name;
        public readonly GameObject parent;
        public readonly List<GameObject> children = new List<GameObject>();
        public bool activeSelf = true;

        private readonly List<Component> components = new List<Component>();

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
            parent?.children.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            return components.OfType<T>().Concat(children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
        }

        public void SetActive(bool value) { activeSelf = value; }

        /// <summary>
        /// Calls the named method, private ones included, on every component of this object and of
        /// the objects under it, as the engine sends its messages.
        /// </summary>
        public void BroadcastMessage(string methodName)
        {
            foreach (var component in GetComponentsInChildren<Component>())
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class MonoBehaviour : Component
    {
        private readonly List<(IEnumerator routine, DateTime due)> coroutines = new List<(IEnumerator, DateTime)>();

        /// <summary>
        /// Runs the coroutine at once up to its first yield; the player loop goes on with it when it
        /// is due.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Step(routine); }

        public void StopAllCoroutines() { coroutines.Clear(); }

        internal void StepCoroutines()
        {
            var now = DateTime.Now;
            var due = coroutines.FindAll(c => c.due <= now);
            coroutines.RemoveAll(c => c.due <= now);
            foreach (var c in due) { Step(c.routine); }
        }

        private void Step(IEnumerator routine)
        {
            if (!routine.MoveNext()) { return; }
            var wait = routine.Current as WaitForSeconds;
            coroutines.Add((routine, DateTime.Now.AddSeconds(wait?.seconds ?? 0)));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
