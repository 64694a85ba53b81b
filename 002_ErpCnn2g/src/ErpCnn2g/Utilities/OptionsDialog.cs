/*
 * Builds a fixed-size options dialog with five labelled rows stacked top-down above a bottom strip
 * holding OK and Cancel. Each row is its own auto-sized panel: OptionSwitch wraps a check box
 * whose Value mirrors Checked, and OptionNumber pairs a fixed-width label with a masked text box
 * that GetInt reads back. The rows are public fields created together with the form, so a caller
 * can fill them in before showing the dialog and read them after it returns.
 */
using System.Windows.Forms;

namespace ErpCnn2g.Utilities
{
    /// <summary>
    /// Options of the DI-Browser: one row per option, OK and Cancel.
    /// </summary>
    public class OptionsDialog : Form
    {
        public OptionSwitch UseReverseOrder = new OptionSwitch("Reverse column order");
        public OptionNumber LimitToMaxRecords = new OptionNumber("Limit to max records");
        public OptionNumber FilterCommDirValue = new OptionNumber("Filter comm_dir value");
        public OptionNumber ApplyFilterDelay = new OptionNumber("Apply filter delay [ms]");
        public OptionNumber SimulateRequestReplyCustEntId = new OptionNumber("Simulate request reply: custom entity id");

        public OptionsDialog()
        {
            var buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            // With right-to-left flow the first control added sits at the right edge, so Cancel
            // ends up rightmost with OK to its left.
            buttons.Controls.AddRange(new Control[] { buttonCancel, buttonOK });

            var rows = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            rows.Controls.AddRange(new Control[] { UseReverseOrder, LimitToMaxRecords, FilterCommDirValue, ApplyFilterDelay, SimulateRequestReplyCustEntId });

            // Rows are added before the bottom-docked buttons so docking lays out the button strip
            // first and the fill panel takes only the space left above it.
            this.Controls.Add(rows);
            this.Controls.Add(buttons);
            // Enter presses OK and Esc presses Cancel; since each button carries a DialogResult,
            // either one closes a dialog opened with ShowDialog.
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
            // 210 px of height leaves 175 px for the rows once the 35 px button strip is docked.
            this.ClientSize = new System.Drawing.Size(420, 210);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Options";
        }
    }

    public class OptionSwitch : FlowLayoutPanel
    {
        public Switch _swt = new Switch();

        public OptionSwitch(string label)
        {
            _swt.Text = label;
            _swt.AutoSize = true;
            this.AutoSize = true;
            this.Controls.Add(_swt);
        }

        public class Switch : CheckBox
        {
            /// <summary>
            /// Value is only an alias of Checked, so setting it raises the check box's usual
            /// CheckedChanged.
            /// </summary>
            public bool Value { get => Checked; set => Checked = value; }
        }
    }

    public class OptionNumber : FlowLayoutPanel
    {
        /// <summary>
        /// No Mask is set, so any text can be typed; GetInt turns anything that is not a whole
        /// number into 0.
        /// </summary>
        public MaskedTextBox _mtb = new MaskedTextBox { Width = 100 };

        public OptionNumber(string label)
        {
            this.AutoSize = true;
            this.Controls.Add(new Label { Text = label, Width = 280 });
            this.Controls.Add(_mtb);
        }

        /// <summary>
        /// The text as number; 0 when it is none.
        /// </summary>
        public int GetInt => int.TryParse(_mtb.Text, out int val) ? val : 0;
    }
}
