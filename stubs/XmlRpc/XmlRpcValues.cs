// Stand-in for XML-RPC.NET (CookComputing.XmlRpc): the XML-RPC value and message format, shared by
// the client (XmlRpcProxyGen) and the services stand-in (stubs/Services links this file).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

namespace CookComputing.XmlRpc
{
    internal static class XmlRpcValues
    {
        /// <summary>
        /// A methodCall when methodName is given, else a methodResponse: its params, or with fault
        /// set its fault struct (args[0]).
        /// </summary>
        internal static byte[] Write(string methodName, object[] args, bool fault)
        {
            MemoryStream stream = new MemoryStream();
            XmlWriter w = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) });
            w.WriteStartElement(methodName == null ? "methodResponse" : "methodCall");
            if (methodName != null)
                w.WriteElementString("methodName", methodName);
            w.WriteStartElement(fault ? "fault" : "params");
            foreach (object arg in args)
            {
                if (!fault)
                    w.WriteStartElement("param");
                WriteValue(w, arg);
                if (!fault)
                    w.WriteEndElement();
            }
            w.WriteEndElement();
            w.WriteEndElement();
            w.Flush();
            return stream.ToArray();
        }

        internal static void WriteValue(XmlWriter w, object v)
        {
            w.WriteStartElement("value");
            if (v is string)
                w.WriteElementString("string", (string)v);
            else if (v is int)
                w.WriteElementString("int", ((int)v).ToString(CultureInfo.InvariantCulture));
            else if (v is bool)
                w.WriteElementString("boolean", (bool)v ? "1" : "0");
            else if (v is double)
                w.WriteElementString("double", ((double)v).ToString("R", CultureInfo.InvariantCulture));
            else if (v is byte[])
                w.WriteElementString("base64", Convert.ToBase64String((byte[])v));
            else if (v is IDictionary)
            {
                w.WriteStartElement("struct");
                foreach (DictionaryEntry entry in (IDictionary)v)
                    WriteMember(w, (string)entry.Key, entry.Value);
                w.WriteEndElement();
            }
            else if (v is IList)
            {
                w.WriteStartElement("array");
                w.WriteStartElement("data");
                foreach (object item in (IList)v)
                    WriteValue(w, item);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            else
            {
                // a class or struct goes as a struct of its public fields
                w.WriteStartElement("struct");
                // Only public fields are written, and only fields are filled when reading, unlike
                // XML-RPC.NET, which maps public properties as well.
                foreach (FieldInfo field in v.GetType().GetFields())
                    WriteMember(w, field.Name, field.GetValue(v));
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        static void WriteMember(XmlWriter w, string name, object v)
        {
            // A null member is left out of the struct here, unlike XML-RPC.NET, which by default
            // throws a mapping exception for it.
            if (v == null)
                return;
            w.WriteStartElement("member");
            w.WriteElementString("name", name);
            WriteValue(w, v);
            w.WriteEndElement();
        }

        /// <summary>
        /// Reads a value element as the type asked for; object gives string, int, bool, double,
        /// byte[], object[] or a Dictionary for a struct.
        /// </summary>
        internal static object ReadValue(XmlElement value, Type type)
        {
            XmlElement e = null;
            foreach (XmlNode node in value.ChildNodes)
            {
                if (node is XmlElement)
                {
                    e = (XmlElement)node;
                    break;
                }
            }
            // a value with no type element is a string
            string kind = e == null ? "string" : e.Name;
            string text = value.InnerText;
            switch (kind)
            {
                case "string":
                    return text;
                case "int":
                case "i4":
                    return int.Parse(text.Trim(), CultureInfo.InvariantCulture);
                case "boolean":
                    return text.Trim() == "1";
                case "double":
                    return double.Parse(text.Trim(), CultureInfo.InvariantCulture);
                case "base64":
                    return Convert.FromBase64String(text.Trim());
                case "array":
                    Type itemType = type.IsArray ? type.GetElementType() : typeof(object);
                    XmlNodeList values = e.SelectNodes("data/value");
                    Array array = Array.CreateInstance(itemType, values.Count);
                    for (int i = 0; i < values.Count; i++)
                        array.SetValue(ReadValue((XmlElement)values[i], itemType), i);
                    return array;
                case "struct":
                    Dictionary<string, object> map = new Dictionary<string, object>();
                    object target = type == typeof(object) || typeof(IDictionary).IsAssignableFrom(type) ? null : Activator.CreateInstance(type);
                    foreach (XmlElement member in e.SelectNodes("member"))
                    {
                        string name = member["name"].InnerText;
                        FieldInfo field = target == null ? null : type.GetField(name);
                        if (target == null)
                            map[name] = ReadValue(member["value"], typeof(object));
                        else if (field != null)
                            field.SetValue(target, ReadValue(member["value"], field.FieldType));
                    }
                    return target ?? map;
                default:
                    // dateTime.iso8601 values end up here and throw, unlike XML-RPC.NET, which
                    // reads them as DateTime.
                    throw new XmlException("Unknown XML-RPC type " + kind);
            }
        }
    }
}
