/*
 * Small borderless window that MainForm.Login shows on its own thread while the collection session
 * and the configuration load after sign-in.
 */
using System.Windows.Forms;

namespace ValdaLor.Clients.Forms
{
    public partial class LoadingIndicator : Form
    {
        public LoadingIndicator()
        {
            InitializeComponent();
        }
    }
}
