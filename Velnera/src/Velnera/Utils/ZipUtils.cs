using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace Velnera.Utils
{
    /// <summary>
    /// Packing of what goes over the wire: DataSets (as XML with their schema, or in the binary
    /// format), byte arrays and strings, each GZip-compressed. Client and server both use it.
    /// </summary>
    public class ZipUtils
    {
        /// <summary>Packs a DataSet: its XML with schema, compressed.</summary>
        public static byte[] Zipbuffer(DataSet ds)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                ds.WriteXml(ms, XmlWriteMode.WriteSchema);
                return Compress(ms.ToArray());
            }
        }

        /// <summary>Unpacks what Zipbuffer packed.</summary>
        public static DataSet UnZipbuffer(byte[] buffer)
        {
            if (buffer == null) return null;
            DataSet ds = new DataSet();
            using (MemoryStream ms = new MemoryStream(DeCompress(buffer)))
            {
                ds.ReadXml(ms, XmlReadMode.ReadSchema);
            }
            return ds;
        }

        /// <summary>Packs a DataSet in the binary format (smaller, for long lists), compressed.</summary>
        public static byte[] Zipbuffer2(DataSet ds)
        {
            ds.RemotingFormat = SerializationFormat.Binary;
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, ds);
                return Compress(ms.ToArray());
            }
        }

        /// <summary>Unpacks what Zipbuffer2 packed.</summary>
        public static DataSet UnZipbuffer2(byte[] buffer)
        {
            if (buffer == null) return null;
            using (MemoryStream ms = new MemoryStream(DeCompress(buffer)))
            {
                return (DataSet)new BinaryFormatter().Deserialize(ms);
            }
        }

        /// <summary>GZip-compresses bytes.</summary>
        public static byte[] Compress(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress))
                {
                    zip.Write(data, 0, data.Length);
                }
                return ms.ToArray();
            }
        }

        /// <summary>Decompresses what Compress(byte[]) made.</summary>
        public static byte[] DeCompress(byte[] data)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
                {
                    zip.CopyTo(output);
                }
                return output.ToArray();
            }
        }

        /// <summary>Compresses text: its UTF-8 bytes, compressed, as Base64.</summary>
        public static string Compress(string text)
        {
            return Convert.ToBase64String(Compress(Encoding.UTF8.GetBytes(text)));
        }

        /// <summary>Decompresses what Compress(string) made; null or "" gives "".</summary>
        public static string DeCompress(string compressedString)
        {
            if (string.IsNullOrEmpty(compressedString)) return "";
            return Encoding.UTF8.GetString(DeCompress(Convert.FromBase64String(compressedString)));
        }
    }
}
