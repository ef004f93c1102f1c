/*
 * Lets the user view and change terminal settings stored through UserConfig: receipt copies,
 * payment folder, receipt printer, POS terminal address and port, and printing on the RRO. Load
 * fills the controls from UserConfig, and OK writes them back, then starts or closes the RRO link
 * on MainForm.Instance according to the saved flag. Cancel only sets the dialog result. The folder
 * is saved as soon as it is picked, so Cancel does not undo that choice. The Test button prints a
 * fixed sample through the main form's print document.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace ValdaLor.Clients
{
	public class SettingsForm : Form
	{
		private Button bOk;

		private Button bCancel;

		private Label label1;

		private TextBox tReceiptNumber;

		private TextBox tTransactionFolder;

		private Label label2;

		private Button bOpenFolder;

		private FolderBrowserDialog folderBrowserDialog;

		private ComboBox printersBox;

		private Label label3;

		private Button bPrint;

		private Label label4;

		private TextBox tMacTerminal;

		private TextBox tPort;

		private Label label5;

		private CheckBox checkPosPrintBills;

		private GroupBox groupBox1;

		private CheckBox cPrintOnRro;

		private IContainer components = null;

		public SettingsForm()
		{
			InitializeComponent();
		}

		private void bCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
		}

		private void bOk_Click(object sender, EventArgs e)
		{
			// The receipt count is capped at 4 and non-integer text saves 1, while zero or
			// negative numbers are saved as typed. For example, 7 saves 4, -2 saves -2 and abc
			// saves 1.
			if (int.TryParse(tReceiptNumber.Text, out var resultvalidate))
			{
				if (resultvalidate > 4)
				{
					resultvalidate = 4;
				}
				UserConfig.Set("ReceiptNumber", resultvalidate.ToString());
			}
			else
			{
				UserConfig.Set("ReceiptNumber", "1");
			}
			// Each setting is saved in its own try block, so a failure, such as a null
			// SelectedItem when no printer is chosen, skips only that one setting.
			try
			{
				UserConfig.Set("DefaultPrinter", printersBox.SelectedItem.ToString());
			}
			catch
			{
			}
			try
			{
				UserConfig.Set("TerminalMac", tMacTerminal.Text);
			}
			catch
			{
			}
			try
			{
				UserConfig.Set("TerminalPort", tPort.Text);
			}
			catch
			{
			}
			try
			{
				UserConfig.Set("PrintPosBills", checkPosPrintBills.Checked ? "true" : "false");
			}
			catch
			{
			}
			try
			{
				UserConfig.Set("PrintOnRro", cPrintOnRro.Checked ? "true" : "false");
			}
			catch
			{
			}
			// The flag is read back from UserConfig rather than from the checkbox, so the RRO is
			// started only if the save above took effect.
			if (UserConfig.Get("PrintOnRro", "false") == "true")
			{
				try
				{
					MainForm.Instance.InitRro();
				}
				catch (Exception ex)
				{
					MessageBox.Show("Помилка: " + ex.Message + "\n" + ex.StackTrace, "Рро Термінал", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			else
			{
				// commander is reached with a null-conditional call, so closing is skipped when no
				// RRO connection exists.
				MainForm.Instance.commander?.Close();
			}
			base.DialogResult = DialogResult.OK;
		}

		private void SettingsForm_Load(object sender, EventArgs e)
		{
			tTransactionFolder.Text = UserConfig.Get("TransactionFolder");
			tReceiptNumber.Text = UserConfig.Get("ReceiptNumber", "0");
			tMacTerminal.Text = UserConfig.Get("TerminalMac");
			tPort.Text = UserConfig.Get("TerminalPort");
			string PrintTerminalBills = UserConfig.Get("PrintPosBills", "false");
			if (PrintTerminalBills == "true")
			{
				checkPosPrintBills.Checked = true;
			}
			else
			{
				checkPosPrintBills.Checked = false;
			}
			string bOnRro = UserConfig.Get("PrintOnRro", "false");
			if (bOnRro == "true")
			{
				cPrintOnRro.Checked = true;
			}
			else
			{
				cPrintOnRro.Checked = false;
			}
			// An empty saved port is shown as 2000.
			if (string.IsNullOrEmpty(tPort.Text))
			{
				tPort.Text = "2000";
			}
			string dPrinter = UserConfig.Get("DefaultPrinter");
			// With no saved printer, the system default printer's name is the one preselected in
			// the list.
			if (dPrinter == null)
			{
				PrintDocument pd = new PrintDocument();
				dPrinter = pd.PrinterSettings.PrinterName;
			}
			string[] _printers = PrinterSettings.InstalledPrinters.Cast<string>().ToArray();
			foreach (string _printer in _printers)
			{
				printersBox.Items.Add(_printer);
				if (_printer == dPrinter)
				{
					printersBox.SelectedIndex = printersBox.Items.IndexOf(_printer);
				}
			}
		}

		private void bOpenFolder_Click(object sender, EventArgs e)
		{
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				// The path is stored with a trailing backslash and saved at once, before OK or
				// Cancel is pressed.
				tTransactionFolder.Text = folderBrowserDialog.SelectedPath + "\\";
				UserConfig.Set("TransactionFolder", tTransactionFolder.Text);
			}
		}

		private void bPrint_Click(object sender, EventArgs e)
		{
			if (printersBox.SelectedItem == null)
				return;
			PrintDocument pd = MainForm.Instance.printDocument;
			pd.PrinterSettings.PrinterName = printersBox.SelectedItem.ToString();
			string CheckOut = "TEST\nqwertyuiopasdfghjklzxcvbnm\nTEST\nйцукенгшщзхъфывапролджэячсмитьбю\n \n \n \n --------------";
			MainForm.DocumentToPrint = CheckOut;
			pd.Print();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.bOk = new System.Windows.Forms.Button();
			this.bCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.tReceiptNumber = new System.Windows.Forms.TextBox();
			this.tTransactionFolder = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.bOpenFolder = new System.Windows.Forms.Button();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.printersBox = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.bPrint = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.tMacTerminal = new System.Windows.Forms.TextBox();
			this.tPort = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.checkPosPrintBills = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cPrintOnRro = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			base.SuspendLayout();
			this.bOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
			this.bOk.Location = new System.Drawing.Point(183, 366);
			this.bOk.Name = "bOk";
			this.bOk.Size = new System.Drawing.Size(154, 42);
			this.bOk.TabIndex = 4;
			this.bOk.Text = "OK";
			this.bOk.UseVisualStyleBackColor = true;
			this.bOk.Click += new System.EventHandler(bOk_Click);
			this.bCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
			this.bCancel.Location = new System.Drawing.Point(17, 366);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(160, 42);
			this.bCancel.TabIndex = 5;
			this.bCancel.Text = "Відмінити";
			this.bCancel.UseVisualStyleBackColor = true;
			this.bCancel.Click += new System.EventHandler(bCancel_Click);
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
			this.label1.Location = new System.Drawing.Point(14, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(150, 15);
			this.label1.TabIndex = 9;
			this.label1.Text = "Кількість чеків для друку";
			this.tReceiptNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			this.tReceiptNumber.Location = new System.Drawing.Point(17, 29);
			this.tReceiptNumber.Name = "tReceiptNumber";
			this.tReceiptNumber.Size = new System.Drawing.Size(240, 22);
			this.tReceiptNumber.TabIndex = 1;
			this.tTransactionFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			this.tTransactionFolder.Location = new System.Drawing.Point(17, 87);
			this.tTransactionFolder.Name = "tTransactionFolder";
			this.tTransactionFolder.ReadOnly = true;
			this.tTransactionFolder.Size = new System.Drawing.Size(240, 22);
			this.tTransactionFolder.TabIndex = 2;
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
			this.label2.Location = new System.Drawing.Point(14, 66);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(197, 15);
			this.label2.TabIndex = 11;
			this.label2.Text = "Папака для зберігання платежів";
			this.bOpenFolder.Location = new System.Drawing.Point(265, 87);
			this.bOpenFolder.Name = "bOpenFolder";
			this.bOpenFolder.Size = new System.Drawing.Size(35, 27);
			this.bOpenFolder.TabIndex = 3;
			this.bOpenFolder.Text = "...";
			this.bOpenFolder.UseVisualStyleBackColor = true;
			this.bOpenFolder.Click += new System.EventHandler(bOpenFolder_Click);
			this.printersBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.printersBox.FormattingEnabled = true;
			this.printersBox.Location = new System.Drawing.Point(17, 140);
			this.printersBox.Name = "printersBox";
			this.printersBox.Size = new System.Drawing.Size(240, 23);
			this.printersBox.TabIndex = 12;
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
			this.label3.Location = new System.Drawing.Point(14, 122);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(147, 15);
			this.label3.TabIndex = 13;
			this.label3.Text = "Принтер для друку чекiв";
			this.bPrint.Location = new System.Drawing.Point(265, 137);
			this.bPrint.Name = "bPrint";
			this.bPrint.Size = new System.Drawing.Size(54, 27);
			this.bPrint.TabIndex = 14;
			this.bPrint.Text = "Test";
			this.bPrint.UseVisualStyleBackColor = true;
			this.bPrint.Click += new System.EventHandler(bPrint_Click);
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(3, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(152, 15);
			this.label4.TabIndex = 15;
			this.label4.Text = "IP адреса POS терміналу";
			this.tMacTerminal.Location = new System.Drawing.Point(6, 34);
			this.tMacTerminal.Name = "tMacTerminal";
			this.tMacTerminal.Size = new System.Drawing.Size(240, 21);
			this.tMacTerminal.TabIndex = 16;
			this.tPort.Location = new System.Drawing.Point(6, 76);
			this.tPort.Name = "tPort";
			this.tPort.Size = new System.Drawing.Size(240, 21);
			this.tPort.TabIndex = 0;
			this.tPort.Text = "2000";
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(3, 58);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(49, 15);
			this.label5.TabIndex = 17;
			this.label5.Text = "IP порт";
			this.checkPosPrintBills.AutoSize = true;
			this.checkPosPrintBills.Location = new System.Drawing.Point(6, 103);
			this.checkPosPrintBills.Name = "checkPosPrintBills";
			this.checkPosPrintBills.Size = new System.Drawing.Size(279, 19);
			this.checkPosPrintBills.TabIndex = 18;
			this.checkPosPrintBills.Text = "Друкувати клієнтський чек з POS терміналу";
			this.checkPosPrintBills.UseVisualStyleBackColor = true;
			this.groupBox1.Controls.Add(this.tPort);
			this.groupBox1.Controls.Add(this.checkPosPrintBills);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.tMacTerminal);
			this.groupBox1.Location = new System.Drawing.Point(17, 194);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(320, 166);
			this.groupBox1.TabIndex = 19;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "POS термінал";
			this.cPrintOnRro.AutoSize = true;
			this.cPrintOnRro.Location = new System.Drawing.Point(17, 169);
			this.cPrintOnRro.Name = "cPrintOnRro";
			this.cPrintOnRro.Size = new System.Drawing.Size(131, 19);
			this.cPrintOnRro.TabIndex = 20;
			this.cPrintOnRro.Text = "Друкувати на РРО";
			this.cPrintOnRro.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(349, 421);
			base.Controls.Add(this.cPrintOnRro);
			base.Controls.Add(this.groupBox1);
			base.Controls.Add(this.bPrint);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.printersBox);
			base.Controls.Add(this.bOpenFolder);
			base.Controls.Add(this.tTransactionFolder);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.tReceiptNumber);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.bOk);
			base.Controls.Add(this.bCancel);
			base.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			base.Name = "SettingsForm";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Параметри";
			base.Load += new System.EventHandler(SettingsForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
