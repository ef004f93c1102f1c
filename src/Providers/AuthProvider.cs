/*
 * Login points HostClient at the configured API address and signs in. On success, the callback
 * copies the session's user, object and collect-session data into UserContext and then loads the
 * certificate. It makes up to three attempts before showing an error box.
 */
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
            HostClient.getInstance().ApiPath = ConfigurationManager.AppSettings["ApiUrl"];
            // The counter is reset on each login, so every sign-in gets its own three certificate
            // attempts.
            tries = 0;

            HostClient.getInstance().SignIn(login, objectId, password, () => SignInSuccessful());
        }
        private void SignInSuccessful()
        {
            UserContext.IsLogged = true;
            UserContext.UserName = HostClient.getInstance().loginSession.UserName;
            UserContext.UserId = HostClient.getInstance().loginSession.UserId;
            UserContext.ObjectSystem = HostClient.getInstance().loginSession.ObjectSystem;
            UserContext.CollectSessionId = HostClient.getInstance().loginSession.CollectSessionId;

            loadCertificate();
        }

        private void loadCertificate()
        {
            tries++;
            try
            {
                HostClient.getInstance().LoadCert();
            }
            catch (Exception)
            {                 
                // tries counts attempts including the current one: failures at 1 and 2 retry
                // recursively, and a failure at 3 shows the message instead.
                if (tries < 3)
                    loadCertificate();
                else
                    MessageBox.Show("Помилка завантаження сертифікату", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
