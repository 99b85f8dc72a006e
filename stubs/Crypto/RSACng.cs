// Stand-in for Windows CNG's System.Security.Cryptography.RSACng, which Mono lacks (its
// constructor throws NotImplementedException, and Mono's RSACryptoServiceProvider refuses
// OAEP-SHA256). ContextSDK.csproj compiles this file only when not building on Windows; the
// type then takes the place of the framework's (warning CS0436). The key and the padding work are
// handed to BouncyCastle.
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace System.Security.Cryptography
{
    public sealed class RSACng : RSA
    {
        private AsymmetricCipherKeyPair _keyPair;

        public RSACng(int keySize)
        {
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new SecureRandom(), keySize));
            _keyPair = generator.GenerateKeyPair();
            KeySizeValue = keySize;
            LegalKeySizesValue = new[] { new KeySizes(512, 16384, 8) };
        }

        public override RSAParameters ExportParameters(bool includePrivateParameters)
        {
            return includePrivateParameters
                ? DotNetUtilities.ToRSAParameters((RsaPrivateCrtKeyParameters) _keyPair.Private)
                : DotNetUtilities.ToRSAParameters((RsaKeyParameters) _keyPair.Public);
        }

        public override void ImportParameters(RSAParameters parameters)
        {
            var keyPair = DotNetUtilities.GetRsaKeyPair(parameters);
            _keyPair = keyPair;
            KeySizeValue = parameters.Modulus.Length * 8;
        }

        public override byte[] Encrypt(byte[] data, RSAEncryptionPadding padding)
        {
            return Process(true, _keyPair.Public, data, padding);
        }

        public override byte[] Decrypt(byte[] data, RSAEncryptionPadding padding)
        {
            return Process(false, _keyPair.Private, data, padding);
        }

        private static byte[] Process(bool encrypt, ICipherParameters key, byte[] data, RSAEncryptionPadding padding)
        {
            IAsymmetricBlockCipher cipher;
            if (padding == RSAEncryptionPadding.Pkcs1)
                cipher = new Pkcs1Encoding(new RsaEngine());
            else if (padding == RSAEncryptionPadding.OaepSHA1)
                cipher = new OaepEncoding(new RsaEngine());
            else if (padding == RSAEncryptionPadding.OaepSHA256)
                cipher = new OaepEncoding(new RsaEngine(), new Sha256Digest(), new Sha256Digest(), null);
            else
                throw new CryptographicException("Padding not supported: " + padding);
            cipher.Init(encrypt, key);
            return cipher.ProcessBlock(data, 0, data.Length);
        }
    }
}
