/*
 * Encrypts and decrypts strings with AES in CBC mode using one fixed key and IV. The two public
 * wrappers pass those constants to private helpers that build a fresh cipher on each call, so text
 * from create_encrypted_string round-trips through create_decrypted_string.
 */
using System;
using System.Text;
using System.Security.Cryptography;
namespace DemoApp_ScreenSaver
{
    class AES
    {
        /// <summary>
        /// 32 ASCII characters encode to 32 UTF-8 bytes, which is the 256-bit key size; changing
        /// the length makes the Key assignment fail.
        /// </summary>
        static readonly string _key = "11111111111111111111111111111111";
        static readonly string _iv = "!!!!!!!!!!!!!!!!";

        public static string create_encrypted_string(string source)
        {
            return EncryptAES256(source, _key, _iv);
        }
        public static string create_decrypted_string(string encryptData)
        {
            return DecryptAES256(encryptData, _key, _iv);
        }

        static string EncryptAES256(string source, string key, string iv)
        {
            byte[] sourceBuffer = Encoding.UTF8.GetBytes(source);

            var aes = new RijndaelManaged();
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = Encoding.UTF8.GetBytes(iv);
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;

            var transform = aes.CreateEncryptor();
            // PKCS7 pads to whole 16-byte blocks, so a 5-byte input yields 16 bytes, or 24 Base64
            // characters.
            return Convert.ToBase64String(transform.TransformFinalBlock(sourceBuffer, 0, sourceBuffer.Length));
        }

        static string DecryptAES256(string encryptData, string key, string iv)
        {
            byte[] encryptBuffer = Convert.FromBase64String(encryptData);

            var aes = new RijndaelManaged();
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = Encoding.UTF8.GetBytes(iv);
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;

            var transform = aes.CreateDecryptor();
            return Encoding.UTF8.GetString(transform.TransformFinalBlock(encryptBuffer, 0, encryptBuffer.Length));
        }
    }
}
