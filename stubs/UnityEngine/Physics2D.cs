// Stand-in for the Unity engine's 2D physics: spinning bodies (Rigidbody2D) and the trigger colliders
// they carry round past the other colliders (OnTriggerEnter2D).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public sealed class Rigidbody2D : Component
    {
        public float angularVelocity;        // degrees per second
        public float angularDrag = 0.05f;
        public float inertia = 1f;
        public float rotation;               // degrees
        [NonSerialized] internal float torque;
        [NonSerialized] internal bool sleeping;

        // Wakes the body; the torque acts during the next physics step.
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Force) this.torque += torque;
            else angularVelocity += torque / (inertia > 0f ? inertia : 1f) * Mathf.Rad2Deg;
            sleeping = false;
        }
        public bool IsSleeping() => sleeping;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody
        {
            get { for (Transform t = transform; t != null; t = t.parentT) foreach (Component c in t.go.comps) if (c is Rigidbody2D rb) return rb; return null; }
        }
    }
    public class PolygonCollider2D : Collider2D { }
    public class BoxCollider2D : Collider2D { }

    public static class Physics2D
    {
        // Below this angular speed (degrees per second) a body falls asleep, as Unity's default tolerance.
        public static float angularSleepTolerance = 2f;

        // Each step turns every awake body: angularVelocity += torque / inertia * dt (in degrees), then
        // angularVelocity *= 1 / (1 + dt * angularDrag), rotation += angularVelocity * dt.
        internal static void Step(float dt)
        {
            if (dt <= 0f) return;
            var bodies = new List<Rigidbody2D>();
            foreach (GameObject g in Player.SceneObjects())
                if (g.ActiveInHierarchy) foreach (Component c in g.comps) if (c is Rigidbody2D rb && !rb.destroyed) bodies.Add(rb);
            foreach (Rigidbody2D rb in bodies)
            {
                if (rb.destroyed || (rb.sleeping && rb.torque == 0f)) continue;
                rb.angularVelocity += rb.torque / (rb.inertia > 0f ? rb.inertia : 1f) * dt * Mathf.Rad2Deg;
                rb.torque = 0f;
                rb.angularVelocity *= 1f / (1f + dt * rb.angularDrag);
                float from = rb.rotation;
                rb.rotation += rb.angularVelocity * dt;
                rb.go.tr.localRotation = Quaternion.Euler(0f, 0f, rb.rotation);
                if (rb.rotation != from) PassTriggers(rb, from, rb.rotation);
                if (Math.Abs(rb.angularVelocity) < angularSleepTolerance) { rb.sleeping = true; rb.angularVelocity = 0f; }
            }
        }

        // The active trigger colliders below the body sit evenly round it in hierarchy order (the
        // first at the top when rotation is 0). Each time one passes the top, OnTriggerEnter2D(it)
        // goes to the behaviours on every other enabled collider that is not a trigger.
        static void PassTriggers(Rigidbody2D rb, float from, float to)
        {
            var triggers = new List<Collider2D>();
            foreach (GameObject g in Player.Subtree(rb.go))
                if (g != rb.go && g.ActiveInHierarchy)
                    foreach (Component c in g.comps) if (c is Collider2D col && col.isTrigger && col.enabled && !col.destroyed) triggers.Add(col);
            if (triggers.Count == 0) return;
            var passes = new List<(double t, Collider2D col)>();
            for (int i = 0; i < triggers.Count; i++)
            {
                double off = 360.0 * i / triggers.Count, a0 = from + off, a1 = to + off;
                long k0 = (long)Math.Floor(a0 / 360.0), k1 = (long)Math.Floor(a1 / 360.0);
                for (long k = Math.Min(k0, k1) + 1; k <= Math.Max(k0, k1); k++)
                    passes.Add(((k * 360.0 - a0) / (a1 - a0), triggers[i]));
            }
            passes.Sort((x, y) => x.t.CompareTo(y.t));
            foreach (var (_, trigger) in passes)
                foreach (GameObject g in new List<GameObject>(Player.SceneObjects()))
                {
                    if (!g.ActiveInHierarchy) continue;
                    foreach (Component c in g.comps.ToArray())
                    {
                        if (!(c is Collider2D other) || other == trigger || other.isTrigger || !other.enabled || other.destroyed) continue;
                        foreach (Component b in g.comps.ToArray())
                            if (b is MonoBehaviour mb && mb.awoken && !mb.destroyed) Player.CallMessage(mb, "OnTriggerEnter2D", trigger);
                    }
                }
        }
    }
}
