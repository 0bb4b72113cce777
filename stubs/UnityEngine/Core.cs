// Stand-in for the Unity engine: objects, components and transforms of the loaded scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Q = System.Numerics.Quaternion;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class ExecuteAlways : Attribute { }
    public enum FindObjectsInactive { Exclude }
    public enum FindObjectsSortMode { None }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// Only sets a flag, at once and on this one object; Unity waits until after the current
        /// Update loop and, for a GameObject, also destroys its components and children.
        /// </summary>
        public static void Destroy(Object o) => o.destroyed = true;

        /// <summary>
        /// Destroyed objects and components are still returned here, while Unity leaves them out.
        /// </summary>
        public static T[] FindObjectsByType<T>(FindObjectsInactive inactive, FindObjectsSortMode sort) where T : Component
            => PlayerLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (PlayerLoop.loaded && c is MonoBehaviour m) m.Awaken(); // added to a running scene: Awake at once
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() where T : Component => Tree().SelectMany(g => g.components.OfType<T>()).FirstOrDefault();

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        bool awoken, started;

        internal void Awaken()
        {
            if (awoken) return;
            awoken = true;
            Call("Awake");
        }

        internal void Begin()
        {
            if (started) return;
            started = true;
            Call("Start");
        }

        // calls the script's message method, if it has one; with the arguments only where it takes them
        internal void Call(string method, params object[] args)
        {
            MethodInfo m = Method(method);
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : args);
        }

        MethodInfo Method(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        public void StartCoroutine(string method) => PlayerLoop.Run(this, method, (IEnumerator)Method(method).Invoke(this, null));
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Run(this, null, routine);
        public void StopCoroutine(string method) => PlayerLoop.coroutines.RemoveAll(c => c.owner == this && c.name == method);
        public void Invoke(string method, float time) => PlayerLoop.invokes.Add((this, method, PlayerLoop.time + time));
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 euler;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                // A null parent throws here, unlike Unity, which moves the transform to the scene
                // root.
                value.children.Add(this);
            }
        }

        public Vector3 localEulerAngles
        {
            get => euler;
            set => euler = new Vector3(Angle(value.x), Angle(value.y), Angle(value.z));
        }

        static float Angle(float a) => (a % 360 + 360) % 360;

        Q rotation => (parent ? parent.rotation : Q.Identity) * Q.CreateFromYawPitchRoll(euler.y * MathF.PI / 180, euler.x * MathF.PI / 180, euler.z * MathF.PI / 180);

        static Vector3 Turn(Q q, Vector3 v)
        {
            var w = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), q);
            return new Vector3(w.X, w.Y, w.Z);
        }

        public Vector3 position
        {
            // Parents' scale is ignored here; Unity scales the local position by the parents'
            // scale.
            get => parent ? parent.position + Turn(parent.rotation, localPosition) : localPosition;
            set => localPosition = parent ? Turn(Q.Inverse(parent.rotation), value - parent.position) : value;
        }

        public void Rotate(float x, float y, float z) => localEulerAngles += new Vector3(x, y, z);

        public Vector3 TransformVector(Vector3 v) => Turn(rotation, v);

        public void LookAt(Transform target) // turns forward (z) towards the target; the scene's cameras have no parent
        {
            Vector3 d = target.position - position;
            localEulerAngles = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * 180 / MathF.PI, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0);
        }
    }
}
