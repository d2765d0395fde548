/*
 * Extension methods that write objects as indented XML text, read them back from XML files, and
 * store and load them in binary XML through DataContractSerializer. The XML pair uses
 * XmlSerializer, so T needs a public parameterless constructor. The binary pair follows data
 * contract rules instead. The methods that load are called on an existing instance only to fix T,
 * and when that instance is null they return null without opening the file. A null value gives an
 * empty string, or writes no file.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Talnetro.Core.Serialization
{
    /// <summary>
    /// SerializationHelper class for serializing common types 
    /// standardized.  Includes XML and binary serialization.
    /// </summary>
    public static class SerializationHelper
    {
        /// <summary>
        /// Serializes a generic type to XML. Uses the XMLSerializer class to 
        /// produce a blob of text that represents the object.
        /// 
        /// string xml = entity.Serialize();
        /// </summary>        
        /// <returns>An xml string of the serialized type</returns>
        public static string Serialize<T>(this T value)
        {
            if (value == null)
                return string.Empty;

            var serializer = new XmlSerializer(typeof(T));

            // When an XmlWriter writes to a StringWriter, the encoding comes from the StringWriter
            // (UTF-16), not from the settings. The XML declaration therefore names utf-16.
            var stringWriter = new StringWriter();
            using (var writer = XmlWriter.Create(stringWriter,new XmlWriterSettings()
                                                                  {
                                                                      Indent = true,
                                                                      Encoding = Encoding.UTF8
                                                                      ,NewLineHandling = NewLineHandling.Entitize
                                                                  }))
            {
                serializer.Serialize(writer, value);
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Deserializes a value from an XML file name and returns an instance
        /// of the deserialized value.
        /// entity.Deserialize("customer.xml");
        /// </summary>
        /// <param name="value">entity instance. Only used for type generation same type as T</param>
        /// <param name="fileName">Name of file to deserialize from</param>
        /// <returns>deserialized entity</returns>
        public static T Deserialize<T>(this T value, string fileName)
            where T : class
        {
            if (value == null)
                return default(T);

            // The true flag lets a byte order mark override UTF-8. The reader refuses DTDs and has
            // no resolver, so a file with a DOCTYPE throws XmlException and no external content is
            // fetched.
            using (var reader = new StreamReader(fileName, Encoding.UTF8, true))
            using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings
                                                                {
                                                                    DtdProcessing = DtdProcessing.Prohibit,
                                                                    XmlResolver = null
                                                                }))
            {

                var serializer = new XmlSerializer(typeof(T));
                // If the root element does not match T, Deserialize throws
                // InvalidOperationException.
                return serializer.Deserialize(xmlReader) as T;
            }
        }

        /// <summary>
        /// Serializes a type to a file
        /// </summary>
        /// <param name="value">Value to serialize</param>
        /// <param name="filename">name of the file name to hold serialized contents</param>
        public static void BinarySerialize<T>(this T value, string filename)
        {
            if (value == null)
                return;
            // File.Create overwrites an existing file.
            using (var stream = File.Create(filename))
            {
                var serializer = new DataContractSerializer(typeof(T));
                var writer = XmlDictionaryWriter.CreateBinaryWriter(stream);
                serializer.WriteObject(writer, value);
                // Closing the binary writer flushes its buffered output into the stream before the
                // stream itself is closed.
                writer.Close();
                stream.Close();
            }
        }

        /// <summary>
        /// Deserializes a type from a binary file.
        /// </summary>
        public static T BinaryDeserialize<T>(this T value, string fileName)
            where T : class
        {
            if (value == null)
                return null;
            using (var fs = File.OpenRead(fileName))
            {
                var serializer = new DataContractSerializer(typeof(T));
                // XmlDictionaryReaderQuotas.Max lifts the reader's size limits so that large
                // object graphs can load.
                var reader = XmlDictionaryReader.CreateBinaryReader(fs, XmlDictionaryReaderQuotas.Max);
                // ReadObject throws SerializationException when the stored root does not match the
                // contract for T.
                var result = (T)serializer.ReadObject(reader);
                reader.Close();
                fs.Close();
                return result;
            }
        }
    }
}
