// Stand-in for the Unity engine's player loop and physics (not the engine itself). A frame (1/50 s) sends
// trigger enter and exit, OnEnable and Start to new behaviours, Update, then resumes due coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, int wake)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int frame;

        public static void Clear()
        {
            objects.ToList().ForEach(Object.Destroy);
            routines.Clear();
            touching.Clear();
            Debug.Logged.Clear();
            Application.platform = RuntimePlatform.LinuxPlayer;
        }

        public static void Play(float seconds)
        {
            for (int i = 0; i < System.Math.Round(seconds / Time.deltaTime); i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frame++;
            List<Collider> boxes = Boxes().ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>(
                from i in Enumerable.Range(0, boxes.Count)
                from b in boxes.Skip(i + 1)
                let a = boxes[i]
                where a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && a.Overlaps(b)
                select (a, b));
            // Trigger messages need no Rigidbody here. Unity sends them only when one of the two
            // colliders has a Rigidbody.
            now.Except(touching).ToList().ForEach(p => Contact(p.Item1, p.Item2, "OnTriggerEnter"));
            touching.Except(now).ToList().ForEach(p => Contact(p.Item1, p.Item2, "OnTriggerExit"));
            touching = now;
            // New behaviours get OnEnable and Start together on the next Frame. Unity instead
            // sends OnEnable as soon as an active component is added.
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                Send(behaviour, "OnEnable");
                Send(behaviour, "Start");
            }
            Behaviours().ToList().ForEach(b => Send(b, "Update"));
            foreach (var r in routines.Where(r => r.wake <= frame).ToList())
            {
                if (routines.Remove(r) && r.owner.gameObject.active)
                {
                    Resume(r.owner, r.routine);
                }
            }
        }

        internal static IEnumerable<Collider> Boxes() => objects.Where(o => o.active).SelectMany(o => o.components.OfType<Collider>());
        static IEnumerable<MonoBehaviour> Behaviours() => objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled);

        // Each side's object and its parents hear of the other box, while both are in the scene.
        static void Contact(Collider a, Collider b, string message)
        {
            foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
            {
                for (Transform t = self.transform; t != null; t = t.parent)
                {
                    foreach (MonoBehaviour behaviour in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                    {
                        if (a.gameObject.active && b.gameObject.active)
                        {
                            Send(behaviour, message, other);
                        }
                    }
                }
            }
        }

        // Messages are found by name, private ones too.
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            if (behaviour != null && behaviour.gameObject.active)
            {
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
            }
        }

        // Runs a coroutine on to its next wait.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float seconds = (routine.Current as WaitForSeconds)?.seconds ?? 0;
                // A null yield waits one frame. A WaitForSeconds is rounded to whole 0.02 s
                // frames, so 0.1 s waits 5.
                routines.Add((owner, routine, frame + System.Math.Max(1, (int)System.Math.Round(seconds / Time.deltaTime))));
            }
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest box the ray meets, in steps of 1/100, boxes that hold its origin aside.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            List<Collider> boxes = Engine.Boxes().Where(b => !b.Holds(origin, new Vector3())).ToList();
            hit = new RaycastHit();
            direction = direction.normalized;
            for (float d = 0; d <= maxDistance && hit.collider == null; d += 0.01f)
            {
                hit.collider = boxes.FirstOrDefault(b => b.Holds(origin + direction * d, new Vector3()));
            }
            return hit.collider != null;
        }
    }
}
