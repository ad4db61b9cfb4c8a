/*
 * Turns strings into TripleDES ciphertext and back, deriving the cipher key from an MD5 hash of
 * the UTF-16 key text. Encryption returns raw bytes, while Decryption expects Base64 text, so
 * callers must Base64-encode the output of one before passing it to the other.
 */
using System;
using System.Text;
using System.Security;
using System.Security.Cryptography;

namespace DalnoTra.CommonFunctions
{
    public class TripleDES_Encryption
    {
        public static byte[] Encryption(string PlainText, string Key)
        {
            ICryptoTransform ct = CreateDES(Key).CreateEncryptor();
            byte[] input = Encoding.Unicode.GetBytes(PlainText);
            return ct.TransformFinalBlock(input, 0, input.Length);
        }

        public static string Decryption(string CypherText, string Key)
        {
            byte[] b = Convert.FromBase64String(CypherText);
            ICryptoTransform ct = CreateDES(Key).CreateDecryptor();
            byte[] output = ct.TransformFinalBlock(b, 0, b.Length);
            return Encoding.Unicode.GetString(output);
        }

        private static TripleDES CreateDES(String Key)
        {

            MD5 md5 = new MD5CryptoServiceProvider();
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
            // MD5 yields 16 bytes, which become a 128-bit TripleDES key.
            des.Key = md5.ComputeHash(Encoding.Unicode.GetBytes(Key));
            // BlockSize is in bits, so the 64-bit TripleDES block gives an 8-byte IV.
            des.IV = new byte[des.BlockSize / 8];
            return des;
        }


    }
}
