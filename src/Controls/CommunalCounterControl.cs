/*
 * One meter row in a communal-payment form: the constructor reads meter data from an XML element,
 * builds a Meter and adds it to the parent's Meters list, then shows four editable boxes for
 * previous reading, current reading, difference and payable sum. Each TextChanged handler
 * re-parses all four boxes into the Meter and recomputes the dependent values. It then passes the
 * sum to the parent's total via ParentControl.CalcAmount and rewrites only the boxes without
 * focus. Pressing Enter moves focus current → previous → difference → payable → NextFocusControl.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ValdaLor.Services.Common;

#pragma warning disable 660,661

namespace ValdaLor.Clients.Controls
{
    public class CommunalCounterControl : UserControl, ICommunalControl
    {
        public TextBox tPayable;
        private TextBox tDiff;
        public TextBox tCurrent;
        private TextBox tPrevious;
        private TextBox tMeterName;
        public Control NextFocusControl { get; set; }

        private Meter Meter { get; set; }
        public decimal Amount { get; set; }

        private CommunalServiceControl ParentControl { get; set; }

        private IContainer components = null;

        public CommunalCounterControl(XElement meter, CommunalServiceControl parentControl)
        {
            InitializeComponent();

            ParentControl = parentControl;
            var elementName = "";
            try
            {
                // A Name with lang="uk" is preferred. If none matches, .Value on null throws, and
                // so does any earlier Name lacking a lang attribute. Either way it falls back to
                // the first Name, then to a fixed label.
                elementName =
                    meter.Elements().FirstOrDefault(e => e.Name == "Name" && e.Attribute("lang").Value == "uk").Value;
            }
            catch
            {
                try
                {
                    elementName = meter.Elements().FirstOrDefault(e => e.Name == "Name").Value;
                }
                catch
                {
                    elementName = "Счетчик";
                }
            }
            // Only the previous reading comes from the XML; the current reading, difference and
            // sum start at zero and so display blank.
            Meter = new Meter
            {
                MeterId = (string)meter.Element("Id"),
                Tariff = Utilities.ParseDecimal((string)meter.Element("Tariff"), false),
                OldValue = Math.Round(Utilities.ParseDecimal((string)meter.Element("OldValue"), false), 2),
                NewValue = 0.00M,
                Diff = 0.00M,
                Amount = 0.00M,
                Name = elementName
            };
            try
            {
                // Unit is optional; without it Meter.Unit is left unset.
                Meter.Unit = meter.Element("Unit").Value;
            }
            catch { }
            parentControl.Meters.Add(Meter);

            // The string casts turn missing Id, Tariff or Unit elements into empty text.
            tMeterName.Text = Helper.GetElementValue(meter, "Name") + " " + (string)meter.Element("Id");
            tMeterName.Text += " (" + (string)meter.Element("Tariff") + " " + (string)meter.Element("Unit") + ")";

            // This is copied once, so later changes to the parent's NextFocusControl are not seen
            // here.
            NextFocusControl = parentControl.NextFocusControl;

            // A nonzero previous reading written here raises tPrevious_TextChanged, so the parent
            // total is recalculated during construction.
            FillControls();
        }

        private void tPrevious_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) tDiff.Focus();
        }

        private void tCurrent_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) tPrevious.Focus();
        }

        private void tDiff_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) tPayable.Focus();
        }

        private void tPayable_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (NextFocusControl != null)
                {
                    NextFocusControl.Focus();
                }
            }
        }

        /// <summary>
        /// Order matters: parse first, derive the difference from both readings, price it, then
        /// redisplay.
        /// </summary>
        private void tPrevious_TextChanged(object sender, EventArgs e)
        {
            GetControlsMetter();
            CalcDiff();
            CalcAmount();
            FillControls();
        }

        private void CalcCurrent()
        {
            // Example: old 120.50 plus difference 3.25 gives a current reading of 123.75.
            Meter.NewValue = Math.Round(Meter.OldValue + Meter.Diff, 2);
        }

        private void CalcDiff()
        {
            Meter.Diff = Math.Round(Meter.NewValue - Meter.OldValue, 2);
            // A current reading below the previous one is clamped: 100 vs 120 gives a difference
            // of 0 and a sum of 0.
            if (Meter.Diff < 0) Meter.Diff = 0;
        }

        private void GetControlsMetter()
        {
            // Fields are assigned in order, so if one parse throws, the later fields keep their
            // earlier values.
            try
            {
                Meter.OldValue = Math.Round(Utilities.ParseDecimal(tPrevious.Text, false), 2);
                Meter.NewValue = Math.Round(Utilities.ParseDecimal(tCurrent.Text, false), 2);
                Meter.Diff = Math.Round(Utilities.ParseDecimal(tDiff.Text, false), 2);
                Meter.Amount = Math.Round(Utilities.ParseDecimal(tPayable.Text, false), 2);
            }
            catch { }
        }
        private void FillControls()
        {
            // The focused box is skipped so the user's typing is not replaced mid-edit. A zero
            // value is shown as an empty box.
            if (!tPrevious.Focused)
            {
                if (Meter.OldValue == 0.00M) tPrevious.Text = "";
                else tPrevious.Text = Meter.OldValue.ToString(CultureInfo.InvariantCulture);
            }
            if (!tCurrent.Focused)
            {
                if (Meter.NewValue == 0.00M) tCurrent.Text = "";
                else tCurrent.Text = Meter.NewValue.ToString(CultureInfo.InvariantCulture);
            }
            if (!tDiff.Focused)
            {
                if (Meter.Diff == 0.00M) tDiff.Text = "";
                else tDiff.Text = Meter.Diff.ToString(CultureInfo.InvariantCulture);
            }
            if (!tPayable.Focused)
            {
                if (Meter.Amount == 0.00M) tPayable.Text = "";
                else tPayable.Text = Meter.Amount.ToString("0.00", CultureInfo.InvariantCulture);
            }
        }

        private void tCurrent_TextChanged(object sender, EventArgs e)
        {
            GetControlsMetter();
            CalcDiff();
            CalcAmount();
            FillControls();
        }

        /// <summary>
        /// Here the edited difference drives the current reading, instead of the reverse.
        /// </summary>
        private void tDiff_TextChanged(object sender, EventArgs e)
        {
            GetControlsMetter();
            CalcCurrent();
            CalcAmount();
            FillControls();
        }

        public void CalcAmount()
        {
            // The product is not rounded: 3.25 × 1.68 gives 5.4600, shown as 5.46.
            Meter.Amount = Meter.Diff * Meter.Tariff;
            Amount = Meter.Amount;
            ParentControl.CalcAmount();
        }

        private void tPayable_TextChanged(object sender, EventArgs e)
        {
            // CalcAmount is skipped so a hand-typed sum is not replaced by difference × tariff. A
            // later edit in another box recomputes it.
            GetControlsMetter();
            Amount = Meter.Amount;
            ParentControl.CalcAmount();
            FillControls();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tab order is current, previous, difference, payable, even though the current box
        /// sits left of the previous one.
        /// </summary>
        private void InitializeComponent()
        {
            tPayable = new TextBox();
            tDiff = new TextBox();
            tCurrent = new TextBox();
            tPrevious = new TextBox();
            tMeterName = new TextBox();
            SuspendLayout();
            // 
            // tPayable
            // 
            tPayable.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 204);
            tPayable.Location = new Point(475, 0);
            tPayable.Name = "tPayable";
            tPayable.Size = new Size(80, 22);
            tPayable.TabIndex = 4;
            tPayable.TextAlign = HorizontalAlignment.Right;
            tPayable.TextChanged += tPayable_TextChanged;
            tPayable.KeyUp += tPayable_KeyUp;
            // 
            // tDiff
            // 
            tDiff.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 204);
            tDiff.Location = new Point(390, 0);
            tDiff.Name = "tDiff";
            tDiff.Size = new Size(80, 22);
            tDiff.TabIndex = 3;
            tDiff.TextAlign = HorizontalAlignment.Right;
            tDiff.TextChanged += tDiff_TextChanged;
            tDiff.KeyUp += tDiff_KeyUp;
            // 
            // tCurrent
            // 
            tCurrent.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 204);
            tCurrent.Location = new Point(220, 0);
            tCurrent.Name = "tCurrent";
            tCurrent.Size = new Size(80, 22);
            tCurrent.TabIndex = 1;
            tCurrent.TextAlign = HorizontalAlignment.Right;
            tCurrent.TextChanged += tCurrent_TextChanged;
            tCurrent.KeyUp += tCurrent_KeyUp;
            // 
            // tPrevious
            // 
            tPrevious.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 204);
            tPrevious.Location = new Point(305, 0);
            tPrevious.Name = "tPrevious";
            tPrevious.Size = new Size(80, 22);
            tPrevious.TabIndex = 2;
            tPrevious.TextAlign = HorizontalAlignment.Right;
            tPrevious.TextChanged += tPrevious_TextChanged;
            tPrevious.KeyUp += tPrevious_KeyUp;
            // 
            // tMeterName
            // 
            tMeterName.BorderStyle = BorderStyle.None;
            tMeterName.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 204);
            tMeterName.Location = new Point(23, 3);
            tMeterName.Multiline = true;
            tMeterName.Name = "tMeterName";
            tMeterName.ReadOnly = true;
            tMeterName.Size = new Size(191, 19);
            tMeterName.TabIndex = 8;
            tMeterName.Text = "tMeterName";
            // 
            // CommunalCounterControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tMeterName);
            Controls.Add(tPrevious);
            Controls.Add(tCurrent);
            Controls.Add(tDiff);
            Controls.Add(tPayable);
            Name = "CommunalCounterControl";
            Size = new Size(650, 24);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
