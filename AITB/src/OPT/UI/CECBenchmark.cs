/*
 * Lets the user pick benchmark functions and a solver for the caller to run, either one function
 * at a chosen dimension or a batch filtered by function properties. The constructor fills the
 * solver and filter combos and builds cecList, one catalogue entry per function, holding its
 * group, its number, its Type and six property codes. The radio buttons choose which group's enum
 * feeds comboBox1, and button1_Click turns that selection into a catalogue lookup, writes the
 * function, its parameters and the dimension into GeneralSettings, and closes with OK.
 * button2_Click filters the catalogue instead and leaves the result in FilteredList, with
 * UseFileteredList telling the caller which of the two paths was taken.
 */
namespace OPT.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using AITB.Core;
    using AITB.Problems.Benchmark_Problems;
    using AITB.Problems.Benchmark_Problems.CEC;
    using AITB.Settings;
    using static AITB.Problems.Benchmark_Problems.NonShiftedAndRotatedBenchmarks;
    using Tuple = System.Tuple;

    public partial class CECBenchmark : System.Windows.Forms.Form
    {
        /// <summary>
        /// Catalogue of selectable functions. Item1 holds {group code, function number, function
        /// Type}: group 0 entries are numbered 1 to 28, group 3 entries 0 to 34. Items 2 to 7 are
        /// the separability, modality, asimetry, scalability, shifted and rotated codes that
        /// button2_Click compares against the filter combos. No entry stores code 0, which is why
        /// index 0 in a filter combo can stand for "any".
        /// </summary>
        private readonly List<Tuple<object[], int, int, int, int, int, int>> cecList;

        public CECBenchmark()
        {
            this.InitializeComponent();
            // The filter and solver combos bind straight to enum values. A filter's SelectedIndex is
            // used later as a code, so the order of enum values matters; the solver combo hands
            // over its selected value.
            this.comboBox2.DataSource = OPT.Settings.OptimizerSettings.Optimizer_Type.Keys.ToList();
            this.cbAsimetry.DataSource = Enum.GetValues(typeof (AITB.Problems.Asimetry));
            this.cbModality.DataSource = Enum.GetValues(typeof (AITB.Problems.Modality));
            this.cbSeparability.DataSource = Enum.GetValues(typeof (AITB.Problems.Separability));
            this.cbRotated.DataSource = Enum.GetValues(typeof (AITB.Problems.Rotated));
            this.cbScalability.DataSource = Enum.GetValues(typeof (AITB.Problems.Scalability));
            this.cbShifted.DataSource = Enum.GetValues(typeof (AITB.Problems.Shifted));
            this.cecList = new List<Tuple<object[], int, int, int, int, int, int>>();

            // Reading one entry: Sphere is group 0, number 1, with separability 1, modality 1,
            // asimetry 1, scalability 1, shifted 2 and rotated 1. Every group 0 entry carries
            // shifted code 2, and rotated is 1 or 2.
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 1, typeof(CEC2013Functions.SphereFunction) }, 1, 1, 1, 1, 2, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 2, typeof(CEC2013Functions.EllipsFunction) }, 5, 1, 1, 1, 2, 2));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 3, typeof(CEC2013Functions.BentCigarFunction) }, 5, 1, 1, 1, 2, 2));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 4, typeof(CEC2013Functions.DiscusFunction) }, 5, 1, 2, 1, 2, 2));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 5, typeof(CEC2013Functions.DiffPowerFunction) }, 1, 1, 1, 1, 2, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 6, typeof(CEC2013Functions.RosenbrockFunction) }, 5, 2, 1, 1, 2, 2));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 7, typeof(CEC2013Functions.SchafferF7Function) }, 5, 2, 2, 1, 2, 2));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 8, typeof(CEC2013Functions.AckleyFunction) }, 5, 2, 2, 1, 2, 2));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 9, typeof(CEC2013Functions.WeierstrassFunction) }, 5, 2, 2, 1, 2, 2));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 10, typeof(CEC2013Functions.GriewankFunction) }, 5, 2, 1, 1, 2, 2));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 11, typeof(CEC2013Functions.RastringFunction) }, 1, 2, 2, 1, 2, 1));
            // 12, 15 and 18 are the rotated forms of 11, 14 and 17: the same classes, with r_flag 1
            // from GetParametersForCEC2013.
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 12, typeof(CEC2013Functions.RastringFunction) }, 5, 2, 2, 1, 2, 2));
            // Entries are found by group and number, not by position, so the out-of-order 15, 18,
            // 17, 13, 14, 16 run does not affect lookups. It only sets the order in which they
            // appear in FilteredList.
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 15, typeof(CEC2013Functions.SchwefelFunction) }, 5, 2, 2, 1, 2, 2));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 18, typeof(CEC2013Functions.BiRastringFunction) }, 5, 2, 2, 1, 2, 2));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 17, typeof(CEC2013Functions.BiRastringFunction) }, 5, 2, 2, 1, 2, 2));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 13, typeof(CEC2013Functions.StepRastringFunction) }, 5, 2, 2, 1, 2, 2));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 14, typeof(CEC2013Functions.SchwefelFunction) }, 5, 2, 2, 1, 2, 2));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 16, typeof(CEC2013Functions.KatsuuraFunction) }, 5, 2, 2, 1, 2, 2));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 19, typeof(CEC2013Functions.GrievankRosenbrockFunction) }, 5, 2, 1, 1, 2, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 20, typeof(CEC2013Functions.ExtendedSchafferF6Function) }, 5, 2, 2, 1, 2, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 21, typeof(CEC2013Functions.CF01) }, 5, 2, 2, 1, 2, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 22, typeof(CEC2013Functions.CF02) }, 1, 2, 2, 1, 2, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 23, typeof(CEC2013Functions.CF03) }, 5, 2, 2, 1, 2, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 24, typeof(CEC2013Functions.CF04) }, 5, 2, 2, 1, 2, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 25, typeof(CEC2013Functions.CF05) }, 5, 2, 2, 1, 2, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 26, typeof(CEC2013Functions.CF06) }, 5, 2, 2, 1, 2, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 27, typeof(CEC2013Functions.CF07) }, 5, 2, 2, 1, 2, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 0, 28, typeof(CEC2013Functions.CF08) }, 5, 2, 2, 1, 2, 1));

            // Group 3 numbers start at 0 because button1_Click uses comboBox1's index for this
            // group without adding 1. Every entry here has shifted code 1 and rotated code 1, so
            // choosing shifted 2 or rotated 2 in the filters excludes the whole group.
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 0, typeof(AckleyFunction) }, 5, 2, 2, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 1, typeof(Alpine1Function) }, 1, 2, 2, 2, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 2, typeof(Alpine2Function) }, 1, 2, 2, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 3, typeof(BrownFunction) }, 5, 1, 2, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 4, typeof(ChungReynoldsFunction) }, 6, 1, 2, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 5, typeof(CsendesFunction) }, 1, 2, 2, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 6, typeof(DixonAndPriceFunction) }, 5, 1, 1, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 7, typeof(EggHolderFunction) }, 5, 2, 1, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 8, typeof(GriewankFunction) }, 5, 2, 1, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 9, typeof(Mishra1Function) }, 5, 2, 2, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 10, typeof(Mishra7Function) }, 5, 2, 2, 2, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 11, typeof(Mishra11Function) }, 5, 2, 2, 2, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 12, typeof(PathologicalFunction) }, 5, 2, 1, 2, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 13, typeof(PinterFunction) }, 5, 2, 1, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 14, typeof(PowellSingular2Function) }, 5, 1, 1, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 15, typeof(QingFunction) }, 1, 2, 1, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 16, typeof(QuinticFunction) }, 1, 2, 2, 2, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 17, typeof(SalomonFunction) }, 5, 2, 2, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 18, typeof(SchumerSteiglitzFunction) }, 1, 1, 2, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 19, typeof(SchwefelFunction) }, 6, 1, 2, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 20, typeof(Schwefel12Function) }, 5, 1, 1, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 21, typeof(Schwefel24Function) }, 1, 2, 2, 2, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 22, typeof(Schwefel220Function) }, 1, 1, 2, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 23, typeof(Schwefel222Function) }, 5, 1, 2, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 24, typeof(Schwefel223Function) }, 5, 1, 2, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 25, typeof(SchafferF6Function) }, 5, 2, 1, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 26, typeof(Shubert3Function) }, 1, 2, 2, 2, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 27, typeof(Shubert4Function) }, 1, 2, 2, 2, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 28, typeof(SphereFunction) }, 1, 2, 2, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 29, typeof(SumSquaresFunction) }, 1, 1, 1, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 30, typeof(StyblinskiTangFunction) }, 5, 2, 2, 2, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 31, typeof(Trid6Function) }, 5, 2, 1, 2, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 32, typeof(Trigonometric1Function) }, 5, 2, 2, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 33, typeof(Trigonometric2Function) }, 5, 2, 2, 1, 1, 1));
            this.cecList.Add(new Tuple<object[], int, int, int, int, int, int>(new object[] { 3, 34, typeof(ZakharovFunction) }, 5, 2, 2, 1, 1, 1));
        }

        /// <summary>
        /// Set only by button2_Click, so it is null until the batch button has been clicked. It
        /// keeps the catalogue order of the entries that passed every active filter.
        /// </summary>
        public List<Tuple<object[], int, int, int, int, int, int>> FilteredList { get; private set; }

        /// <summary>
        /// Set to true by the batch path and to false by the single-function path once the
        /// dimension is accepted. The caller reads it to choose between FilteredList and the
        /// GeneralSettings values.
        /// </summary>
        public bool UseFileteredList { get; private set; }

        /// <summary>
        /// Integer value of the MyEnums.Optimizers item chosen in comboBox2.
        /// </summary>
        public int SelectedOptimizer { get; private set; }

        /// <summary>
        /// CheckedChanged fires on the button that is being unchecked as well as the one being
        /// checked, so the handler tests the current Checked states rather than the sender.
        /// Replacing DataSource changes the selection, which raises comboBox1_SelectedIndexChanged
        /// and refreshes label2.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.radioButton1.Checked) this.comboBox1.DataSource = Enum.GetValues(typeof (CEC2013Functions.CEC2013));
            if (this.radioButton4.Checked) this.comboBox1.DataSource = Enum.GetValues(typeof (NonShiftedAndRotatedBenchmarks.BenchmarkList));
        }

        /// <summary>
        /// Same reload as the other radio handlers: whichever group is checked supplies comboBox1's
        /// enum list.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.radioButton1.Checked) comboBox1.DataSource = Enum.GetValues(typeof(CEC2013Functions.CEC2013));
            if (this.radioButton4.Checked) comboBox1.DataSource = Enum.GetValues(typeof(NonShiftedAndRotatedBenchmarks.BenchmarkList));
        }

        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only the CEC 2013 group shows the selected name. Any other state shows " none ",
            // even if a function is selected.
            if (this.radioButton1.Checked) this.label2.Text = this.comboBox1.SelectedItem.ToString();
            else this.label2.Text = " none ";

            // Update forces an immediate repaint of the label rather than waiting for the next
            // paint message.
            this.label2.Update();
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            // A dimension that is not a positive number in short's range, or that the group refuses,
            // ends at a message and leaves the dialog open.
            if (!short.TryParse(this.textBox1.Text, out var dimension) || dimension < 1)
            {
                System.Windows.Forms.MessageBox.Show("Wrong Dimension. Enter a positive whole number.");
                DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }
            // The dimension is stored before either group branch runs, so it is written even when
            // the CEC parameter builder later refuses.
            GeneralSettings.BenchmarkFunctionSelectedDimensionality = dimension;
            UseFileteredList = false;

            if (this.radioButton1.Checked)
            {
                // CEC numbers are 1-based while the combo index is 0-based. For example, the third
                // item (index 2) gives fct_num 3, which matches the BentCigarFunction entry.
                var fct_num = this.comboBox1.SelectedIndex + 1;
                // SelectedItem is unboxed as MyEnums.Optimizers, so comboBox2's keys must be of
                // exactly that enum type or the cast throws.
                GeneralSettings.BenchmarkFunctionParamsSelected = CECGlobal.GetParametersForCEC2013(fct_num, dimension, (int)(MyEnums.Optimizers)this.comboBox2.SelectedItem);
                // A null result means the builder rejected the function, dimension or solver
                // combination. Setting DialogResult to None cancels the OK that button1's own
                // DialogResult would otherwise apply, so the form stays open.
                if (GeneralSettings.BenchmarkFunctionParamsSelected == null)
                {
                    DialogResult = System.Windows.Forms.DialogResult.None;
                    return;
                }
                GeneralSettings.BenchmarkGroup = MyEnums.BeenchmarkProblemTypes.CEC2013;
                // First throws InvalidOperationException if no group 0 entry has this number.
                // GetValue(0) reads the same slot as Item1[0].
                GeneralSettings.BenchmarkFunctionSelected = (Type)this.cecList.First(x => (int)x.Item1.GetValue(0) == 0 && (int)x.Item1[1] == fct_num).Item1[2];
            }

            if (this.radioButton4.Checked)
            {
                // This group uses the raw index, so index 0 matches the (3, 0) AckleyFunction
                // entry.
                var fct_num = this.comboBox1.SelectedIndex;
                GeneralSettings.BenchmarkFunctionParamsSelected = NonShiftedAndRotatedBenchmarks.GetParametersForFunction(fct_num, dimension, (int)(MyEnums.Optimizers)this.comboBox2.SelectedItem);
                GeneralSettings.BenchmarkGroup = MyEnums.BeenchmarkProblemTypes.Standard;
                GeneralSettings.BenchmarkFunctionSelected = (Type)this.cecList.First(x => (int)x.Item1[0] == 3 && (int)x.Item1[1] == fct_num).Item1[2];
            }

            // Both groups end here with an explicit OK. Close then ends the dialog so the caller
            // can read GeneralSettings.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        /// <summary>
        /// btDOE has DialogResult OK, so after this handler returns the modal form closes with OK
        /// and the caller reads FilteredList and SelectedOptimizer.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            UseFileteredList = true;
            // Each SelectedIndex is used as a code: 0 turns that filter off, and any other index
            // must equal the entry's stored value.
            var asim = this.cbAsimetry.SelectedIndex;
            var modal = this.cbModality.SelectedIndex;
            var sep = this.cbSeparability.SelectedIndex;
            var rotated = this.cbRotated.SelectedIndex;
            var shifted = this.cbShifted.SelectedIndex;
            var scalability = this.cbScalability.SelectedIndex;

            // All active filters must match. For example, with only modality set to index 2, the
            // CEC Ackley entry (modality 2) is kept and the CEC Sphere entry (modality 1) is
            // dropped. A combination that nothing satisfies yields an empty list, not null.
            this.FilteredList = cecList.Where(x =>
                                              (asim == 0 || x.Item4 == asim) &&
                                              (modal == 0 || x.Item3 == modal) &&
                                              (sep == 0 || x.Item2 == sep) &&
                                              (rotated == 0 || x.Item7 == rotated) &&
                                              (shifted == 0 || x.Item6 == shifted) &&
                                              (scalability == 0 || x.Item5 == scalability)).ToList();

            // Only the batch path stores the solver here. The single-function path passes the
            // selected optimizer straight into the parameter builders instead.
            SelectedOptimizer = (int)(MyEnums.Optimizers)this.comboBox2.SelectedItem;
        }

        /// <summary>
        /// Attached to label5's Click in the form layout; it has no body.
        /// </summary>
        private void label5_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Same reload as radioButton1_CheckedChanged.
        /// </summary>
        private void radioButton3_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.radioButton1.Checked) this.comboBox1.DataSource = Enum.GetValues(typeof (CEC2013Functions.CEC2013));
            if (this.radioButton4.Checked) this.comboBox1.DataSource = Enum.GetValues(typeof (NonShiftedAndRotatedBenchmarks.BenchmarkList));
        }

        /// <summary>
        /// Wired to radioButton4. Either radio's change re-runs the same two checks, so comboBox1
        /// always shows the enum of the group currently checked.
        /// </summary>
        private void radioButton4_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.radioButton1.Checked) this.comboBox1.DataSource = Enum.GetValues(typeof (CEC2013Functions.CEC2013));
            if (this.radioButton4.Checked) this.comboBox1.DataSource = Enum.GetValues(typeof (NonShiftedAndRotatedBenchmarks.BenchmarkList));
        }
    }
}
