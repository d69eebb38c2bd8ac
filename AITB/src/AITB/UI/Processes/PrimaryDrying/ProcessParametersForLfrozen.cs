/*
 * Lets the user edit ten double parameters and one flag for the frozen-layer computation of
 * primary drying. ValueNames drives the form: the constructor builds a label and text box per
 * name, OnLoad copies each same-named property into its box, and the OK handler parses the boxes
 * and writes them back by reflection. The caller sets the properties before showing the form and
 * reads them once it closes with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace AITB.UI.Processes.PrimaryDrying
{
    /// <summary>
    /// Modal dialog for the physical parameters of primary drying that the frozen-layer computation
    /// needs. It shows the values the caller set, and OK hands back what was typed; a non-numeric
    /// entry leaves the dialog open.
    /// </summary>
    public class ProcessParametersForLfrozen : Form
    {
        /// <summary>
        /// Each name is both a row label and a reflection key, so it must match a public double
        /// property exactly; its index is also its box's index in _valueBoxes.
        /// </summary>
        private static readonly string[] ValueNames = { "Pressure", "SublimationTemperature", "L0", "LfrozenT_1", "Rp0", "ARp", "BRp", "DeltaT", "RoFrozen", "RoDried" };
        private readonly TextBox[] _valueBoxes = new TextBox[ValueNames.Length];
        private readonly CheckBox checkBoxSystemKnown = new CheckBox() { Text = "Overall system known", AutoSize = true };

        public double Pressure { get; set; }
        public double SublimationTemperature { get; set; }
        public bool IsOverralSystemKnown { get; set; }
        public double L0 { get; set; }
        public double LfrozenT_1 { get; set; }
        public double Rp0 { get; set; }
        public double ARp { get; set; }
        public double BRp { get; set; }
        public double DeltaT { get; set; }
        public double RoFrozen { get; set; }
        public double RoDried { get; set; }

        public ProcessParametersForLfrozen()
        {
            Text = "Primary drying parameters";
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // With two columns, each label and its box fill one row, and the check box and OK
            // button share the row after the last.
            var table = new TableLayoutPanel() { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
            for (int i = 0; i < ValueNames.Length; i++)
            {
                table.Controls.Add(new Label() { Text = ValueNames[i], AutoSize = true, Anchor = AnchorStyles.Left });
                _valueBoxes[i] = new TextBox() { Width = 120 };
                table.Controls.Add(_valueBoxes[i]);
            }
            var buttonOK = new Button() { Text = "OK" };
            buttonOK.Click += buttonOK_Click;
            table.Controls.Add(checkBoxSystemKnown);
            table.Controls.Add(buttonOK);
            Controls.Add(table);
            AcceptButton = buttonOK;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            for (int i = 0; i < ValueNames.Length; i++)
                _valueBoxes[i].Text = GetType().GetProperty(ValueNames[i]).GetValue(this, null).ToString();
            checkBoxSystemKnown.Checked = IsOverralSystemKnown;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // All ten boxes are parsed before any property is set, so one bad entry such as "1.5x"
            // returns with no property changed and no message.
            double[] values = new double[ValueNames.Length];
            for (int i = 0; i < ValueNames.Length; i++)
                if (!double.TryParse(_valueBoxes[i].Text, out values[i]))
                    return;
            for (int i = 0; i < ValueNames.Length; i++)
                GetType().GetProperty(ValueNames[i]).SetValue(this, values[i], null);
            // The flag has no entry in ValueNames, so it is copied from the check box here and in
            // OnLoad.
            IsOverralSystemKnown = checkBoxSystemKnown.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
