using System;
using System.Security.Cryptography;
using System.Text;

namespace ValraNia.Utils.Utils
{
    public class EncryptUtil
    {
        /// <summary>
        /// MD5 of the UTF-8 text, as 32 lower-case hex characters.
        /// </summary>
        public static string MD5Encrypt(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// AES (ECB, PKCS7) with the key's UTF-8 bytes; the result is Base64.
        /// </summary>
        public static string AESEncryptString(string key, string text)
        {
            using (Aes aes = CreateAes(key))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string AESDecryptString(string key, string text)
        {
            using (Aes aes = CreateAes(key))
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        private static Aes CreateAes(string key)
        {
            Aes aes = Aes.Create();
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.Mode = CipherMode.ECB;
            aes.Padding = PaddingMode.PKCS7;
            return aes;
        }
    }
}
