// Stand-in for the game engine's (Unity) math and time types: the members that the scripts call.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 vector)
        {
            return new Vector2(vector.x, vector.y);
        }

        public static implicit operator Vector3(Vector2 vector)
        {
            return new Vector3(vector.x, vector.y, 0f);
        }

        public override string ToString()
        {
            return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ")";
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(float x, float y) : this(x, y, 0f)
        {
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float factor)
        {
            return new Vector3(a.x * factor, a.y * factor, a.z * factor);
        }

        public static Vector3 Lerp(Vector3 from, Vector3 to, float share)
        {
            return from + (to - from) * Mathf.Clamp(share, 0f, 1f);
        }

        /// <summary>A critically damped spring that reaches the target in about smooth_time.</summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smooth_time)
        {
            // smooth_time is not clamped, so zero divides by zero; Unity clamps it to at least
            // 0.0001, caps the speed and stops the result overshooting the target.
            float omega = 2f / smooth_time;
            float step = omega * Time.deltaTime;
            float decay = 1f / (1f + step + 0.48f * step * step + 0.235f * step * step * step);
            Vector3 change = current - target;
            Vector3 pull = (velocity + change * omega) * Time.deltaTime;
            velocity = (velocity - pull * omega) * decay;
            return target + (change + pull) * decay;
        }

        public override string ToString()
        {
            // Prints only x and y; Unity's Vector3.ToString prints all three components.
            return ((Vector2)this).ToString();
        }
    }

    /// <summary>Only turns about z occur in the scripts.</summary>
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>
        /// x and y are ignored; Unity's Euler combines all three axes.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            double half = z * Math.PI / 360.0;
            return new Quaternion(0f, 0f, (float)Math.Sin(half), (float)Math.Cos(half));
        }

        /// <summary>The turn about z in degrees, 0 to 360.</summary>
        internal float eulerZ
        {
            get
            {
                float degrees = (float)(Math.Atan2(z, w) * 360.0 / Math.PI);
                return degrees < 0f ? degrees + 360f : degrees;
            }
        }
    }

    public static class Mathf
    {
        public static float Abs(float value)
        {
            return Math.Abs(value);
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Lerp(float from, float to, float share)
        {
            return from + (to - from) * Clamp(share, 0f, 1f);
        }

        public static float Round(float value)
        {
            return (float)Math.Round(value, MidpointRounding.ToEven);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>The upper bound is left out.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 color)
        {
            return new Color(color.r / 255f, color.g / 255f, color.b / 255f, color.a / 255f);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one frame, even inside FixedUpdate; Unity's deltaTime varies between frames and
        /// equals fixedDeltaTime inside FixedUpdate.
        /// </summary>
        public static float deltaTime { get { return Engine.frame_time; } }
    }
}
