/*
 * Lets the user edit the program's static settings (general, back-propagation, DE, clonal
 * selection, optimizer and VOA) in one fixed-size form. Construction builds the controls, binds
 * several combo boxes to enum value lists and sets seven check boxes from settings. Load fills
 * every other control each time the form is shown. The Update click parses the boxes back in a
 * fixed order and closes with OK. Combo boxes map by position: a stored enum value becomes the
 * SelectedIndex on Load, and the index is cast back to the enum on save.
 */
using AITB.Core;
using AITB.Settings;
using OPT.Settings;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AITB.UI
{
    /// <summary>
    /// Modal dialog that copies the static settings into its controls on Load and writes them all
    /// back only when Update is pressed. The two VOA check boxes are the exception: they write
    /// through as soon as they change.
    /// </summary>
    public class UpdateSettings : Form
    {
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private Label label1;
        private TextBox textBoxH1;
        private Label label2;
        private CheckBox checkBoxMSE;
        private Label label9;
        private TextBox textBoxD;
        private Label label8;
        private TextBox textBoxH2;
        private TextBox textBoxMutRate;
        private Label label10;
        private Label label4;
        private TextBox textBoxSP;
        private Button buttonUpdate;
        private GroupBox groupBox4;
        private Label label15;
        private TextBox textBoxDiscret;
        private GroupBox groupBox5;
        private Label label14;
        private TextBox textBoxDMSteps;
        private GroupBox groupBox6;
        private Label label16;
        private TextBox textBoxBPEpochs;
        private Label label17;
        private TextBox textBoxBPError;
        private Label label19;
        private TextBox textBoxBPMomentum;
        private Label label18;
        private TextBox textBoxBPLearningRate;
        private GroupBox groupBox10;
        private CheckBox checkBoxClassification;
        private Label label28;
        private ToolTip toolTipIndexOfStationarySolution;
        private ToolTip toolTipPercentOfNewlyAddedIndividuals;
        private ToolTip toolTipApplyODE;
        private ToolTip toolTipAgeEvolution;
        private ToolTip toolTipEvolveSolutionWeigths;
        /// <summary>
        /// Bound to the FitnessType values in InitializeCombobox, so item n is the n-th value
        /// returned by Enum.GetValues and its index is what gets stored.
        /// </summary>
        private ComboBox cbSettingsFitness;
        private ToolTip tooltip_VOA_greedy;
        private ToolTip tooltip_VOA_poplim;
        private TabPage tabPage3;
        private Label lblCSLMMaxIterations;
        private TextBox txtCSLmMaxIterations;
        private TextBox textBoxCS_MutationFactor;
        private TextBox textBoxCS_NrAntibodiesAdded;
        private TextBox textBoxCS_NrOfClones;
        private TextBox textBoxCS_NrOfClonedAntibodies;
        private CheckBox cbCSLmInitialization;
        private Label label34;
        private Label label33;
        private Label label32;
        private Label label7;
        private TabPage tabPage1;
        private GroupBox groupBox13;
        private CheckBox cbAlternateBkAtCrossover;
        private CheckBox cbDEBkAtCrossoverLevel;
        private GroupBox groupBox12;
        private CheckBox cbODEStationarySol;
        private CheckBox cbDeODERecombination;
        private ComboBox cbSADE;
        private Label label27;
        private ComboBox cbHybridVersion;
        private Label label26;
        private ComboBox cbDECrossover;
        private Label label25;
        private ComboBox cbDEDifferentialVectors;
        private Label label24;
        private ComboBox cbDEMutation;
        private Label label23;
        private TextBox textBoxDEInit;
        private TextBox textBoxF;
        private TextBox textBoxCr;
        private Label label13;
        private Label label11;
        private Label label12;
        private TabPage tabPage6;
        private Label label36;
        private GroupBox groupBox14;
        private Label label5;
        private ComboBox rngCb;
        private CheckBox cbPerformanceMetrics;
        private Label label38;
        private CheckBox cbSelfAdaptive;
        private Label label40;
        private ComboBox cbUpgradeSolution;
        private Label label39;
        private Label label35;
        private Label label3;
        private CheckBox DScbRNGParams;
        private TextBox DStextBoxMaxFES;
        private TextBox textBoxPopSz;
        private TextBox textBoxGen;
        private ComboBox cbDSInitialization;
        private GroupBox groupBox11;
        private CheckBox cbPopLImit;
        private CheckBox cbVOAGreedyPopulationReduction;
        /// <summary>
        /// Multiline, so line breaks typed here stay in the text that is saved as WorkingFolder,
        /// with no trimming.
        /// </summary>
        private TextBox textBoxLocation;
        private TabControl tabControl1;
        private IContainer components = null;

        public UpdateSettings()
        {
            // InitializeComponent must run first, because InitializeCombobox binds controls that
            // it creates.
            InitializeComponent();
            // The check boxes set in here raise their CheckedChanged handlers during construction,
            // before Load has run.
            InitializeCombobox();
        }

        /// <summary>
        /// Runs at construction, before Load. Each index-to-enum cast in this class holds only
        /// while the enum's values run 0, 1, 2… with no gaps, since Enum.GetValues lists them
        /// sorted by value.
        /// </summary>
        private void InitializeCombobox()
        {
            // Each DataSource is an array of enum values, so the list shows the enum names in
            // value order and SelectedIndex is the position in that array.
            cbUpgradeSolution.DataSource = Enum.GetValues(typeof(MyEnums.SolutionUpgrade));
            rngCb.DataSource = Enum.GetValues(typeof(MyEnums.RandomNumberGeneratorApproach));
            cbSADE.DataSource = Enum.GetValues(typeof(SelfAdaptiveVersion));
            cbSettingsFitness.DataSource = Enum.GetValues(typeof(MyEnums.FitnessType));
            cbDEMutation.DataSource = Enum.GetValues(typeof(DEMutationType));
            // These five check boxes are set only here, not in Load, so a form instance that is
            // shown again still shows the values read at construction. All five are read back in
            // buttonUpdate_Click.
            cbODEStationarySol.Checked = DESettings.ApplyODEWhenSingleStationarySolution;
            cbDeODERecombination.Checked = DESettings.ApplyODENpSelection;
            cbDSInitialization.DataSource = Enum.GetValues(typeof(ModeOfInitialization));
            DScbRNGParams.Checked = OptimizerSettings.AdaptationOfInitializationParameters;
            cbSelfAdaptive.Checked = OptimizerSettings.SelfAdaptationParam;
            cbPerformanceMetrics.Checked = OptimizerSettings.PerformanceMetrics;
            // Setting Checked here raises CheckedChanged when the value differs from false, and
            // the handler writes the same value straight back to VOAsettings.
            cbVOAGreedyPopulationReduction.Checked = VOAsettings.GreedyPopulationReduction;
            // Goes through checkBox2_CheckedChanged in the same way as the greedy box above.
            cbPopLImit.Checked = VOAsettings.PopulationLiminitation;
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            // Fields are assigned in order. A FormatException (empty or non-numeric text) or an
            // OverflowException (outside -32768..32767 for Int16) stops the method here. The
            // settings above are then already changed, and the dialog stays open.
            GeneralSettings.MaxNeuronsH1 = Convert.ToInt16(textBoxH1.Text);
            GeneralSettings.MaxNeuronsH2 = Convert.ToInt16(textBoxH2.Text);
            GeneralSettings.Domain = Convert.ToDouble(textBoxD.Text);
            GeneralSettings.StartingPoints = Convert.ToInt16(textBoxSP.Text);
            // Relies on the binding in InitializeCombobox: index 2 stores the third value from
            // Enum.GetValues(typeof(MyEnums.FitnessType)).
            GeneralSettings.FitnessType = (MyEnums.FitnessType)(short)cbSettingsFitness.SelectedIndex;
            GeneralSettings.MutationRate = Convert.ToDouble(textBoxMutRate.Text);
            // The box is labelled for entropy, so checked means MSE is false. Load inverts it the
            // same way.
            GeneralSettings.MSE = !checkBoxMSE.Checked;
            GeneralSettings.ClassIntervals = Convert.ToInt32(textBoxDiscret.Text);
            GeneralSettings.IsClassificationProblem = checkBoxClassification.Checked;
            GeneralSettings.DMSteps = Convert.ToInt32(textBoxDMSteps.Text);
            // Int32 fields accept -2147483648 to 2147483647. A larger number throws
            // OverflowException and stops the save the same way the Int16 fields do.
            NeuralNetworkSettings.BPEpochs = Convert.ToInt32(textBoxBPEpochs.Text);
            NeuralNetworkSettings.BPError = Convert.ToDouble(textBoxBPError.Text);
            NeuralNetworkSettings.BPLearningRate = Convert.ToDouble(textBoxBPLearningRate.Text);
            NeuralNetworkSettings.BPMomentum = Convert.ToDouble(textBoxBPMomentum.Text);
            NeuralNetworkSettings.UseBackPropagationInDEALgorithmAtCrossover = cbDEBkAtCrossoverLevel.Checked;
            NeuralNetworkSettings.AlternateUseOfBackPropagationInDEALgorithmAtCrossover = cbAlternateBkAtCrossover.Checked;
            // The labels give Cr as 0-1 and F as 0-2, but no range is checked here, so any text
            // that parses as a double is stored.
            DESettings.Cr = Convert.ToDouble(textBoxCr.Text);
            DESettings.F = Convert.ToDouble(textBoxF.Text);
            DESettings.SelfAdaptationVersion = (SelfAdaptiveVersion)(short)cbSADE.SelectedIndex;
            // These three lists are filled from fixed Items in InitializeComponent, so their order
            // must match the enum values. For example, "Binomial" at index 1 becomes
            // (CrossoverType)1. An empty selection gives -1.
            DESettings.NumberOfDifferentialVectors = (DifferentialVectors)(short)cbDEDifferentialVectors.SelectedIndex;
            // Unlike the other lists in this group, cbDEMutation is also bound to the
            // DEMutationType values in InitializeCombobox.
            DESettings.DeMutationSolutionType = (DEMutationType)(short)cbDEMutation.SelectedIndex;
            DESettings.CrossoverSolutionType = (CrossoverType)(short)cbDECrossover.SelectedIndex;
            DESettings.HybridVersion = (HybridApproach)(short)cbHybridVersion.SelectedIndex;
            DESettings.InitializationMaximumValue = Convert.ToDouble(textBoxDEInit.Text);
            DESettings.ApplyODENpSelection = cbDeODERecombination.Checked;
            DESettings.ApplyODEWhenSingleStationarySolution = cbODEStationarySol.Checked;
            ClonalSelectionSettings.CloneNumber = Convert.ToInt16(textBoxCS_NrOfClones.Text);
            // Neither percent field is scaled or range-checked, so 50 and 0.5 are both stored
            // exactly as typed.
            ClonalSelectionSettings.PercentOfClonedAntibodies = Convert.ToDouble(textBoxCS_NrOfClonedAntibodies.Text);
            ClonalSelectionSettings.MutationFactor = Convert.ToDouble(textBoxCS_MutationFactor.Text);
            ClonalSelectionSettings.PercentOfNewlyAddedIndividuals = Convert.ToDouble(textBoxCS_NrAntibodiesAdded.Text);
            ClonalSelectionSettings.InitializationWithLM = cbCSLmInitialization.Checked;
            // Parsed even while the box is hidden because LM initialization is off; it then still
            // holds the value Load put there.
            ClonalSelectionSettings.LMIterations = int.Parse(txtCSLmMaxIterations.Text);
            // Cast straight from int, without the short step its neighbours use. For any real list
            // index the value that reaches the enum is the same.
            OptimizerSettings.Rng = (MyEnums.RandomNumberGeneratorApproach)rngCb.SelectedIndex;
            // Like Convert.ToInt32, int.Parse throws on empty or non-numeric text. An empty Max
            // FES box therefore stops the save here.
            OptimizerSettings.MaximFes = int.Parse(DStextBoxMaxFES.Text);
            OptimizerSettings.Initialization = (ModeOfInitialization)(short)cbDSInitialization.SelectedIndex;
            OptimizerSettings.AdaptationOfInitializationParameters = DScbRNGParams.Checked;
            OptimizerSettings.SolutionUpgradeMode = (MyEnums.SolutionUpgrade)(short)cbUpgradeSolution.SelectedIndex;
            // ToInt16 caps the population size at 32767. Typing 40000 throws OverflowException.
            OptimizerSettings.PopSize = Convert.ToInt16(textBoxPopSz.Text);
            OptimizerSettings.Generations = Convert.ToInt32(textBoxGen.Text);
            OptimizerSettings.SelfAdaptationParam = cbSelfAdaptive.Checked;
            OptimizerSettings.PerformanceMetrics = cbPerformanceMetrics.Checked;
            // Assigned last, so the working folder changes only when every parse above has
            // succeeded.
            GeneralSettings.WorkingFolder = textBoxLocation.Text;
            // DialogResult is set before Close so a ShowDialog caller sees OK. Closing through the
            // title bar returns Cancel instead.
            base.DialogResult = DialogResult.OK;
            // DialogResult alone already ends a ShowDialog loop. Close also closes the form when
            // it was opened with Show.
            Close();
        }

        /// <summary>
        /// Fills every control from the current settings each time the form is shown.
        /// </summary>
        private void UpdateSettings_Load(object sender, EventArgs e)
        {
            // Plain ToString writes the number in the current culture, so an untouched box passes
            // the Update parse and keeps its value exactly, apart from the rounded fixed-format
            // boxes.
            textBoxH1.Text = GeneralSettings.MaxNeuronsH1.ToString();
            textBoxH2.Text = GeneralSettings.MaxNeuronsH2.ToString();
            textBoxPopSz.Text = OptimizerSettings.PopSize.ToString();
            textBoxSP.Text = GeneralSettings.StartingPoints.ToString();
            // SelectedIndex throws ArgumentOutOfRangeException if the stored value is at or beyond
            // the number of items in the list.
            cbSettingsFitness.SelectedIndex = (int)GeneralSettings.FitnessType;
            // Fixed-decimal formatting rounds. A Domain of 1.23456 shows as 1.23, and confirming
            // without editing stores 1.23. Mutation rate and DE init keep 3 places, and the
            // back-propagation values keep 6. Cr and F use ToString and are not cut to a fixed
            // number of places.
            textBoxD.Text = $"{GeneralSettings.Domain:F2}";
            textBoxMutRate.Text = $"{GeneralSettings.MutationRate:F3}";
            checkBoxMSE.Checked = !GeneralSettings.MSE;
            textBoxCr.Text = DESettings.Cr.ToString();
            textBoxF.Text = DESettings.F.ToString();
            textBoxGen.Text = OptimizerSettings.Generations.ToString();
            textBoxDEInit.Text = $"{DESettings.InitializationMaximumValue:F3}";
            textBoxDiscret.Text = GeneralSettings.ClassIntervals.ToString();
            // A null WorkingFolder shows as an empty box, and pressing Update then stores an empty
            // string.
            textBoxLocation.Text = GeneralSettings.WorkingFolder;
            textBoxBPEpochs.Text = NeuralNetworkSettings.BPEpochs.ToString();
            textBoxBPError.Text = $"{NeuralNetworkSettings.BPError:F6}";
            textBoxBPLearningRate.Text = $"{NeuralNetworkSettings.BPLearningRate:F6}";
            textBoxBPMomentum.Text = $"{NeuralNetworkSettings.BPMomentum:F6}";
            textBoxDMSteps.Text = GeneralSettings.DMSteps.ToString();
            checkBoxClassification.Checked = GeneralSettings.IsClassificationProblem;
            // Raises SelectedIndexChanged, which enables or disables the Cr and F boxes to match
            // the stored version.
            cbSADE.SelectedIndex = (int)DESettings.SelfAdaptationVersion;
            // Each of these assignments can throw, like the fitness index above. A throw here
            // leaves the controls after it unfilled, including the clonal selection and optimizer
            // boxes.
            cbDECrossover.SelectedIndex = (int)DESettings.CrossoverSolutionType;
            cbDEMutation.SelectedIndex = (int)DESettings.DeMutationSolutionType;
            cbDEDifferentialVectors.SelectedIndex = (int)DESettings.NumberOfDifferentialVectors;
            cbHybridVersion.SelectedIndex = (int)DESettings.HybridVersion;
            cbUpgradeSolution.SelectedIndex = (int)OptimizerSettings.SolutionUpgradeMode;
            cbDEBkAtCrossoverLevel.Checked = NeuralNetworkSettings.UseBackPropagationInDEALgorithmAtCrossover;
            cbAlternateBkAtCrossover.Checked = NeuralNetworkSettings.AlternateUseOfBackPropagationInDEALgorithmAtCrossover;
            UpdateUIDataForStacks();
            textBoxCS_MutationFactor.Text = ClonalSelectionSettings.MutationFactor.ToString();
            textBoxCS_NrAntibodiesAdded.Text = ClonalSelectionSettings.PercentOfNewlyAddedIndividuals.ToString();
            textBoxCS_NrOfClonedAntibodies.Text = ClonalSelectionSettings.PercentOfClonedAntibodies.ToString();
            textBoxCS_NrOfClones.Text = ClonalSelectionSettings.CloneNumber.ToString();
            // Raises CheckedChanged only when the stored value is true, which shows the LM
            // iteration controls. When it is false they stay hidden, as set in
            // InitializeComponent.
            cbCSLmInitialization.Checked = ClonalSelectionSettings.InitializationWithLM;
            txtCSLmMaxIterations.Text = ClonalSelectionSettings.LMIterations.ToString();
            DStextBoxMaxFES.Text = OptimizerSettings.MaximFes.ToString();
            cbDSInitialization.SelectedIndex = (int)OptimizerSettings.Initialization;
            rngCb.SelectedIndex = (int)OptimizerSettings.Rng;
            // Runs on every Load. SetToolTip replaces the text for a control it already knows, so
            // repeated loads do not stack tips.
            SetToolTips();
        }

        /// <summary>
        /// Gives hover text to the two VOA check boxes. The greedy one shows as a balloon because
        /// IsBalloon is set on its ToolTip in InitializeComponent.
        /// </summary>
        private void SetToolTips()
        {
            tooltip_VOA_greedy.SetToolTip(cbVOAGreedyPopulationReduction, "The worst individuals from the population are removed instead of randomly selecting which one to remove");
            tooltip_VOA_poplim.SetToolTip(cbPopLImit, "At least popsize individuals are removed when the population is too large");
        }

        private void UpdateUIDataForStacks()
        {
        }

        /// <summary>
        /// Cr and F are editable only when the first entry (index 0) is selected. Any other choice,
        /// including -1, disables them. Disabled boxes are still parsed and saved by
        /// buttonUpdate_Click.
        /// </summary>
        private void cbSADE_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Example: if the stored version sits at index 2, Load's assignment disables both
            // boxes, and choosing the first entry afterwards enables them again.
            if (cbSADE.SelectedIndex != 0)
            {
                textBoxCr.Enabled = false;
                textBoxF.Enabled = false;
            }
            else
            {
                textBoxCr.Enabled = true;
                textBoxF.Enabled = true;
            }
        }

        private void cbCSLmInitialization_CheckedChanged(object sender, EventArgs e)
        {
            // The label and the box follow every check and uncheck together, so unchecking hides
            // them again.
            lblCSLMMaxIterations.Visible = cbCSLmInitialization.Checked;
            txtCSLmMaxIterations.Visible = cbCSLmInitialization.Checked;
        }

        /// <summary>
        /// Writes through immediately, so the change stays even if the dialog is closed without
        /// pressing Update.
        /// </summary>
        private void cbVOAPopulationReduction_CheckedChanged(object sender, EventArgs e)
        {
            VOAsettings.GreedyPopulationReduction = cbVOAGreedyPopulationReduction.Checked;
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            // Writes through at once, like the greedy handler above, but for
            // PopulationLiminitation. InitializeComponent wires it to cbPopLImit.
            VOAsettings.PopulationLiminitation = cbPopLImit.Checked;
        }

        /// <summary>
        /// components owns the ToolTips created in InitializeComponent; disposing it releases them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, only the base class runs, and the components container is
            // left alone.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places every control, fills the fixed item lists of the DE combo boxes, and
        /// wires the Update click, Load, SA version and LM and VOA check handlers. It orders the
        /// tabs as Optimizer settings, DE and Clonal Selection. SuspendLayout and ResumeLayout hold
        /// back layout until all children are added.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            groupBox1 = new GroupBox();
            cbSettingsFitness = new ComboBox();
            checkBoxMSE = new CheckBox();
            label1 = new Label();
            label8 = new Label();
            textBoxH1 = new TextBox();
            label2 = new Label();
            textBoxH2 = new TextBox();
            textBoxD = new TextBox();
            label9 = new Label();
            groupBox2 = new GroupBox();
            textBoxMutRate = new TextBox();
            label10 = new Label();
            label4 = new Label();
            textBoxSP = new TextBox();
            buttonUpdate = new Button();
            groupBox4 = new GroupBox();
            label15 = new Label();
            textBoxDiscret = new TextBox();
            groupBox5 = new GroupBox();
            label14 = new Label();
            textBoxDMSteps = new TextBox();
            groupBox6 = new GroupBox();
            label19 = new Label();
            textBoxBPMomentum = new TextBox();
            label18 = new Label();
            textBoxBPLearningRate = new TextBox();
            label17 = new Label();
            textBoxBPError = new TextBox();
            label16 = new Label();
            textBoxBPEpochs = new TextBox();
            groupBox10 = new GroupBox();
            checkBoxClassification = new CheckBox();
            label28 = new Label();
            toolTipIndexOfStationarySolution = new ToolTip(components);
            toolTipPercentOfNewlyAddedIndividuals = new ToolTip(components);
            toolTipApplyODE = new ToolTip(components);
            toolTipAgeEvolution = new ToolTip(components);
            toolTipEvolveSolutionWeigths = new ToolTip(components);
            tooltip_VOA_greedy = new ToolTip(components);
            tooltip_VOA_poplim = new ToolTip(components);
            tabPage3 = new TabPage();
            textBoxCS_NrOfClonedAntibodies = new TextBox();
            label7 = new Label();
            textBoxCS_NrOfClones = new TextBox();
            label32 = new Label();
            textBoxCS_NrAntibodiesAdded = new TextBox();
            label33 = new Label();
            textBoxCS_MutationFactor = new TextBox();
            label34 = new Label();
            cbCSLmInitialization = new CheckBox();
            txtCSLmMaxIterations = new TextBox();
            lblCSLMMaxIterations = new Label();
            tabPage1 = new TabPage();
            label12 = new Label();
            textBoxCr = new TextBox();
            label11 = new Label();
            label13 = new Label();
            textBoxF = new TextBox();
            textBoxDEInit = new TextBox();
            label23 = new Label();
            cbDEMutation = new ComboBox();
            label24 = new Label();
            cbDEDifferentialVectors = new ComboBox();
            label25 = new Label();
            cbDECrossover = new ComboBox();
            label26 = new Label();
            cbHybridVersion = new ComboBox();
            label27 = new Label();
            cbSADE = new ComboBox();
            groupBox12 = new GroupBox();
            cbDeODERecombination = new CheckBox();
            cbODEStationarySol = new CheckBox();
            groupBox13 = new GroupBox();
            cbDEBkAtCrossoverLevel = new CheckBox();
            cbAlternateBkAtCrossover = new CheckBox();
            tabPage6 = new TabPage();
            textBoxLocation = new TextBox();
            groupBox11 = new GroupBox();
            cbVOAGreedyPopulationReduction = new CheckBox();
            cbPopLImit = new CheckBox();
            groupBox14 = new GroupBox();
            cbDSInitialization = new ComboBox();
            textBoxGen = new TextBox();
            textBoxPopSz = new TextBox();
            DStextBoxMaxFES = new TextBox();
            DScbRNGParams = new CheckBox();
            label3 = new Label();
            label35 = new Label();
            label39 = new Label();
            cbUpgradeSolution = new ComboBox();
            label40 = new Label();
            cbSelfAdaptive = new CheckBox();
            label38 = new Label();
            cbPerformanceMetrics = new CheckBox();
            rngCb = new ComboBox();
            label5 = new Label();
            label36 = new Label();
            tabControl1 = new TabControl();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox4.SuspendLayout();
            groupBox5.SuspendLayout();
            groupBox6.SuspendLayout();
            groupBox10.SuspendLayout();
            tabPage3.SuspendLayout();
            tabPage1.SuspendLayout();
            groupBox12.SuspendLayout();
            groupBox13.SuspendLayout();
            tabPage6.SuspendLayout();
            groupBox11.SuspendLayout();
            groupBox14.SuspendLayout();
            tabControl1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(cbSettingsFitness);
            groupBox1.Controls.Add(checkBoxMSE);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(label8);
            groupBox1.Controls.Add(textBoxH1);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(textBoxH2);
            groupBox1.Location = new Point(28, 23);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(323, 238);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "General GeneralSettings";
            // 
            // cbSettingsFitness
            // 
            cbSettingsFitness.FormattingEnabled = true;
            cbSettingsFitness.Location = new Point(80, 177);
            cbSettingsFitness.Name = "cbSettingsFitness";
            cbSettingsFitness.Size = new Size(218, 24);
            cbSettingsFitness.TabIndex = 31;
            // 
            // checkBoxMSE
            // 
            checkBoxMSE.AutoSize = true;
            checkBoxMSE.Location = new Point(34, 212);
            checkBoxMSE.Name = "checkBoxMSE";
            checkBoxMSE.Size = new Size(308, 20);
            checkBoxMSE.TabIndex = 30;
            checkBoxMSE.Text = "Use entropy instead of mean square error";
            checkBoxMSE.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(17, 31);
            label1.Name = "label1";
            label1.Size = new Size(229, 16);
            label1.TabIndex = 21;
            label1.Text = "Max neurons in first hidden layer";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new Point(20, 177);
            label8.Name = "label8";
            label8.Size = new Size(55, 16);
            label8.TabIndex = 27;
            label8.Text = "Fitness";
            // 
            // textBoxH1
            // 
            textBoxH1.Location = new Point(252, 28);
            textBoxH1.Name = "textBoxH1";
            textBoxH1.Size = new Size(46, 23);
            textBoxH1.TabIndex = 20;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(17, 66);
            label2.Name = "label2";
            label2.Size = new Size(250, 16);
            label2.TabIndex = 23;
            label2.Text = "Max neurons in second hidden layer";
            // 
            // textBoxH2
            // 
            textBoxH2.Location = new Point(252, 66);
            textBoxH2.Name = "textBoxH2";
            textBoxH2.Size = new Size(46, 23);
            textBoxH2.TabIndex = 22;
            // 
            // textBoxD
            // 
            textBoxD.Location = new Point(238, 90);
            textBoxD.Name = "textBoxD";
            textBoxD.Size = new Size(46, 23);
            textBoxD.TabIndex = 28;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new Point(26, 93);
            label9.Name = "label9";
            label9.Size = new Size(199, 16);
            label9.TabIndex = 29;
            label9.Text = "Range of weights and biases";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(textBoxMutRate);
            groupBox2.Controls.Add(label10);
            groupBox2.Controls.Add(label4);
            groupBox2.Controls.Add(textBoxSP);
            groupBox2.Controls.Add(textBoxD);
            groupBox2.Controls.Add(label9);
            groupBox2.Location = new Point(358, 23);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(308, 119);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            groupBox2.Text = "Multiple Start Evolutionary Hill Climbing";
            // 
            // textBoxMutRate
            // 
            textBoxMutRate.Location = new Point(238, 59);
            textBoxMutRate.Name = "textBoxMutRate";
            textBoxMutRate.Size = new Size(46, 23);
            textBoxMutRate.TabIndex = 21;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new Point(26, 62);
            label10.Name = "label10";
            label10.Size = new Size(109, 16);
            label10.TabIndex = 22;
            label10.Text = "Mutation range";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(26, 31);
            label4.Name = "label4";
            label4.Size = new Size(178, 16);
            label4.TabIndex = 20;
            label4.Text = "Number of starting points";
            // 
            // textBoxSP
            // 
            textBoxSP.Location = new Point(238, 28);
            textBoxSP.Name = "textBoxSP";
            textBoxSP.Size = new Size(46, 23);
            textBoxSP.TabIndex = 19;
            // 
            // buttonUpdate
            // 
            buttonUpdate.Location = new Point(415, 639);
            buttonUpdate.Name = "buttonUpdate";
            buttonUpdate.Size = new Size(217, 23);
            buttonUpdate.TabIndex = 3;
            buttonUpdate.Text = "&Update GeneralSettings";
            buttonUpdate.UseVisualStyleBackColor = true;
            buttonUpdate.Click += new EventHandler(buttonUpdate_Click);
            // 
            // groupBox4
            // 
            groupBox4.Controls.Add(label15);
            groupBox4.Controls.Add(textBoxDiscret);
            groupBox4.Location = new Point(358, 208);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new Size(308, 50);
            groupBox4.TabIndex = 4;
            groupBox4.TabStop = false;
            groupBox4.Text = "Input Selection";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new Point(26, 26);
            label15.Name = "label15";
            label15.Size = new Size(213, 16);
            label15.TabIndex = 20;
            label15.Text = "Interval for class discretization";
            // 
            // textBoxDiscret
            // 
            textBoxDiscret.Location = new Point(238, 19);
            textBoxDiscret.Name = "textBoxDiscret";
            textBoxDiscret.Size = new Size(46, 23);
            textBoxDiscret.TabIndex = 19;
            // 
            // groupBox5
            // 
            groupBox5.Controls.Add(label14);
            groupBox5.Controls.Add(textBoxDMSteps);
            groupBox5.Location = new Point(682, 169);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new Size(323, 92);
            groupBox5.TabIndex = 5;
            groupBox5.TabStop = false;
            groupBox5.Text = "Destructive Method";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new Point(26, 31);
            label14.Name = "label14";
            label14.Size = new Size(161, 16);
            label14.TabIndex = 20;
            label14.Text = "Steps to evaluate error";
            // 
            // textBoxDMSteps
            // 
            textBoxDMSteps.Location = new Point(238, 28);
            textBoxDMSteps.Name = "textBoxDMSteps";
            textBoxDMSteps.Size = new Size(46, 23);
            textBoxDMSteps.TabIndex = 19;
            // 
            // groupBox6
            // 
            groupBox6.Controls.Add(label19);
            groupBox6.Controls.Add(textBoxBPMomentum);
            groupBox6.Controls.Add(label18);
            groupBox6.Controls.Add(textBoxBPLearningRate);
            groupBox6.Controls.Add(label17);
            groupBox6.Controls.Add(textBoxBPError);
            groupBox6.Controls.Add(label16);
            groupBox6.Controls.Add(textBoxBPEpochs);
            groupBox6.Location = new Point(682, 23);
            groupBox6.Name = "groupBox6";
            groupBox6.Size = new Size(323, 140);
            groupBox6.TabIndex = 6;
            groupBox6.TabStop = false;
            groupBox6.Text = "Back-Propagation";
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Location = new Point(26, 106);
            label19.Name = "label19";
            label19.Size = new Size(81, 16);
            label19.TabIndex = 26;
            label19.Text = "Momentum";
            // 
            // textBoxBPMomentum
            // 
            textBoxBPMomentum.Location = new Point(238, 103);
            textBoxBPMomentum.Name = "textBoxBPMomentum";
            textBoxBPMomentum.Size = new Size(46, 23);
            textBoxBPMomentum.TabIndex = 25;
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new Point(26, 79);
            label18.Name = "label18";
            label18.Size = new Size(98, 16);
            label18.TabIndex = 24;
            label18.Text = "Learning rate";
            // 
            // textBoxBPLearningRate
            // 
            textBoxBPLearningRate.Location = new Point(238, 76);
            textBoxBPLearningRate.Name = "textBoxBPLearningRate";
            textBoxBPLearningRate.Size = new Size(46, 23);
            textBoxBPLearningRate.TabIndex = 23;
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Location = new Point(26, 55);
            label17.Name = "label17";
            label17.Size = new Size(96, 16);
            label17.TabIndex = 22;
            label17.Text = "Desired error";
            // 
            // textBoxBPError
            // 
            textBoxBPError.Location = new Point(238, 52);
            textBoxBPError.Name = "textBoxBPError";
            textBoxBPError.Size = new Size(46, 23);
            textBoxBPError.TabIndex = 21;
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new Point(26, 31);
            label16.Name = "label16";
            label16.Size = new Size(180, 16);
            label16.TabIndex = 20;
            label16.Text = "Maximum training epochs";
            // 
            // textBoxBPEpochs
            // 
            textBoxBPEpochs.Location = new Point(238, 28);
            textBoxBPEpochs.Name = "textBoxBPEpochs";
            textBoxBPEpochs.Size = new Size(46, 23);
            textBoxBPEpochs.TabIndex = 19;
            // 
            // groupBox10
            // 
            groupBox10.Controls.Add(checkBoxClassification);
            groupBox10.Location = new Point(358, 150);
            groupBox10.Name = "groupBox10";
            groupBox10.Size = new Size(308, 52);
            groupBox10.TabIndex = 8;
            groupBox10.TabStop = false;
            groupBox10.Text = "Problem";
            // 
            // checkBoxClassification
            // 
            checkBoxClassification.AutoSize = true;
            checkBoxClassification.Location = new Point(22, 30);
            checkBoxClassification.Name = "checkBoxClassification";
            checkBoxClassification.Size = new Size(179, 20);
            checkBoxClassification.TabIndex = 21;
            checkBoxClassification.Text = "Classification problem";
            checkBoxClassification.UseVisualStyleBackColor = true;
            // 
            // label28
            // 
            label28.AutoSize = true;
            label28.Location = new Point(-174, 443);
            label28.Name = "label28";
            label28.Size = new Size(0, 16);
            label28.TabIndex = 48;
            // 
            // toolTipIndexOfStationarySolution
            // 
            toolTipIndexOfStationarySolution.ToolTipIcon = ToolTipIcon.Info;
            toolTipIndexOfStationarySolution.ToolTipTitle = "Test";
            // 
            // toolTipApplyODE
            // 
            toolTipApplyODE.ToolTipIcon = ToolTipIcon.Info;
            toolTipApplyODE.ToolTipTitle = "Info";
            // 
            // tooltip_VOA_greedy
            // 
            tooltip_VOA_greedy.IsBalloon = true;
            // 
            // tabPage3
            // 
            tabPage3.BackColor = Color.FromArgb(192, 192, 255);
            tabPage3.Controls.Add(lblCSLMMaxIterations);
            tabPage3.Controls.Add(txtCSLmMaxIterations);
            tabPage3.Controls.Add(textBoxCS_MutationFactor);
            tabPage3.Controls.Add(textBoxCS_NrAntibodiesAdded);
            tabPage3.Controls.Add(textBoxCS_NrOfClones);
            tabPage3.Controls.Add(textBoxCS_NrOfClonedAntibodies);
            tabPage3.Controls.Add(cbCSLmInitialization);
            tabPage3.Controls.Add(label34);
            tabPage3.Controls.Add(label33);
            tabPage3.Controls.Add(label32);
            tabPage3.Controls.Add(label7);
            tabPage3.Location = new Point(4, 25);
            tabPage3.Name = "tabPage3";
            tabPage3.Padding = new Padding(3);
            tabPage3.Size = new Size(958, 337);
            tabPage3.TabIndex = 2;
            tabPage3.Text = "Clonal Selection GeneralSettings";
            // 
            // textBoxCS_NrOfClonedAntibodies
            // 
            textBoxCS_NrOfClonedAntibodies.Location = new Point(383, 31);
            textBoxCS_NrOfClonedAntibodies.Name = "textBoxCS_NrOfClonedAntibodies";
            textBoxCS_NrOfClonedAntibodies.Size = new Size(46, 23);
            textBoxCS_NrOfClonedAntibodies.TabIndex = 22;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(29, 34);
            label7.Name = "label7";
            label7.Size = new Size(419, 16);
            label7.TabIndex = 23;
            label7.Text = "Percent from the population  of antibodies that will be cloned";
            // 
            // textBoxCS_NrOfClones
            // 
            textBoxCS_NrOfClones.Location = new Point(264, 67);
            textBoxCS_NrOfClones.Name = "textBoxCS_NrOfClones";
            textBoxCS_NrOfClones.Size = new Size(46, 23);
            textBoxCS_NrOfClones.TabIndex = 24;
            // 
            // label32
            // 
            label32.AutoSize = true;
            label32.Location = new Point(29, 70);
            label32.Name = "label32";
            label32.Size = new Size(247, 16);
            label32.TabIndex = 25;
            label32.Text = "Number of clones for each antibody";
            // 
            // textBoxCS_NrAntibodiesAdded
            // 
            textBoxCS_NrAntibodiesAdded.Location = new Point(264, 101);
            textBoxCS_NrAntibodiesAdded.Name = "textBoxCS_NrAntibodiesAdded";
            textBoxCS_NrAntibodiesAdded.Size = new Size(46, 23);
            textBoxCS_NrAntibodiesAdded.TabIndex = 26;
            // 
            // label33
            // 
            label33.AutoSize = true;
            label33.Location = new Point(29, 104);
            label33.Name = "label33";
            label33.Size = new Size(238, 16);
            label33.TabIndex = 27;
            label33.Text = "Percent of newly antibodies added";
            // 
            // textBoxCS_MutationFactor
            // 
            textBoxCS_MutationFactor.Location = new Point(264, 137);
            textBoxCS_MutationFactor.Name = "textBoxCS_MutationFactor";
            textBoxCS_MutationFactor.Size = new Size(46, 23);
            textBoxCS_MutationFactor.TabIndex = 28;
            // 
            // label34
            // 
            label34.AutoSize = true;
            label34.Location = new Point(29, 140);
            label34.Name = "label34";
            label34.Size = new Size(110, 16);
            label34.TabIndex = 29;
            label34.Text = "Mutation factor";
            // 
            // cbCSLmInitialization
            // 
            cbCSLmInitialization.AutoSize = true;
            cbCSLmInitialization.Location = new Point(507, 79);
            cbCSLmInitialization.Name = "cbCSLmInitialization";
            cbCSLmInitialization.Size = new Size(140, 20);
            cbCSLmInitialization.TabIndex = 57;
            cbCSLmInitialization.Text = "Initialize with LM";
            cbCSLmInitialization.UseVisualStyleBackColor = true;
            cbCSLmInitialization.CheckedChanged += new EventHandler(cbCSLmInitialization_CheckedChanged);
            // 
            // txtCSLmMaxIterations
            // 
            txtCSLmMaxIterations.Location = new Point(877, 80);
            txtCSLmMaxIterations.Name = "txtCSLmMaxIterations";
            txtCSLmMaxIterations.Size = new Size(46, 23);
            txtCSLmMaxIterations.TabIndex = 58;
            txtCSLmMaxIterations.Visible = false;
            // 
            // lblCSLMMaxIterations
            // 
            lblCSLMMaxIterations.AutoSize = true;
            lblCSLMMaxIterations.Location = new Point(765, 83);
            lblCSLMMaxIterations.Name = "lblCSLMMaxIterations";
            lblCSLMMaxIterations.Size = new Size(126, 16);
            lblCSLMMaxIterations.TabIndex = 59;
            lblCSLMMaxIterations.Text = "LM max iterations";
            lblCSLMMaxIterations.Visible = false;
            // 
            // tabPage1
            // 
            tabPage1.BackColor = Color.FromArgb(192, 192, 255);
            tabPage1.Controls.Add(groupBox13);
            tabPage1.Controls.Add(groupBox12);
            tabPage1.Controls.Add(cbSADE);
            tabPage1.Controls.Add(label27);
            tabPage1.Controls.Add(cbHybridVersion);
            tabPage1.Controls.Add(label26);
            tabPage1.Controls.Add(cbDECrossover);
            tabPage1.Controls.Add(label25);
            tabPage1.Controls.Add(cbDEDifferentialVectors);
            tabPage1.Controls.Add(label24);
            tabPage1.Controls.Add(cbDEMutation);
            tabPage1.Controls.Add(label23);
            tabPage1.Controls.Add(textBoxDEInit);
            tabPage1.Controls.Add(textBoxF);
            tabPage1.Controls.Add(textBoxCr);
            tabPage1.Controls.Add(label13);
            tabPage1.Controls.Add(label11);
            tabPage1.Controls.Add(label12);
            tabPage1.Location = new Point(4, 25);
            tabPage1.Margin = new Padding(4);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(958, 337);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "DE GeneralSettings";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new Point(26, 197);
            label12.Name = "label12";
            label12.Size = new Size(161, 16);
            label12.TabIndex = 25;
            label12.Text = "Crossover rate (Cr 0-1)";
            // 
            // textBoxCr
            // 
            textBoxCr.Location = new Point(238, 197);
            textBoxCr.Margin = new Padding(4);
            textBoxCr.Name = "textBoxCr";
            textBoxCr.Size = new Size(46, 23);
            textBoxCr.TabIndex = 24;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new Point(26, 230);
            label11.Name = "label11";
            label11.Size = new Size(187, 16);
            label11.TabIndex = 27;
            label11.Text = "Amplification factor (F 0-2)";
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new Point(26, 265);
            label13.Name = "label13";
            label13.Size = new Size(236, 16);
            label13.TabIndex = 31;
            label13.Text = "Initial range of weights and biases";
            // 
            // textBoxF
            // 
            textBoxF.Location = new Point(238, 227);
            textBoxF.Margin = new Padding(4);
            textBoxF.Name = "textBoxF";
            textBoxF.Size = new Size(46, 23);
            textBoxF.TabIndex = 26;
            // 
            // textBoxDEInit
            // 
            textBoxDEInit.Location = new Point(239, 262);
            textBoxDEInit.Margin = new Padding(4);
            textBoxDEInit.Name = "textBoxDEInit";
            textBoxDEInit.Size = new Size(45, 23);
            textBoxDEInit.TabIndex = 30;
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Location = new Point(13, 24);
            label23.Name = "label23";
            label23.Size = new Size(168, 16);
            label23.TabIndex = 26;
            label23.Text = "MutationChosenVectors";
            // 
            // cbDEMutation
            // 
            cbDEMutation.FlatStyle = FlatStyle.System;
            cbDEMutation.FormattingEnabled = true;
            cbDEMutation.Items.AddRange(new object[] { "Random", "Best", "RandToBest" });
            cbDEMutation.Location = new Point(160, 21);
            cbDEMutation.Margin = new Padding(4);
            cbDEMutation.Name = "cbDEMutation";
            cbDEMutation.Size = new Size(193, 24);
            cbDEMutation.TabIndex = 36;
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Location = new Point(13, 49);
            label24.Name = "label24";
            label24.Size = new Size(138, 16);
            label24.TabIndex = 38;
            label24.Text = "Differential Vectors";
            // 
            // cbDEDifferentialVectors
            // 
            cbDEDifferentialVectors.FormattingEnabled = true;
            cbDEDifferentialVectors.Items.AddRange(new object[] { "1", "2" });
            cbDEDifferentialVectors.Location = new Point(160, 46);
            cbDEDifferentialVectors.Margin = new Padding(4);
            cbDEDifferentialVectors.Name = "cbDEDifferentialVectors";
            cbDEDifferentialVectors.Size = new Size(194, 24);
            cbDEDifferentialVectors.TabIndex = 39;
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.Location = new Point(14, 75);
            label25.Name = "label25";
            label25.Size = new Size(107, 16);
            label25.TabIndex = 40;
            label25.Text = "Crossover type";
            // 
            // cbDECrossover
            // 
            cbDECrossover.FormattingEnabled = true;
            cbDECrossover.Items.AddRange(new object[] { "Exponential", "Binomial" });
            cbDECrossover.Location = new Point(161, 72);
            cbDECrossover.Margin = new Padding(4);
            cbDECrossover.Name = "cbDECrossover";
            cbDECrossover.Size = new Size(193, 24);
            cbDECrossover.TabIndex = 41;
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Location = new Point(13, 105);
            label26.Name = "label26";
            label26.Size = new Size(104, 16);
            label26.TabIndex = 42;
            label26.Text = "Hybrid version";
            // 
            // cbHybridVersion
            // 
            cbHybridVersion.FormattingEnabled = true;
            cbHybridVersion.Items.AddRange(new object[] { "NoHybrid", "BestFitnessVectorAsFirstMutationVector" });
            cbHybridVersion.Location = new Point(160, 102);
            cbHybridVersion.Margin = new Padding(4);
            cbHybridVersion.Name = "cbHybridVersion";
            cbHybridVersion.Size = new Size(193, 24);
            cbHybridVersion.TabIndex = 43;
            // 
            // label27
            // 
            label27.AutoSize = true;
            label27.Location = new Point(14, 136);
            label27.Name = "label27";
            label27.Size = new Size(79, 16);
            label27.TabIndex = 44;
            label27.Text = "SA version";
            // 
            // cbSADE
            // 
            cbSADE.FormattingEnabled = true;
            cbSADE.Location = new Point(160, 133);
            cbSADE.Margin = new Padding(4);
            cbSADE.Name = "cbSADE";
            cbSADE.Size = new Size(193, 24);
            cbSADE.TabIndex = 45;
            cbSADE.SelectedIndexChanged += new EventHandler(cbSADE_SelectedIndexChanged);
            // 
            // groupBox12
            // 
            groupBox12.Controls.Add(cbODEStationarySol);
            groupBox12.Controls.Add(cbDeODERecombination);
            groupBox12.Location = new Point(376, 197);
            groupBox12.Name = "groupBox12";
            groupBox12.Size = new Size(576, 44);
            groupBox12.TabIndex = 59;
            groupBox12.TabStop = false;
            groupBox12.Text = "ODE";
            // 
            // cbDeODERecombination
            // 
            cbDeODERecombination.AutoSize = true;
            cbDeODERecombination.Location = new Point(10, 19);
            cbDeODERecombination.Name = "cbDeODERecombination";
            cbDeODERecombination.Size = new Size(219, 20);
            cbDeODERecombination.TabIndex = 62;
            cbDeODERecombination.Text = "Aply ODE Np Recombination";
            cbDeODERecombination.UseVisualStyleBackColor = true;
            // 
            // cbODEStationarySol
            // 
            cbODEStationarySol.AutoSize = true;
            cbODEStationarySol.Location = new Point(199, 19);
            cbODEStationarySol.Name = "cbODEStationarySol";
            cbODEStationarySol.Size = new Size(306, 20);
            cbODEStationarySol.TabIndex = 63;
            cbODEStationarySol.Text = "Aply ODE when single stationary solution";
            cbODEStationarySol.UseVisualStyleBackColor = true;
            // 
            // groupBox13
            // 
            groupBox13.Controls.Add(cbAlternateBkAtCrossover);
            groupBox13.Controls.Add(cbDEBkAtCrossoverLevel);
            groupBox13.Location = new Point(376, 16);
            groupBox13.Name = "groupBox13";
            groupBox13.Size = new Size(565, 46);
            groupBox13.TabIndex = 62;
            groupBox13.TabStop = false;
            groupBox13.Text = "Back-propagation at crossover level";
            // 
            // cbDEBkAtCrossoverLevel
            // 
            cbDEBkAtCrossoverLevel.AutoSize = true;
            cbDEBkAtCrossoverLevel.Location = new Point(10, 19);
            cbDEBkAtCrossoverLevel.Name = "cbDEBkAtCrossoverLevel";
            cbDEBkAtCrossoverLevel.Size = new Size(176, 20);
            cbDEBkAtCrossoverLevel.TabIndex = 56;
            cbDEBkAtCrossoverLevel.Text = "Use Back-propagation";
            cbDEBkAtCrossoverLevel.UseVisualStyleBackColor = true;
            // 
            // cbAlternateBkAtCrossover
            // 
            cbAlternateBkAtCrossover.AutoSize = true;
            cbAlternateBkAtCrossover.Location = new Point(329, 19);
            cbAlternateBkAtCrossover.Name = "cbAlternateBkAtCrossover";
            cbAlternateBkAtCrossover.Size = new Size(260, 20);
            cbAlternateBkAtCrossover.TabIndex = 57;
            cbAlternateBkAtCrossover.Text = "Alternate use of Back-propagation";
            cbAlternateBkAtCrossover.UseVisualStyleBackColor = true;
            // 
            // tabPage6
            // 
            tabPage6.Controls.Add(label36);
            tabPage6.Controls.Add(groupBox14);
            tabPage6.Controls.Add(groupBox11);
            tabPage6.Controls.Add(textBoxLocation);
            tabPage6.Location = new Point(4, 25);
            tabPage6.Name = "tabPage6";
            tabPage6.Size = new Size(958, 337);
            tabPage6.TabIndex = 5;
            tabPage6.Text = "Optimizer settings";
            tabPage6.UseVisualStyleBackColor = true;
            // 
            // textBoxLocation
            // 
            textBoxLocation.Location = new Point(606, 155);
            textBoxLocation.Multiline = true;
            textBoxLocation.Name = "textBoxLocation";
            textBoxLocation.Size = new Size(273, 36);
            textBoxLocation.TabIndex = 49;
            // 
            // groupBox11
            // 
            groupBox11.Controls.Add(cbPopLImit);
            groupBox11.Controls.Add(cbVOAGreedyPopulationReduction);
            groupBox11.Location = new Point(538, 9);
            groupBox11.Name = "groupBox11";
            groupBox11.Size = new Size(341, 98);
            groupBox11.TabIndex = 70;
            groupBox11.TabStop = false;
            groupBox11.Text = "VOA";
            // 
            // cbVOAGreedyPopulationReduction
            // 
            cbVOAGreedyPopulationReduction.AutoSize = true;
            cbVOAGreedyPopulationReduction.Location = new Point(24, 26);
            cbVOAGreedyPopulationReduction.Name = "cbVOAGreedyPopulationReduction";
            cbVOAGreedyPopulationReduction.Size = new Size(218, 20);
            cbVOAGreedyPopulationReduction.TabIndex = 69;
            cbVOAGreedyPopulationReduction.Text = "Gredy Population Reduction";
            cbVOAGreedyPopulationReduction.UseVisualStyleBackColor = true;
            cbVOAGreedyPopulationReduction.CheckedChanged += new EventHandler(cbVOAPopulationReduction_CheckedChanged);
            // 
            // cbPopLImit
            // 
            cbPopLImit.AutoSize = true;
            cbPopLImit.Location = new Point(24, 53);
            cbPopLImit.Name = "cbPopLImit";
            cbPopLImit.Size = new Size(168, 20);
            cbPopLImit.TabIndex = 70;
            cbPopLImit.Text = "Population limitation";
            cbPopLImit.UseVisualStyleBackColor = true;
            cbPopLImit.CheckedChanged += new EventHandler(checkBox2_CheckedChanged);
            // 
            // groupBox14
            // 
            groupBox14.Controls.Add(label5);
            groupBox14.Controls.Add(rngCb);
            groupBox14.Controls.Add(cbPerformanceMetrics);
            groupBox14.Controls.Add(label38);
            groupBox14.Controls.Add(cbSelfAdaptive);
            groupBox14.Controls.Add(label40);
            groupBox14.Controls.Add(cbUpgradeSolution);
            groupBox14.Controls.Add(label39);
            groupBox14.Controls.Add(label35);
            groupBox14.Controls.Add(label3);
            groupBox14.Controls.Add(DScbRNGParams);
            groupBox14.Controls.Add(DStextBoxMaxFES);
            groupBox14.Controls.Add(textBoxPopSz);
            groupBox14.Controls.Add(textBoxGen);
            groupBox14.Controls.Add(cbDSInitialization);
            groupBox14.Location = new Point(22, 9);
            groupBox14.Name = "groupBox14";
            groupBox14.Size = new Size(507, 289);
            groupBox14.TabIndex = 71;
            groupBox14.TabStop = false;
            groupBox14.Text = "Common settings";
            // 
            // cbDSInitialization
            // 
            cbDSInitialization.FormattingEnabled = true;
            cbDSInitialization.Location = new Point(255, 113);
            cbDSInitialization.Margin = new Padding(4);
            cbDSInitialization.Name = "cbDSInitialization";
            cbDSInitialization.Size = new Size(217, 24);
            cbDSInitialization.TabIndex = 62;
            // 
            // textBoxGen
            // 
            textBoxGen.Location = new Point(253, 50);
            textBoxGen.Margin = new Padding(4);
            textBoxGen.Name = "textBoxGen";
            textBoxGen.Size = new Size(46, 23);
            textBoxGen.TabIndex = 28;
            // 
            // textBoxPopSz
            // 
            textBoxPopSz.Location = new Point(253, 22);
            textBoxPopSz.Name = "textBoxPopSz";
            textBoxPopSz.Size = new Size(46, 23);
            textBoxPopSz.TabIndex = 24;
            // 
            // DStextBoxMaxFES
            // 
            DStextBoxMaxFES.Location = new Point(256, 146);
            DStextBoxMaxFES.Name = "DStextBoxMaxFES";
            DStextBoxMaxFES.Size = new Size(218, 23);
            DStextBoxMaxFES.TabIndex = 37;
            // 
            // DScbRNGParams
            // 
            DScbRNGParams.AutoSize = true;
            DScbRNGParams.Location = new Point(20, 241);
            DScbRNGParams.Name = "DScbRNGParams";
            DScbRNGParams.Size = new Size(529, 20);
            DScbRNGParams.TabIndex = 64;
            DScbRNGParams.Text = "Evolve Rng parameters (works only for Poisson, Rayleigh and Exponential)";
            DScbRNGParams.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(20, 53);
            label3.Name = "label3";
            label3.Size = new Size(161, 16);
            label3.TabIndex = 29;
            label3.Text = "Number of generations";
            // 
            // label35
            // 
            label35.AutoSize = true;
            label35.Location = new Point(20, 179);
            label35.Name = "label35";
            label35.Size = new Size(156, 16);
            label35.TabIndex = 67;
            label35.Text = "Upgrade Best Solution";
            // 
            // label39
            // 
            label39.AutoSize = true;
            label39.Location = new Point(20, 150);
            label39.Name = "label39";
            label39.Size = new Size(218, 16);
            label39.TabIndex = 36;
            label39.Text = "Maximum Function Evaluations";
            // 
            // cbUpgradeSolution
            // 
            cbUpgradeSolution.FormattingEnabled = true;
            cbUpgradeSolution.Location = new Point(257, 175);
            cbUpgradeSolution.Margin = new Padding(4);
            cbUpgradeSolution.Name = "cbUpgradeSolution";
            cbUpgradeSolution.Size = new Size(193, 24);
            cbUpgradeSolution.TabIndex = 66;
            // 
            // label40
            // 
            label40.AutoSize = true;
            label40.Location = new Point(20, 117);
            label40.Name = "label40";
            label40.Size = new Size(128, 16);
            label40.TabIndex = 63;
            label40.Text = "Initialization mode";
            // 
            // cbSelfAdaptive
            // 
            cbSelfAdaptive.AutoSize = true;
            cbSelfAdaptive.Location = new Point(20, 215);
            cbSelfAdaptive.Name = "cbSelfAdaptive";
            cbSelfAdaptive.Size = new Size(197, 20);
            cbSelfAdaptive.TabIndex = 68;
            cbSelfAdaptive.Text = "Self-adaptive parameters";
            cbSelfAdaptive.UseVisualStyleBackColor = true;
            // 
            // label38
            // 
            label38.AutoSize = true;
            label38.Location = new Point(19, 85);
            label38.Name = "label38";
            label38.Size = new Size(192, 16);
            label38.TabIndex = 34;
            label38.Text = "Random Number Generator";
            // 
            // cbPerformanceMetrics
            // 
            cbPerformanceMetrics.AutoSize = true;
            cbPerformanceMetrics.Location = new Point(20, 267);
            cbPerformanceMetrics.Name = "cbPerformanceMetrics";
            cbPerformanceMetrics.Size = new Size(233, 20);
            cbPerformanceMetrics.TabIndex = 69;
            cbPerformanceMetrics.Text = "Compute Performance Metrics";
            cbPerformanceMetrics.UseVisualStyleBackColor = true;
            // 
            // rngCb
            // 
            rngCb.FormattingEnabled = true;
            rngCb.Location = new Point(254, 81);
            rngCb.Name = "rngCb";
            rngCb.Size = new Size(218, 24);
            rngCb.TabIndex = 35;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(19, 25);
            label5.Name = "label5";
            label5.Size = new Size(108, 16);
            label5.TabIndex = 25;
            label5.Text = "Population size";
            // 
            // label36
            // 
            label36.AutoSize = true;
            label36.Location = new Point(544, 163);
            label36.Name = "label36";
            label36.Size = new Size(65, 16);
            label36.TabIndex = 50;
            label36.Text = "Location";
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage6);
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage3);
            tabControl1.Location = new Point(28, 267);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(966, 366);
            tabControl1.TabIndex = 7;
            // 
            // UpdateSettings
            // 
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(192, 192, 255);
            ClientSize = new Size(1014, 669);
            Controls.Add(label28);
            Controls.Add(groupBox10);
            Controls.Add(tabControl1);
            Controls.Add(groupBox6);
            Controls.Add(groupBox5);
            Controls.Add(groupBox4);
            Controls.Add(buttonUpdate);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            Font = new Font("Arial", 8.25F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "UpdateSettings";
            Text = "Update GeneralSettings";
            Load += new EventHandler(UpdateSettings_Load);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            groupBox5.ResumeLayout(false);
            groupBox5.PerformLayout();
            groupBox6.ResumeLayout(false);
            groupBox6.PerformLayout();
            groupBox10.ResumeLayout(false);
            groupBox10.PerformLayout();
            tabPage3.ResumeLayout(false);
            tabPage3.PerformLayout();
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            groupBox12.ResumeLayout(false);
            groupBox12.PerformLayout();
            groupBox13.ResumeLayout(false);
            groupBox13.PerformLayout();
            tabPage6.ResumeLayout(false);
            tabPage6.PerformLayout();
            groupBox11.ResumeLayout(false);
            groupBox11.PerformLayout();
            groupBox14.ResumeLayout(false);
            groupBox14.PerformLayout();
            tabControl1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
