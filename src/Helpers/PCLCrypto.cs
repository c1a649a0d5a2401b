/*
 * Static hashing helpers: an HMAC-SHA1 over ASCII text returned as Base64, and an MD5 over UTF-8
 * text returned as hex.
 */
using System.Security.Cryptography;
using System.Text;
using System;

namespace IXDETIX.XamarinForms.Droid.Helpers
{
    class PCLCrypto
    {
        public static string ComputeSHA1Hash(byte[] key, string data)
        {
            using HMACSHA1 hmacSha1 = new HMACSHA1();
            hmacSha1.Key = key;
            // ASCII encoding turns each non-ASCII character into '?', so inputs that differ only
            // in such characters hash alike.
            byte[] buffer = Encoding.ASCII.GetBytes(data);
            byte[] hash = hmacSha1.ComputeHash(buffer);
            return Convert.ToBase64String(hash);
        }
        public static byte[] GetASCIIBytes(string valuetoencode)
        {
            return System.Text.Encoding.ASCII.GetBytes(valuetoencode);
        }

        public static String GetHash(string val)
        {
            String hash;
            using (MD5 md5 = MD5.Create())
            {
                // BitConverter yields pairs like "0A-1B"; removing the dashes leaves 32 uppercase
                // hex digits.
                hash = BitConverter.ToString(
                  md5.ComputeHash(Encoding.UTF8.GetBytes(val))
                ).Replace("-", String.Empty);
            }
            return hash;
        }
    }
}
