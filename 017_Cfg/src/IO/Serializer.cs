using System;
using System.IO;
using System.Xml.Serialization;

namespace Cfg.IO
{
    /// <summary>
    /// Settings files and logged objects as XML (XmlSerializer, so [XmlIgnore] members are left out).
    /// </summary>
    public static class Serializer
    {
        public static object Load(Type type, string fileName)
        {
            using (var stream = File.OpenRead(fileName))
                return new XmlSerializer(type).Deserialize(stream);
        }

        /// <summary>Writes obj as its own type; an existing file is replaced.</summary>
        public static void Save(object obj, string fileName)
        {
            using (var stream = File.Create(fileName))
                new XmlSerializer(obj.GetType()).Serialize(stream, obj);
        }

        public static string SaveToString(object obj)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(obj.GetType()).Serialize(writer, obj);
                return writer.ToString();
            }
        }
    }
}
