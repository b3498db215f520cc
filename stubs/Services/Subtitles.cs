// Stand-in for the online subtitle service: the XML-RPC LogIn, SearchSubtitles and
// DownloadSubtitles calls, answered from the .srt files in the folder. A media file "name.ext"
// matches "name.srt" and "name.<language>.srt"; a download sends the file gzipped, in base64.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;

namespace Services
{
    public class Subtitles : IService
    {
        static readonly List<string> tokens = new List<string>();
        static readonly Dictionary<string, int> downloads = new Dictionary<string, int>();

        public bool Serve(HttpListenerContext context, string folder)
        {
            Uri url = context.Request.Url;
            if (url.Host != "api.opensubtitles.org" || url.AbsolutePath != "/xml-rpc")
                return false;
            string method;
            object[] args = XmlRpcCall.Read(context, out method);
            Dictionary<string, object> reply = new Dictionary<string, object>();
            lock (tokens)
            {
                if (method == "LogIn")
                {
                    // A token is issued for any LogIn arguments, while OpenSubtitles checks the
                    // user name and password and refuses bad ones.
                    string token = Guid.NewGuid().ToString("N");
                    tokens.Add(token);
                    reply["token"] = token;
                }
                else if (method != "SearchSubtitles" && method != "DownloadSubtitles")
                {
                    XmlRpcCall.Fault(context, 1, "Unknown method " + method);
                    return true;
                }
                else if (args.Length < 2 || !tokens.Contains(args[0] as string))
                {
                    XmlRpcCall.Reply(context, Status(reply, "401 Unauthorized"));
                    return true;
                }
                else if (method == "SearchSubtitles")
                    reply["data"] = Search(folder, (object[])args[1]);
                else
                    reply["data"] = Download(folder, (object[])args[1]);
            }
            XmlRpcCall.Reply(context, Status(reply, "200 OK"));
            return true;
        }

        static Dictionary<string, object> Status(Dictionary<string, object> reply, string status)
        {
            reply["status"] = status;
            return reply;
        }

        static List<object> Search(string folder, object[] queries)
        {
            List<object> found = new List<object>();
            foreach (Dictionary<string, object> query in queries)
            {
                // Only the tag field of a query is matched, against file names, and a query
                // without a tag throws here, while OpenSubtitles also searches by movie hash and
                // size, IMDb id or a text query.
                string name = Path.GetFileNameWithoutExtension((string)query["tag"]);
                string[] files = Directory.GetFiles(folder, "*.srt");
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string file in files)
                {
                    string subName = Path.GetFileNameWithoutExtension(file);
                    if (subName != name && !subName.StartsWith(name + "."))
                        continue;
                    string id = Path.GetFileName(file);
                    int count;
                    downloads.TryGetValue(file, out count);
                    Dictionary<string, object> sub = new Dictionary<string, object>();
                    sub["IDSubtitleFile"] = id;
                    sub["SubFileName"] = id;
                    sub["SubLanguageID"] = subName == name ? "und" : subName.Substring(name.Length + 1);
                    sub["SubDownloadsCnt"] = count.ToString();
                    // nobody rates here
                    sub["SubRating"] = "0.0";
                    found.Add(sub);
                }
            }
            return found;
        }

        static List<object> Download(string folder, object[] ids)
        {
            List<object> files = new List<object>();
            foreach (string id in ids)
            {
                string file = Path.Combine(folder, Path.GetFileName(id));
                if (!File.Exists(file))
                    continue;
                MemoryStream gz = new MemoryStream();
                using (GZipStream zip = new GZipStream(gz, CompressionMode.Compress))
                {
                    byte[] content = File.ReadAllBytes(file);
                    zip.Write(content, 0, content.Length);
                }
                int count;
                downloads.TryGetValue(file, out count);
                downloads[file] = count + 1;
                Dictionary<string, object> sub = new Dictionary<string, object>();
                sub["idsubtitlefile"] = id;
                sub["data"] = Convert.ToBase64String(gz.ToArray());
                files.Add(sub);
            }
            return files;
        }
    }
}
