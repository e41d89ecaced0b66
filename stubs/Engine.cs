// Stand-in for the Unity engine's player loop and its small static services (Time, Input, Debug,
// PlayerPrefs, Application, Screen, inspector attributes). Unity does not run here: Engine.Frame is
// the one call that runs one frame, and its caller stands for the device's look input.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject target, float at)> destroys = new List<(GameObject, float)>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame_count;
        internal static string scene_to_load;

        /// <summary>
        /// Runs one frame: Start where due, trigger contacts, Update, Invoke, coroutines, legacy clips,
        /// then Destroy and a scene load asked for during the frame.
        /// </summary>
        public static void Frame(float delta_time, float look_x = 0f, float look_y = 0f)
        {
            frame_count++;
            Time.deltaTime = delta_time;
            Time.time += delta_time;
            Input.axes["Mouse X"] = look_x;
            Input.axes["Mouse Y"] = look_y;

            List<MonoBehaviour> behaviours = live<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    call(behaviour, "Start", null, false);
                }
            }
            Physics.check_triggers();
            // Unlike Unity's loop, no FixedUpdate or LateUpdate pass runs; only Start and Update
            // are called on behaviours.
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    call(behaviour, "Update", null, false);
                }
            }
            foreach ((MonoBehaviour owner, string method, float at) invoke in invokes.ToArray())
            {
                if (invoke.at <= Time.time)
                {
                    invokes.Remove(invoke);
                    if (!invoke.owner.gameObject.destroyed)
                    {
                        call(invoke.owner, invoke.method, null, false);
                    }
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.owner.gameObject.destroyed && coroutine.yielded_in_frame < frame_count && coroutine.resume_at <= Time.time)
                {
                    coroutine.step();
                }
            }
            coroutines.RemoveAll(c => c.done || c.owner.gameObject.destroyed);
            foreach (Animation animation in live<Animation>())
            {
                animation.advance(delta_time);
            }
            foreach ((GameObject target, float at) destroy in destroys.ToArray())
            {
                if (destroy.at <= Time.time)
                {
                    destroys.Remove(destroy);
                    remove_tree(destroy.target);
                }
            }
            if (scene_to_load != null)
            {
                string scene_name = scene_to_load;
                Clear();
                SceneManager.loaded(scene_name);
            }
        }

        /// <summary>
        /// Empties the scene, as a scene load does.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject game_object in objects.ToArray())
            {
                game_object.destroyed = true;
            }
            objects.Clear();
            destroys.Clear();
            invokes.Clear();
            coroutines.Clear();
            Physics.touching.Clear();
            scene_to_load = null;
        }

        static void remove_tree(GameObject target)
        {
            target.destroyed = true;
            objects.Remove(target);
            target.transform.parent = null;
            foreach (Transform child in target.transform.children.ToArray())
            {
                remove_tree(child.gameObject);
            }
        }

        /// <summary>
        /// The components of that type on active objects.
        /// </summary>
        internal static List<Component> live(Type type)
        {
            List<Component> found = new List<Component>();
            foreach (GameObject game_object in objects.ToArray())
            {
                if (game_object.activeInHierarchy)
                {
                    found.AddRange(game_object.components.FindAll(type.IsInstanceOfType));
                }
            }
            return found;
        }

        internal static List<T> live<T>() => live(typeof(T)).ConvertAll(component => (T)(object)component);

        /// <summary>
        /// The behaviour's method of that name, of any visibility, taking nothing or (when a value
        /// may be passed) one parameter that accepts it.
        /// </summary>
        internal static MethodInfo method(MonoBehaviour behaviour, string name, object value, bool with_value)
        {
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (MethodInfo found in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (found.Name != name)
                    {
                        continue;
                    }
                    ParameterInfo[] parameters = found.GetParameters();
                    if (parameters.Length == 0 || (with_value && parameters.Length == 1 &&
                        (value == null ? !parameters[0].ParameterType.IsValueType : parameters[0].ParameterType.IsInstanceOfType(value))))
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Calls the method if the behaviour has one; an exception inside it reaches the caller.
        /// </summary>
        internal static bool call(MonoBehaviour behaviour, string name, object value, bool with_value)
        {
            MethodInfo found = method(behaviour, name, value, with_value);
            if (found == null)
            {
                return false;
            }
            try
            {
                found.Invoke(behaviour, found.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                // The exception is rethrown to the caller, so one failing Start or Update stops
                // the whole frame, unlike Unity, which logs it and goes on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        /// <summary>
        /// Points a copied behaviour's references to the original's objects at their copies.
        /// </summary>
        internal static void remap(MonoBehaviour copy, Dictionary<Object, Object> copies)
        {
            for (Type type = copy.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(copy);
                    if (value is Object original && copies.TryGetValue(original, out Object made))
                    {
                        field.SetValue(copy, made);
                    }
                    else if (value is Object[] array)
                    {
                        Object[] mapped = (Object[])array.Clone();
                        for (int i = 0; i < mapped.Length; i++)
                        {
                            if (mapped[i] != null && copies.TryGetValue(mapped[i], out Object element))
                            {
                                mapped[i] = element;
                            }
                        }
                        field.SetValue(copy, mapped);
                    }
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// An unknown axis gives 0 here, unlike Unity, which throws an ArgumentException for an
        /// axis not set up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>
    /// Stored values kept for the process; each key keeps the type it was last set with, and a get of
    /// another type gives the default.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object value) && value is int typed ? typed : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object value) && value is float typed ? typed : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object value) && value is string typed ? typed : defaultValue;
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Only raises quitting and the process goes on, unlike Unity's Quit in a player build,
        /// which closes the application.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Screen
    {
        /// <summary>
        /// These only store values, unlike Unity, where setting them changes the device's sleep
        /// timeout and screen orientation.
        /// </summary>
        public static int sleepTimeout { get; set; }
        public static ScreenOrientation orientation { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum ScreenOrientation
    {
        Portrait,
        LandscapeLeft
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
