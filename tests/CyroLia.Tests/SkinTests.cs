/*
 * Checks the skin file shipped with the program and the PSD reader that loads it. The first test
 * reads the program's skin-loading source and collects every layer name it compares against. It
 * then requires player.psd to hold each of those layers with a non-empty rectangle that decodes to
 * a bitmap of the same size, and checks the sizes the window layout depends on. The other tests
 * load a small hand-built PSD from Sample through Load and decode its raw and RLE layers pixel by
 * pixel. They expect InvalidDataException for a wrong signature or colour mode, and
 * EndOfStreamException for every truncated copy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PhotoshopFile;
using Xunit;

namespace CyroLia.Tests
{
    public class SkinTests
    {
        [Fact]
        public void ShippedSkinHasEveryLayerLoadSkinReads()
        {
            // the build copies skins\ next to the program (and so next to the tests)
            string skins = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "skins");
            PsdFile psd = new PsdFile();
            psd.Load(Path.Combine(skins, "player.psd"));
            Dictionary<string, Layer> layers = psd.Layers.ToDictionary(l => l.Name);
            // The program's source is found relative to the test data folder, by going up into the
            // program's project.
            string source = File.ReadAllText(Path.Combine(TestSupport.Data(".."), "..", "002_CyroLia", "src", "CyroLia", "norvavio.loadSkin.cs"));
            // Every name the skin loader compares a layer's name against; the count of 167 makes
            // the test fail when that set of names changes.
            MatchCollection names = Regex.Matches(source, "item\\.Name\\.Equals\\(\"(\\w+)\"\\)");
            Assert.Equal(167, names.Count);
            foreach (Match name in names)
            {
                // Indexing throws when player.psd lacks a layer the loader asks for.
                Layer layer = layers[name.Groups[1].Value];
                Assert.True(layer.Rect.Width > 0 && layer.Rect.Height > 0, layer.Name);
                Assert.Equal(layer.Rect.Size, ImageDecoder.DecodeImage(layer).Size);
            }
            // sizes the code cuts or the window takes from the skin
            Assert.All(new[] { "VolumeBackground", "ScreenBackground", "SeekbarBackground" }, n => Assert.True(layers[n].Rect.Width > 40));
            Assert.All(new[] { "SeekbarProgress", "VolumeProgress" }, n => Assert.True(layers[n].Rect.Width > 5));
            Assert.All(new[] { "ScrollbarBackground", "ScrollbarHandle" }, n => Assert.True(layers[n].Rect.Height >= 16));
            Assert.Equal(new Rectangle(8, 0, 699, 41), layers["topBackground"].Rect);
            Assert.Equal(new Rectangle(8, 460, 699, 76), layers["bottomBackground"].Rect);
            Assert.Equal(8, layers["middleLeft"].Rect.Width);
            Assert.Equal(13, layers["middleRight"].Rect.Width);

            PrivateFontCollection fonts = new PrivateFontCollection();
            fonts.AddFontFile(Path.Combine(skins, "screenfont.ttf"));
            // The font file must hold exactly one family.
            Assert.Single(fonts.Families);
        }

        [Fact]
        public void RawAndRleChannelsDecode()
        {
            PsdFile psd = Load(Sample());
            Assert.Equal(new[] { "raw", "rle" }, psd.Layers.Select(l => l.Name));
            // Layer "raw" covers 2 by 2 at the origin, and "rle" covers 3 by 2 from x 1, ending at
            // the 3-pixel right edge of the image.
            Assert.Equal(new Rectangle(0, 0, 2, 2), psd.Layers[0].Rect);
            Assert.Equal(new Rectangle(1, 0, 3, 2), psd.Layers[1].Rect);

            Bitmap raw = ImageDecoder.DecodeImage(psd.Layers[0]);
            Assert.Equal(Color.FromArgb(255, 10, 50, 90), raw.GetPixel(0, 0));
            Assert.Equal(Color.FromArgb(128, 20, 60, 100), raw.GetPixel(1, 0));
            // The pixel at (0, 1) is fully transparent, so only its alpha is compared.
            Assert.Equal(Color.FromArgb(0, 30, 70, 110).A, raw.GetPixel(0, 1).A);
            Assert.Equal(Color.FromArgb(255, 40, 80, 120), raw.GetPixel(1, 1));

            // no transparency channel: opaque; the user mask channel is skipped
            Bitmap rle = ImageDecoder.DecodeImage(psd.Layers[1]);
            Assert.Equal(new Size(3, 2), rle.Size);
            // Row 0 of the rle layer is one repeated run per channel: 200, 201 and 202 for red,
            // green and blue.
            Assert.Equal(Color.FromArgb(255, 200, 201, 202), rle.GetPixel(2, 0));
            // Row 1 holds the literals 1 + 3c, 2 + 3c and 3 + 3c for channel c, so x 0 gives 1, 4,
            // 7 and x 2 gives 3, 6, 9.
            Assert.Equal(Color.FromArgb(255, 1, 4, 7), rle.GetPixel(0, 1));
            Assert.Equal(Color.FromArgb(255, 3, 6, 9), rle.GetPixel(2, 1));
        }

        [Fact]
        public void NotAPsdOrCutShortFails()
        {
            byte[] psd = Sample();
            Assert.Throws<InvalidDataException>(() => Load(Ascii("GIF89a")));
            byte[] cmyk = (byte[])psd.Clone();
            // Byte 25 is the low byte of the header's colour mode, which the sample sets to 3; a 4
            // there must be refused.
            cmyk[25] = 4;
            Assert.Throws<InvalidDataException>(() => Load(cmyk));
            // the sample ends with the last channel's data: every shorter file lacks something
            for (int length = 0; length < psd.Length; length++)
            {
                // Every prefix, down to the empty file, must fail with EndOfStreamException.
                Assert.Throws<EndOfStreamException>(() => Load(psd.Take(length).ToArray()));
            }
        }

        private static PsdFile Load(byte[] bytes)
        {
            string path = Path.Combine(TestSupport.NewFolder(), "test.psd");
            File.WriteAllBytes(path, bytes);
            PsdFile psd = new PsdFile();
            psd.Load(path);
            return psd;
        }

        /// <summary>
        /// A 3x2 RGB file with two layers: "raw" (2x2, raw channels with transparency) and "rle"
        /// (3x2 at x 1, RLE colour channels and a raw user mask channel), and no merged image.
        /// </summary>
        private static byte[] Sample()
        {
            List<byte> layers = new List<byte>();
            // A layer count of two, written as -2.
            Be(layers, 2, -2);
            // The rectangle as top, left, bottom, right.
            Be(layers, 4, 0, 0, 2, 2);
            // Four channels of 6 bytes each, transparency (-1) and the three colours; each 32-bit
            // length is written as the 16-bit halves 0 and 6.
            Be(layers, 2, 4, -1, 0, 6, 0, 0, 6, 1, 0, 6, 2, 0, 6);
            layers.AddRange(Ascii("8BIMnorm"));
            // Opacity 255 with clipping, flags and filler zero, then 12 bytes of extra data: an
            // empty mask section, empty blending ranges and the four-byte name.
            Be(layers, 4, 255 << 24, 12, 0, 0);
            layers.AddRange(new byte[] { 3, (byte)'r', (byte)'a', (byte)'w' });
            Be(layers, 4, 0, 1, 2, 4);
            // Three colour channels of 12 bytes each, and the user mask channel (-2) of 3 bytes.
            Be(layers, 2, 4, 0, 0, 12, 1, 0, 12, 2, 0, 12, -2, 0, 3);
            layers.AddRange(Ascii("8BIMnorm"));
            // 16 bytes of extra data: a four-byte mask section of zeros, empty blending ranges and
            // the name.
            Be(layers, 4, 255 << 24, 16, 4, 0, 0);
            layers.AddRange(new byte[] { 3, (byte)'r', (byte)'l', (byte)'e' });
            // Channel data of "raw" in the declared order: each channel is a zero compression code
            // and then its four pixels, with transparency first at 255, 128, 0, 255.
            byte[] raw = { 0, 0, 255, 128, 0, 255, 0, 0, 10, 20, 30, 40, 0, 0, 50, 60, 70, 80, 0, 0, 90, 100, 110, 120 };
            layers.AddRange(raw);
            // Each channel holds compression 1, row byte counts 2 and 4, then run header 0xFE
            // (three copies) and literal header 2 (three bytes): 12 bytes in all.
            for (int c = 0; c < 3; c++)
            {
                // row 0: 200 + c three times; row 1: the literal bytes 1 + 3c, 2 + 3c, 3 + 3c
                layers.AddRange(new byte[] { 0, 1, 0, 2, 0, 4, 0xFE, (byte)(200 + c), 2, (byte)(1 + 3 * c), (byte)(2 + 3 * c), (byte)(3 + 3 * c) });
            }
            // The user mask channel: compression 0 and one data byte.
            layers.AddRange(new byte[] { 0, 0, 7 });

            List<byte> psd = new List<byte>(Ascii("8BPS"));
            // Version 1, six reserved zero bytes and three channels, followed by 2 rows, 3
            // columns, depth 8 and colour mode 3.
            Be(psd, 2, 1, 0, 0, 0, 3);
            Be(psd, 4, 2, 3);
            Be(psd, 2, 8, 3);
            // An empty colour mode section, a four-byte image resources section, then the layer
            // and mask section length, which is four more than the layer info length it contains.
            Be(psd, 4, 0, 4, 0x3842494D, layers.Count + 4, layers.Count);
            psd.AddRange(layers);
            return psd.ToArray();
        }

        /// <summary>
        /// Appends each value big-endian in size bytes and keeps only the low bytes, so Be(list, 2,
        /// -2) gives FF FE, and 255 &lt;&lt; 24 in four bytes gives FF 00 00 00.
        /// </summary>
        private static void Be(List<byte> bytes, int size, params int[] values)
        {
            foreach (int value in values)
            {
                for (int shift = (size - 1) * 8; shift >= 0; shift -= 8)
                {
                    bytes.Add((byte)(value >> shift));
                }
            }
        }

        private static byte[] Ascii(string text)
        {
            return System.Text.Encoding.ASCII.GetBytes(text);
        }
    }
}
