// Stand-in for the signing library: a private key read from a key store.
using Org.BouncyCastle.Crypto;

namespace DsLib.PrivateKeys
{
    /// <summary>
    /// Особистий ключ
    /// </summary>
    public class PrivateKey
    {
        internal AsymmetricKeyParameter Key { get; }

        internal PrivateKey(AsymmetricKeyParameter key)
        {
            Key = key;
        }
    }
}
