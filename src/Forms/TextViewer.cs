/*
 * Read-only view of the two texts the bank POS terminal sends with PrintOnRro (the X and Z
 * reports MainForm asks for): the report itself and its short summary.
 */
using System.Windows.Forms;

namespace ValdaLor.Clients.Forms
{
    public partial class TextViewer : Form
    {
        public TextViewer(string text, string text2)
        {
            InitializeComponent();

            tText.Text = text;
            tText2.Text = text2;
        }
    }
}
