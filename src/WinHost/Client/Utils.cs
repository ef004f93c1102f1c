/*
 * Two stateless helpers for the host client. CreateKeyHash builds the URL-ready password proof for
 * the second sign-in step, and SerializeObjToString renders an object as JSON text for logging.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows.Forms;
using ValdaLor.Clients;
using ValdaLor.Clients.ClientAPI.Models;
using Newtonsoft.Json;
using ValdaLor.Services.Public;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace WinHost.Client
{
    public static class Utils
    {
        /// <summary>
        /// HMAC-SHA256 keyed with SHA-256 of the password, computed over the Base64-decoded
        /// serverKey. An invalid Base64 serverKey throws FormatException.
        /// </summary>
        public static string CreateKeyHash(string plainPassword, string serverKey)
        {
            var base64 = Convert.FromBase64String(serverKey);
            var bytes1 = Encoding.UTF8.GetBytes(plainPassword);
            var sha256 = System.Security.Cryptography.SHA256.Create();
            var data = sha256.ComputeHash(bytes1);


            var hmac = new System.Security.Cryptography.HMACSHA256(data);
            data = hmac.ComputeHash(base64);
            var hash = Convert.ToBase64String(data);


            // 32 bytes give 44 Base64 characters; escaping turns "+", "/" and "=" into percent
            // codes.
            return Uri.EscapeDataString(hash);
        }


        public static string SerializeObjToString<Tobj>(Tobj data) where Tobj : class
        {
            byte[] arr;
            using (var ms = new MemoryStream())
            {
                // Uses the runtime type, so a null data throws NullReferenceException.
                var ser = new DataContractJsonSerializer(data.GetType());
                ser.WriteObject(ms, data);
                arr = ms.ToArray();
                ms.Close();
            }
            return Encoding.UTF8.GetString(arr, 0, arr.Length);
        }
    }
}
