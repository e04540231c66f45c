/*
 * Writes any XML-serializable object to a file and reads it back with XmlSerializer, using the
 * static type T, so Load needs the same T that was used for Save.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace AutoUnionOscilCore.Services
{
    public static class SaveLoadService
    {
        public static void Save<T>(T obj, string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentException("'filePath' cannot be null or empty.", "filePath");

            var serializer = new XmlSerializer(typeof(T));
            // File.Create overwrites any existing file and truncates it first.
            using (var stream = File.Create(filePath))
                serializer.Serialize(stream, obj);
        }

        public static T Load<T>(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentException("'filePath' cannot be null or empty.", "filePath");

            var serializer = new XmlSerializer(typeof(T));
            using (var stream = File.OpenRead(filePath))
                return (T)serializer.Deserialize(stream);
        }
    }
}
