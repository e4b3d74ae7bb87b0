using System;
using System.Security.Cryptography;
using System.Text;

namespace BioScan.Util
{
    /// <summary>
    /// One-way encoding of the values kept in Bioscan.ini: the same text always gives the same
    /// Base64 text, and nothing turns it back.
    /// </summary>
    public class Encdec
    {
        public static string EncdecEncrypt(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }
    }
}
