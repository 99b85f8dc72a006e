/*
 * Unit tests of CryptoUtils that need no server. They cover the round trip of small strings and
 * failure with a wrong key, and the layout of encrypted streams. They also check that the caller's
 * streams are left open and read to the end, that SHA-256 is computed from the current position,
 * and the size limit for small strings. TrickleStream imitates a network stream that returns short
 * reads, so decryption must keep reading until its input ends.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using ContextSDK.Crypto;
using Xunit;

namespace ContextSDK.Tests
{
    public class CryptoTests
    {
        private const string Key = "a-shared-communication-key";

        /// <summary>
        /// Hands out at most five bytes a read, as a network stream may.
        /// </summary>
        private class TrickleStream : MemoryStream
        {
            public TrickleStream(byte[] data) : base(data)
            {
            }

            /// <summary>
            /// Never returns more than five bytes per call, however many the caller asked for.
            /// </summary>
            public override int Read(byte[] buffer, int offset, int count) => base.Read(buffer, offset, Math.Min(count, 5));
        }

        [Fact]
        public async Task SmallStringRoundTripsAndWrongKeyFails()
        {
            var encrypted = await CryptoUtils.EncryptSmallStringAsync("Grüße aus Wien", Key);

            Assert.NotEqual("Grüße aus Wien", encrypted);
            Assert.Equal("Grüße aus Wien", await CryptoUtils.DecryptSmallStringAsync(encrypted, Key));
            // ThrowsAny also accepts subclasses of CryptographicException, such as a padding
            // error.
            await Assert.ThrowsAnyAsync<CryptographicException>(() => CryptoUtils.DecryptSmallStringAsync(encrypted, "another-key"));
        }

        [Fact]
        public async Task StreamRoundTripsWithHeaderOfIvAndSalt()
        {
            var plain = new byte[100000];
            new Random(7).NextBytes(plain);
            using (var source = new MemoryStream(plain))
            using (var encrypted = new MemoryStream())
            using (var decrypted = new MemoryStream())
            {
                // For 100000 bytes the expected length is 32 + (6250 + 1) * 16 = 100048. Because
                // 100000 is a multiple of 16, PKCS7 adds one whole block.
                await CryptoUtils.CreateEncryptionStreamAsync(source, Key, encrypted);
                // 16 bytes IV + 16 bytes salt + the PKCS7-padded ciphertext.
                Assert.Equal(32 + (plain.Length / 16 + 1) * 16, encrypted.Length);
                // Both input streams stay the caller's: still open, read to their end.
                Assert.Equal(plain.Length, source.Position);

                encrypted.Position = 0;
                await CryptoUtils.CreateDecryptionStreamAsync(encrypted, Key, decrypted);
                Assert.Equal(plain, decrypted.ToArray());
                // Decryption must read the encrypted stream to its end and leave it open.
                Assert.Equal(encrypted.Length, encrypted.Position);

                decrypted.SetLength(0);
                // The same ciphertext is fed five bytes at a time and must still decrypt to the
                // same bytes.
                await CryptoUtils.CreateDecryptionStreamAsync(new TrickleStream(encrypted.ToArray()), Key, decrypted);
                Assert.Equal(plain, decrypted.ToArray());
            }
        }

        [Fact]
        public void Sha256IsLowercaseHexFromCurrentPositionAndLeavesStreamOpen()
        {
            var stream = new MemoryStream(Encoding.ASCII.GetBytes("xxabc"));
            // Position 2 skips "xx", so the hash covers only "abc".
            stream.Position = 2;

            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", CryptoUtils.ComputeSha256(stream));
            Assert.True(stream.CanRead);
        }

        [Fact]
        public void SmallStringLimitIsEnforced()
        {
            // The synchronous wrapper reports the failure as an AggregateException. For a string
            // of 80001 characters, the inner exception must carry
            // Messages.CryptoMethodOnlyForSmallStrings.
            var ex = Assert.Throws<AggregateException>(() => CryptoUtils.EncryptSmallString(new string('x', 80001), Key));
            Assert.Equal(Messages.CryptoMethodOnlyForSmallStrings, ex.InnerException.Message);
        }
    }
}
