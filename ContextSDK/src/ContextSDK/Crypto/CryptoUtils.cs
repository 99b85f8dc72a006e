using System.Threading.Tasks;

namespace ContextSDK.Crypto
{
    using System.Security.Cryptography;
    using System.IO;
    using System;

    /// <summary>
    /// Utility class that offers static methods that conveniently manage encrytion and decryption
    /// based of asymmetric cryptography (public key) and symmetric cryptography (shared key).
    /// </summary>
    public static class CryptoUtils
    {
        /// <summary>
        /// Default RSA key size in bits.
        /// </summary>
        public const int RSA_KEY_SIZE_IN_BITS = 2048;
        /// <summary>
        /// Number of iterations for RSA algorithm.
        /// </summary>
        public const int RSA_ITERATIONS = 10000;
        /// <summary>
        /// Salt length for RSA algorithm.
        /// </summary>
        public const int RSA_SALT_LENGTH = 16;
        /// <summary>
        /// Initialization vector length for RSA algorithm.
        /// </summary>
        public const int RSA_IV_LENGTH = 16;
        /// <summary>
        /// Limit for small strings in byte.
        /// </summary>
        public const Int32 LIMIT_SMALL_STRINGS = 80000;
        /// <summary>
        /// Size of a shared secret in bytes.
        /// </summary>
        public const int SYMMETRICAL_KEY_LENGTH_BYTES = 16;

        /// <summary>
        /// Platform dependend method to create an implementation of <see cref="CryptoProvider"/>.
        /// </summary>
        public static Func<PlatformID, CryptoProvider> PlatformDependendCryptoProviderCreator = null;

        /// <summary>
        /// Creates a new instance of crypto provider depending on current runtime used.
        /// </summary>
        internal static CryptoProvider CreateProvider()
        {
            // With no creator registered, the default CryptoProvider is used on every platform.
            if (PlatformDependendCryptoProviderCreator != null)
            {
                // The creator gets the running OS platform so it can return a provider suited to
                // it.
                var platformId = Environment.OSVersion.Platform;
                return PlatformDependendCryptoProviderCreator(platformId);
            }
            return new CryptoProvider();
        }

        /// <summary>
        /// Provides a platform dependend <see cref="RSA"/> implementation.
        /// </summary>
        /// <param name="keySizeInBits">RSA key size in bits.</param>
        /// <returns>An <see cref="RSA"/> algorithmn implementation.</returns>
        public static RSA CreatePlatformDependendRSA(int keySizeInBits)
        {
            // Every helper makes a new provider per call and disposes it afterwards. Results must
            // therefore not rely on state kept inside the provider once the call returns.
            using (var provider = CreateProvider())
            {
                return provider.CreatePlatformDependendRSA(keySizeInBits);
            }
        }

        /// <summary>
        /// Computes the SHA256 hash of a stream and returns it as a base64url encoded string.
        /// </summary>
        /// <param name="stream">Input stream.</param>
        /// <returns>SHA256 hash of input stream.</returns>
        public static string ComputeSha256(Stream stream)
        {
            using (var provider = CreateProvider())
            {
                return provider.ComputeSha256(stream);
            }
        }

        /// <summary>
        /// Encrypts a small string as base64 string with a given shared key as base64 string using AES-GCM.
        /// </summary>
        /// <param name="plainText">Plain text that is encrypted.</param>
        /// <param name="sharedKey">Shared key between Alice and Bob.</param>
        /// <returns>Encrypted text as base64 string.</returns>
        public static string EncryptSmallString(string plainText, String sharedKey)
        {
            // This blocks on the async call through Result, so a failure reaches the caller
            // wrapped in an AggregateException. Calling it on a thread with a single-threaded
            // synchronization context can deadlock if the awaited work needs that context.
            return EncryptSmallStringAsync(plainText, sharedKey).Result;
        }

