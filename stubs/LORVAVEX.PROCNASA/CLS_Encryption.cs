// Stand-in for the maker's shared library class CLS_Encryption: a small working replacement written from its callers.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace LORVAVEX.PROCNASA
{
    /// <summary>Reversible, deterministic encryption of stored secrets (AES with a fixed key, Base64 text).</summary>
    public static class CLS_Encryption
    {
        private static readonly byte[] Key = Hash("ServerZero.Key");
        private static readonly byte[] IV = Hash("ServerZero.IV").Take(16).ToArray();

        public static string Encrypt(string text)
        {
            return Convert.ToBase64String(Transform(Encoding.UTF8.GetBytes(text), true));
        }

        public static string Decrypt(string text)
        {
            return Encoding.UTF8.GetString(Transform(Convert.FromBase64String(text), false));
        }

        private static byte[] Transform(byte[] data, bool encrypt)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform transform = encrypt ? aes.CreateEncryptor(Key, IV) : aes.CreateDecryptor(Key, IV))
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }

        private static byte[] Hash(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(text));
            }
        }
    }
}
