// Stand-in for UnityEngine's object model (Object, GameObject, Component, Transform, MonoBehaviour):
// Unity does not run here. It keeps the engine's order (Awake when first active, OnEnable on each
// activation, Start before the first Update), SendMessage, Instantiate and Destroy; Engine.cs runs
// the frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; } = "";

        /// <summary>
        /// Copies the object, its components and children, pointing references inside the copy at the
        /// copy, and returns it active.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = copy_tree(original, null, position - original.transform.position, copies);
            foreach (Object made in copies.Values)
            {
                if (made is MonoBehaviour behaviour)
                {
                    Engine.remap(behaviour, copies);
                }
            }
            // Only the root takes this rotation here; children keep their copied rotations and
            // unrotated offsets, unlike Unity, which turns the whole hierarchy.
            copy.transform.rotation = rotation;
            // The copy comes out active even when the original was inactive, unlike Unity, where
            // the clone keeps the original's active state.
            copy.SetActive(true);
            return copy;
        }

        static GameObject copy_tree(GameObject original, Transform parent, Vector3 offset, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            copy.active_self = parent != null && original.activeSelf;
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position + offset;
            copy.transform.rotation = original.transform.rotation;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                if (!(component is Transform))
                {
                    Component made = component.copy();
                    copy.attach(made);
                    copies[component] = made;
                }
            }
            foreach (Transform child in original.transform.children)
            {
                copy_tree(child.gameObject, copy.transform, offset, copies);
            }
            return copy;
        }

        /// <summary>
        /// Removes a GameObject after t seconds, at the end of that frame.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            // Anything other than a GameObject, such as a component, is ignored in this stub,
            // unlike Unity, which destroys it.
            if (obj is GameObject game_object)
            {
                Engine.destroys.Add((game_object, Time.time + t));
            }
        }

        /// <summary>
        /// The components of that type on active objects, in an array created of that type.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Component> found = Engine.live(type);
            Array typed = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
            {
                typed.SetValue(found[i], i);
            }
            return (Object[])typed;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active_self = true;
        internal bool destroyed;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            attach(transform);
            Engine.objects.Add(this);
        }

        internal void attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public bool activeSelf => active_self;

        public bool activeInHierarchy => active_self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating calls no OnDisable here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was_active = activeInHierarchy;
            active_self = value;
            if (!was_active && activeInHierarchy)
            {
                wake_tree();
            }
        }

        void wake_tree()
        {
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour && activeInHierarchy)
                {
                    behaviour.wake();
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    child.gameObject.wake_tree();
                }
            }
        }

        /// <summary>
        /// On an inactive object, Awake waits until the object is activated.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            attach(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                behaviour.wake();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform at = transform; at != null; at = at.parent)
            {
                T found = at.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        /// <summary>
        /// Calls every component's method of that name that takes no parameter or this value.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour && Engine.call(behaviour, methodName, value, true))
                {
                    received = true;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);

        internal virtual Component copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain world position: moving a transform leaves its children where they are, unlike
        /// Unity, where they follow the parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parent_transform;

        public Transform parent
        {
            get => parent_transform;
            set
            {
                parent_transform?.children.Remove(this);
                parent_transform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// The direction the rotation faces, the inverse of Quaternion.LookRotation.
        /// </summary>
        public Vector3 forward
        {
            get
            {
                double pitch = rotation.eulerAngles.x * Math.PI / 180.0;
                double yaw = rotation.eulerAngles.y * Math.PI / 180.0;
                return new Vector3((float)(Math.Cos(pitch) * Math.Sin(yaw)), (float)-Math.Sin(pitch), (float)(Math.Cos(pitch) * Math.Cos(yaw)));
            }
        }

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.magnitude > 0f)
            {
                rotation = Quaternion.LookRotation(direction);
            }
        }

        /// <summary>
        /// Adds to the stored Euler angles instead of composing a rotation in local space, as
        /// Unity's Rotate does.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = Quaternion.Euler(rotation.eulerAngles.x + xAngle, rotation.eulerAngles.y + yAngle, rotation.eulerAngles.z + zAngle);
        }

        /// <summary>
        /// A direct child by name, or null.
        /// </summary>
        public Transform Find(string name) => children.Find(child => child.gameObject.name == name);
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        internal void wake()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.call(this, "Awake", null, false);
            }
            Engine.call(this, "OnEnable", null, false);
        }

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.method(this, methodName, null, false).Invoke(this, null));
        }

        /// <summary>
        /// Runs the routine up to its first yield now; the engine resumes it on later frames.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.step();
            return coroutine;
        }

        internal override Component copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.copy();
            copy.awoken = false;
            copy.started = false;
            return copy;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resume_at;
        internal int yielded_in_frame;
        internal bool done;

        internal void step()
        {
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            yielded_in_frame = Engine.frame_count;
            // Only WaitForSeconds delays the resume here; a yielded Coroutine is not waited on,
            // unlike Unity, which waits for it to finish.
            resume_at = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time;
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
