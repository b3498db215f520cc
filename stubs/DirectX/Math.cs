// Stand-in for Managed DirectX's vector and matrix types (Microsoft.DirectX): the arithmetic that
// Common3D uses, computed for real, in Direct3D's conventions (row vectors, left-handed, depth 0..1).
using System;
using Microsoft.DirectX.Direct3D;

namespace Microsoft.DirectX
{
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3 operator *(Vector3 a, float s)
        {
            return new Vector3(a.X * s, a.Y * s, a.Z * s);
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static Vector3 Normalize(Vector3 a)
        {
            return a * (1.0f / (float)Math.Sqrt(Dot(a, a)));
        }

        /// <summary>
        /// (x, y, z, 1) times the matrix, divided by the resulting w.
        /// </summary>
        public static Vector3 TransformCoordinate(Vector3 v, Matrix m)
        {
            float[] r = new float[4];
            for (int c = 0; c < 4; c++)
                r[c] = v.X * m[0, c] + v.Y * m[1, c] + v.Z * m[2, c] + m[3, c];
            return new Vector3(r[0] / r[3], r[1] / r[3], r[2] / r[3]);
        }

        /// <summary>
        /// World point to viewport pixels: x to the right, y down, z the depth between MinZ and MaxZ.
        /// </summary>
        public static Vector3 Project(Vector3 v, Viewport viewport, Matrix projection, Matrix view, Matrix world)
        {
            Vector3 p = TransformCoordinate(v, world * view * projection);
            return new Vector3(viewport.X + (1 + p.X) * viewport.Width / 2, viewport.Y + (1 - p.Y) * viewport.Height / 2,
                viewport.MinZ + p.Z * (viewport.MaxZ - viewport.MinZ));
        }

        /// <summary>
        /// The inverse of Project.
        /// </summary>
        public static Vector3 Unproject(Vector3 v, Viewport viewport, Matrix projection, Matrix view, Matrix world)
        {
            Vector3 p = new Vector3((v.X - viewport.X) * 2 / viewport.Width - 1, 1 - (v.Y - viewport.Y) * 2 / viewport.Height,
                (v.Z - viewport.MinZ) / (viewport.MaxZ - viewport.MinZ));
            return TransformCoordinate(p, Matrix.Invert(world * view * projection));
        }
    }

    /// <summary>
    /// A 4x4 matrix. Its values are never changed after it is made, so copies may share them.
    /// </summary>
    public struct Matrix
    {
        private float[] m;

        private Matrix(float[] values)
        {
            m = values;
        }

        internal float this[int row, int column]
        {
            get { return m == null ? 0 : m[row * 4 + column]; }
        }

        public static Matrix Identity
        {
            get { return new Matrix(new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }); }
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            float[] r = new float[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[i * 4 + j] += a[i, k] * b[k, j];
            return new Matrix(r);
        }

        /// <summary>
        /// Gauss-Jordan elimination with partial pivoting; a singular matrix throws.
        /// </summary>
        public static Matrix Invert(Matrix a)
        {
            double[,] t = new double[4, 8];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                    t[i, j] = a[i, j];
                t[i, i + 4] = 1;
            }
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int i = c + 1; i < 4; i++)
                    if (Math.Abs(t[i, c]) > Math.Abs(t[p, c]))
                        p = i;
                if (Math.Abs(t[p, c]) < 1e-12)
                    throw new InvalidOperationException("The matrix cannot be inverted.");
                for (int j = 0; j < 8; j++)
                {
                    double s = t[c, j];
                    t[c, j] = t[p, j];
                    t[p, j] = s;
                }
                double d = t[c, c];
                for (int j = 0; j < 8; j++)
                    t[c, j] /= d;
                for (int i = 0; i < 4; i++)
                {
                    double f = t[i, c];
                    if (i != c && f != 0)
                        for (int j = 0; j < 8; j++)
                            t[i, j] -= f * t[c, j];
                }
            }
            float[] r = new float[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    r[i * 4 + j] = (float)t[i, j + 4];
            return new Matrix(r);
        }

        /// <summary>
        /// Left-handed perspective projection: fieldOfViewY in radians, depth zNear..zFar to 0..1.
        /// </summary>
        public static Matrix PerspectiveFovLH(float fieldOfViewY, float aspectRatio, float zNear, float zFar)
        {
            float h = 1.0f / (float)Math.Tan(fieldOfViewY / 2);
            float w = h / aspectRatio;
            float q = zFar / (zFar - zNear);
            return new Matrix(new float[] { w, 0, 0, 0, 0, h, 0, 0, 0, 0, q, 1, 0, 0, -zNear * q, 0 });
        }

        /// <summary>
        /// Left-handed view from the eye towards the target, with up as the upward direction.
        /// </summary>
        public static Matrix LookAtLH(Vector3 eye, Vector3 target, Vector3 up)
        {
            Vector3 z = Vector3.Normalize(target - eye);
            Vector3 x = Vector3.Normalize(Vector3.Cross(up, z));
            Vector3 y = Vector3.Cross(z, x);
            return new Matrix(new float[] { x.X, y.X, z.X, 0, x.Y, y.Y, z.Y, 0, x.Z, y.Z, z.Z, 0,
                -Vector3.Dot(x, eye), -Vector3.Dot(y, eye), -Vector3.Dot(z, eye), 1 });
        }
    }
}
