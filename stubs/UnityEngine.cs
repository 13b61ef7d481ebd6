// Stand-in of the Unity engine's object model (UnityEngine): objects, components, scenes, the frame
// loop and coroutines, with only the members that the game, example/ and tests call. Loop is the
// engine's own part that example/ and the tests drive in Unity's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool isDestroyed;
        internal virtual bool destroyed => isDestroyed;

        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object other ? this == other : o is null && !Alive(this);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original) => Loop.Build(original);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Loop.Build(original, go => { go.transform.position = position; go.transform.rotation = rotation; });
        }

        public static void Destroy(Object obj, float t = 0f) => Loop.destroys.Add((obj, Loop.now + t));

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Results come in creation order, and tests take the last match as the newest; Unity
            // does not promise an order.
            return Loop.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Func<GameObject> build;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Loop.objects.Add(this);
        }

        /// <summary>A prefab: kept out of the scene, built afresh by each Instantiate.</summary>
        internal GameObject(string name, Func<GameObject> build)
        {
            this.name = name;
            this.build = build;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Loop.behaviours.Add(behaviour);
                if (Loop.building == 0) Loop.Awake();
            }
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault(c => c != null);

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            // Only Awake follows activation here; Unity also sends OnEnable and OnDisable.
            if (value) Loop.Awake();
        }

        /// <summary>
        /// Only exact names match here; Unity's GameObject.Find also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Loop.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool destroyed => isDestroyed || gameObject.isDestroyed;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            // Position ignores rotation here: the parent's scale and position apply, but Unity
            // would also rotate the offset by the parent's rotation.
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Vector3.Unscale(value - parent.position, parent.lossyScale);
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Loop.Coroutine { owner = this, routine = routine };
            if (coroutine.Advance()) Loop.coroutines.Add(coroutine);
        }

        internal void Call(string method)
        {
            var info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (info != null) ((Action)Delegate.CreateDelegate(typeof(Action), this, info))();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    /// <summary>The engine's frame loop, scenes, prefabs and resources, driven by example/ and the tests.</summary>
    public static class Loop
    {
        internal class Coroutine
        {
            internal MonoBehaviour owner;
            internal IEnumerator routine;
            double wakeAt;
            int frame;

            internal bool Advance()
            {
                if (!routine.MoveNext()) return false;
                frame = Loop.frame;
                wakeAt = routine.Current is WaitForSeconds wait ? now + wait.seconds : 0;
                return true;
            }

            internal bool WaitsForRequest => routine.Current is WWW www && !www.isDone;
            internal bool Waiting => WaitsForRequest || now < wakeAt - 1e-6 || frame == Loop.frame;
        }

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        internal static int building, frame;
        internal static double now;
        internal static string nextScene;

        internal static string sceneName;

        /// <summary>True while a coroutine waits for a web request.</summary>
        public static bool Busy => coroutines.Any(c => c.WaitsForRequest);

        public static void Register(string scene, Action build) => scenes[scene] = build;

        public static void Resource(string path, Object obj) => resources[path] = obj;

        public static GameObject Prefab(string name, Func<GameObject> build) => new GameObject(name, build);

        public static void Load(string scene)
        {
            foreach (var go in objects.ToArray()) DestroyNow(go);
            coroutines.Clear();
            destroys.Clear();
            sceneName = scene;
            building++;
            scenes[scene]();
            building--;
            Awake();
        }

        internal static GameObject Build(GameObject prefab, Action<GameObject> place = null)
        {
            // Only objects made by Loop.Prefab can be instantiated here; Unity's Instantiate
            // clones any object, including one already in the scene.
            if (prefab.build == null) throw new NotSupportedException("only prefabs are instantiated here");
            building++;
            var go = prefab.build();
            building--;
            go.name = prefab.name + "(Clone)";
            place?.Invoke(go);
            Awake();
            return go;
        }

        internal static void Awake()
        {
            foreach (var b in behaviours.ToArray())
            {
                if (!b.awoken && b && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    b.Call("Awake");
                }
            }
        }

        /// <summary>Runs one frame that lasts deltaTime seconds of game time.</summary>
        public static void Step(float deltaTime)
        {
            frame++;
            now += deltaTime;
            Time.deltaTime = deltaTime;
            Awake();
            foreach (var b in behaviours.ToArray())
            {
                if (b.awoken && !b.started && b && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
            foreach (var b in behaviours.ToArray())
            {
                if (b.started && b && b.gameObject.activeInHierarchy) b.Call("Update");
            }
            foreach (var c in coroutines.ToArray())
            {
                // A coroutine ends here only when its owner is destroyed or its routine finishes;
                // Unity also stops it when the owner's object is deactivated.
                if (!c.owner || !c.Waiting && !c.Advance()) coroutines.Remove(c);
            }
            foreach (var d in destroys.ToArray())
            {
                if (d.at > now) continue;
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            if (nextScene != null)
            {
                var scene = nextScene;
                nextScene = null;
                Load(scene);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj is null || obj.isDestroyed) return;
            obj.isDestroyed = true;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                go.transform.SetParent(null);
                objects.Remove(go);
                behaviours.RemoveAll(b => ReferenceEquals(b.gameObject, go));
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                if (component is MonoBehaviour b) behaviours.Remove(b);
            }
        }
    }
}
