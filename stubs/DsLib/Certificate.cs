// Stand-in for the signing library: an X.509 certificate from a key store.
using Org.BouncyCastle.X509;

namespace DsLib
{
    /// <summary>
    /// Сертифікат X.509
    /// </summary>
    public class Certificate
    {
        internal X509Certificate X509 { get; }

        internal Certificate(X509Certificate x509)
        {
            X509 = x509;
        }

        /// <summary>DER-кодування сертифіката</summary>
        public byte[] getEncoded()
        {
            return X509.GetEncoded();
        }
    }
}
