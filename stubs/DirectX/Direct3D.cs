// Stand-in for Managed DirectX's Direct3D types (Microsoft.DirectX.Direct3D) that DXcovers and
// Common3D use. The device keeps its viewport and transforms for the math; it draws nothing.
using System;
using System.Drawing;

namespace Microsoft.DirectX.Direct3D
{
    public struct CustomVertex
    {
        public struct PositionNormalTextured
        {
            public float X;
            public float Y;
            public float Z;
            public float Nx;
            public float Ny;
            public float Nz;
            public float Tu;
            public float Tv;

            public PositionNormalTextured(Vector3 position, Vector3 normal, float u, float v)
            {
                X = position.X;
                Y = position.Y;
                Z = position.Z;
                Nx = normal.X;
                Ny = normal.Y;
                Nz = normal.Z;
                Tu = u;
                Tv = v;
            }
        }
    }

    public struct Viewport
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;
        public float MinZ;
        public float MaxZ;
    }

    public enum PrimitiveType
    {
        TriangleList = 4
    }

    public class Transforms
    {
        public Matrix World = Matrix.Identity;
        public Matrix View = Matrix.Identity;
        public Matrix Projection = Matrix.Identity;
    }

    public class Device : IDisposable
    {
        private Transforms transform = new Transforms();
        private Viewport viewport;

        /// <summary>
        /// A device for the window, its back buffer width by height; the viewport covers it.
        /// </summary>
        public Device(IntPtr renderWindow, int width, int height)
        {
            viewport.Width = width;
            viewport.Height = height;
            viewport.MaxZ = 1.0f;
        }

        public Transforms Transform
        {
            get { return transform; }
        }

        public Viewport Viewport
        {
            get { return viewport; }
            set { viewport = value; }
        }

        public void BeginScene()
        {
        }

        public void SetTexture(int stage, Texture texture)
        {
        }

        /// <summary>
        /// This stub draws nothing, while Direct3D's DrawUserPrimitives renders the vertices to the
        /// back buffer.
        /// </summary>
        public void DrawUserPrimitives(PrimitiveType primitiveType, int primitiveCount, object vertexStreamZeroData)
        {
        }

        public void EndScene()
        {
        }

        /// <summary>
        /// This stub shows nothing, unlike Direct3D's Present, which puts the back buffer on the
        /// window.
        /// </summary>
        public void Present()
        {
        }

        public void Dispose()
        {
        }
    }

    public class Texture
    {
        public Texture(Device device, Bitmap image)
        {
            if (device == null || image == null)
                throw new ArgumentNullException(device == null ? "device" : "image");
        }
    }
}
