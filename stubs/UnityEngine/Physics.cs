// Stand-in for Unity's physics: Rigidbody, BoxCollider, collisions, rays and the physics step.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 velocity;
    }

    public class Collider : Component
    {
    }

    /// <summary>An axis-aligned box of the given size, centred on the transform's position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    /// <summary>What OnCollisionEnter receives.</summary>
    public class Collision
    {
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            direction.Normalize();
            this.direction = direction;
        }
    }

    /// <summary>
    /// Only point and collider are filled, unlike Unity's RaycastHit, which also gives distance,
    /// normal and more.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        /// <summary>The nearest collider of the scene that the ray meets ahead of its origin.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (BoxCollider box in SceneManager.Live<BoxCollider>())
            {
                float enter = float.MinValue, exit = float.MaxValue;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis);
                    float centre = Axis(box.transform.position, axis), half = Axis(box.size, axis) / 2;
                    float a = (centre - half - o) / d, b = (centre + half - o) / d;
                    if (d == 0 && Math.Abs(o - centre) > half)
                    {
                        exit = float.MinValue;
                    }
                    else if (d != 0)
                    {
                        enter = Math.Max(enter, Math.Min(a, b));
                        exit = Math.Min(exit, Math.Max(a, b));
                    }
                }
                if (ray.direction.magnitude > 0 && enter >= 0 && enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hit.point = ray.origin + ray.direction * enter;
                    hit.collider = box;
                }
            }
            return hit.collider != null;
        }

        static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        /// <summary>Gravity and velocity move every Rigidbody; colliders that start to overlap get OnCollisionEnter.</summary>
        internal static void Step()
        {
            foreach (Rigidbody body in SceneManager.Live<Rigidbody>())
            {
                if (body.useGravity)
                {
                    body.velocity += gravity * Time.deltaTime;
                }
                // Bodies move with no collision response, so they pass through colliders, unlike
                // Unity, which pushes them apart.
                body.transform.position += body.velocity * Time.deltaTime;
            }
            List<BoxCollider> boxes = SceneManager.Live<BoxCollider>().ToList();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    (BoxCollider, BoxCollider) pair = (boxes[i], boxes[j]);
                    bool overlap = Enumerable.Range(0, 3).All(axis =>
                        Math.Abs(Axis(boxes[i].transform.position, axis) - Axis(boxes[j].transform.position, axis))
                        < (Axis(boxes[i].size, axis) + Axis(boxes[j].size, axis)) / 2);
                    bool withBody = boxes[i].GetComponent<Rigidbody>() != null || boxes[j].GetComponent<Rigidbody>() != null;
                    if (!overlap || !withBody)
                    {
                        touching.Remove(pair);
                    }
                    else if (touching.Add(pair))
                    {
                        foreach (Component c in boxes[i].gameObject.components.Concat(boxes[j].gameObject.components).ToList())
                        {
                            SceneManager.Send(c, "OnCollisionEnter", new Collision());
                        }
                    }
                }
            }
        }
    }
}
