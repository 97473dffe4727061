/*
 * Encrypts a text to Base64 and back with AES. One key and IV are derived once, in the static
 * constructor, from fixed inputs, so Decrypt reads back what Encrypt produced.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Phoenix.Helpers.Misc {
    /// <summary>
    /// Reversible encryption of a text: AES, the result as Base64.
    /// </summary>
    public static class Encryptor {
        private static readonly byte[] Key;
        private static readonly byte[] IV;

        /// <summary>
        /// The key and the IV never change, so they are derived once.
        /// </summary>
        static Encryptor() {
            // The derivation yields one continuing byte stream: the first 32 bytes become the
            // 256-bit key and the next 16 the IV. Swapping the two calls would change both values
            // and break decryption of stored text.
            using (var derive = new Rfc2898DeriveBytes("Phoenix", Encoding.UTF8.GetBytes("Phoenix.Helpers.Misc.Encryptor"), 1000)) {
                Key = derive.GetBytes(32);
                IV = derive.GetBytes(16);
            }
        }

        public static string Encrypt(string text) {
            using (var aes = CreateAes())
            using (var encryptor = aes.CreateEncryptor()) {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public static string Decrypt(string text) {
            using (var aes = CreateAes())
            using (var decryptor = aes.CreateDecryptor()) {
                // Text that is not valid Base64 throws FormatException before any decryption.
                byte[] cipher = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        /// <summary>
        /// Each call builds a new Aes instance set to the shared key and IV, and the caller
        /// disposes it.
        /// </summary>
        private static Aes CreateAes() {
            var aes = Aes.Create();
            aes.Key = Key;
            aes.IV = IV;
            return aes;
        }
    }
}
