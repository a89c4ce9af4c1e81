/*
 * Derives a Rijndael key and IV from a password and a fixed salt with Rfc2898DeriveBytes, then
 * encrypts strings to Base64 and decrypts Base64 back to strings. Initialize must run first,
 * because Encrypt reads the static _algorithm and Decrypt uses the cached _decryptor. Every caller
 * shares the same key.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

internal static class StringEncryption {
    private static RijndaelManaged _algorithm;
    private static ICryptoTransform _decryptor;

    /// <summary>Initialize encryption</summary>
    internal static void Initialize(string password) {
        // An empty password is rejected here as well as a null one.
        if (string.IsNullOrEmpty(password)) {
            throw new ArgumentNullException("empty parameter");
        }
        Rfc2898DeriveBytes keyGenerator = new Rfc2898DeriveBytes(password, _salt);
        _algorithm = new RijndaelManaged();
        // The key and IV are read in order from one derived byte stream. With the default 256-bit
        // key and 128-bit block, that means 32 bytes for the key and then the next 16 for the IV.
        _algorithm.Key = keyGenerator.GetBytes((_algorithm.KeySize / 8));
        _algorithm.IV = keyGenerator.GetBytes((_algorithm.BlockSize / 8));
        // One decryptor is cached for every Decrypt call, while Encrypt makes a new encryptor on
        // each call.
        _decryptor = _algorithm.CreateDecryptor(_algorithm.Key, _algorithm.IV);
    }

    /// <summary>Clear encryption</summary>
    internal static void ClearEncryption() {
        if ((_algorithm != null)) {
            _algorithm.Clear();
        }
    }

    /// <summary>Encrypt string</summary>
    internal static string Encrypt(string plainText) {
        if (string.IsNullOrEmpty(plainText)) {
            throw new ArgumentNullException("empty parameter");
        }
        string result = null;
        ICryptoTransform encryptor = _algorithm.CreateEncryptor(_algorithm.Key, _algorithm.IV);
        using (MemoryStream memoryStream = new MemoryStream()) {
            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write)) {
                using (StreamWriter writer = new StreamWriter(cryptoStream)) {
                    writer.Write(plainText);
                }
            }

            // The memory stream is read only after the writer and crypto stream are disposed,
            // because disposing them flushes the final padded block.
            result = Convert.ToBase64String(memoryStream.ToArray());
        }
        return result;
    }

    /// <summary>Decrypt string</summary>
    internal static string Decrypt(string cipherText) {
        if (string.IsNullOrEmpty(cipherText)) {
            throw new ArgumentNullException("empty parameter");
        }
        string result = null;
        // Input that is not valid Base64 throws FormatException before any decryption.
        byte[] cipherBytes = Convert.FromBase64String(cipherText);
        using (MemoryStream memoryStream = new MemoryStream(cipherBytes)) {
            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, _decryptor, CryptoStreamMode.Read)) {
                using (StreamReader reader = new StreamReader(cryptoStream)) {
                    result = reader.ReadToEnd();
                }
            }
        }
        return result;
    }

    /// <summary>
    /// This static initializer runs before any member of the class is first used, so the salt is
    /// set before Initialize reads it.
    /// </summary>
    private static byte[] _salt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");
}
