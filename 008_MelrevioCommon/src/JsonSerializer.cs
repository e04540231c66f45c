/*
 * Converts between objects and JSON with DataContractJsonSerializer, using UTF-8 in both
 * directions, so the types must be ones that serializer can handle.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Melrevio.Common
{
    public static class JsonSerializer
    {
        public static T ParseObject<T>(string jsonString)
        {
            var ser = new DataContractJsonSerializer(typeof(T));
            T obj = default(T);

            // The JSON text is converted to UTF-8 bytes because the serializer reads from a
            // stream.
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonString)))
            {
                obj = (T)ser.ReadObject(stream);
            }
            return obj;
        }

        public static string GetJsonString<T>(T jsonObject)
        {
            var jsonString = string.Empty;
            var ser = new DataContractJsonSerializer(typeof(T));

            using (MemoryStream stream = new MemoryStream())
            {
                ser.WriteObject(stream, jsonObject);
                // The stream is rewound so the reader starts at the written JSON instead of at its
                // end.
                stream.Position = 0;

                using (StreamReader reader = new StreamReader(stream))
                {
                    jsonString = reader.ReadToEnd();
                }
            }

            return jsonString;
        }
    }
}
