// Stand-in for the game engine's player loop (Unity): messages found by name, the frame loop that
// the host calls, coroutines, end-of-frame destroys and scene loads through the host's builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frame_time = 1f / 30f;
        public const float fixed_time = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroy_queue = new List<Object>();
        internal static bool is_building;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wake_time;
            public int wake_frame;
        }

        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static string pending_scene;
        private static double fixed_clock;

        public static double time { get; private set; }
        public static int frame_count { get; private set; }
        public static bool is_quit { get; internal set; }

        /// <summary>Every object that is not destroyed, active or not.</summary>
        public static IReadOnlyList<GameObject> all_objects { get { return objects; } }

        public static void RegisterScene(string scene_name, int build_index, Action build)
        {
            scenes[scene_name] = (build_index, build);
        }

        /// <summary>Destroys every object, scenes kept or not, and forgets time and handlers.</summary>
        public static void Reset()
        {
            foreach (GameObject game_object in objects)
            {
                game_object.is_destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            destroy_queue.Clear();
            routines.Clear();
            pending_scene = null;
            time = fixed_clock = 0;
            frame_count = 0;
            is_quit = false;
            SceneManager.Clear();
            Application.opened_urls.Clear();
        }

        public static void Run(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds / frame_time) && !is_quit; frame++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frame_count++;
            time += frame_time;

            for (int unit_unit = 0; unit_unit < behaviours.Count; unit_unit++)
            {
                MonoBehaviour behaviour = behaviours[unit_unit];
                if (!behaviour.is_started && behaviour.is_awake && IsLive(behaviour))
                {
                    behaviour.is_started = true;
                    Call(behaviour, "Start");
                }
            }

            while (fixed_clock + fixed_time <= time + 1e-9)
            {
                fixed_clock += fixed_time;
                TurnMotors();
                Broadcast(true, "FixedUpdate");
            }
            Broadcast(true, "Update");

            foreach (Routine routine in routines.ToArray())
            {
                // A disabled script loses its routines here, as an inactive object does; Unity
                // keeps running coroutines on a disabled script and stops them only when the
                // object is deactivated or destroyed.
                if (!IsLive(routine.owner))
                {
                    routines.Remove(routine);
                }
                else if (frame_count >= routine.wake_frame && time + 1e-6 >= routine.wake_time)
                {
                    Step(routine);
                }
            }

            while (destroy_queue.Count > 0)
            {
                Object target = destroy_queue[0];
                destroy_queue.RemoveAt(0);
                DestroyNow(target);
            }

            if (pending_scene != null)
            {
                string scene_name = pending_scene;
                pending_scene = null;
                LoadNow(scene_name);
            }
        }

        /// <summary>Physics is not simulated; a hinge motor that is on turns its body at motor speed.</summary>
        private static void TurnMotors()
        {
            foreach (HingeJoint2D hinge in Object.FindObjectsOfType<HingeJoint2D>())
            {
                Rigidbody2D body = hinge.GetComponent<Rigidbody2D>();
                if (body != null && hinge.enabled && hinge.useMotor)
                {
                    body.angularVelocity = hinge.motor.motorSpeed;
                }
            }
        }

        private static bool IsLive(MonoBehaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>Frame messages go to started scripts; application messages, such as
        /// OnApplicationPause, to every awake one.</summary>
        public static void Broadcast(bool started_only, string method_name, params object[] args)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if ((started_only ? behaviour.is_started : behaviour.is_awake) && IsLive(behaviour))
                {
                    Call(behaviour, method_name, args);
                }
            }
        }

        /// <summary>Finds the message by name, private or inherited, and logs what it throws.</summary>
        internal static void Call(MonoBehaviour behaviour, string method_name, params object[] args)
        {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, method_name), out MethodInfo method))
            {
                for (Type owner = type; owner != null && method == null; owner = owner.BaseType)
                {
                    method = owner.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(info => info.Name == method_name);
                }
                methods[(type, method_name)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException exception)
            {
                Console.Error.WriteLine(type.Name + "." + method_name + ": " + exception.InnerException);
            }
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.is_awake)
            {
                behaviour.is_awake = true;
                Call(behaviour, "Awake");
            }
            if (IsLive(behaviour))
            {
                Call(behaviour, "OnEnable");
            }
        }

        /// <summary>Parent before children; each child is already active when its parent wakes.</summary>
        internal static void Enable(GameObject game_object)
        {
            foreach (MonoBehaviour behaviour in game_object.components.OfType<MonoBehaviour>().ToArray())
            {
                if (game_object.activeInHierarchy)
                {
                    Wake(behaviour);
                }
            }
            foreach (Transform child in game_object.transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    Enable(child.gameObject);
                }
            }
        }

        internal static void Disable(GameObject game_object)
        {
            foreach (MonoBehaviour behaviour in game_object.components.OfType<MonoBehaviour>().ToArray())
            {
                if (behaviour.is_awake && behaviour.enabled)
                {
                    Call(behaviour, "OnDisable");
                }
            }
            foreach (Transform child in game_object.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Disable(child.gameObject);
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        private static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            // Any other yielded value, such as a nested IEnumerator or WaitForEndOfFrame, waits
            // one frame here; Unity runs a yielded IEnumerator as a nested coroutine and waits for
            // it to end.
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.wake_time = wait == null ? 0 : time + wait.seconds;
            routine.wake_frame = frame_count + 1;
        }

        private static void DestroyNow(Object target)
        {
            if (target is GameObject game_object)
            {
                if (game_object.is_destroyed)
                {
                    return;
                }
                if (game_object.activeInHierarchy)
                {
                    Disable(game_object);
                }
                DestroyTree(game_object);
                game_object.transform.parent?.children.Remove(game_object.transform);
            }
            else if (target is Component component && component.gameObject.components.Remove(component) && component is MonoBehaviour behaviour)
            {
                Forget(behaviour);
            }
        }

        /// <summary>A script that woke hears OnDestroy; then it leaves the frame loop.</summary>
        private static void Forget(MonoBehaviour behaviour)
        {
            if (behaviour.is_awake)
            {
                Call(behaviour, "OnDestroy");
            }
            behaviours.Remove(behaviour);
        }

        private static void DestroyTree(GameObject game_object)
        {
            foreach (MonoBehaviour behaviour in game_object.components.OfType<MonoBehaviour>())
            {
                Forget(behaviour);
            }
            game_object.is_destroyed = true;
            objects.Remove(game_object);
            foreach (Transform child in game_object.transform.children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
        }

        internal static void LoadScene(string scene_name)
        {
            pending_scene = scene_name;
        }

        /// <summary>Destroys what is not kept, builds the scene, wakes it, then reports it loaded.</summary>
        private static void LoadNow(string scene_name)
        {
            // Objects are destroyed before the name is looked up, so an unregistered name leaves
            // them gone and throws KeyNotFoundException out of Frame; Unity logs an error and
            // loads nothing.
            foreach (GameObject game_object in objects.Where(game_object => game_object.transform.parent == null && !game_object.is_kept).ToArray())
            {
                DestroyNow(game_object);
            }

            (int index, Action build) scene = scenes[scene_name];
            int first = objects.Count;
            is_building = true;
            try
            {
                scene.build();
            }
            finally
            {
                is_building = false;
            }
            foreach (GameObject game_object in objects.Skip(first).Where(game_object => game_object.transform.parent == null).ToArray())
            {
                if (game_object.activeSelf)
                {
                    Enable(game_object);
                }
            }
            SceneManager.Loaded(new Scene { name = scene_name, buildIndex = scene.index });
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Done at the end of the frame.</summary>
        public static void LoadScene(string scene_name)
        {
            Engine.LoadScene(scene_name);
        }

        internal static void Loaded(Scene scene)
        {
            sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        }

        internal static void Clear()
        {
            sceneLoaded = null;
        }
    }
}
