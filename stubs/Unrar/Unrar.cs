// Stand-in for the unrar.dll wrapper that RarControl calls. The RAR 4 headers are read here (the first
// file's method and where its data lies); the files are listed and extracted by SharpCompress.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SharpCompress.Archives.Rar;

public delegate void ExtractionProgressHandler(object sender, ExtractionProgressEventArgs e);

public class ExtractionProgressEventArgs : EventArgs
{
}

public class MissingVolumeEventArgs : EventArgs
{
}

public class Unrar : IDisposable
{
    public enum OpenMode
    {
        Extract
    }

    /// <summary>
    /// The file or folder that ReadHeader reached.
    /// </summary>
    public class ArchiveFile
    {
        /// <summary>
        /// Path inside the archive, with this system's separators.
        /// </summary>
        public string FileName { get; internal set; }
        /// <summary>
        /// RAR 4 packing method: 0x30 stored, 0x31 (fastest) to 0x35 (best) compressed.
        /// </summary>
        public int Method { get; internal set; }
        /// <summary>
        /// 0-100, of the file's extraction so far.
        /// </summary>
        public double PercentComplete { get; internal set; }
    }

    /// <summary>
    /// A RAR 4 block header: where it starts, its type, flags and size, and the data after it.
    /// </summary>
    class Block
    {
        public long Start;
        public int Type, Flags, Size, Method;
        public long DataSize;
    }

    static readonly byte[] marker = { 0x52, 0x61, 0x72, 0x21, 0x1A, 0x07, 0x00 };

    public event ExtractionProgressHandler ExtractionProgress;
    public ArchiveFile CurrentFile { get; private set; }
    public string DestinationPath { get; set; }

    string path;
    FileStream volume;
    int volumeIndex;
    RarArchive archive;
    List<RarArchiveEntry> entries;
    int index;

    public void Open(string path, OpenMode mode)
    {
        Close();
        this.path = path;
        CurrentFile = null;
        volume = File.OpenRead(path);
        byte[] start = new byte[marker.Length];
        if (volume.Read(start, 0, start.Length) < start.Length || !start.SequenceEqual(marker))
        {
            Close();
            throw new InvalidDataException(path + " is not a RAR 4 archive");
        }
        volumeIndex = 0;
        index = 0;
    }

    /// <summary>
    /// Moves to the next file or folder of the archive (across its volumes); false after the last.
    /// </summary>
    public bool ReadHeader()
    {
        if (volume == null)
            return false;
        if (archive == null)
        {
            archive = RarArchive.Open(path, null);
            entries = archive.Entries.ToList();
        }
        if (index >= entries.Count)
            return false;
        RarArchiveEntry entry = entries[index];
        // The entry's header is the next file header of the volume it starts in; in the volumes after the
        // first, headers that continue a file of the volume before are passed over.
        if (entry.VolumeIndexFirst != volumeIndex)
        {
            volume.Dispose();
            volumeIndex = entry.VolumeIndexFirst;
            volume = File.OpenRead(archive.Volumes.ElementAt(volumeIndex).FileName);
            volume.Position = marker.Length;
        }
        Block block;
        do
            block = ReadBlock(volume);
        while (block != null && (block.Type != 0x74 || (volumeIndex > 0 && (block.Flags & 0x01) != 0)));
        if (block == null)
            throw new InvalidDataException("no header for " + entry.Key + " in " + path);
        CurrentFile = new ArchiveFile();
        CurrentFile.FileName = entry.Key.Replace('/', Path.DirectorySeparatorChar);
        CurrentFile.Method = block.Method;
        index++;
        return true;
    }

    /// <summary>
    /// The first file header of the volume that Open named: element 0 is its size, counted so that 20
    /// (the marker block and a 13-byte main header) plus it is where the file's data starts; element 1 is
    /// the number of bytes that follow the data in the volume.
    /// </summary>
    public uint[] ReadHeaderProperties()
    {
        using (FileStream s = File.OpenRead(path))
        {
            s.Position = marker.Length;
            Block block;
            do
                block = ReadBlock(s);
            while (block != null && block.Type != 0x74);
            if (block == null)
                throw new InvalidDataException(path + " holds no file");
            long data = block.Start + block.Size;
            return new uint[] { (uint)(data - 20), (uint)(s.Length - data - block.DataSize) };
        }
    }

    /// <summary>
    /// Writes the current file under DestinationPath (a folder is created), raising ExtractionProgress as
    /// it goes. A handler that closes the archive stops it.
    /// </summary>
    public void Extract()
    {
        RarArchiveEntry entry = entries[index - 1];
        string target = DestinationPath + Path.DirectorySeparatorChar + CurrentFile.FileName;
        if (entry.IsDirectory)
        {
            Directory.CreateDirectory(target);
            return;
        }
        Directory.CreateDirectory(Path.GetDirectoryName(target));
        using (Stream from = entry.OpenEntryStream())
        using (FileStream to = File.Create(target))
        {
            byte[] buffer = new byte[65536];
            long done = 0;
            int read;
            while (archive != null && (read = from.Read(buffer, 0, buffer.Length)) > 0)
            {
                to.Write(buffer, 0, read);
                done += read;
                CurrentFile.PercentComplete = done * 100.0 / entry.Size;
                if (ExtractionProgress != null)
                    ExtractionProgress(this, new ExtractionProgressEventArgs());
            }
        }
    }

    public void Close()
    {
        if (volume != null)
            volume.Dispose();
        if (archive != null)
            archive.Dispose();
        volume = null;
        archive = null;
    }

    public void Dispose()
    {
        Close();
    }

    /// <summary>
    /// Reads the block at the stream's position and leaves the stream after the block's data; null at the
    /// end of the volume.
    /// </summary>
    static Block ReadBlock(Stream s)
    {
        Block block = new Block();
        block.Start = s.Position;
        byte[] h = new byte[40];
        if (s.Read(h, 0, 7) < 7)
            return null;
        block.Type = h[2];
        block.Flags = h[3] | h[4] << 8;
        block.Size = h[5] | h[6] << 8;
        if (block.Type == 0x7B || block.Size < 7)
            return null;
        s.Read(h, 7, Math.Min(block.Size, h.Length) - 7);
        // File headers: PACK_SIZE at 7 (high half at 32 for large files), METHOD at 25. Other blocks
        // with the 0x8000 flag carry ADD_SIZE bytes of data.
        if (block.Type == 0x74)
        {
            block.DataSize = BitConverter.ToUInt32(h, 7) + ((block.Flags & 0x100) != 0 ? (long)BitConverter.ToUInt32(h, 32) << 32 : 0);
            block.Method = h[25];
        }
        else if ((block.Flags & 0x8000) != 0)
            block.DataSize = BitConverter.ToUInt32(h, 7);
        s.Position = block.Start + block.Size + block.DataSize;
        return block;
    }
}
