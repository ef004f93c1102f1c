// Stand-in for the signing library: a key store in a PKCS#12 file (one slot, 0).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DsLib.Algorithms;
using Org.BouncyCastle.Pkcs;

namespace DsLib.KeyStores
{
    /// <summary>
    /// Сховище ключів у файлі PKCS#12; у файлі один слот, номер слота не перевіряється
    /// </summary>
    public class KeyStorePKCS12 : KeyStore
    {
        private readonly byte[] pkcs12;
        private Pkcs12Store store;

        // PKCS#12 сам називає свої алгоритми: набір algs для читання не потрібен
        public KeyStorePKCS12(byte[] pkcs12, CryptoAlgorithmFactory algs)
        {
            this.pkcs12 = pkcs12;
        }

        public override void login(int slot, string password)
        {
            Pkcs12Store loaded = new Pkcs12StoreBuilder().Build();
            loaded.Load(new MemoryStream(pkcs12), password.ToCharArray());
            store = loaded;
        }

        public override Certificate[] getCertificates(int slot, bool onlyWithKeys, int keyUsage, string extendedKeyUsage)
        {
            List<Certificate> result = new List<Certificate>();
            foreach (string alias in store.Aliases)
            {
                if (onlyWithKeys && !store.IsKeyEntry(alias))
                    continue;
                X509CertificateEntry entry = store.GetCertificate(alias);
                if (entry == null)
                    continue;

                bool[] usage = entry.Certificate.GetKeyUsage();
                bool usageOk = true;
                for (int bit = 0; bit < 31; bit++)
                    if ((keyUsage & (1 << bit)) != 0 && (usage == null || bit >= usage.Length || !usage[bit]))
                        usageOk = false;

                bool extendedOk = string.IsNullOrEmpty(extendedKeyUsage)
                    || (entry.Certificate.GetExtendedKeyUsage()?.Any(oid => oid.Id == extendedKeyUsage) ?? false);

                if (usageOk && extendedOk)
                    result.Add(new Certificate(entry.Certificate));
            }
            return result.ToArray();
        }

        public override PrivateKeys.PrivateKey getPrivateKey(int slot, Certificate cert)
        {
            string alias = store.Aliases.First(a => store.IsKeyEntry(a) && store.GetCertificate(a)?.Certificate.Equals(cert.X509) == true);
            return new PrivateKeys.PrivateKey(store.GetKey(alias).Key);
        }
    }
}
