using ValdaLor.Clients.ClientAPI.Models;
using Newtonsoft.Json.Linq;
using ValdaLor.Clients.Transactions;
using BPOS1Lib;
using ValdaLor.Clients.Managers;
using System.Windows.Forms;
using ValdaLor.Clients.Base;

namespace ValdaLor.Clients.Controls
{
    public interface ICommunalControl
    {
        void CalcAmount();
    }
}
