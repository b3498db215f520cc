// Stand-in for the Last.fm radio service: the XML-RPC session call, a station's XSPF playlist
// built from the mp3 files in the folder (their ID3v2 tags give artist, title and album) and the
// stream of each track.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace Services
{
    public class LastFm : IService
    {
        /// <summary>
        /// The session keys issued so far; playlists and streams are served to these only.
        /// </summary>
        public static readonly List<string> Sessions = new List<string>();

        const string Xspf = "http://xspf.org/ns/0/";

        public bool Serve(HttpListenerContext context, string folder)
        {
            Uri url = context.Request.Url;
            if (url.Host == "ws.audioscrobbler.com" && url.AbsolutePath == "/1.0/radio/xmlrpc.php")
            {
                string method;
                XmlRpcCall.Read(context, out method);
                if (method != "getSession")
                {
                    XmlRpcCall.Fault(context, 1, "Unknown method " + method);
                    return true;
                }
                // Any getSession call gets a new key here, whatever its arguments, whereas Last.fm
                // checks the user's credentials before it issues a session.
                string key = Guid.NewGuid().ToString("N");
                lock (Sessions)
                    Sessions.Add(key);
                XmlRpcCall.Reply(context, new string[] { "OK", key });
                return true;
            }
            if (url.Host == "ws.audioscrobbler.com" && url.AbsolutePath == "/radio/xspf.php")
            {
                string station = context.Request.QueryString["station"];
                if (!Known(context.Request.QueryString["sk"]) || string.IsNullOrEmpty(station))
                    Refuse(context, 403);
                else
                    Program.Reply(context, "application/xspf+xml", Playlist(folder, context.Request.QueryString["sk"], station));
                return true;
            }
            if (url.Host == "play.last.fm" && url.AbsolutePath.StartsWith("/stream/"))
            {
                // /stream/<session key>/<file name>
                string[] parts = url.AbsolutePath.Split('/');
                string file = parts.Length == 4 ? Path.Combine(folder, Path.GetFileName(Uri.UnescapeDataString(parts[3]))) : "";
                if (!Known(parts[2]) || !File.Exists(file))
                    Refuse(context, 404);
                else
                    Program.Reply(context, "audio/mpeg", File.ReadAllBytes(file));
                return true;
            }
            return false;
        }

        static bool Known(string key)
        {
            lock (Sessions)
                return key != null && Sessions.Contains(key);
        }

        static void Refuse(HttpListenerContext context, int status)
        {
            context.Response.StatusCode = status;
            context.Response.Close();
        }

        static byte[] Playlist(string folder, string key, string station)
        {
            MemoryStream stream = new MemoryStream();
            XmlWriter w = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) });
            w.WriteStartElement("playlist", Xspf);
            w.WriteAttributeString("version", "1");
            w.WriteElementString("title", Xspf, station);
            w.WriteStartElement("trackList", Xspf);
            // The station only names the playlist: every station lists the same tracks, all the
            // mp3 files in the folder, unlike Last.fm, where the station decides which tracks
            // come.
            string[] files = Directory.GetFiles(folder, "*.mp3");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                Dictionary<string, string> tags = Tags(file);
                string artist = tags.ContainsKey("TPE1") ? tags["TPE1"] : "";
                w.WriteStartElement("track", Xspf);
                w.WriteElementString("location", Xspf, "http://play.last.fm/stream/" + key + "/" + Uri.EscapeDataString(Path.GetFileName(file)));
                w.WriteElementString("title", Xspf, tags.ContainsKey("TIT2") ? tags["TIT2"] : Path.GetFileNameWithoutExtension(file));
                w.WriteElementString("creator", Xspf, artist);
                w.WriteElementString("album", Xspf, tags.ContainsKey("TALB") ? tags["TALB"] : "");
                w.WriteElementString("info", Xspf, "http://www.last.fm/music/" + Uri.EscapeDataString(artist));
                w.WriteEndElement();
            }
            w.WriteEndElement();
            w.WriteEndElement();
            w.Flush();
            return stream.ToArray();
        }

        /// <summary>
        /// The text frames of an ID3v2.3 or 2.4 tag, by frame id.
        /// </summary>
        static Dictionary<string, string> Tags(string file)
        {
            Dictionary<string, string> tags = new Dictionary<string, string>();
            byte[] d = File.ReadAllBytes(file);
            if (d.Length < 10 || Encoding.ASCII.GetString(d, 0, 3) != "ID3" || d[3] < 3)
                return tags;
            int end = Math.Min(d.Length, 10 + Syncsafe(d, 6));
            int pos = 10;
            while (pos + 10 <= end && d[pos] != 0)
            {
                string id = Encoding.ASCII.GetString(d, pos, 4);
                int size = d[3] == 4 ? Syncsafe(d, pos + 4) : d[pos + 4] << 24 | d[pos + 5] << 16 | d[pos + 6] << 8 | d[pos + 7];
                if (id[0] == 'T' && size > 1 && pos + 10 + size <= end)
                    tags[id] = Text(d, pos + 10, size);
                pos += 10 + size;
            }
            return tags;
        }

        static int Syncsafe(byte[] d, int i)
        {
            return d[i] << 21 | d[i + 1] << 14 | d[i + 2] << 7 | d[i + 3];
        }

        /// <summary>
        /// A text frame: an encoding byte (Latin-1, UTF-16 with BOM, UTF-16BE, UTF-8), then the text.
        /// </summary>
        static string Text(byte[] d, int start, int size)
        {
            Encoding encoding = Encoding.GetEncoding("ISO-8859-1");
            if (d[start] == 1)
                encoding = d[start + 1] == 0xFE ? Encoding.BigEndianUnicode : Encoding.Unicode;
            else if (d[start] == 2)
                encoding = Encoding.BigEndianUnicode;
            else if (d[start] == 3)
                encoding = Encoding.UTF8;
            return encoding.GetString(d, start + 1, size - 1).Trim('\0', '\uFEFF', '\uFFFE');
        }
    }
}
