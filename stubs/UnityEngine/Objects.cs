// Stand-in for the Unity engine (not the engine itself): objects, components and transforms without
// rotation, only what the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A GameObject leaves the scene with its children; a component leaves its object.
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                while (go.transform.childCount > 0)
                {
                    Destroy(go.transform.GetChild(0).gameObject);
                }
                go.transform.SetParent(null);
                Engine.objects.Remove(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        internal bool active => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.active);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Deactivating stops the object's coroutines; activating it again sends OnEnable to its started behaviours.
        public void SetActive(bool value)
        {
            bool enabling = value && !activeSelf;
            activeSelf = value;
            Engine.routines.RemoveAll(r => !value && r.owner.gameObject == this);
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().Where(b => enabling && b.started && b.enabled).ToList())
            {
                Engine.Send(behaviour, "OnEnable");
            }
        }

        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.active && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>() => GetComponent<T>() != null || transform.parent == null ? GetComponent<T>() : transform.parent.GetComponentInParent<T>();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 forward = new Vector3(0, 0, 1);
        public Transform parent { get; private set; }
        readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only a direct child's exact name matches here. Unity's Find also takes slash-separated
        /// paths.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
        public void LookAt(Transform target) => forward = (target.position - position).normalized;

        // The world position is kept.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
        public static void print(object message) => Debug.Log(message);
    }

    // The stand-in's own box, center being its offset from the object's position.
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal bool Holds(Vector3 point, Vector3 margin)
        {
            Vector3 offset = point - (transform.position + center);
            return Enumerable.Range(0, 3).All(i => System.Math.Abs(offset[i]) < size[i] / 2 + margin[i]);
        }

        internal bool Overlaps(Collider other) => Holds(other.transform.position + other.center, other.size * 0.5f);
    }

    public enum RigidbodyConstraints
    {
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints constraints;
    }

    public class CanvasGroup : Component
    {
        /// <summary>
        /// Starts at 0 here, while Unity's CanvasGroup starts at alpha 1.
        /// </summary>
        public float alpha;
        public bool interactable, blocksRaycasts;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
