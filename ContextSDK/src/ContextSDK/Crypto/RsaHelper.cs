using System.IO;
using System.Security.Cryptography;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace ContextSDK.Crypto
{
    internal static class RsaHelper
    {
        /// <summary>
        /// The public half of the key as PEM ("BEGIN PUBLIC KEY", SubjectPublicKeyInfo), the form
        /// the service takes to encrypt a communication key for this client.
        /// </summary>
        public static string ExportPublicKey(RSA rsa)
        {
            var publicKey = DotNetUtilities.GetRsaPublicKey(rsa.ExportParameters(false));
            using (var writer = new StringWriter())
            {
                var pemWriter = new PemWriter(writer);
                pemWriter.WriteObject(SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(publicKey));
                return writer.ToString();
            }
        }
    }
}
