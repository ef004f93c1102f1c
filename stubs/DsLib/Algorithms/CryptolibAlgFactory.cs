// Stand-in for the signing library: its algorithm set, here SHA-256 (the signature follows the key: RSA).
using Org.BouncyCastle.Cms;

namespace DsLib.Algorithms
{
    /// <summary>
    /// Гешування SHA-256, підпис ключем сертифіката (RSA)
    /// </summary>
    public class CryptolibAlgFactory : CryptoAlgorithmFactory
    {
        internal override string DigestOid => CmsSignedGenerator.DigestSha256;
    }
}
