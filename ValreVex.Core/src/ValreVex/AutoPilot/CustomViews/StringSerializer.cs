using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Serializes and Deserializes objects to and from strings.
    /// </summary>
    public static class StringSerializer<TClass>
    {
        /// <summary>
        /// Serialize and object into a string.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string Serialize(TClass obj)
        {
            // A new XmlSerializer is built on every call, so repeated use pays the type-generation
            // cost each time.
            XmlSerializer serializer = new XmlSerializer(typeof(TClass));
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(stream, obj);
                // The serializer writes UTF-8, so the bytes are decoded as UTF-8.
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Create an object from a string.
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static TClass Deserialize(string strValue)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(TClass));
            // Must use the same encoding as Serialize, or the bytes handed to the XML reader will
            // not match the declaration the serializer wrote.
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(strValue)))
            {
                return (TClass)serializer.Deserialize(stream);
            }
        }
    }
}
