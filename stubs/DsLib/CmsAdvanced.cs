// Stand-in for the signing library: a CMS SignedData (RFC 5652) signer.
using System.Collections.Generic;
using System.IO;
using DsLib.Algorithms;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.X509;

namespace DsLib
{
    /// <summary>
    /// Підпис CMS SignedData: дані, передані через update(), підписуються ключами addSigner()
    /// (гешування з набору алгоритмів, підписувач - видавець і серійний номер сертифіката, підписані
    /// атрибути contentType, signingTime, messageDigest). detached == false - дані вкладаються в CMS.
    /// removeCertificates() - сертифікати підписувачів не додаються.
    /// </summary>
    public class CmsAdvanced
    {
        private readonly bool detached;
        private readonly CryptoAlgorithmFactory algs;
        private readonly List<KeyValuePair<X509Certificate, PrivateKeys.PrivateKey>> signers = new List<KeyValuePair<X509Certificate, PrivateKeys.PrivateKey>>();
        private readonly MemoryStream data = new MemoryStream();
        private bool withCertificates = true;

        public CmsAdvanced(bool detached, CryptoAlgorithmFactory algs)
        {
            this.detached = detached;
            this.algs = algs;
        }

        public void addSigner(byte[] certificate, PrivateKeys.PrivateKey key)
        {
            signers.Add(new KeyValuePair<X509Certificate, PrivateKeys.PrivateKey>(new X509CertificateParser().ReadCertificate(certificate), key));
        }

        public void update(byte[] data)
        {
            this.data.Write(data, 0, data.Length);
        }

        public void removeCertificates()
        {
            withCertificates = false;
        }

        public byte[] getEncoded()
        {
            CmsSignedDataGenerator generator = new CmsSignedDataGenerator();
            List<X509Certificate> certificates = new List<X509Certificate>();
            foreach (var signer in signers)
            {
                generator.AddSigner(signer.Value.Key, signer.Key, algs.DigestOid);
                certificates.Add(signer.Key);
            }
            if (withCertificates)
                generator.AddCertificates(CollectionUtilities.CreateStore(certificates));

            return generator.Generate(new CmsProcessableByteArray(data.ToArray()), !detached).GetEncoded();
        }
    }
}
