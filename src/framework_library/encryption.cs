using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace framework_library
{
    /// <summary>
    /// Symmetric text encryption under a key phrase. The same text and key always give the same
    /// cipher text (stored passwords are compared with it), written as Base64.
    /// </summary>
    public class encryption
    {
        private readonly byte[] _key;
        private readonly byte[] _iv;

        public encryption(string key)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? string.Empty));
                _key = hash;
                _iv = new byte[16];
                Array.Copy(sha.ComputeHash(hash), _iv, 16);
            }
        }

        /// <summary>
        /// Returns string.Empty when the text cannot be encrypted.
        /// </summary>
        public string encryptValue(string plainText)
        {
            try
            {
                using (Aes aes = Aes.Create())
                using (ICryptoTransform encryptor = aes.CreateEncryptor(_key, _iv))
                {
                    byte[] data = Encoding.UTF8.GetBytes(plainText);
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns string.Empty for text that was not made by encryptValue under this key.
        /// </summary>
        public string decryptData(string cipherText)
        {
            try
            {
                using (Aes aes = Aes.Create())
                using (ICryptoTransform decryptor = aes.CreateDecryptor(_key, _iv))
                {
                    byte[] data = Convert.FromBase64String(cipherText);
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
