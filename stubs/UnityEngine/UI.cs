// Stand-in for the Unity engine's UI: graphics, text, buttons with their click event, a scroll
// view and a dropdown.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            this.listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            this.listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in this.listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();

        // A clone gets its own click event: listeners added at run time are not copied.
        internal override Component Copy()
        {
            var copy = (Button)base.Copy();
            copy.onClick = new Events.UnityEvent();
            return copy;
        }
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition = 1f;
    }

    public class Dropdown : Behaviour
    {
        /// <summary>
        /// This is a plain field in this stub, so setting it neither clamps to the option count nor
        /// raises a change event as Unity's Dropdown.value does.
        /// </summary>
        public int value;
    }
}

namespace UnityEngine.AI
{
    // Moves in a straight line toward its destination at speed, each frame.
    public class NavMeshAgent : Behaviour
    {
        private Vector3? destination;

        public float speed = 3.5f;
        public float stoppingDistance;
        public bool pathPending { get; private set; }

        public float remainingDistance
        {
            get { return this.destination.HasValue ? Vector3.Distance(this.transform.position, this.destination.Value) : 0f; }
        }

        /// <summary>
        /// This always succeeds in this stub, while Unity returns false when the agent cannot path,
        /// for example when it is off the NavMesh.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            this.destination = target;
            this.pathPending = true;
            return true;
        }

        public bool Warp(Vector3 position)
        {
            this.transform.position = position;
            this.destination = null;
            return true;
        }

        private void Update()
        {
            this.pathPending = false;
            if (!this.destination.HasValue || this.remainingDistance <= this.stoppingDistance)
            {
                return;
            }
            Vector3 toTarget = this.destination.Value - this.transform.position;
            float step = Mathf.Min(this.speed * Time.deltaTime, toTarget.magnitude - this.stoppingDistance);
            this.transform.position += toTarget.normalized * step;
        }
    }
}
