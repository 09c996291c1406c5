using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace AdjustPriceControl
{
    /// <summary>
    /// Xml序列化操作类
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// 将对象序列化为Xml字符串
        /// </summary>
        /// <param name="o"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public static string XmlSerialize<T>(T o, Encoding encoding)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                XmlSerializeInternal(stream, o, encoding);
                stream.Position = 0;
                // Read back through a StreamReader so the byte order mark is not part of the text.
                using (StreamReader reader = new StreamReader(stream, encoding))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// 将对象序列化到Xml文件
        /// </summary>
        /// <param name="o"></param>
        /// <param name="path"></param>
        /// <param name="encoding"></param>
        public static void XmlSerializeToFile<T>(T o, string path, Encoding encoding)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                XmlSerializeInternal(file, o, encoding);
            }
        }

        /// <summary>
        /// 从Xml字符串反序列化对象
        /// </summary>
        /// <param name="s"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public static T XmlDeserialize<T>(string s, Encoding encoding)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (MemoryStream stream = new MemoryStream(encoding.GetBytes(s)))
            using (StreamReader reader = new StreamReader(stream, encoding))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// 从Xml文件反序列化对象
        /// </summary>
        /// <param name="path"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public static T XmlDeserializeFromFile<T>(string path, Encoding encoding)
        {
            return XmlDeserialize<T>(File.ReadAllText(path, encoding), encoding);
        }

        private static void XmlSerializeInternal(Stream stream, object o, Encoding encoding)
        {
            // The serializer takes the object's own type, so a FeeSectionList or FormulaGroupList
            // passed as a List<T> keeps its root element and loads back as that type.
            XmlSerializer serializer = new XmlSerializer(o.GetType());
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = encoding;
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                serializer.Serialize(writer, o);
            }
        }
    }
}
