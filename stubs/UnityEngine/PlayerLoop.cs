// Stand-in for the Unity engine: the player loop of one loaded scene, with a fixed time step.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal const float step = 0.02f; // Time.deltaTime of every frame
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static double time;
        internal static bool loaded;

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m).ToList();

        public static void Load() // Awake of every component, then Start of every one
        {
            loaded = true;
            foreach (MonoBehaviour m in Behaviours()) m.Awaken();
            foreach (MonoBehaviour m in Behaviours()) m.Begin();
        }

        public static void Frame()
        {
            time += step;
            Triggers();
            foreach (MonoBehaviour m in Behaviours())
                if (m && m.enabled && m.gameObject.activeInHierarchy)
                {
                    m.Begin();
                    m.Call("Update");
                }
            foreach (var i in invokes.Where(i => i.at <= time + 1e-6).ToList())
            {
                invokes.Remove(i);
                if (i.owner) i.owner.Call(i.method);
            }
            foreach (Coroutine c in coroutines.Where(c => c.resumeAt <= time + 1e-6).ToList())
                if (coroutines.Contains(c)) Step(c);
        }

        public static void Unload() // destroys the scene's objects
        {
            foreach (GameObject g in objects)
            {
                Object.Destroy(g);
                g.components.ForEach(Object.Destroy);
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            touching.Clear();
            loaded = false;
        }

        internal static void Run(MonoBehaviour owner, string name, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, name = name, routine = routine };
            coroutines.Add(c);
            Step(c);
        }

        static void Step(Coroutine c) // runs the coroutine to its next yield: null waits a frame, WaitForSeconds its time
        {
            if (!c.owner || !c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            c.resumeAt = time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
        }

        /// <summary>
        /// Only the other collider's position is tested against the box, and only scripts on the
        /// trigger's own object get OnTriggerEnter. Unity tests the two colliders' volumes, also
        /// messages the entering object, and sends OnTriggerStay and OnTriggerExit, which never
        /// happen here.
        /// </summary>
        static void Triggers() // OnTriggerEnter when a collider comes into a trigger's box
        {
            var colliders = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();
            foreach (BoxCollider box in colliders.OfType<BoxCollider>().Where(b => b.isTrigger))
                foreach (Collider other in colliders.Where(c => c.gameObject != box.gameObject))
                {
                    if (!box.Contains(other.transform.position)) touching.Remove((box, other));
                    else if (touching.Add((box, other)))
                        foreach (MonoBehaviour m in box.gameObject.components.OfType<MonoBehaviour>()) m.Call("OnTriggerEnter", other);
                }
        }
    }
}
