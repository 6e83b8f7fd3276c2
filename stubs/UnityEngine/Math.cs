// A plain stand-in for the Unity engine (not Unity itself): vectors, rotations, shapes and random
// numbers, only the members the game calls.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float fltX, float fltY)
        {
            x = fltX;
            y = fltY;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float fltX, float fltY, float fltZ)
        {
            x = fltX;
            y = fltY;
            z = fltZ;
        }

        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    /// <summary>
    /// Holds its Euler angles; Slerp moves each angle in a straight line.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float fltX, float fltY, float fltZ)
        {
            return new Quaternion { eulerAngles = new Vector3(fltX, fltY, fltZ) };
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion { eulerAngles = a.eulerAngles + (b.eulerAngles - a.eulerAngles) * t };
        }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 vc3Center, Vector3 vc3Size)
        {
            center = vc3Center;
            size = vc3Size;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float fltX, float fltY, float fltWidth, float fltHeight)
        {
            x = fltX;
            y = fltY;
            width = fltWidth;
            height = fltHeight;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 vc3Origin, Vector3 vc3Direction)
        {
            origin = vc3Origin;
            direction = vc3Direction;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Random
    {
        private static int intSeed = System.Environment.TickCount;
        private static System.Random objGenerator = new System.Random(intSeed);

        public static int seed
        {
            get { return intSeed; }
            set
            {
                intSeed = value;
                // Each seed builds a new System.Random, so seed 7 repeats this stub's own
                // sequence, not the numbers Unity's generator gives for 7.
                objGenerator = new System.Random(value);
            }
        }

        /// <summary>
        /// From min up to but not including max; min when max is not above it.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : objGenerator.Next(min, max);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 vc3Point;
                do
                {
                    vc3Point = new Vector3((float)objGenerator.NextDouble() * 2 - 1, (float)objGenerator.NextDouble() * 2 - 1, (float)objGenerator.NextDouble() * 2 - 1);
                }
                while (vc3Point.x * vc3Point.x + vc3Point.y * vc3Point.y + vc3Point.z * vc3Point.z > 1);
                return vc3Point;
            }
        }
    }
}
