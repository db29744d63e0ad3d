/*
 * Hashes a password by encoding it as UTF-8 and running SHA-1 over the bytes, returning the
 * 20-byte digest.
 */
using System.Security.Cryptography;
using System.Text;

namespace GALMEZA.Utilities
{
    public static class SHA1Utilities
    {
        public static byte[] GetSHA1Password(string password)
        {
            using SHA1 sha = SHA1.Create();
            byte[] passwordBytes = Encoding.UTF8.GetBytes(password);
            return sha.ComputeHash(passwordBytes);
        }
    }
}
