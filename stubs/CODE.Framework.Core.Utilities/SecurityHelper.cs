// Stands in for CODE Framework (an outside application framework not served by any registry): SecurityHelper.
using System;
using System.Security.Cryptography;
using System.Text;

namespace CODE.Framework.Core.Utilities
{
    /// <summary>
    /// TripleDES (ECB) with the caller's 24-byte key; the same text and key always give the same Base64 string.
    /// A null text encrypts as an empty one (SecurityService encrypts a pin before it checks it for null).
    /// </summary>
    public static class SecurityHelper
    {
        public static string EncryptString(string text, byte[] key)
        {
            using (var des = Create(key))
            using (var encryptor = des.CreateEncryptor())
            {
                var bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        public static string DecryptString(string encryptedText, byte[] key)
        {
            using (var des = Create(key))
            using (var decryptor = des.CreateDecryptor())
            {
                var bytes = Convert.FromBase64String(encryptedText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        private static TripleDES Create(byte[] key)
        {
            var des = TripleDES.Create();
            des.Key = key;
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.PKCS7;
            return des;
        }
    }
}
