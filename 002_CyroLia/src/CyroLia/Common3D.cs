using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace CyroLia
{
    /// <summary>
    /// The Direct3D side of DXcovers: the device on its window, the camera over the wall of covers,
    /// the selector and the info panels, and picking by projection.
    /// </summary>
    public class Common3D
    {
        public Device device;

        public int initW;
        public int initH;
        public int width;
        public int height;
        public int selectIndex;
        public int zGoingTo;
        public int nbrOfCovers;

        public float goingTo;
        public float zoom;
        public float arrowMovement;

        // The rows of covers span y -1.875 to 1.25 on the plane z = 0. The camera looks at them from
        // +z, so world x grows to the left on screen and cover 0 is the leftmost.
        const float fieldOfView = (float)Math.PI / 4;
        const float restZ = 4.5f;
        const float infoZ = 1.0f;

        IntPtr window;
        Vector3 camera = new Vector3(0.0f, -0.3125f, restZ);
        float targetX;
        float targetZ = restZ;
        float restX;
        float halfW;

        public void InitializeDevice(IntPtr handle, int w, int h)
        {
            window = handle;
            device = new Device(handle, w, h);
            transformView(w, h);
            camera.X = targetX = restX;
        }

        public Texture LoadTexture(Bitmap image)
        {
            return new Texture(device, image);
        }

        /// <summary>
        /// The back buffer keeps the size the device was made at, so only the projection follows the
        /// window's shape. At rest the first column sits 0.2 inside the left edge of the view.
        /// </summary>
        public void transformView(int w, int h)
        {
            if (w <= 0 || h <= 0)
                return;
            device.Transform.Projection = Matrix.PerspectiveFovLH(fieldOfView, (float)w / h, 0.1f, 100.0f);
            halfW = restZ * (float)Math.Tan(fieldOfView / 2) * w / h;
            restX = 1.1f - halfW;
        }

        /// <summary>
        /// Starts a frame. Drags, the wheel and the arrows move the camera's target; the camera moves a
        /// fifth of the way there each frame and stops at the ends of the wall.
        /// </summary>
        public void SetUpCamera()
        {
            float perPixel = 2 * camera.Z * (float)Math.Tan(fieldOfView / 2) / Math.Max(height, 1);
            targetX += goingTo * perPixel + arrowMovement * 0.05f;
            targetZ += zoom * 0.02f - zGoingTo / 120.0f * 0.5f;
            goingTo = 0;
            zoom = 0;
            zGoingTo = 0;

            float lastX = 0.9f - 0.9f * ((nbrOfCovers + 1) / 2) - 0.2f + halfW;
            targetX = Math.Max(Math.Min(targetX, restX), Math.Min(lastX, restX));
            targetZ = Math.Max(2.0f, Math.Min(targetZ, 12.0f));

            camera.X += (targetX - camera.X) * 0.2f;
            camera.Z += (targetZ - camera.Z) * 0.2f;
            device.Transform.View = Matrix.LookAtLH(camera, new Vector3(camera.X, camera.Y, 0.0f), new Vector3(0.0f, 1.0f, 0.0f));
            device.BeginScene();
        }

        /// <summary>
        /// With the pointer (a screen x) over the outer eighth of either side, the wall scrolls that
        /// way, faster nearer the edge.
        /// </summary>
        public void cameraMove(int x)
        {
            Control control = Control.FromHandle(window);
            if (control == null)
                return;
            int cx = control.PointToClient(new Point(x, 0)).X;
            float edge = width / 8.0f;
            if (cx >= 0 && cx < edge)
                targetX += 0.05f * (edge - cx) / edge;
            else if (cx > width - edge && cx <= width)
                targetX -= 0.05f * (cx - width + edge) / edge;
        }

        /// <summary>
        /// Stops the arrows' scrolling; true once the camera has reached its target.
        /// </summary>
        public bool stopCamera()
        {
            arrowMovement = 0.0f;
            if (Math.Abs(targetX - camera.X) > 0.001f || Math.Abs(targetZ - camera.Z) > 0.001f)
                return false;
            camera.X = targetX;
            camera.Z = targetZ;
            return true;
        }

        /// <summary>
        /// Lays out the info panels facing the camera on the plane z = 1, 5 units above where they
        /// come to rest (render slides them down 0.1 per frame for 50 frames): the cover on the left,
        /// the play button under it, the text to their right, on the panel.
        /// </summary>
        public void changeInfoSize(out CustomVertex.PositionNormalTextured[] info, out CustomVertex.PositionNormalTextured[] text,
            out CustomVertex.PositionNormalTextured[] play, out CustomVertex.PositionNormalTextured[] cover)
        {
            float h = (camera.Z - infoZ) * (float)Math.Tan(fieldOfView / 2);
            float w = h * width / Math.Max(height, 1);
            float y = camera.Y + 5.0f;
            float left = camera.X + 0.9f * w;
            float coverW = 0.8f * h;
            float textRight = left - coverW - 0.05f * w;
            float textSize = Math.Min(1.6f * h, textRight - camera.X + 0.9f * w);

            info = quad(camera.X - 0.95f * w, y - 0.9f * h, camera.X + 0.95f * w, y + 0.9f * h, infoZ - 0.01f);
            cover = quad(left - coverW, y - 0.4f * h, left, y + 0.8f * h, infoZ);
            play = quad(left - coverW, y - 0.8f * h, left, y - 0.5f * h, infoZ);
            text = quad(textRight - textSize, y + 0.8f * h - textSize, textRight, y + 0.8f * h, infoZ);
        }

        /// <summary>
        /// Two triangles in DXcovers's order: vertex 0 is the low corner, vertex 3 the high one, and
        /// u is 1 at low x, which is the right on screen.
        /// </summary>
        private static CustomVertex.PositionNormalTextured[] quad(float x0, float y0, float x1, float y1, float z)
        {
            Vector3 n = new Vector3(0.0f, 0.0f, 1.0f);
            return new CustomVertex.PositionNormalTextured[] {
                new CustomVertex.PositionNormalTextured(new Vector3(x0, y0, z), n, 1.0f, 1.0f),
                new CustomVertex.PositionNormalTextured(new Vector3(x1, y0, z), n, 0.0f, 1.0f),
                new CustomVertex.PositionNormalTextured(new Vector3(x1, y1, z), n, 0.0f, 0.0f),
                new CustomVertex.PositionNormalTextured(new Vector3(x1, y1, z), n, 0.0f, 0.0f),
                new CustomVertex.PositionNormalTextured(new Vector3(x0, y1, z), n, 1.0f, 0.0f),
                new CustomVertex.PositionNormalTextured(new Vector3(x0, y0, z), n, 1.0f, 1.0f) };
        }

        /// <summary>
        /// Moves the selector a fifth of the way to its place on the selected cover: 0.15 past its
        /// left edge and 0.2 above its top.
        /// </summary>
        public CustomVertex.PositionNormalTextured[] selectAnimation(CustomVertex.PositionNormalTextured[] covers, CustomVertex.PositionNormalTextured[] selector)
        {
            if (covers == null || selectIndex * 6 + 5 >= covers.Length)
                return selector;
            float dx = bound(covers, selectIndex * 6, true, true) + 0.15f - bound(selector, 0, true, true);
            float dy = bound(covers, selectIndex * 6, false, true) + 0.2f - bound(selector, 0, false, true);
            CustomVertex.PositionNormalTextured[] moved = (CustomVertex.PositionNormalTextured[])selector.Clone();
            for (int i = 0; i < moved.Length; i++)
            {
                moved[i].X += dx * 0.2f;
                moved[i].Y += dy * 0.2f;
            }
            return moved;
        }

        /// <summary>
        /// The largest or smallest x or y of the quad starting at vertex first.
        /// </summary>
        private static float bound(CustomVertex.PositionNormalTextured[] v, int first, bool x, bool largest)
        {
            float m = x ? v[first].X : v[first].Y;
            for (int i = first + 1; i < first + 6; i++)
                m = largest ? Math.Max(m, x ? v[i].X : v[i].Y) : Math.Min(m, x ? v[i].X : v[i].Y);
            return m;
        }

        public void setAndDraw(CustomVertex.PositionNormalTextured[] vertices, Texture texture)
        {
            device.SetTexture(0, texture);
            device.DrawUserPrimitives(PrimitiveType.TriangleList, vertices.Length / 3, vertices);
        }

        public void endPaint()
        {
            device.EndScene();
            device.Present();
        }

        /// <summary>
        /// The index of the cover (six vertices each) under the window point, -1 for none.
        /// </summary>
        public int pointingAt(int x, int y, CustomVertex.PositionNormalTextured[] covers)
        {
            if (covers == null)
                return -1;
            for (int k = 0; k + 5 < covers.Length; k += 6)
            {
                Vector3 p = pick(x, y, covers[k].Z);
                if (p.X >= bound(covers, k, true, false) && p.X <= bound(covers, k, true, true)
                    && p.Y >= bound(covers, k, false, false) && p.Y <= bound(covers, k, false, true))
                    return k / 6;
            }
            return -1;
        }

        /// <summary>
        /// The world point under the window point on the info panels' plane.
        /// </summary>
        public Vector3 calculateWorldPoint(int x, int y)
        {
            return pick(x, y, infoZ);
        }

        /// <summary>
        /// Where the ray through the window point (scaled to the back buffer) meets the plane at z.
        /// </summary>
        private Vector3 pick(int x, int y, float z)
        {
            Vector3 near = new Vector3((float)x * initW / width, (float)y * initH / height, 0.0f);
            Vector3 far = near;
            far.Z = 1.0f;
            near = Vector3.Unproject(near, device.Viewport, device.Transform.Projection, device.Transform.View, Matrix.Identity);
            far = Vector3.Unproject(far, device.Viewport, device.Transform.Projection, device.Transform.View, Matrix.Identity);
            return near + (far - near) * ((z - near.Z) / (far.Z - near.Z));
        }

        public void setNbrOfCovers(int n)
        {
            nbrOfCovers = n;
        }

        /// <summary>
        /// A copy turned upside down.
        /// </summary>
        public Image FlipImage(Image image)
        {
            Bitmap flipped = new Bitmap(image);
            flipped.RotateFlip(RotateFlipType.RotateNoneFlipY);
            return flipped;
        }

        public void FlushMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        public void close()
        {
            device.Dispose();
        }
    }
}
