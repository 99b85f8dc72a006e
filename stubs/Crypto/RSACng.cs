// Stand-in for Windows CNG's System.Security.Cryptography.RSACng, which Mono lacks (its
// constructor throws NotImplementedException, and Mono's RSACryptoServiceProvider refuses
// OAEP-SHA256). ContextSDK.csproj compiles this file only when not building on Windows; the
// type then takes the place of the framework's (warning CS0436). Only what ContextApi calls: key
// generation, public-key export and OAEP-SHA256 decryption, handed to BouncyCastle.
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace System.Security.Cryptography
{
    internal sealed class RSACng : RSA
    {
        private readonly AsymmetricCipherKeyPair _keyPair;

        public RSACng(int keySize)
        {
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new SecureRandom(), keySize));
            _keyPair = generator.GenerateKeyPair();
            KeySizeValue = keySize;
            LegalKeySizesValue = new[] { new KeySizes(512, 16384, 8) };
        }

        /// <summary>The public key only (RsaHelper exports it as PEM for the service).</summary>
        public override RSAParameters ExportParameters(bool includePrivateParameters)
        {
            return DotNetUtilities.ToRSAParameters((RsaKeyParameters) _keyPair.Public);
        }

        public override void ImportParameters(RSAParameters parameters)
        {
            throw new NotSupportedException();
        }

        /// <summary>Decrypts a shared key that the service encrypted for the public key (OAEP-SHA256 only).</summary>
        public override byte[] Decrypt(byte[] data, RSAEncryptionPadding padding)
        {
            if (padding != RSAEncryptionPadding.OaepSHA256)
                throw new CryptographicException("Padding not supported: " + padding);
            var cipher = new OaepEncoding(new RsaEngine(), new Sha256Digest(), new Sha256Digest(), null);
            cipher.Init(false, _keyPair.Private);
            return cipher.ProcessBlock(data, 0, data.Length);
        }
    }
}
