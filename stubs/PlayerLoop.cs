// Stand-in for the Unity engine: its part of the player loop, for every component under a root.
namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>
        /// As the editor does when play starts: OnValidate, then Start, once each.
        /// </summary>
        public static void Play(GameObject root)
        {
            root.BroadcastMessage("OnValidate");
            root.BroadcastMessage("Start");
        }

        public static void Frame(GameObject root)
        {
            root.BroadcastMessage("FixedUpdate");
            root.BroadcastMessage("Update");
            foreach (var behaviour in root.GetComponentsInChildren<MonoBehaviour>()) { behaviour.StepCoroutines(); }
        }
    }
}
