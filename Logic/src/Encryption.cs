/*
 * Encrypts and decrypts text with Triple DES in ECB mode with PKCS7 padding, using a key built
 * from the SecurityKey app setting plus a fixed suffix, MD5-hashed when useHashing is true.
 * Encrypt returns Base64, or the marker "GetNew" when the Base64 contains a '+'. Decrypt reverses
 * Encrypt only when both use the same flag and setting, and it defaults useHashing to true.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Logic
{
    public class Encryption
    {
        /// <summary>
        /// Encrypt the provided string
        /// </summary>
        /// <param name="toEncrypt">String to encrypt</param>
        /// <param name="useHashing">Bool for Hashing</param>
        public string Encrypt(string toEncrypt, bool useHashing)
        {
            byte[] keyArray;
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);
            // The setting is read on every call, so changing SecurityKey makes earlier ciphertext
            // undecryptable.
            string SecurityKey = (string)new AppSettingsReader().GetValue("SecurityKey", typeof(string)) + "wap";
            // Hashing always yields a 16-byte key; without it the UTF-8 bytes must be 16 or 24
            // long, or setting Key throws.
            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(SecurityKey));
                hashmd5.Clear();
            }
            else
                keyArray = UTF8Encoding.UTF8.GetBytes(SecurityKey);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();
            string strEncrypt = Convert.ToBase64String(resultArray, 0, resultArray.Length);
            // Callers must check for "GetNew" before storing or sending the result, because that
            // marker is not ciphertext.
            if (strEncrypt.Contains('+'))
            {
                return "GetNew";
            }
            else
            {
                return Convert.ToBase64String(resultArray, 0, resultArray.Length);
            }
        }

        /// <summary>
        /// DeCrypt the provided string
        /// </summary>
        /// <param name="cipherString">String to decrypt</param>
        /// <param name="useHashing">Bool for Hashing</param>
        public string Decrypt(string cipherString, bool useHashing = true)
        {
            byte[] keyArray;
            // Throws FormatException for text that is not Base64, including the "GetNew" marker.
            byte[] toEncryptArray = Convert.FromBase64String(cipherString);
            string SecurityKey = (string)new AppSettingsReader().GetValue("SecurityKey", typeof(string)) + "wap";
            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(SecurityKey));
                hashmd5.Clear();
            }
            else
                keyArray = UTF8Encoding.UTF8.GetBytes(SecurityKey);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateDecryptor();
            // A wrong key or flag usually throws CryptographicException here during padding
            // removal.
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();
            return UTF8Encoding.UTF8.GetString(resultArray);
        }
    }
}
