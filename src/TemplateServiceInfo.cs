/*
 * Adds a pay button to service info that opens the matching payment page and prefills it. On
 * click, it searches the menu tree in UserContext.MenuConfig for the item whose ServiceId property
 * equals this service's id. It then builds a tree node for that item through the main form and
 * calls the main form's selection handler as if the user had picked it. After that,
 * UserContext.CurrentService and CurrentUserControl describe the opened page, and the stored
 * account or banking details are copied into its controls according to the template.
 */
using ValdaLor.Clients.ClientAPI.Models;
using ValdaLor.Clients.Controls;
using ValdaLor.Services.Common.Helper;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ValdaLor.Clients
{
	public class TemplateServiceInfo : Clients.ClientAPI.Models.ClientServiceInfo
	{
		public Button bPayment { get; set; }

		public TemplateServiceInfo()
		{
			bPayment = new System.Windows.Forms.Button();
			bPayment.Text = "Сплатити";
			bPayment.BackColor = System.Drawing.SystemColors.Control;
			bPayment.Click += new System.EventHandler(this.bPayment_Click);

		}

		void bPayment_Click(object sender, EventArgs e)
		{
			var paymentTemplate = new ClientAPI.Models.Menu();
			Action<ClientAPI.Models.Menu> traverse = null;
			// Searches depth-first: at each level, the first child with a matching ServiceId is
			// taken; otherwise every child is searched. A later match deeper in the tree therefore
			// overwrites an earlier one. With no match, paymentTemplate stays an empty Menu.
			traverse = (n) =>
			{
				var node = n.MenuItems.FirstOrDefault(it => it.Properties.SingleOrDefault(g => g.Name == "ServiceId" && g.Value == this.ServiceId.ToString()) != null);
				if (node != null)
				{
					paymentTemplate = node;
				}
				else
				{
					n.MenuItems.ForEach(traverse);
				}
			};

			traverse(UserContext.MenuConfig.Menu);

			TreeView tv = new TreeView();
			tv.Nodes.Clear();

			// Both the property name and its value are compared in lower case.
			var templateInfo = paymentTemplate.Properties.SingleOrDefault(p => p.Name.ToLower() == "template");
			if (templateInfo != null && templateInfo.Value.ToLower() != "settings")
			{
				var tn = UserContext.MainForm.GetNodes(paymentTemplate, "");
				tn.ImageIndex = 1;
				tv.Nodes.Add(tn);
			}
			// a service that the menu does not hold, or holds as settings, has no page to open
			if (tv.Nodes.Count == 0)
				return;
			// The TreeView is never added to a form; it only supplies the node passed to
			// treeMenu_AfterSelect. The switch below reads CurrentService and CurrentUserControl
			// after that call.
			UserContext.MainForm.treeMenu_AfterSelect(tv, new TreeViewEventArgs(tv.Nodes[0]));

			switch (UserContext.CurrentService.Template)
			{
				case "GenericPayment":
				case "GenericCommunal":
					int ctrlscount = ((PaymentGenericControl)UserContext.CurrentUserControl).pClient.Controls.Count;
					// Account holds comma-separated values matched by position to the client
					// panel's controls. A list control gets its value as a selected index and a
					// text control gets it as text, e.g. "2,12345" over a list and a text box
					// selects index 2 and types 12345. The values are used only when their count
					// equals the control count.
					if (this.Account.Split(',').Count() == ctrlscount)
					{
						for (int i = 0; i < ctrlscount; i++)
						{
							if (((PaymentGenericControl)UserContext.CurrentUserControl).pClient.Controls[i].GetType() == typeof(AccountListControl))
							{
								((AccountListControl)((PaymentGenericControl)UserContext.CurrentUserControl).pClient.Controls[i]).tField.SelectedIndex = Int32.Parse(this.Account.Split(',')[i]);
							}
							if (((PaymentGenericControl)UserContext.CurrentUserControl).pClient.Controls[i].GetType() == typeof(AccountControl))
							{
								((AccountControl)((PaymentGenericControl)UserContext.CurrentUserControl).pClient.Controls[i]).tField.Text = this.Account.Split(',')[i];
							}
						}
					}
					// A single value with no comma is put into every AccountControl on the panel.
					if (this.Account.Split(',').Count() == 1)
					{
						foreach (object ctrl in ((PaymentGenericControl)UserContext.CurrentUserControl).pClient.Controls)
						{
							if (ctrl.GetType() == typeof(AccountControl))
							{
								((AccountControl)ctrl).tField.Text = this.Account;
							}
						}
					}
					break;
				case "BankTransfer":
					try
					{
						// Banking details are XML with Payee (Id, Name, and Bank with Name, Mfo
						// and Account), Payer (Id and Name) and Narrative/Name. Each field is
						// copied in its own try block, so a missing element leaves only that box
						// unchanged, and XML that does not parse fills nothing.
						var bankingXML = XElement.Parse(this.BankingDetails);

						try
						{
							((BankTransferControl)UserContext.CurrentUserControl).tPayeeId.Text = bankingXML.Element("Payee").Element("Id").Value;
						}
						catch
						{ }

						try
						{
							((BankTransferControl)UserContext.CurrentUserControl).tPayeeName.Text = bankingXML.Element("Payee").Element("Name").Value;
						}
						catch { }
						try
						{
							((BankTransferControl)UserContext.CurrentUserControl).tPayeeBankName.Text = bankingXML.Element("Payee").Element("Bank").Element("Name").Value;
						}
						catch
						{ }
						try
						{
							((BankTransferControl)UserContext.CurrentUserControl).tPayeeBankMfo.Text = bankingXML.Element("Payee").Element("Bank").Element("Mfo").Value;
						}
						catch
						{ }
						try
						{
							((BankTransferControl)UserContext.CurrentUserControl).tPayeeBankAccount.Text = bankingXML.Element("Payee").Element("Bank").Element("Account").Value;
						}
						catch
						{ }
						try
						{
							((BankTransferControl)UserContext.CurrentUserControl).tPayerId.Text = bankingXML.Element("Payer").Element("Id").Value;
						}
						catch
						{ }
						try
						{
							((BankTransferControl)UserContext.CurrentUserControl).tPayerName.Text = bankingXML.Element("Payer").Element("Name").Value;
						}
						catch
						{ }

						try
						{
							((BankTransferControl)UserContext.CurrentUserControl).tNarrative.Text = bankingXML.Element("Narrative").Element("Name").Value;
						}
						catch { }
					}
					catch
					{
					}
					break;
				case "CarFines":
					break;
				// Both transfer directions put the account into the payee phone box.
				case "MoneyTransfer:Send":
				case "MoneyTransfer:Receive":
					((MoneyTransferControl)UserContext.CurrentUserControl).tPayeePhone.Text = this.Account;
					break;
				default:
					break;
			}
		}
	}
}
