// Stand-in for the Unity player loop: messages, coroutines, frames, clicks, 2D raycasts. The host drives it
// through Player: Load the scene, Frame, Click at a point, Quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Player
    {
        public const int FramesPerSecond = 30;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<Behaviour> _updated = new List<Behaviour>();
        private static readonly List<BoxCollider2D> _colliders = new List<BoxCollider2D>();
        private static readonly HashSet<Behaviour> _awoken = new HashSet<Behaviour>();
        private static readonly HashSet<Behaviour> _started = new HashSet<Behaviour>();
        private static readonly List<Routine> _routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool _running;
        private static int _frame;

        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public int Frame;
            public float ResumeAt;
        }

        // Sends Awake and OnEnable through the scene once all of it is built and wired.
        public static void Load()
        {
            _running = true;
            foreach (var root in Objects.ToArray())
            {
                if (root.transform.parent == null && root.activeSelf)
                    Activate(root, true);
            }
        }

        public static void Frame()
        {
            _frame++;
            Time.time += Time.deltaTime;
            foreach (var behaviour in _updated.ToArray())
            {
                if (Live(behaviour) && _started.Add(behaviour))
                    Send(behaviour, "Start");
            }
            foreach (var behaviour in _updated.ToArray())
            {
                if (Live(behaviour) && _started.Contains(behaviour))
                    Send(behaviour, "Update");
            }
            foreach (var routine in _routines.ToArray())
            {
                if (_routines.Contains(routine) && routine.Frame < _frame && Time.time >= routine.ResumeAt)
                    Step(routine);
            }
        }

        public static void Click(Vector2 point)
        {
            Input.Press(point);
            Frame();
            Input.Release();
        }

        public static void Quit()
        {
            foreach (var behaviour in _awoken.ToArray())
            {
                if (behaviour.gameObject.activeInHierarchy)
                    Send(behaviour, "OnApplicationQuit");
            }
        }

        internal static void Register(Component component)
        {
            if (component is BoxCollider2D collider)
                _colliders.Add(collider);
            if (component is Behaviour behaviour && (Find(behaviour.GetType(), "Start") != null || Find(behaviour.GetType(), "Update") != null))
                _updated.Add(behaviour);
        }

        internal static void Activate(GameObject gameObject, bool active)
        {
            if (!_running)
                return;
            if (!active)
                _routines.RemoveAll(routine => routine.Owner.gameObject == gameObject);
            foreach (var component in gameObject.Components.ToArray())
            {
                if (active)
                    Wake(component);
                else if (component is Behaviour behaviour && behaviour.enabled)
                    Send(behaviour, "OnDisable");
            }
            foreach (var child in gameObject.transform.Children.ToArray())
            {
                if (child.gameObject.activeSelf)
                    Activate(child.gameObject, active);
            }
        }

        internal static void Wake(Component component)
        {
            if (!_running || !(component is Behaviour behaviour))
                return;
            if (_awoken.Add(behaviour))
                Send(behaviour, "Awake");
            if (behaviour.enabled)
                Send(behaviour, "OnEnable");
        }

        // Unity finds messages by name, private ones too; an exception is logged and play goes on.
        internal static void Send(Behaviour behaviour, string message)
        {
            if (!_running || !_awoken.Contains(behaviour))
                return;
            MethodInfo method = Find(behaviour.GetType(), message);
            try
            {
                // A message declared to return IEnumerator, Start included, is only called here,
                // so its body never runs; Unity runs such a Start as a coroutine.
                if (method != null)
                    method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
        }

        private static MethodInfo Find(Type type, string name)
        {
            MethodInfo method;
            if (!_methods.TryGetValue((type, name), out method))
            {
                for (Type t = type; method == null && t != typeof(Behaviour); t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                _methods[(type, name)] = method;
            }
            return method;
        }

        private static bool Live(Behaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeInHierarchy && _awoken.Contains(behaviour);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
                return;
            var routine = new Routine { Owner = owner, Body = body };
            _routines.Add(routine);
            Step(routine);
        }

        private static void Step(Routine routine)
        {
            bool more;
            try
            {
                more = routine.Body.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                more = false;
            }
            if (!more)
            {
                _routines.Remove(routine);
                return;
            }
            // Any yield but WaitForSeconds, a nested IEnumerator included, waits one frame here;
            // Unity runs a yielded IEnumerator as a nested coroutine and waits for it to end.
            var wait = routine.Body.Current as WaitForSeconds;
            routine.Frame = _frame;
            routine.ResumeAt = Time.time + (wait == null ? 0 : wait.Seconds);
        }

        // Clones a hierarchy: references into it point into the clone, [Serializable] classes and lists
        // are copied, other references are shared.
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(original, parent, map);
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map);
            }
            if (copy.activeInHierarchy)
                Activate(copy, true);
            return copy;
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            // Set while it has no parent and no behaviours, so it sends nothing; Clone activates it.
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.transform.parent = parent;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var component in source.Components)
            {
                if (component != source.transform)
                    map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (var child in source.transform.Children)
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type type = from.GetType(); type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields are copied too unless marked [NonSerialized]; Unity's
                    // Instantiate copies only public and [SerializeField] fields.
                    if (!field.IsDefined(typeof(NonSerializedAttribute), false))
                        field.SetValue(to, CopyValue(field.GetValue(from), map));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            object copy;
            if (value == null)
                return null;
            if (map.TryGetValue(value, out copy))
                return copy;
            Type type = value.GetType();
            // Arrays are not generic types, so they skip this branch and the clone shares the
            // original's array; Unity copies serialized arrays.
            if (value is IList list && type.IsGenericType)
            {
                var items = (IList)Activator.CreateInstance(type);
                foreach (var item in list)
                    items.Add(CopyValue(item, map));
                return items;
            }
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !(value is Object) && !(value is string))
            {
                copy = RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        internal static BoxCollider2D Hit(Vector2 point)
        {
            foreach (var collider in _colliders)
            {
                Vector3 centre = collider.transform.position;
                // Unity's box follows the transform's scale and rotation; here it is size alone,
                // axis-aligned on the position: size 1 at (2, 3) holds (2.5, 3.4) but not (2.6,
                // 3).
                if (collider.enabled && collider.gameObject.activeInHierarchy
                    && Math.Abs(point.x - centre.x) <= collider.size.x / 2 && Math.Abs(point.y - centre.y) <= collider.size.y / 2)
                    return collider;
            }
            return null;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime
        {
            // Fixed at 1/30 s, about 0.033, every frame; Unity measures how long the last frame
            // took.
            get { return 1f / Player.FramesPerSecond; }
        }
    }

    public static class Input
    {
        private static bool _down;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 ever reports a press; Unity reports the right and middle buttons as
            // well.
            return button == 0 && _down;
        }

        internal static void Press(Vector2 point)
        {
            mousePosition = point;
            _down = true;
        }

        internal static void Release()
        {
            _down = false;
        }
    }

    // Screen points map one to one onto world points.
    public class Camera
    {
        public static readonly Camera main = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = Vector2.one;
    }

    public struct RaycastHit2D
    {
        public BoxCollider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// direction is ignored: the result is the first registered collider whose box holds
        /// origin; Unity casts along direction.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D { collider = Player.Hit(origin) };
        }
    }
}
