using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Velnera.Utils
{
    /// <summary>
    /// Encrypts the passwords that the programs keep in the registry (remembered sign-in, proxy),
    /// and decrypts what it encrypted.
    /// </summary>
    public class DataProtection
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("VelnerA1");

        public static string DESEnCode(string text)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(des.CreateEncryptor(Key, Key).TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>Decrypts what DESEnCode made; text it did not make gives "".</summary>
        public static string DESDeCode(string text)
        {
            try
            {
                using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
                {
                    byte[] data = Convert.FromBase64String(text);
                    return Encoding.UTF8.GetString(des.CreateDecryptor(Key, Key).TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (FormatException)
            {
                return "";
            }
            catch (CryptographicException)
            {
                return "";
            }
        }
    }
}
