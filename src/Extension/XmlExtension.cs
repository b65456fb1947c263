using System;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace GPRSSetupV2.Extension
{
    public static class XmlExtension
    {

        /// <summary>
        ///  Serializes an object of type T in to an xml string
        /// </summary>
        /// <typeparam name="T">Any class type</typeparam>
        /// <param name="value">Object to serialize</param>
        /// <returns>A string that represents Xml, empty oterwise</returns>
        public static string Serialize<T>(this T value)
        {

            // A null value yields an empty string instead of throwing.
            if (value == null)
            {
                return string.Empty;
            }

            // Uses the compile-time type T, not the runtime type of value.
            var xmlserializer = new XmlSerializer(typeof(T));

            // StringWriter reports UTF-16, so the XML declaration names utf-16.
            using (var stringWriter = new StringWriter())
            {
                using (var writer = XmlWriter.Create(stringWriter, new XmlWriterSettings() { Indent = true }))
                {
                    xmlserializer.Serialize(writer, value);
                    return stringWriter.ToString();
                }
            }

        }



    }
}
