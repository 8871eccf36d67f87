// A stand-in for Unity's engine, not the engine: its loop, a plain physics step and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void Run(int frames)
        {
            for (int frame = 0; frame < frames; frame++)
            {
                Time.time += Time.fixedDeltaTime;
                foreach (MonoBehaviour behaviour in Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => !b.started).ToList())
                {
                    behaviour.started = true;
                    Call(behaviour, "Start", null);
                }
                // FixedUpdate runs exactly once per frame here, whereas Unity may run it zero or
                // several times in a frame.
                SendAll("FixedUpdate");
                Physics();
                SendAll("Update");
                foreach (Coroutine coroutine in coroutines.Where(c => c.resume < Time.time).ToList())
                {
                    Step(coroutine);
                }
                objects.RemoveAll(destroyed.Contains);
                destroyed.Clear();
                SceneManager.Load();
                coroutines.RemoveAll(c => !objects.Contains(c.owner.gameObject));
                Input.down.Clear();
            }
        }

        internal static void Step(Coroutine coroutine)
        {
            if (coroutine.routine.MoveNext())
            {
                coroutine.resume = Time.time + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            }
            else
            {
                coroutines.Remove(coroutine);
            }
        }

        static IEnumerable<GameObject> Active() => objects.Where(o => o.activeSelf);

        static void Physics()
        {
            foreach (Rigidbody2D body in Active().Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.velocity.y -= 9.81f * body.gravityScale * Time.fixedDeltaTime;
                body.transform.position += body.velocity * Time.fixedDeltaTime;
                // Bodies are stopped at y 0 by this check alone, with no collider needed, unlike
                // Unity's physics.
                if (body.transform.position.y < 0)
                {
                    body.transform.position.y = 0;
                    body.velocity.y = 0;
                }
            }
            List<Collider2D> colliders = Active().Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Vector2 gap = colliders[i].transform.position - colliders[j].transform.position;
                    Vector2 reach = (colliders[i].size + colliders[j].size) * 0.5f;
                    // Overlap is an axis-aligned box test; solid colliders are reported but never
                    // pushed apart, unlike in Unity.
                    if (Math.Abs(gap.x) < reach.x && Math.Abs(gap.y) < reach.y)
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now.Except(touching))
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a.gameObject, "OnTriggerEnter2D", b);
                    Send(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                    Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
                }
            }
            // Only trigger pairs get an exit message; Unity also sends OnCollisionExit2D for solid
            // pairs.
            foreach ((Collider2D a, Collider2D b) in touching.Except(now).Where(p => p.Item1.isTrigger || p.Item2.isTrigger))
            {
                Send(a.gameObject, "OnTriggerExit2D", b);
                Send(b.gameObject, "OnTriggerExit2D", a);
            }
            touching = now;
        }

        static void SendAll(string message)
        {
            foreach (GameObject target in objects.ToList())
            {
                Send(target, message, null);
            }
        }

        static void Send(GameObject target, string message, object argument)
        {
            if (target.activeSelf && objects.Contains(target))
            {
                foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
                {
                    Call(behaviour, message, argument);
                }
            }
        }

        static void Call(MonoBehaviour behaviour, string message, object argument)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, argument == null ? null : new[] { argument });
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static readonly List<Action> builders = new List<Action>();
        static int? loading;
        static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex) => loading = sceneBuildIndex;

        internal static void Load()
        {
            if (loading is int index)
            {
                loading = null;
                active.buildIndex = index;
                Engine.objects.Clear();
                builders[index]();
            }
        }
    }
}
