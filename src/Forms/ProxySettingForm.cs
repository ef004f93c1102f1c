/*
 * Proxy for the requests to the processing server (menu Додатково → Проксі сервер). The fields are
 * the UserConfig keys that HostClient.Request reads: IsProxy ("True"/"False"), ProxyUrl,
 * ProxyPort, ProxyLogin and ProxyPassword; OK writes them back.
 */
using System;
using System.Windows.Forms;

namespace ValdaLor.Clients.Forms
{
    public partial class ProxySettingForm : Form
    {
        public ProxySettingForm()
        {
            InitializeComponent();

            cIsProxy.Checked = bool.Parse(UserConfig.Get("IsProxy") ?? "False");
            tUrl.Text = UserConfig.Get("ProxyUrl");
            tPort.Text = UserConfig.Get("ProxyPort");
            tLogin.Text = UserConfig.Get("ProxyLogin");
            tPassword.Text = UserConfig.Get("ProxyPassword");
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            UserConfig.Set("IsProxy", cIsProxy.Checked.ToString());
            UserConfig.Set("ProxyUrl", tUrl.Text.Trim());
            UserConfig.Set("ProxyPort", tPort.Text.Trim());
            UserConfig.Set("ProxyLogin", tLogin.Text);
            UserConfig.Set("ProxyPassword", tPassword.Text);

            this.DialogResult = DialogResult.OK;
        }
    }
}
