// Stand-in for XML-RPC.NET (CookComputing.XmlRpc): a client made from an interface whose
// [XmlRpcUrl] names the server and whose [XmlRpcMethod]s name the remote methods.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Xml;

namespace CookComputing.XmlRpc
{
    /// <summary>
    /// Attributes cannot be placed on an interface that lacks them here: without XmlRpcUrl, Create
    /// throws ArgumentException, unlike XML-RPC.NET, where the address can instead be set later on
    /// the proxy.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
    public class XmlRpcUrlAttribute : Attribute
    {
        public XmlRpcUrlAttribute(string uri)
        {
            Uri = uri;
        }

        public string Uri { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class XmlRpcMethodAttribute : Attribute
    {
        public XmlRpcMethodAttribute(string method)
        {
            Method = method;
        }

        public string Method { get; private set; }
    }

    /// <summary>
    /// A fault the server answered with.
    /// </summary>
    public class XmlRpcFaultException : Exception
    {
        public XmlRpcFaultException(int faultCode, string faultString)
            : base("Server returned a fault exception: [" + faultCode + "] " + faultString)
        {
            FaultCode = faultCode;
            FaultString = faultString;
        }

        public int FaultCode { get; private set; }
        public string FaultString { get; private set; }
    }

    public static class XmlRpcProxyGen
    {
        public static T Create<T>()
        {
            return (T)Create(typeof(T));
        }

        public static object Create(Type itf)
        {
            // The proxy implements only the interface, so a cast to IXmlRpcProxy fails, unlike
            // XML-RPC.NET, whose proxies also implement it for the URL, timeout and credentials.
            return new Client(itf).GetTransparentProxy();
        }

        /// <summary>
        /// Posts each call on the interface as a methodCall through WebRequest (so the proxy
        /// setting applies) and turns the methodResponse into the method's return type.
        /// </summary>
        class Client : RealProxy
        {
            readonly string url;

            public Client(Type itf) : base(itf)
            {
                XmlRpcUrlAttribute attr = (XmlRpcUrlAttribute)Attribute.GetCustomAttribute(itf, typeof(XmlRpcUrlAttribute));
                if (attr == null)
                    throw new ArgumentException(itf + " has no XmlRpcUrl attribute");
                url = attr.Uri;
            }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                try
                {
                    return new ReturnMessage(Call((MethodInfo)call.MethodBase, call.Args), null, 0, call.LogicalCallContext, call);
                }
                catch (Exception e)
                {
                    return new ReturnMessage(e, call);
                }
            }

            object Call(MethodInfo method, object[] args)
            {
                XmlRpcMethodAttribute attr = (XmlRpcMethodAttribute)Attribute.GetCustomAttribute(method, typeof(XmlRpcMethodAttribute));
                string name = attr != null && !string.IsNullOrEmpty(attr.Method) ? attr.Method : method.Name;
                byte[] body = XmlRpcValues.Write(name, args, false);

                WebRequest request = WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "text/xml";
                request.ContentLength = body.Length;
                using (Stream stream = request.GetRequestStream())
                    stream.Write(body, 0, body.Length);

                XmlDocument doc = new XmlDocument();
                using (WebResponse response = request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                    doc.Load(stream);

                XmlElement fault = (XmlElement)doc.SelectSingleNode("/methodResponse/fault/value");
                if (fault != null)
                {
                    IDictionary f = (IDictionary)XmlRpcValues.ReadValue(fault, typeof(object));
                    throw new XmlRpcFaultException((int)f["faultCode"], (string)f["faultString"]);
                }
                XmlElement value = (XmlElement)doc.SelectSingleNode("/methodResponse/params/param/value");
                if (value == null)
                {
                    if (method.ReturnType == typeof(void))
                        return null;
                    throw new XmlException("The response holds no value");
                }
                return XmlRpcValues.ReadValue(value, method.ReturnType);
            }
        }
    }
}
