/*
 * Contract for a control that recalculates its payment amount when CalcAmount is called.
 */
using ValdaLor.Clients.ClientAPI.Models;
using Newtonsoft.Json.Linq;
using ValdaLor.Clients.Transactions;
using BPOS1Lib;
using System.Windows.Forms;

namespace ValdaLor.Clients.Controls
{
    public interface ICommunalControl
    {
        void CalcAmount();
    }
}
