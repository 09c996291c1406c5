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

        /// <summary>Whether the text can be used in a file name (no character Windows forbids there).</summary>
        public static bool isValidFileName(string name)
        {
            return name.IndexOfAny(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) < 0;
        }

        /// <summary>The text cut to at most the given length, with "..." where it was cut.</summary>
        public static string ConvertShortStr(string text, int length)
        {
            return text.Length <= length ? text : text.Substring(0, length) + "...";
        }

        /// <summary>An amount with thousands separators and two decimals, e.g. 1234.5 gives "1,234.50".</summary>
        public static string ConvertInt4Fomat(double value)
        {
            return value.ToString("#,##0.00");
        }

        /// <summary>An amount written out in Chinese capital numerals, as on invoices, e.g. "1234.5" gives "壹仟贰佰叁拾肆元伍角".</summary>
        public static string CmycurD(string amount)
        {
            const string digits = "零壹贰叁肆伍陆柒捌玖";
            const string units = "分角元拾佰仟万拾佰仟亿拾佰仟万";
            long cents = (long)Math.Round(Math.Abs(decimal.Parse(amount)) * 100);
            if (cents == 0)
            {
                return "零元整";
            }
            string text = cents.ToString();
            StringBuilder result = new StringBuilder();
            bool zero = false;
            for (int i = 0; i < text.Length; i++)
            {
                int digit = text[i] - '0';
                int place = text.Length - 1 - i;
                char unit = units[place];
                if (digit == 0)
                {
                    zero = true;
                    // The yuan, wan and yi units are written even when their digit is zero.
                    if (unit == '元' || unit == '万' || unit == '亿')
                    {
                        result.Append(unit);
                        zero = false;
                    }
                    continue;
                }
                if (zero && result.Length > 0)
                {
                    result.Append('零');
                }
                zero = false;
                result.Append(digits[digit]).Append(unit);
            }
            string written = result.ToString().Replace("亿万", "亿");
            if (written.EndsWith("元"))
            {
                written += "整";
            }
            return written.StartsWith("元") ? written.Substring(1) : written;
        }
    }
}
