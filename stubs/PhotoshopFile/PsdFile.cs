// Stand-in for the PhotoshopFile library (a PSD reader): only what the player's loadSkin calls.
// It reads 8-bit RGB files: the header, the layer records (rectangle, channels, name) and each
// layer's channel data, raw or RLE (PackBits). The merged image at the end is not read.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace PhotoshopFile
{
    /// <summary>
    /// A PSD file's layers, bottom layer first.
    /// </summary>
    public class PsdFile
    {
        public List<Layer> Layers = new List<Layer>();

        private byte[] data;
        private int pos;

        /// <summary>
        /// Reads the file. Throws InvalidDataException for a file that is not an 8-bit RGB PSD and
        /// EndOfStreamException for one that is cut short.
        /// </summary>
        public void Load(string path)
        {
            data = File.ReadAllBytes(path);
            pos = 0;
            Layers.Clear();
            if (Encoding.ASCII.GetString(Take(4)) != "8BPS" || Int(2) != 1)
            {
                throw new InvalidDataException(path + " is not a PSD file.");
            }
            pos += 6 + 2 + 8;
            if (Int(2) != 8 || Int(2) != 3)
            {
                throw new InvalidDataException(path + " is not an 8-bit RGB PSD file.");
            }
            // colour mode data and image resources are skipped
            Take(Int(4));
            Take(Int(4));
            // no layer and mask section, or no layer info in it
            if (Int(4) == 0 || Int(4) == 0)
            {
                return;
            }
            int count = Math.Abs((short)Int(2));
            List<int[]> lengths = new List<int[]>();
            for (int i = 0; i < count; i++)
            {
                Layer layer = new Layer();
                int top = Int(4), left = Int(4), bottom = Int(4), right = Int(4);
                layer.Rect = new Rectangle(left, top, right - left, bottom - top);
                int channels = Int(2);
                int[] channelLengths = new int[channels];
                layer.ids = new int[channels];
                for (int c = 0; c < channels; c++)
                {
                    layer.ids[c] = (short)Int(2);
                    channelLengths[c] = Int(4);
                }
                // blend mode signature and key, opacity, clipping, flags, filler
                Take(12);
                int extra = Int(4);
                int end = pos + extra;
                Take(Int(4));
                Take(Int(4));
                layer.Name = Encoding.GetEncoding("iso-8859-1").GetString(Take(Int(1)));
                pos = end;
                Layers.Add(layer);
                lengths.Add(channelLengths);
            }
            for (int i = 0; i < count; i++)
            {
                Layer layer = Layers[i];
                layer.channels = new byte[layer.ids.Length][];
                for (int c = 0; c < layer.ids.Length; c++)
                {
                    int end = pos + lengths[i][c];
                    // a user mask has a rectangle of its own: its data is skipped
                    if (layer.ids[c] >= -1)
                    {
                        layer.channels[c] = Channel(layer.Rect.Width, layer.Rect.Height);
                    }
                    pos = end;
                    Need(0);
                }
            }
        }

        /// <summary>
        /// One channel's pixels, a byte each, row by row.
        /// </summary>
        private byte[] Channel(int width, int height)
        {
            int compression = Int(2);
            if (compression == 0)
            {
                return Take(width * height);
            }
            if (compression != 1)
            {
                throw new InvalidDataException("Unsupported PSD compression " + compression + ".");
            }
            byte[] pixels = new byte[width * height];
            int[] rowLengths = new int[height];
            for (int y = 0; y < height; y++)
            {
                rowLengths[y] = Int(2);
            }
            for (int y = 0; y < height; y++)
            {
                int end = pos + rowLengths[y];
                int x = 0;
                // PackBits: n >= 0 copies n + 1 bytes, -127..-1 repeats the next byte 1 - n times
                while (pos < end)
                {
                    int n = (sbyte)Int(1);
                    if (n >= 0)
                    {
                        Array.Copy(data, Need(n + 1), pixels, y * width + x, Math.Min(n + 1, width - x));
                        pos += n + 1;
                        x += n + 1;
                    }
                    else if (n != -128)
                    {
                        byte b = (byte)Int(1);
                        for (int k = 0; k < 1 - n && x < width; k++, x++)
                        {
                            pixels[y * width + x] = b;
                        }
                    }
                }
            }
            return pixels;
        }

        /// <summary>
        /// The current position, after checking that n more bytes are there.
        /// </summary>
        private int Need(int n)
        {
            if (n < 0 || pos + n > data.Length)
            {
                throw new EndOfStreamException("The PSD file is cut short.");
            }
            return pos;
        }

        private byte[] Take(int n)
        {
            byte[] result = new byte[n < 0 ? 0 : n];
            Array.Copy(data, Need(n), result, 0, n);
            pos += n;
            return result;
        }

        /// <summary>
        /// A big-endian unsigned number of 1, 2 or 4 bytes.
        /// </summary>
        private int Int(int size)
        {
            int value = 0;
            for (int i = Need(size); i < pos + size; i++)
            {
                value = (value << 8) | data[i];
            }
            pos += size;
            return value;
        }
    }

    /// <summary>
    /// One layer: its name, its rectangle in document coordinates and its channels.
    /// </summary>
    public class Layer
    {
        public string Name;
        public Rectangle Rect;
        internal int[] ids;
        internal byte[][] channels;
    }

    public static class ImageDecoder
    {
        /// <summary>
        /// The layer's pixels as a 32-bit ARGB bitmap of its rectangle's size: channels 0, 1, 2
        /// are red, green, blue and -1 the transparency (opaque when absent).
        /// </summary>
        public static Bitmap DecodeImage(Layer layer)
        {
            int width = layer.Rect.Width, height = layer.Rect.Height;
            byte[] argb = new byte[width * height * 4];
            for (int i = 0; i < width * height; i++)
            {
                argb[i * 4 + 3] = 255;
            }
            for (int c = 0; c < layer.ids.Length; c++)
            {
                // BGRA byte order: blue 0, green 1, red 2, alpha 3
                int offset = layer.ids[c] == -1 ? 3 : 2 - layer.ids[c];
                if (offset >= 0 && offset <= 3 && layer.channels[c] != null)
                {
                    for (int i = 0; i < width * height; i++)
                    {
                        argb[i * 4 + offset] = layer.channels[c][i];
                    }
                }
            }
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < height; y++)
            {
                Marshal.Copy(argb, y * width * 4, bits.Scan0 + y * bits.Stride, width * 4);
            }
            bitmap.UnlockBits(bits);
            return bitmap;
        }
    }
}
