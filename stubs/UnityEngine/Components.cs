// Stand-in for the Unity engine, not the engine itself: the camera's orthographic math, and
// physics, sound, animation and particle components that only hold their state. Physics simulates
// nothing: the host plays its part.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An orthographic camera looking along +z at a fixed 1280 x 720 screen.</summary>
    public class Camera : Behaviour
    {
        public const float width = 1280, height = 720;
        public float orthographicSize = 5;

        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        float halfWidth => orthographicSize * width / height;

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / (2 * halfWidth) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2 * halfWidth, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / width, s.y / height, s.z));
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public bool isKinematic;
        public float angularDrag = 0.05f;
        /// <summary>
        /// Velocity changes at once here; in Unity AddForce only takes effect at the next physics
        /// step, and nothing here ever moves the body.
        /// </summary>
        public void AddForce(Vector2 force) => velocity = velocity + force / mass * Time.fixedDeltaTime;
    }

    public class Collider2D : Behaviour { }

    public class PhysicsMaterial2D : Object
    {
        public float bounciness;
    }

    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }
        /// <summary>The other object of the contact.</summary>
        public GameObject gameObject { get; }
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
        public float maxMotorTorque;
    }

    public class Joint2D : Behaviour
    {
        public bool useMotor;
        public JointMotor2D motor;
    }

    public class HingeJoint2D : Joint2D { }

    public class WheelJoint2D : Joint2D { }

    public class ConstantForce2D : Behaviour
    {
        public Vector2 force;
        public Vector2 relativeForce;
        public float torque;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play only sets isPlaying, which stays true until Stop; Unity's turns false when a
        /// non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission;
        public float emissionRate;
        public float gravityModifier;
    }

    public class Renderer : Component { }

    public class Sprite : Object { }
}
