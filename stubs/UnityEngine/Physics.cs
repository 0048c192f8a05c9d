// Stand-in for the Unity engine (UnityEngine): bodies, colliders and a plain vehicle step in place of PhysX.
// Not Unity; no gravity and no contacts: the host reports triggers and collisions.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Stores body and collider settings for scripts, and in place of PhysX, Physics.Step moves
    /// each non-kinematic body on its own. Wheel torques from active child objects push and brake
    /// the body along its heading, the mean of the non-zero steer angles turns it, and sideways
    /// speed fades. There is no gravity.
    /// </summary>
    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public Vector3 centerOfMass;
        private bool kinematic;

        /// <summary>
        /// A kinematic body is moved by its transform alone, so it loses its velocity.
        /// </summary>
        public bool isKinematic
        {
            get { return kinematic; }
            set
            {
                kinematic = value;
                if (value)
                {
                    velocity = Vector3.zero;
                    angularVelocity = Vector3.zero;
                }
            }
        }

        public void WakeUp()
        {
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class Collision
    {
        public GameObject gameObject { get; private set; }

        public Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    public struct WheelHit
    {
        public float forwardSlip;
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
        public float rpm { get; internal set; }

        public bool GetGroundHit(out WheelHit hit)
        {
            // Always reports ground with zero slip, where Unity returns false for a wheel off the
            // ground.
            hit = new WheelHit();
            return true;
        }

        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            // Gives the wheel's own transform, without the suspension travel and spin that Unity
            // adds.
            pos = transform.position;
            quat = transform.rotation;
        }
    }

    public static class Physics
    {
        /// <summary>
        /// How fast the part of the velocity that lies across the heading dies away, per second.
        /// </summary>
        private const float Grip = 4f;

        internal static void Step()
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                if (!body.isKinematic)
                    Step(body, Time.fixedDeltaTime);
            }
        }

        private static void Collect(Transform parent, List<WheelCollider> wheels)
        {
            foreach (Transform child in parent.children.Where(c => c.gameObject.activeSelf))
            {
                wheels.AddRange(child.GetComponents<WheelCollider>());
                Collect(child, wheels);
            }
        }

        private static void Step(Rigidbody body, float dt)
        {
            Transform car = body.transform;
            List<WheelCollider> wheels = new List<WheelCollider>();
            Collect(car, wheels);
            Vector3 velocity = body.velocity;
            if (wheels.Count > 0)
            {
                float push = 0, brake = 0, steer = 0, front = float.MinValue, rear = float.MaxValue;
                int steering = 0;
                foreach (WheelCollider wheel in wheels)
                {
                    push += wheel.motorTorque / wheel.radius;
                    brake += wheel.brakeTorque / wheel.radius;
                    float z = car.InverseTransformPoint(wheel.transform.position).z;
                    front = System.Math.Max(front, z);
                    rear = System.Math.Min(rear, z);
                    if (wheel.steerAngle != 0)
                    {
                        steer += wheel.steerAngle;
                        steering++;
                    }
                }
                Vector3 forward = car.forward;
                velocity += forward * (push / body.mass * dt);
                float speed = Vector3.Dot(velocity, forward);
                float stop = brake / body.mass * dt;
                velocity -= forward * (Mathf.Abs(speed) <= stop ? speed : Mathf.Sign(speed) * stop);
                speed = Vector3.Dot(velocity, forward);
                if (steering > 0 && front > rear)
                {
                    float turn = speed * Mathf.Tan(steer / steering * Mathf.Deg2Rad) / (front - rear) * dt * Mathf.Rad2Deg;
                    car.rotation = Quaternion.Euler(0, turn, 0) * car.rotation;
                }
                forward = car.forward;
                Vector3 across = velocity - forward * Vector3.Dot(velocity, forward);
                velocity -= across * Mathf.Clamp01(Grip * dt);
                speed = Vector3.Dot(velocity, forward);
                foreach (WheelCollider wheel in wheels)
                    wheel.rpm = speed / (2 * Mathf.PI * wheel.radius) * 60;
            }
            body.velocity = velocity;
            car.position += velocity * dt;
        }
    }
}
