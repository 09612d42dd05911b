using System;
using System.Security.Cryptography;
using System.Text;

namespace DRADELOR {
    /// <summary>
    /// Prepares an id for the analytics records: the text encrypted with AES (CBC, PKCS7) under
    /// the MD5 digests of key and iv, as Base64, so the record never carries the id itself.
    /// </summary>
    public class BugFix {
        public static BugFix Instance { get; } = new BugFix();

        public string getErr(string text, string key, string iv) {
            using (var md5 = MD5.Create())
            using (var aes = Aes.Create()) {
                aes.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
                aes.IV = md5.ComputeHash(Encoding.UTF8.GetBytes(iv));
                var plain = Encoding.UTF8.GetBytes(text ?? "");
                return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
            }
        }
    }
}
