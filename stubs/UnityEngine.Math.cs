// Stand-in for Unity's vector and rotation types; System.Numerics does the maths.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        internal Vector3(System.Numerics.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal System.Numerics.Vector3 N => new System.Numerics.Vector3(x, y, z);

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.N + b.N);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.N - b.N);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.N);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.N * d);
        public static float Distance(Vector3 a, Vector3 b) => System.Numerics.Vector3.Distance(a.N, b.N);
    }

    public struct Quaternion
    {
        float x, y, z, w;
        Quaternion(System.Numerics.Quaternion q)
        {
            x = q.X;
            y = q.Y;
            z = q.Z;
            w = q.W;
        }
        System.Numerics.Quaternion N => new System.Numerics.Quaternion(x, y, z, w);

        public static Quaternion identity => new Quaternion(System.Numerics.Quaternion.Identity);
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.N * b.N);
        public static Vector3 operator *(Quaternion q, Vector3 v) => new Vector3(System.Numerics.Vector3.Transform(v.N, q.N));

        // Degrees, applied about z, then x, then y, as Unity does.
        internal static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(y * System.MathF.PI / 180, x * System.MathF.PI / 180, z * System.MathF.PI / 180));

        /// <summary>
        /// A zero forward vector gives NaN components here through Normalize, unlike Unity, which
        /// logs that the viewing vector is zero and returns the identity.
        /// </summary>
        internal static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            var f = System.Numerics.Vector3.Normalize(forward.N);
            var r = System.Numerics.Vector3.Normalize(System.Numerics.Vector3.Cross(up.N, f));
            var u = System.Numerics.Vector3.Cross(f, r);
            var m = new System.Numerics.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
            return new Quaternion(System.Numerics.Quaternion.CreateFromRotationMatrix(m));
        }
    }
}
