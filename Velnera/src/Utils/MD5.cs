/*
 * Computes MD5 digests of a string or of a whole file. Each digest is returned as a 32-character
 * uppercase hex string with no separators. Both static methods use the same formatting step, and
 * the constructor does nothing.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Utils
{
    public class MD5
    {
        public MD5()
        {
        }

        /// <summary>
        /// 对一个字符串进行一次md5加密
        /// </summary>
        /// <param name="sInputString"></param>
        /// <returns></returns>
        public static string HashString(string sInputString)
        {
            // Encoding.Default is the system's ANSI code page on .NET Framework, so the same text
            // can hash differently on machines with different code pages. BitConverter gives
            // "A1-B2-…" and the Replace strips the dashes.
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            string sOutputBuffer
                = BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.Default.GetBytes(sInputString))).Replace("-", "");
            return sOutputBuffer;
        }

        /// <summary>
        /// 对一个文件进行一次md5加密
        /// </summary>
        /// <param name="sInputFilename"></param>
        /// <returns></returns>
        public static string HashFile(string sInputFilename)
        {
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            // The whole file is read into one buffer of its full length, so memory use grows with
            // file size. A missing file throws from the FileStream constructor.
            FileStream fileStream = new FileStream(sInputFilename, FileMode.Open, FileAccess.Read);
            byte[] buffer = new byte[fileStream.Length];
            fileStream.Read(buffer, 0, buffer.Length);
            fileStream.Close();

            string sOutputBuffer = BitConverter.ToString(md5.ComputeHash(buffer)).Replace("-", "");
            return sOutputBuffer;
        }
    }
}
