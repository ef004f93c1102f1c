using System;
using System.Windows.Forms;

namespace ValdaLor.Clients.Controls
{
    /// <summary>
    /// Переходи між сторінками правої панелі головної форми та друк квитанцій
    /// </summary>
    public static class ControlHelper
    {
        /// <summary>
        /// Створює сторінку T на місці current; current запам'ятовується в Tag нової сторінки для BackFromControl
        /// </summary>
        public static void SetControl<T>(Control current) where T : Control, new()
        {
            var control = new T();
            control.Tag = current;

            var currentGroup = current.Controls["tGroup"];
            var group = control.Controls["tGroup"];
            if (currentGroup != null && group != null && string.IsNullOrEmpty(group.Text))
                group.Text = currentGroup.Text;

            ShowControl(control);
        }

        /// <summary>
        /// Повертає сторінку, з якої прийшли на current, або очищає панель
        /// </summary>
        public static void BackFromControl(Control current)
        {
            var previous = current.Tag as Control;
            if (previous != null)
            {
                ShowControl(previous);
            }
            else
            {
                UserContext.MainControl.Controls.Clear();
                UserContext.CurrentUserControl = null;
            }
        }

        /// <summary>
        /// Сторінка кошика платежів
        /// </summary>
        public static void GotoBasketControl()
        {
            ShowControl(new BasketControl());
        }

        /// <summary>
        /// Сторінка пошуку шаблонів клієнта
        /// </summary>
        public static void GotoTemplatesControl()
        {
            ShowControl(new TemplatesControl());
        }

        private static void ShowControl(Control control)
        {
            UserContext.MainControl.Controls.Clear();
            control.Dock = DockStyle.Fill;
            UserContext.MainControl.Controls.Add(control);
            UserContext.CurrentUserControl = control as ICustomControl;

            if (UserContext.CurrentUserControl != null && UserContext.CurrentUserControl.FirstFocusControl != null)
                UserContext.CurrentUserControl.FirstFocusControl.Focus();
        }

        /// <summary>
        /// Друк одного примірника квитанції: на РРО, коли це ввімкнено в налаштуваннях, інакше на принтері за замовчуванням
        /// </summary>
        public static void PrintReceipt(string receipt)
        {
            MainForm.Instance.Print(receipt.Replace("\r\n", "\n").Split('\n'));
        }
    }
}
