// Unity の代用品（スタンドイン）: フレームループと、トリガーだけの物理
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
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static float time;

        // 1フレーム: Start, 物理, Update, コルーチン, LateUpdate, Destroy, シーン切り替え
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            Physics();
            foreach (var behaviour in Behaviours()) Send(behaviour, "Update");
            foreach (var coroutine in coroutines.Where(c => c.due <= time).ToList())
            {
                coroutines.Remove(coroutine);
                // Resumes as long as the GameObject is still listed, even when it is inactive or
                // the behaviour was destroyed; Unity stops a coroutine in both cases.
                if (objects.Contains(coroutine.owner.gameObject)) Resume(coroutine.owner, coroutine.routine);
            }
            foreach (var behaviour in Behaviours()) Send(behaviour, "LateUpdate");
            foreach (var destroy in destroys.Where(d => d.due <= time).ToList())
            {
                destroys.Remove(destroy);
                if (destroy.obj is GameObject gameObject) objects.Remove(gameObject);
                else if (destroy.obj is Component component) component.gameObject.components.Remove(component);
            }
            if (SceneManager.next != null)
            {
                objects.Clear();
                destroys.Clear();
                coroutines.Clear();
                touching.Clear();
                SceneManager.Change();
            }
            Input.buttons.Clear();
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal static object Call(MonoBehaviour behaviour, string message, params object[] args) =>
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);

        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            if (behaviour.started && behaviour.gameObject.activeSelf) Call(behaviour, message, args);
        }

        static List<MonoBehaviour> Behaviours() => objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

        // Rigidbody を動かし、重なり始めと終わりを OnTriggerEnter / OnTriggerExit で伝える
        static void Physics()
        {
            var active = objects.Where(o => o.activeSelf).ToList();
            // Bodies move by velocity alone, without the gravity a Unity Rigidbody applies by
            // default.
            foreach (var body in active.SelectMany(o => o.GetComponents<Rigidbody>())) body.position += body.velocity * Time.deltaTime;
            var colliders = active.SelectMany(o => o.GetComponents<Collider>()).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Any two overlapping active boxes trigger, with rotation ignored; Unity sends
                    // trigger messages only when one collider is a trigger and one of them has a
                    // Rigidbody.
                    if (Overlap(colliders[i], colliders[j])) now.Add((colliders[i], colliders[j]));
                }
            }
            foreach (var pair in now.Except(touching).ToList()) Trigger(pair, "OnTriggerEnter");
            foreach (var pair in touching.Except(now).Where(p => colliders.Contains(p.Item1) && colliders.Contains(p.Item2)).ToList()) Trigger(pair, "OnTriggerExit");
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) * 0.5f;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }

        static void Trigger((Collider a, Collider b) pair, string message)
        {
            foreach (var behaviour in pair.a.gameObject.GetComponents<MonoBehaviour>()) Send(behaviour, message, pair.b);
            foreach (var behaviour in pair.b.gameObject.GetComponents<MonoBehaviour>()) Send(behaviour, message, pair.a);
        }
    }
}
