// Part of the services stand-in: reads the XML-RPC methodCall posted to a service and writes its
// methodResponse, in the format of stubs/XmlRpc (XmlRpcValues.cs is linked in).
using System.Collections.Generic;
using System.Net;
using System.Xml;
using CookComputing.XmlRpc;

namespace Services
{
    static class XmlRpcCall
    {
        /// <summary>
        /// The call's params, each as string, int, bool, double, byte[], object[] or a Dictionary.
        /// </summary>
        internal static object[] Read(HttpListenerContext context, out string method)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(context.Request.InputStream);
            method = doc.SelectSingleNode("/methodCall/methodName").InnerText.Trim();
            List<object> args = new List<object>();
            foreach (XmlElement value in doc.SelectNodes("/methodCall/params/param/value"))
                args.Add(XmlRpcValues.ReadValue(value, typeof(object)));
            return args.ToArray();
        }

        internal static void Reply(HttpListenerContext context, object value)
        {
            Program.Reply(context, "text/xml", XmlRpcValues.Write(null, new object[] { value }, false));
        }

        internal static void Fault(HttpListenerContext context, int code, string text)
        {
            Dictionary<string, object> fault = new Dictionary<string, object>();
            fault["faultCode"] = code;
            fault["faultString"] = text;
            Program.Reply(context, "text/xml", XmlRpcValues.Write(null, new object[] { fault }, true));
        }
    }
}
