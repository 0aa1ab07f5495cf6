// Stand-in for Unity's physics components (Rigidbody, colliders, physic material, Collision): plain data;
// StandIn.Engine.Physics moves the bodies and sends the contact messages, colliders tested as axis-aligned boxes.
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1 }

    public enum CollisionDetectionMode { Discrete = 0, Continuous = 1 }

    public class PhysicMaterial : Object
    {
        public float bounciness;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public bool isKinematic;
        public float mass = 1;
        public CollisionDetectionMode collisionDetectionMode;

        public Quaternion rotation
        {
            get => transform.rotation;
            set => transform.rotation = value;
        }

        /// <summary>
        /// Adds to velocity even when isKinematic is set; in Unity, forces have no effect on a
        /// kinematic body.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += force / mass * (mode == ForceMode.Force ? Time.fixedDeltaTime : 1);
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        public PhysicMaterial material = new PhysicMaterial();

        internal abstract void Bounds(out Vector3 min, out Vector3 max);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.position + center;
            min = c - size / 2;
            max = c + size / 2;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        /// <summary>
        /// Takes no center offset and ignores the transform's scale, both of which Unity applies to
        /// a sphere collider.
        /// </summary>
        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 r = Vector3.one * radius;
            min = transform.position - r;
            max = transform.position + r;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform;
        public Collider collider;
    }
}