        /// <summary>
        /// Encrypts a small string as base64 string with a given shared key as base64 string using AES-GCM.
        /// </summary>
        /// <param name="plainText">Plain text that is encrypted.</param>
        /// <param name="sharedKey">Shared key between Alice and Bob.</param>
        /// <returns>Encrypted text as base64 string.</returns>
        public static async Task<string> EncryptSmallStringAsync(string plainText, String sharedKey)
        {
            using (var provider = CreateProvider())
            {
                // The call is awaited inside the using block, so the provider is disposed only
                // after encryption has finished.
                return await provider.EncryptSmallStringAsync(plainText, sharedKey);

            }
        }

        /// <summary>
        /// Decrypts an encrypted string represented as base64 string with a given shared key as base64 string using AES-GCM.
        /// </summary>
        /// <param name="encryptedText">Encrypted text as base64 string.</param>
        /// <param name="sharedKey">Shared key between Alice and Bob as base64 string.</param>
        /// <returns>Decrypted plain text.</returns>
        public static string DecryptSmallString(string encryptedText, string sharedKey)
        {
            // Blocks through Result, like EncryptSmallString, and wraps any failure in an
            // AggregateException the same way.
            return DecryptSmallStringAsync(encryptedText, sharedKey).Result;
        }

        /// <summary>
        /// Decrypts an encrypted string represented as base64 string with a given shared key as base64 string using AES-GCM.
        /// </summary>
        /// <param name="encryptedText">Encrypted text as base64 string.</param>
        /// <param name="sharedKey">Shared key between Alice and Bob as base64 string.</param>
        /// <returns>Decrypted plain text.</returns>
        public static async Task<string> DecryptSmallStringAsync(string encryptedText, string sharedKey)
        {
            using (var provider = CreateProvider())
            {
                return await provider.DecryptSmallStringAsync(encryptedText, sharedKey);
            }
        }

        /// <summary>
        /// Encrypts a stream with a given shared key as base64 string using AES-GCM.
        /// </summary>
        /// <param name="data">Data that is encrypted.</param>
        /// <param name="sharedKey">Shared key between Alice and Bob as base64 string.</param>
        /// <param name="output">A stream to write the encryption result into.</param>
        public static void CreateEncryptionStream(Stream data, string sharedKey, Stream output)
        {
            // Wait() blocks until encryption is written to the output, and failures arrive as an
            // AggregateException. The caller keeps ownership of both streams, since neither is
            // disposed here.
            CreateEncryptionStreamAsync(data, sharedKey, output).Wait();
        }

        /// <summary>
        /// Encrypts a stream with a given shared key as base64 string using AES-GCM.
        /// </summary>
        /// <param name="data">Data that is encrypted.</param>
        /// <param name="sharedKey">Shared key between Alice and Bob as base64 string.</param>
        /// <param name="output">A stream to write the encryption result into.</param>
        public static async Task CreateEncryptionStreamAsync(Stream data, string sharedKey, Stream output)
        {
            using (var provider = CreateProvider())
            {
                // Awaited inside the using block so the provider outlives the whole stream
                // operation.
                await provider.CreateEncryptionStreamAsync(data, sharedKey, output);
            }
        }

        /// <summary>
        /// Decrypts an encrypted stream with a given shared key as base64 string using AES-GCM.
        /// </summary>
        /// <param name="encryptedData">Encrypted data.</param>
        /// <param name="sharedKey">Shared key between Alice and Bob as base64 string.</param>
        /// <param name="output">A stream to write the decryption result into.</param>
        public static void CreateDecryptionStream(Stream encryptedData, string sharedKey, Stream output)
        {
            // Blocks the same way as CreateEncryptionStream. The output may have been partly
            // written before a failure is thrown.
            CreateDecryptionStreamAsync(encryptedData, sharedKey, output).Wait();
        }

        /// <summary>
        /// Decrypts an encrypted stream with a given shared key as base64 string using AES-GCM.
        /// </summary>
        /// <param name="encryptedData">Encrypted data.</param>
        /// <param name="sharedKey">Shared key between Alice and Bob as base64 string.</param>
        /// <param name="output">A stream to write the decryption result into.</param>
        public static async Task CreateDecryptionStreamAsync(Stream encryptedData, string sharedKey, Stream output)
        {
            using (var provider = CreateProvider())
            {
                await provider.CreateDecryptionStreamAsync(encryptedData, sharedKey, output);
            }
        }

    }
}
