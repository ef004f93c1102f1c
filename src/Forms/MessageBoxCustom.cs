/*
 * MainForm keeps an instance of this class in a private field and uses nothing of it.
 */
namespace ValdaLor.Clients.Forms
{
    public class MessageBoxCustom
    {
    }
}
