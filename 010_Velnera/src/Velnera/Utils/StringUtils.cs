using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Velnera.Utils
{
    /// <summary>
    /// String conversions.
    /// </summary>
    public class StringUtils
    {
        /// <summary>
        /// Encrypts text with Triple DES (key and IV taken from the MD5 of the given strings) and
        /// returns it as URL-encoded Base64, for use as a query-string value.
        /// </summary>
        public static string SimpleTripleDes(string text, string key, string iv)
        {
            using (MD5 md5 = MD5.Create())
            using (TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider())
            {
                byte[] keyBytes = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
                byte[] ivBytes = new byte[8];
                Array.Copy(md5.ComputeHash(Encoding.UTF8.GetBytes(iv)), ivBytes, 8);
                byte[] data = Encoding.UTF8.GetBytes(text);
                byte[] result = des.CreateEncryptor(keyBytes, ivBytes).TransformFinalBlock(data, 0, data.Length);
                return HttpUtility.UrlEncode(Convert.ToBase64String(result));
            }
        }
    }
}
