/*
 * Encrypts and decrypts files with AES in CBC mode. The key and IV come from a password, a salt
 * and an iteration count through Rfc2898DeriveBytes (PBKDF2). All three methods build the cipher
 * in the same way, so a file decrypts only with the same password, salt and iteration count used
 * to encrypt it. Output goes to a new file or to a byte array. The public static fields are shared
 * values that callers can pass in; the methods never read them.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Talnetro.Core.CommandLine
{
    public class EncryptionEngine
    {
        /// <summary>
        /// Shared iteration count for the iterations parameter. Encryption and decryption must use
        /// the same value.
        /// </summary>
        public const int Iterations = 1042;
        public static readonly byte[] Salt = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public static string Password = "PASSWORD_PLACEHOLDER";

        public void DecryptFile(string sourceFilename, string destinationFilename, string password, byte[] salt, int iterations)
        {
            var aesManaged = new AesManaged();
            // For AES the first legal range gives a 128-bit block and a 256-bit key.
            aesManaged.BlockSize = aesManaged.LegalBlockSizes[0].MaxSize;
            aesManaged.KeySize = aesManaged.LegalKeySizes[0].MaxSize;

            var key = new Rfc2898DeriveBytes(password, salt, iterations);
            // Key and IV are read in turn from one derivation stream. The key takes the first 32
            // bytes and the IV the next 16. Swapping these two calls would change both values and
            // make existing files undecryptable.
            aesManaged.Key = key.GetBytes(aesManaged.KeySize / 8);
            aesManaged.IV = key.GetBytes(aesManaged.BlockSize / 8);
            aesManaged.Mode = CipherMode.CBC;
            var decryptor = aesManaged.CreateDecryptor(aesManaged.Key, aesManaged.IV);

            // FileMode.CreateNew throws IOException if the destination already exists. The
            // destination is created before the source is opened, so a missing source leaves an
            // empty destination file.
            using (var destination = new FileStream(destinationFilename, FileMode.CreateNew, FileAccess.Write, FileShare.None))
            using (var cryptoStream = new CryptoStream(destination, decryptor, CryptoStreamMode.Write))
            {
                try
                {
                    using (var source = new FileStream(sourceFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
                        source.CopyTo(cryptoStream);
                }
                catch (CryptographicException ex_CryptographicException)
                {
                    // Only the invalid-padding error is wrapped in an ApplicationException; any
                    // other cryptographic error is rethrown unchanged. A wrong password, salt or
                    // iteration count usually ends in this padding error under CBC.
                    if (ex_CryptographicException.Message == "Padding is invalid and cannot be removed.")
                        throw new ApplicationException("Universal Microsoft Cryptographic Exception (Not to be believed!)", ex_CryptographicException);
                    throw;
                }
            }
        }

        public byte[] DecryptToMemory(string sourceFilename, string password, byte[] salt, int iterations)
        {
            var aesManaged = new AesManaged();
            aesManaged.BlockSize = aesManaged.LegalBlockSizes[0].MaxSize;
            aesManaged.KeySize = aesManaged.LegalKeySizes[0].MaxSize;

            var key = new Rfc2898DeriveBytes(password, salt, iterations);
            aesManaged.Key = key.GetBytes(aesManaged.KeySize / 8);
            aesManaged.IV = key.GetBytes(aesManaged.BlockSize / 8);
            aesManaged.Mode = CipherMode.CBC;
            var decryptor = aesManaged.CreateDecryptor(aesManaged.Key, aesManaged.IV);

            byte[] result;

            using (var destination = new MemoryStream())
            {
                using (var cryptoStream = new CryptoStream(destination, decryptor, CryptoStreamMode.Write))
                {
                    try
                    {
                        using (var source = new FileStream(sourceFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
                            source.CopyTo(cryptoStream);
                    }
                    catch (CryptographicException ex_CryptographicException)
                    {
                        if (ex_CryptographicException.Message == "Padding is invalid and cannot be removed.")
                            throw new ApplicationException("Universal Microsoft Cryptographic Exception (Not to be believed!)", ex_CryptographicException);
                        throw;
                    }
                }
                // Disposing the CryptoStream writes the final block. ToArray is called after that,
                // and it still works on the closed MemoryStream, so the result holds all of the
                // plaintext.
                result = destination.ToArray();
            }
            return result;
        }

        /// <summary>
        /// Mirrors DecryptFile but uses an encryptor. With the default PKCS7 padding, the output
        /// length is always a multiple of 16 bytes.
        /// </summary>
        public void EncryptFile(string sourceFilename, string destinationFilename, string password, byte[] salt, int iterations)
        {
            var aesManaged = new AesManaged();
            aesManaged.BlockSize = aesManaged.LegalBlockSizes[0].MaxSize;
            aesManaged.KeySize = aesManaged.LegalKeySizes[0].MaxSize;

            var key = new Rfc2898DeriveBytes(password, salt, iterations);
            aesManaged.Key = key.GetBytes(aesManaged.KeySize / 8);
            aesManaged.IV = key.GetBytes(aesManaged.BlockSize / 8);
            aesManaged.Mode = CipherMode.CBC;
            var encryptor = aesManaged.CreateEncryptor(aesManaged.Key, aesManaged.IV);

            using (var destination = new FileStream(destinationFilename, FileMode.CreateNew, FileAccess.Write, FileShare.None))
            using (var cryptoStream = new CryptoStream(destination, encryptor, CryptoStreamMode.Write))
            using (var source = new FileStream(sourceFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
                source.CopyTo(cryptoStream);
        }
    }
}
