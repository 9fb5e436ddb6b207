// Stand-in for Unity's built-in components that the scripts touch: renderers, colliders, 2D rigidbody and Animator.
// Rendering is plain (nothing is drawn); physics is plain (boxes, triggers, a kept velocity); clips are placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Bounds bounds;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class BoxCollider : Component
    {
        public bool enabled = true;
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody2D : Component
    {
        public Vector3 velocity;

        // A force over one physics step (0.02 s) on a body of mass 1; the body keeps the velocity it gets.
        public void AddForce(Vector3 force)
        {
            velocity += force * 0.02f;
        }
    }

    // The clips are missing: a placeholder clip is the list of (time, method) events that the host gives a prefab,
    // sent to its object as the clock passes them, from the moment the Animator is enabled.
    public class Animator : Behaviour
    {
        public List<(float time, string method)> clipEvents = new List<(float time, string method)>();
        public Dictionary<string, int> integers = new Dictionary<string, int>();
        float clock;
        int next;

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        void OnEnable()
        {
            clock = 0f;
            next = 0;
        }

        void Update()
        {
            clock += Time.deltaTime;
            while (next < clipEvents.Count && clipEvents[next].time <= clock)
            {
                gameObject.SendMessage(clipEvents[next++].method);
            }
        }
    }
}
