// Stand-in for the game engine's (Unity) 2D physics types. Nothing is simulated: bodies and joints
// hold what the scripts set, the host places bodies and reports contacts, and OverlapBoxAll tests
// collider positions against a turned box.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
        public float maxMotorTorque;
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public bool autoConfigureConnectedAnchor = true;
    }

    public class HingeJoint2D : Joint2D
    {
        public JointMotor2D motor;
        public bool useMotor;
    }

    public class SliderJoint2D : Joint2D
    {
        public JointMotor2D motor;
        public bool useMotor;
    }

    public class FixedJoint2D : Joint2D
    {
    }

    public class PhysicsMaterial2D : Object
    {
    }

    public class Collider2D : Behaviour
    {
        public PhysicsMaterial2D sharedMaterial;
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public ContactPoint2D[] contacts;
    }

    public static class Physics2D
    {
        /// <summary>Enabled colliders on active objects whose position lies in the box turned by angle degrees.</summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle)
        {
            double turn = -angle * Math.PI / 180.0;
            return Object.FindObjectsOfType<Collider2D>().Where(collider =>
            {
                Vector3 offset = collider.transform.position - (Vector3)point;
                double x = offset.x * Math.Cos(turn) - offset.y * Math.Sin(turn);
                double y = offset.x * Math.Sin(turn) + offset.y * Math.Cos(turn);
                return collider.enabled && Math.Abs(x) <= size.x / 2 && Math.Abs(y) <= size.y / 2;
            }).ToArray();
        }
    }
}
