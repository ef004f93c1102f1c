using ValdaLor.Clients.ClientAPI;
using ValdaLor.Services.Common;
using System;
using System.Configuration;
using System.Windows.Forms;
using WinHost.Client;

namespace ValdaLor.Clients.Providers
{
    public class AuthProvider
    {
        private int tries = 0;

        public void Login(string login, int objectId, string password)
        {
            HostClientTest.getInstance().ApiPath = ConfigurationManager.AppSettings["ApiUrl"];

            HostClientTest.getInstance().SignIn(login, objectId, password, () => SignInSuccessful());
        }
        private void SignInSuccessful()
        {
            UserContext.IsLogged = true;
            UserContext.UserName = HostClientTest.getInstance().loginSession.UserName;
            UserContext.UserId = HostClientTest.getInstance().loginSession.UserId;
            UserContext.ObjectSystem = HostClientTest.getInstance().loginSession.ObjectSystem;
            UserContext.CollectSessionId = HostClientTest.getInstance().loginSession.CollectSessionId;

            loadCertificate();
        }

        private void loadCertificate()
        {
            tries++;
            try
            {
                HostClientTest.getInstance().LoadCert();
            }
            catch (Exception)
            {                 
                if (tries < 3)
                    loadCertificate();
                else
                    MessageBox.Show("Помилка завантаження сертифікату", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
