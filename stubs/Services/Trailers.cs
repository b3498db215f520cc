// Stand-in for the Apple trailers service: the feed http://www.apple.com/trailers/home/xml/current.xml
// and the posters and previews it names. Each trailer is a clip in the folder (.mkv, .mov, .mp4) with
// a poster of the same name (.jpg, .png); its title is that name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace Services
{
    public class Trailers : IService
    {
        const string Host = "www.apple.com";
        const string Feed = "/trailers/home/xml/current.xml";
        const string Files = "/trailers/home/media/";

        static readonly string[] Clips = { ".mkv", ".mov", ".mp4" };
        static readonly string[] Posters = { ".jpg", ".png" };

        public bool Serve(HttpListenerContext context, string folder)
        {
            Uri url = context.Request.Url;
            if (url.Host != Host)
                return false;
            if (url.AbsolutePath == Feed)
            {
                Program.Reply(context, "text/xml; charset=utf-8", FeedOf(folder));
                return true;
            }
            if (!url.AbsolutePath.StartsWith(Files))
                return false;
            // Only a file that a listed trailer names is served.
            string name = Uri.UnescapeDataString(url.AbsolutePath.Substring(Files.Length));
            foreach (string[] trailer in List(folder))
            {
                if (name == Path.GetFileName(trailer[0]) || name == Path.GetFileName(trailer[1]))
                {
                    Send(context, Path.Combine(folder, name));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The file, or the byte range asked for ("bytes=first-", "bytes=first-last" or "bytes=-count"):
        /// players seek in a clip so, and a .mkv's index lies at its end.
        /// </summary>
        static void Send(HttpListenerContext context, string path)
        {
            byte[] data = File.ReadAllBytes(path);
            context.Response.AddHeader("Accept-Ranges", "bytes");
            string range = context.Request.Headers["Range"];
            string[] ends = range == null || !range.StartsWith("bytes=") ? new string[0] : range.Substring(6).Split('-');
            if (ends.Length != 2)
            {
                Program.Reply(context, TypeOf(path), data);
                return;
            }
            long first, last = data.Length - 1;
            if (ends[0].Length == 0 && long.TryParse(ends[1], out first))
                first = Math.Max(0, data.Length - first);
            else if (!long.TryParse(ends[0], out first) || (ends[1].Length > 0 && !long.TryParse(ends[1], out last)))
                first = data.Length;
            last = Math.Min(last, data.Length - 1);
            if (first > last)
            {
                context.Response.StatusCode = 416;
                context.Response.AddHeader("Content-Range", "bytes */" + data.Length);
                context.Response.Close();
                return;
            }
            context.Response.StatusCode = 206;
            context.Response.AddHeader("Content-Range", "bytes " + first + "-" + last + "/" + data.Length);
            byte[] part = new byte[last - first + 1];
            Array.Copy(data, first, part, 0, part.Length);
            Program.Reply(context, TypeOf(path), part);
        }

        /// <summary>
        /// The clips that have a poster, by name: each as { clip path, poster path }.
        /// </summary>
        static List<string[]> List(string folder)
        {
            List<string[]> trailers = new List<string[]>();
            string[] files = Directory.GetFiles(folder);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string clip in files)
            {
                if (Array.IndexOf(Clips, Path.GetExtension(clip).ToLowerInvariant()) < 0)
                    continue;
                foreach (string extension in Posters)
                {
                    string poster = Path.ChangeExtension(clip, extension);
                    if (File.Exists(poster))
                    {
                        trailers.Add(new string[] { clip, poster });
                        break;
                    }
                }
            }
            return trailers;
        }

        /// <summary>
        /// One movieinfo per trailer: info (title, runtime, rating, studio, postdate, releasedate,
        /// cast, director, description, in that order), genre, poster and preview.
        /// </summary>
        static byte[] FeedOf(string folder)
        {
            MemoryStream text = new MemoryStream();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter xml = XmlWriter.Create(text, settings))
            {
                xml.WriteStartElement("records");
                int id = 0;
                foreach (string[] trailer in List(folder))
                {
                    FileInfo clip = new FileInfo(trailer[0]);
                    xml.WriteStartElement("movieinfo");
                    xml.WriteAttributeString("id", (++id).ToString());
                    xml.WriteStartElement("info");
                    xml.WriteElementString("title", Path.GetFileNameWithoutExtension(clip.Name));
                    // Runtime, rating, studio, release date, cast, director, description and genre
                    // are all left empty, and the post date is the clip's last write time, whereas
                    // the Apple feed carries these details for its trailers.
                    foreach (string field in new string[] { "runtime", "rating", "studio" })
                        xml.WriteElementString(field, "");
                    xml.WriteElementString("postdate", clip.LastWriteTime.ToString("yyyy-MM-dd"));
                    foreach (string field in new string[] { "releasedate", "cast", "director", "description" })
                        xml.WriteElementString(field, "");
                    xml.WriteEndElement();
                    xml.WriteElementString("genre", "");
                    xml.WriteStartElement("poster");
                    xml.WriteElementString("location", Address(trailer[1]));
                    xml.WriteEndElement();
                    xml.WriteStartElement("preview");
                    xml.WriteStartElement("large");
                    xml.WriteAttributeString("filesize", clip.Length.ToString());
                    xml.WriteString(Address(trailer[0]));
                    xml.WriteEndElement();
                    xml.WriteEndElement();
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
            }
            return text.ToArray();
        }

        static string Address(string file)
        {
            return "http://" + Host + Files + Uri.EscapeDataString(Path.GetFileName(file));
        }

        static string TypeOf(string name)
        {
            switch (Path.GetExtension(name).ToLowerInvariant())
            {
                case ".jpg": return "image/jpeg";
                case ".png": return "image/png";
                case ".mkv": return "video/x-matroska";
                case ".mov": return "video/quicktime";
                default: return "video/mp4";
            }
        }
    }
}
