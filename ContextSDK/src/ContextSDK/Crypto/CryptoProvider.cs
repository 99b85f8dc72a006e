/*
 * Hashes streams and encrypts or decrypts data with AES-256 in CBC mode, under a key derived by
 * PBKDF2 with HMAC-SHA256 from a shared secret. CreateEncryptionStreamAsync writes the IV, then
 * the salt, then the ciphertext to its output. CreateDecryptionStreamAsync reads those fields back
 * in the same order, so the two methods must change together. The small-string methods wrap this
 * pair with UTF-8 and Base64 conversion for inputs within CryptoUtils.LIMIT_SMALL_STRINGS.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Context.Api;
using JetBrains.Annotations;
using Microsoft.AspNetCore.Cryptography.KeyDerivation;

namespace ContextSDK.Crypto
{
    [Serializable]
    public class CryptoProvider : MarshalByRefLifeMgmt
    {
        public CryptoProvider()
        {
        }
#pragma warning disable SCS0008
        /// <summary>
        /// Returns a CNG-backed RSA instance of the requested key size; RSACng is only available on
        /// Windows.
        /// </summary>
        public RSA CreatePlatformDependendRSA(int keySizeInBits)
        {
            return new RSACng(keySizeInBits);
        }
#pragma warning restore SCS0008
        /// <summary>
        /// Hashes from the stream's current position to its end and returns lowercase hex with no
        /// separators: bytes AB 01 give "AB-01" from BitConverter, then "ab01".
        /// </summary>
        public virtual string ComputeSha256([NotNull] Stream stream)
        {
            using (var sha256 = SHA256.Create())
            {
                using (var nonClosingFileStream = new NonClosingStreamWrapper(stream))
                {
                    using (var bufferedStream = new BufferedStream(nonClosingFileStream))
                    {
                        return BitConverter.ToString(sha256.ComputeHash(bufferedStream)).Replace("-", string.Empty).ToLowerInvariant();
                    }
                }
            }
        }
        /// <summary>
        /// Rejects plaintext longer than the limit, encrypts its UTF-8 bytes, and returns the whole
        /// IV, salt and ciphertext block as Base64.
        /// </summary>
        public virtual async Task<string> EncryptSmallStringAsync(string plainText, string sharedKey)
        {
            if (plainText.Length > CryptoUtils.LIMIT_SMALL_STRINGS) throw new ArgumentException(Messages.CryptoMethodOnlyForSmallStrings);
            using (var inputStream = new MemoryStream(Encoding.UTF8.GetBytes(plainText)))
            {
                using (var encryptionStream = new MemoryStream())
                {
                    await CreateEncryptionStreamAsync(inputStream, sharedKey, encryptionStream);
                    // GetBuffer can be longer than the data written, so only the first Length
                    // bytes are encoded.
                    return Convert.ToBase64String(encryptionStream.GetBuffer(), 0, (int) encryptionStream.Length);
                }
            }
        }
        public virtual async Task<string> DecryptSmallStringAsync(string encryptedText, string sharedKey)
        {
            // The limit is checked against the length of the Base64 text, not the decoded bytes.
            if (encryptedText.Length > CryptoUtils.LIMIT_SMALL_STRINGS) throw new ArgumentException(Messages.CryptoMethodOnlyForSmallStrings);
            var inputBytes = Convert.FromBase64String(encryptedText);
            using (var encryptionStream = new MemoryStream(inputBytes))
            {
                encryptionStream.Ctx_Rewind();
                using (var decryptionStream = new MemoryStream())
                {
                    await CreateDecryptionStreamAsync(encryptionStream, sharedKey, decryptionStream);
                    // Decrypted bytes are read as UTF-8, the inverse of EncryptSmallStringAsync.
                    return Encoding.UTF8.GetString(decryptionStream.ToArray());
                }
            }
        }
        /// <summary>
        /// A fresh random salt on each call gives a different derived key, so the same plaintext
        /// and shared key produce different output each time; the IV comes from the new Aes
        /// instance.
        /// </summary>
        public virtual async Task CreateEncryptionStreamAsync([NotNull] Stream data, [NotNull] string sharedKey, [NotNull] Stream output)
        {
            var saltBytes = new byte[CryptoUtils.RSA_SALT_LENGTH];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(saltBytes);
            }

            var derivedKey = KeyDerivation.Pbkdf2(sharedKey, saltBytes, KeyDerivationPrf.HMACSHA256, CryptoUtils.RSA_ITERATIONS, CryptoUtils.SYMMETRICAL_KEY_LENGTH_BYTES);

            using (var aesCipher = Aes.Create())
            {
                aesCipher.KeySize = 256;
                aesCipher.BlockSize = 128;
                aesCipher.Mode = CipherMode.CBC;
                aesCipher.Padding = PaddingMode.PKCS7;
                aesCipher.Key = derivedKey;
                using (var encryptTransform = aesCipher.CreateEncryptor())
                {
                    // The CryptoStream pulls plaintext from data and encrypts it as it is read;
                    // the caller's stream is wrapped because disposing a CryptoStream also
                    // disposes the stream it holds.
                    using (var cryptoStream = new CryptoStream(new NonClosingStreamWrapper(data), encryptTransform, CryptoStreamMode.Read))
                    {
                        // The IV goes before the salt, and CreateDecryptionStreamAsync reads them
                        // in that order, so reordering these writes breaks decryption of output
                        // already produced.
                        await output.WriteAsync(aesCipher.IV, 0, aesCipher.IV.Length);
                        await output.WriteAsync(saltBytes, 0, saltBytes.Length);
                        await cryptoStream.CopyToAsync(output);
                    }
                }
            }
        }
        /// <summary>
        /// Expects the layout written by CreateEncryptionStreamAsync: it reads the header, derives
        /// the key again from the stored salt and the shared key, and decrypts the rest into
        /// output.
        /// </summary>
        public virtual async Task CreateDecryptionStreamAsync([NotNull] Stream encryptedData, [NotNull] string sharedKey, [NotNull] Stream output)
        {
            // A read may return fewer bytes than asked for, so each header field is read until it
            // is full or the stream ends.
            var ivBytes = new byte[CryptoUtils.RSA_IV_LENGTH];
            // If the stream ends before a field is full, its unfilled bytes stay zero and
            // decryption still goes ahead with them.
            for (int read = 0, n; read < ivBytes.Length &&
                 (n = await encryptedData.ReadAsync(ivBytes, read, ivBytes.Length - read)) > 0;) read += n;
            var saltBytes = new byte[CryptoUtils.RSA_SALT_LENGTH];
            for (int read = 0, n; read < saltBytes.Length &&
                 (n = await encryptedData.ReadAsync(saltBytes, read, saltBytes.Length - read)) > 0;) read += n;
            var derivedKey = KeyDerivation.Pbkdf2(sharedKey, saltBytes, KeyDerivationPrf.HMACSHA256, CryptoUtils.RSA_ITERATIONS, CryptoUtils.SYMMETRICAL_KEY_LENGTH_BYTES);

            using (var aesCipher = Aes.Create())
            {
                aesCipher.KeySize = 256;
                aesCipher.BlockSize = 128;
                aesCipher.Mode = CipherMode.CBC;
                aesCipher.Padding = PaddingMode.PKCS7;
                aesCipher.Key = derivedKey;
                aesCipher.IV = ivBytes;
                using (var decryptTransform = aesCipher.CreateDecryptor())
                {
                    using (var cryptoStream = new CryptoStream(new NonClosingStreamWrapper(encryptedData), decryptTransform, CryptoStreamMode.Read))
                    {
                        await cryptoStream.CopyToAsync(output);
                    }
                }
            }
        }
    }
}
