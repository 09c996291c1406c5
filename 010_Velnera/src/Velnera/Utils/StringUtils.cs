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
        /// <summary>An amount of money as shown in the grids: two decimals, e.g. 1234.5 gives "1234.50".</summary>
        public static string ConvertDouble(double value)
        {
            return value.ToString("0.00");
        }

        /// <summary>A rate (discount, factor) as shown in the grids: at most four decimals, e.g. 0.78260869 gives "0.7826".</summary>
        public static string ConvertDoubleStr(double value)
        {
            return Math.Round(value, 4).ToString();
        }

        /// <summary>A rate rounded to two decimals, e.g. 0.7826 gives 0.78.</summary>
        public static double ConvertDouble2(double value)
        {
            return Math.Round(value, 2);
        }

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
