// Part of the engine stand-in (not the engine's code): the nav agent, cameras, materials and sound,
// written from what src/ calls. Sound is printed, not played.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
    }

    public class Material : Object
    {
        internal static readonly List<Material> all = new List<Material>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color color = Color.white;
        public Texture mainTexture;

        public Material(string name)
        {
            this.name = name;
            all.Add(this);
        }

        public void SetColor(string name, Color value) => colors[name] = value;

        internal string Describe()
        {
            var sb = new StringBuilder($"{name} {color}");
            foreach (var kv in colors) sb.Append($" {kv.Key}={kv.Value}");
            if (mainTexture != null) sb.Append(" texture " + mainTexture.name);
            return sb.ToString();
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// volume is never read, so PlayOneShot prints the same line at any volume, unlike Unity,
        /// which plays the clip scaled by it.
        /// </summary>
        public float volume = 1f;

        /// <summary>Prints "sound: CLIP".</summary>
        public void PlayOneShot(AudioClip clip) => Engine.Output.WriteLine("sound: " + (clip == null ? "none" : clip.name));
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public static class QualitySettings
    {
        internal static int level;
        /// <summary>
        /// Only stores the index; no settings change, unlike Unity, which applies that quality
        /// level.
        /// </summary>
        public static void SetQualityLevel(int index) => level = index;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }

    /// <summary>Walks its object straight toward the destination on the floor, facing that way.</summary>
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        public float speed = 3.5f;
        public Vector3 desiredVelocity { get; private set; }

        public float remainingDistance
        {
            get
            {
                Vector3 to = destination - transform.position;
                to.y = 0f;
                return to.magnitude;
            }
        }

        /// <summary>A straight path: from here to the target.</summary>
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            path.corners = new[] { transform.position, targetPosition };
            return true;
        }

        internal void Step(float dt)
        {
            Vector3 to = destination - transform.position;
            to.y = 0f;
            float distance = to.magnitude;
            if (distance < 0.05f)
            {
                desiredVelocity = Vector3.zero;
                return;
            }
            Vector3 dir = to / distance;
            desiredVelocity = dir * speed;
            transform.position += dir * System.Math.Min(distance, speed * dt);
            // The agent turns at once to face the way it walks, where Unity's agent turns at its
            // angularSpeed.
            transform.forward = dir;
        }
    }
}
