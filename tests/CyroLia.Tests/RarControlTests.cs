/*
 * Builds RAR 4 archives byte by byte and checks how RarControl opens them. Crc32 and Block form
 * each header block, and WriteStored writes one file without compression, either whole or split
 * over volumes. A stored archive is expected to play in place: RarControl raises NoExtractionEvent
 * and puts the volumes, offsets and lengths of the stored bytes into compressedFile. A compressed
 * sample archive instead opens a RarDialog. That dialog's extraction is driven through its
 * controls and ends in ExtractionCompleteEvent, in no event when the dialog is closed, or in
 * ErrorEvent. Paths pass through Windows because the control is given backslash paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace CyroLia.Tests
{
    public class RarControlTests
    {
        /// <summary>
        /// Bitwise CRC32 over count bytes starting at from, using the reflected polynomial
        /// 0xEDB88320; it starts from all ones and is inverted at the end.
        /// </summary>
        static uint Crc32(byte[] b, int from, int count)
        {
            uint c = 0xFFFFFFFF;
            for (int i = from; i < from + count; i++)
            {
                c ^= b[i];
                for (int k = 0; k < 8; k++)
                    c = (c >> 1) ^ (0xEDB88320 & (uint)-(int)(c & 1));
            }
            return ~c;
        }

        // A RAR 4 block: HEAD_CRC (low half of the CRC32 of the rest), HEAD_TYPE, HEAD_FLAGS, HEAD_SIZE, fields.
        static void Block(Stream s, byte type, int flags, byte[] fields)
        {
            // Seven header bytes come first, all little-endian: two for the CRC, one for the type,
            // two for the flags and two for the size.
            byte[] h = new byte[7 + fields.Length];
            h[2] = type;
            h[3] = (byte)flags;
            h[4] = (byte)(flags >> 8);
            // HEAD_SIZE counts the whole block header, CRC included; an end block with no fields
            // gives 7.
            h[5] = (byte)h.Length;
            h[6] = (byte)(h.Length >> 8);
            fields.CopyTo(h, 7);
            // The CRC covers everything from HEAD_TYPE on, so it is computed only once type,
            // flags, size and fields are in place, and only its low 16 bits are kept.
            uint crc = Crc32(h, 2, h.Length - 2);
            h[0] = (byte)crc;
            h[1] = (byte)(crc >> 8);
            s.Write(h, 0, h.Length);
        }

        // Volumes storing (METHOD 0x30) one file, split at the given lengths: marker, main header (volume
        // flags), file header (split flags), the stored bytes, end block (next-volume flag).
        internal static void WriteStored(string[] volumes, string name, byte[] data, params int[] lengths)
        {
            // at is the offset in data where the current volume's piece begins.
            int at = 0;
            for (int v = 0; v < volumes.Length; v++)
                using (FileStream s = File.Create(volumes[v]))
                {
                    bool last = v == volumes.Length - 1;
                    // lengths gives the size of every volume but the last, which takes what is
                    // left: 5000 bytes with lengths {3000} give 3000, then 2000.
                    int length = last ? data.Length - at : lengths[v];
                    s.Write(new byte[] { 0x52, 0x61, 0x72, 0x21, 0x1A, 0x07, 0x00 }, 0, 7);
                    // The main header's flags differ for a lone archive, the first volume of a set
                    // and the later volumes; its six field bytes stay zero.
                    Block(s, 0x73, volumes.Length == 1 ? 0 : v == 0 ? 0x111 : 0x11, new byte[6]);
                    byte[] n = Encoding.ASCII.GetBytes(name);
                    List<byte> f = new List<byte>();
                    // The packed size is this volume's piece; the unpacked size is the whole file.
                    f.AddRange(BitConverter.GetBytes(length));
                    f.AddRange(BitConverter.GetBytes(data.Length));
                    f.Add(2);
                    // The last volume's header carries the CRC of the whole file, and earlier ones
                    // carry the CRC of their own piece.
                    f.AddRange(BitConverter.GetBytes(last ? Crc32(data, 0, data.Length) : Crc32(data, at, length)));
                    f.AddRange(BitConverter.GetBytes(0x5A210000));
                    f.AddRange(new byte[] { 20, 0x30, (byte)n.Length, 0, 0x20, 0, 0, 0 });
                    f.AddRange(n);
                    // Besides 0x8000, bit 0x01 is set when an earlier volume holds the start of
                    // the file, and 0x02 when a later one continues it.
                    Block(s, 0x74, 0x8000 | (v > 0 ? 0x01 : 0) | (last ? 0 : 0x02), f.ToArray());
                    s.Write(data, at, length);
                    at += length;
                    // The end block's flag is set on every volume but the last, marking that
                    // another volume follows.
                    Block(s, 0x7B, last ? 0 : 0x01, new byte[0]);
                }
        }

        // The program hands RarControl Windows paths (MONO_IOMAP=all resolves them).
        static string Windows(string path)
        {
            return path.Replace('/', '\\');
        }

        [Fact]
        public void StoredArchivesPlayFromTheirVolumes()
        {
            // A fixed seed gives the same 5000 bytes on every run.
            byte[] data = new byte[5000];
            new Random(5).NextBytes(data);
            string folder = TestSupport.NewFolder();
            string one = Path.Combine(folder, "one.rar");
            // tmpfs lists the newest file first: the set, written part1 first, is listed part2 first.
            string shm = Path.Combine("/dev/shm", Path.GetFileName(folder));
            Directory.CreateDirectory(shm);
            // The part names sort in the order the volumes must be read.
            string[] set = { Path.Combine(shm, "movie.part1.rar"), Path.Combine(shm, "movie.part2.rar") };
            WriteStored(new[] { one }, "clip.avi", data);
            WriteStored(set, "clip.avi", data, 3000);
            var expected = new Dictionary<string, byte[]>
            {
                { one, data }, { set[0], data.Take(3000).ToArray() }, { set[1], data.Skip(3000).ToArray() }
            };
            // The set is opened from its second volume, which must still lead to part1 as the
            // first.
            foreach (string opened in new[] { one, set[1] })
            {
                RarControl control = new RarControl();
                int raised = 0;
                control.NoExtractionEvent += delegate { raised++; };
                control.OpenRarFile(Windows(opened));
                Assert.Equal(1, raised);
                // The set's volumes go in name order, whatever order the folder lists them in.
                Assert.StartsWith((opened == one ? one : set[0]) + " :file-rar=", control.compressedFile);
                // "first :file-rar=offset,length[,volume,offset,length]...": each pair is exactly the stored bytes.
                string[] parts = control.compressedFile.Replace(" :file-rar=", ",").Replace(" , ", ",").Split(',');
                // The replacements turn the string into comma-separated path, offset, length
                // triples: three parts for the single archive, six for the two volumes.
                Assert.Equal(opened == one ? 3 : 6, parts.Length);
                for (int i = 0; i < parts.Length; i += 3)
                {
                    byte[] volume = File.ReadAllBytes(parts[i]);
                    int offset = int.Parse(parts[i + 1]), length = int.Parse(parts[i + 2]);
                    // The bytes at that offset and length in each volume must equal the piece
                    // written there.
                    Assert.Equal(expected[parts[i]], volume.Skip(offset).Take(length).ToArray());
                }
            }
            // The folder under /dev/shm is removed by hand.
            Directory.Delete(shm, true);
        }

        [Fact]
        public void CompressedArchiveExtractsThroughTheDialog()
        {
            string folder = TestSupport.NewFolder(), target = TestSupport.NewFolder();
            string archive = Path.Combine(folder, "compressed.rar");
            File.Copy(TestSupport.Data("compressed.rar"), archive);
            // A file already there is kept when checkBox1 is ticked.
            Directory.CreateDirectory(Path.Combine(target, "compressed"));
            // This file's content shows whether extraction overwrote it.
            string kept = Path.Combine(target, "compressed", "тест.txt");
            File.WriteAllText(kept, "old");
            RarControl control = new RarControl();
            int completed = 0, played = 0;
            control.ExtractionCompleteEvent += delegate { completed++; };
            control.NoExtractionEvent += delegate { played++; };
            control.OpenRarFile(Windows(archive));
            // Opening a compressed archive leaves exactly one RarDialog among the open forms.
            RarDialog dialog = Application.OpenForms.OfType<RarDialog>().Single();
            // The dialog offers the archive's own folder as the target.
            Assert.Equal(folder, dialog.textBox1.Text.Replace('\\', '/'));
            dialog.textBox1.Text = Windows(target);
            dialog.checkBox1.Checked = true;
            // PerformClick returns only after extraction has ended, so the results can be checked
            // straight after it.
            dialog.extract.PerformClick();
            Assert.Equal(1, completed);
            Assert.Equal(0, played);
            Assert.Equal(100, dialog.progressBar1.Value);
            Assert.Empty(Application.OpenForms.OfType<RarDialog>());
            // compressedFile becomes the folder created under the target, named after the archive
            // without its extension.
            Assert.Equal(Windows(Path.Combine(target, "compressed")), control.compressedFile);
            Assert.Equal("old", File.ReadAllText(kept));
            Assert.Equal(45056, new FileInfo(Path.Combine(target, "compressed", "exe", "test.exe")).Length);
            Assert.Equal(40372, new FileInfo(Path.Combine(target, "compressed", "jpg", "test.jpg")).Length);
            // An empty folder in the archive is created too.
            Assert.True(Directory.Exists(Path.Combine(target, "compressed", "Empty")));
        }

        [Fact]
        public void ExtractionStopsWhenTheDialogIsClosedAndTellsWhenItFails()
        {
            string folder = TestSupport.NewFolder(), target = TestSupport.NewFolder();
            string archive = Path.Combine(folder, "compressed.rar");
            File.Copy(TestSupport.Data("compressed.rar"), archive);
            RarControl control = new RarControl();
            int completed = 0, failed = 0;
            control.ExtractionCompleteEvent += delegate { completed++; };
            control.ErrorEvent += delegate { failed++; };

            // The user closes the dialog at the first progress step: nothing more is extracted.
            control.OpenRarFile(Windows(archive));
            RarDialog dialog = Application.OpenForms.OfType<RarDialog>().Single();
            dialog.textBox1.Text = Windows(target);
            // The Close is only posted; it runs when the extraction next processes window
            // messages, at its first progress step, while PerformClick is still running.
            dialog.BeginInvoke((Action)dialog.Close);
            dialog.extract.PerformClick();
            Assert.Equal(0, completed + failed);
            Assert.True(dialog.IsDisposed);
            // Fewer than three files under the target means the extraction stopped early.
            Assert.True(Directory.GetFiles(target, "*", SearchOption.AllDirectories).Length < 3);

            // A file where a folder of the archive must go fails the extraction: the dialog is usable
            // again and ErrorEvent tells.
            target = TestSupport.NewFolder();
            Directory.CreateDirectory(Path.Combine(target, "compressed"));
            // An empty file named exe takes the place where the archive's exe folder has to be
            // created.
            File.WriteAllText(Path.Combine(target, "compressed", "exe"), "");
            control.OpenRarFile(Windows(archive));
            dialog = Application.OpenForms.OfType<RarDialog>().Single();
            dialog.textBox1.Text = Windows(target);
            dialog.extract.PerformClick();
            Assert.Equal(0, completed);
            Assert.Equal(1, failed);
            // After the failure, the extract button and the options group are enabled again, so
            // the user can retry.
            Assert.True(dialog.extract.Enabled && dialog.groupBox2.Enabled);
            // The dialog stays open this time and is closed by hand.
            dialog.Close();
        }
    }
}
