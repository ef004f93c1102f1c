// Stand-in for the signing library: the choice of algorithms that the key store and the CMS signer use.
namespace DsLib.Algorithms
{
    /// <summary>
    /// Набір алгоритмів для підпису
    /// </summary>
    public abstract class CryptoAlgorithmFactory
    {
        /// <summary>OID алгоритму гешування для CMS-підпису</summary>
        internal abstract string DigestOid { get; }
    }
}
