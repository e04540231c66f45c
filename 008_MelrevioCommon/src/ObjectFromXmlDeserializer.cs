/*
 * Turns an XML string into a T: the string is encoded to bytes with the given encoding and read
 * back by an XmlSerializer built for T. Errors from the serializer are not caught.
 */
using System.Text;
using System.Xml.Serialization;
using System.IO;

namespace Melrevio.Common
{
    public static class ObjectFromXmlDeserializer
    {
        public static T DeserializeObject<T>(string xml, Encoding encoding)
        {
            T ret = default(T);

            using (MemoryStream memStream = new MemoryStream(encoding.GetBytes(xml)))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));

                ret = (T)serializer.Deserialize(memStream);
                memStream.Close();
            }

            return ret;
        }
    }
}
