// Stand-in for the web services that the player calls (trailers feed, Last.fm, subtitle search,
// update check). It is reached as an HTTP proxy (http_proxy=http://127.0.0.1:PORT), answers each
// request by its host and path, and builds every answer from the files in the folder it is given.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;

namespace Services
{
    /// <summary>
    /// One service: answers the requests meant for it and returns false for the others.
    /// </summary>
    public interface IService
    {
        bool Serve(HttpListenerContext context, string folder);
    }

    public class Program
    {
        public static void Main(string[] args)
        {
            // usage: Services.exe PORT FOLDER
            HttpListener listener = Start(int.Parse(args[0]), args[1]);
            Console.WriteLine("Serving " + args[1] + " on port " + args[0]);
            Thread.Sleep(Timeout.Infinite);
            listener.Stop();
        }

        /// <summary>
        /// Starts listening on the port and answers requests on a background thread until the
        /// listener is stopped.
        /// </summary>
        public static HttpListener Start(int port, string folder)
        {
            List<IService> services = new List<IService>();
            foreach (Type type in typeof(Program).Assembly.GetTypes())
            {
                if (typeof(IService).IsAssignableFrom(type) && !type.IsInterface)
                    services.Add((IService)Activator.CreateInstance(type));
            }
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            Thread thread = new Thread(delegate()
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    ThreadPool.QueueUserWorkItem(delegate { Answer(context, services, folder); });
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return listener;
        }

        static void Answer(HttpListenerContext context, List<IService> services, string folder)
        {
            try
            {
                foreach (IService service in services)
                {
                    if (service.Serve(context, folder))
                        return;
                }
                context.Response.StatusCode = 404;
                context.Response.Close();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(context.Request.Url + ": " + e);
                try
                {
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Writes a whole answer with its content type.
        /// </summary>
        public static void Reply(HttpListenerContext context, string contentType, byte[] body)
        {
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        public static void Reply(HttpListenerContext context, string contentType, string body)
        {
            Reply(context, contentType, Encoding.UTF8.GetBytes(body));
        }
    }
}
