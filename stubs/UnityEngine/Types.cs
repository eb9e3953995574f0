// A plain stand-in for the Unity engine, which is not rebuilt: values and the components the game reads and sets.
// Nothing here simulates physics or renders: rigidbodies keep the velocity set, and the animator records what it is told.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator *(float d, Vector2 a) => a * d;
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion { }

    public struct LayerMask { }

    public class Animator : Component
    {
        public readonly List<string> triggers = new List<string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// Triggers are kept in order and never consumed, whereas Unity clears a trigger once a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        /// <summary>
        /// A bool that was never set reads false, where Unity also warns that the parameter does
        /// not exist.
        /// </summary>
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider : Component { }

    public class Collider2D : Component { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
