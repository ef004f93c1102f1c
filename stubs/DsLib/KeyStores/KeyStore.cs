// Stand-in for the signing library: a key store (certificates and their private keys in slots).
namespace DsLib.KeyStores
{
    /// <summary>
    /// Сховище ключів
    /// </summary>
    public abstract class KeyStore
    {
        /// <summary>Відкриває слот паролем; невірний пароль - виняток</summary>
        public abstract void login(int slot, string password);

        /// <summary>
        /// Сертифікати слота. onlyWithKeys - лише ті, до яких у сховищі є особистий ключ;
        /// keyUsage - маска бітів KeyUsage (1 - digitalSignature, 2 - nonRepudiation, 4 - keyEncipherment, ...), які сертифікат повинен мати;
        /// extendedKeyUsage - OID, який має бути в ExtendedKeyUsage (null чи "" - не перевіряти).
        /// Порожній масив, коли таких немає.
        /// </summary>
        public abstract Certificate[] getCertificates(int slot, bool onlyWithKeys, int keyUsage, string extendedKeyUsage);

        /// <summary>Особистий ключ сертифіката cert</summary>
        public abstract PrivateKeys.PrivateKey getPrivateKey(int slot, Certificate cert);
    }
}
