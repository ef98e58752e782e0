using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib
{
    /// <summary>
    /// XmlSerializer over strings: objects to UTF-8-declared, indented XML text and back.
    /// </summary>
    public static class FxmXmlSerializer
    {
        public static string Serialize(object value)
        {
            return Serialize(value, null);
        }

        /// <summary>
        /// Serializes with the given namespace declarations on the root (the serializer's defaults when null).
        /// </summary>
        public static string Serialize(object value, XmlSerializerNamespaces namespaces)
        {
            using (var writer = new Utf8StringWriter())
            {
                new XmlSerializer(value.GetType()).Serialize(writer, value, namespaces);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Reads an object of the given type; null for empty text, an InvalidOperationException for bad XML.
        /// </summary>
        public static object Deserialize(Type type, string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
            {
                return null;
            }

            using (var reader = new StringReader(xml))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }

        private sealed class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding => new UTF8Encoding(false);
        }
    }
}
