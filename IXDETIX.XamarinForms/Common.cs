// Shared helpers: the data folder, encryption at rest, file checks and central time.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using IXDETIX.XamarinForms.Helpers;

namespace IXDETIX.XamarinForms
{
    public static class Common
    {
        // A fixed app key: SHA-256 of a fixed phrase naming the app's data at rest.
        static readonly byte[] key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("IXDETIX.XamarinForms data at rest"));

        public static string DataFolder => PCLFileSystem.GetDataFolder();

        public static bool FileExists(string fileName) => PCLFileSystem.FileExists(fileName);

        /// <summary>
        /// AES-CBC with a random IV put before the cipher text; the whole is Base64.
        /// </summary>
        public static string Encrypt(string text)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = key;
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                byte[] all = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(all, 0);
                cipher.CopyTo(all, aes.IV.Length);
                return Convert.ToBase64String(all);
            }
        }

        /// <summary>
        /// Throws when the text is not something Encrypt made.
        /// </summary>
        public static string Decrypt(string text)
        {
            byte[] all = Convert.FromBase64String(text);
            using (var aes = Aes.Create())
            {
                aes.Key = key;
                byte[] iv = new byte[16];
                Array.Copy(all, iv, 16);
                aes.IV = iv;
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(all, 16, all.Length - 16));
            }
        }

        /// <summary>
        /// The time in US Central time, daylight saving included where the zone is known.
        /// </summary>
        public static DateTime GetCurrentCentralTime()
        {
            try
            {
                return TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, "America/Chicago");
            }
            catch (Exception)
            {
                return DateTime.UtcNow.AddHours(-6);
            }
        }
    }
}
