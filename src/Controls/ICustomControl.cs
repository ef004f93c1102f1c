/*
 * Contract for Windows Forms controls that expose their first and last focus targets and their
 * neighbouring controls, so focus can move between controls.
 */
using ValdaLor.Clients.ClientAPI.Models;
using ValdaLor.Clients.Controls;
using ValdaLor.Services.Common;
using ValdaLor.Services.Public;
using Newtonsoft.Json.Linq;
using System.Windows.Forms;

namespace ValdaLor.Clients.Controls
{
    public interface ICustomControl
    {
        Control FirstFocusControl { get; set; }

        Control LastFocusControl { get; set; }

        Control NextControl { get; set; }

        Control PrevControl { get; set; }
    }
}
