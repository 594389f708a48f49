/*
 * Hashes text as UTF-8 with MD5 and returns lower-case hex, 32 characters for the 16-byte digest.
 */
using System.Security.Cryptography;
using System.Text;

namespace VersionControl
{
    /// <summary>
    /// MD5 digests as lower-case hex text.
    /// </summary>
    public class MD5Bulider
    {
        public static string MDString(string text)
        {
            // Null text hashes the same as an empty string.
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text ?? string.Empty));
            StringBuilder result = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
            {
                // "x2" writes each byte as two lower-case hex digits; for example, 0x0A becomes
                // "0a".
                result.Append(b.ToString("x2"));
            }
            return result.ToString();
        }
    }
}
