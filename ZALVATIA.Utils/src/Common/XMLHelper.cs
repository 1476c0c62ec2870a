using System.IO;
using System.Xml.Serialization;

namespace ZALVATIA.Utils.Common
{
    public static class XMLHelper
    {
        /// <summary>
        /// Reads the XML file at path into a T with XmlSerializer.
        /// </summary>
        public static T XMLToObject<T>(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }
    }
}
