using System;
using System.Security.Cryptography;
using System.Text;

namespace cylatro
{
    /// <summary>
    /// The one two-way cipher of the site (stored passwords, the encrypted connection string),
    /// and text shortening for labels.
    /// </summary>
    public class StringFormat
    {
        static readonly byte[] Key = Encoding.ASCII.GetBytes("cylatro-hosting!");

        static ICryptoTransform Transform(bool encrypt)
        {
            Aes aes = Aes.Create();
            aes.Key = Key;
            aes.IV = new byte[16];
            return encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor();
        }

        public static string Encrypting(string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(Transform(true).TransformFinalBlock(data, 0, data.Length));
        }

        public static string Decrypting(string text)
        {
            byte[] data = Convert.FromBase64String(text);
            return Encoding.UTF8.GetString(Transform(false).TransformFinalBlock(data, 0, data.Length));
        }

        /// <summary>
        /// The text cut to at most length characters, "..." marking a cut.
        /// </summary>
        public static string Out(string text, int length)
        {
            return text.Length > length ? text.Substring(0, length) + "..." : text;
        }
    }
}
