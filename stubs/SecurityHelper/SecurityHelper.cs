// Stand-in for the agent maker's SecurityHelper library: AES decryption, AES-GCM decryption and URL domain checks.
namespace Torritix.SupportAssist.Client.SecurityHelper
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>Decrypts strings stored encrypted.</summary>
    public interface IEncryptionDecryption
    {
        /// <summary>
        /// Decrypts base64 AES-256-CBC text under the SHA-256 of the key; without an IV the first 16
        /// bytes of the data are the IV. Returns null when the text does not decrypt.
        /// </summary>
        string DecryptString(string cipherText, string key, string iv = null);
    }

    /// <summary>AES implementation of <see cref="IEncryptionDecryption"/>.</summary>
    public class EncryptionDecryption : IEncryptionDecryption
    {
        public string DecryptString(string cipherText, string key, string iv = null)
        {
            try
            {
                byte[] data = Convert.FromBase64String(cipherText);
                byte[] ivBytes = iv == null ? data[..16] : Convert.FromBase64String(iv);
                byte[] body = iv == null ? data[16..] : data;
                using Aes aes = Aes.Create();
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
                return Encoding.UTF8.GetString(aes.DecryptCbc(body, ivBytes));
            }
            catch (Exception ex) when (ex is FormatException or CryptographicException or ArgumentException)
            {
                return null;
            }
        }
    }

    /// <summary>Decrypts AES-GCM protected data.</summary>
    public interface IAesGcmEncryptionDecryption
    {
        /// <summary>
        /// Decrypts base64 data laid out as nonce (12 bytes), cipher text and tag (16 bytes) under a
        /// base64 key; returns an empty string when it does not decrypt.
        /// </summary>
        string Decrypt(string secureData, string key);
    }

    /// <summary>AES-GCM implementation of <see cref="IAesGcmEncryptionDecryption"/>.</summary>
    public class AesGcmEncryptionDecryption : IAesGcmEncryptionDecryption
    {
        public string Decrypt(string secureData, string key)
        {
            try
            {
                byte[] data = Convert.FromBase64String(secureData);
                byte[] plain = new byte[data.Length - 28];
                using AesGcm aesGcm = new AesGcm(Convert.FromBase64String(key), 16);
                aesGcm.Decrypt(data[..12], data[12..^16], data[^16..], plain);
                return Encoding.UTF8.GetString(plain);
            }
            catch (Exception ex) when (ex is FormatException or CryptographicException or ArgumentException or OverflowException)
            {
                return string.Empty;
            }
        }
    }

    /// <summary>Checks server addresses before data is sent.</summary>
    public interface ICertificateUtility
    {
        /// <summary>True for an absolute http or https URL.</summary>
        bool ValidateDomain(string url);
    }

    /// <summary>Implementation of <see cref="ICertificateUtility"/>.</summary>
    public class CertificateUtility : ICertificateUtility
    {
        public bool ValidateDomain(string url)
        {
            return Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }
    }

    /// <summary>Validates the agent's certificate; the plug-in only registers it.</summary>
    public interface IAgentCertificateValidator
    {
    }

    /// <summary>Implementation of <see cref="IAgentCertificateValidator"/>.</summary>
    public class AgentCertificateValidator : IAgentCertificateValidator
    {
    }
}
