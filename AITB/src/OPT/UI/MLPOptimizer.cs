namespace OPT.UI
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using AITB.Core;
    using AITB.Helpers;
    using AITB.Settings;
    using AITB.Solvers;
    using AITB.Solvers.Stack;
    using AITB.UI;
    using OPT.Settings;

    /// <summary>
    /// Picks the normalized datasets, the optimizer, the repetitions and the stacking settings for
    /// MLP training, and runs the training that Form1 asks for.
    /// </summary>
    public partial class MLPOptimizer : Form
    {
        /// <summary>
        /// Ends every run folder name, so that runs with equal fitness never share a folder.
        /// </summary>
        private static int _runNumber;

        public MLPOptimizer()
        {
            this.InitializeComponent();
            // The combos bind to the enum values themselves, so the selected item is the value.
            this.comboBoxOptimizer.DataSource = OptimizerSettings.Optimizer_Type.Keys.ToList();
            this.comboBoxStackType.DataSource = Enum.GetValues(typeof(StackTypes));
            this.comboBoxStackIIWeights.DataSource = Enum.GetValues(typeof(StackTypeIIWeightsDistribution));
        }

        public MyEnums.Optimizers SelectedOptimizer { get; private set; }

        public string[] OpenedFiles { get; private set; }

        public int NoRepetitions { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.checkBoxStack.Checked = NeuralNetworkSettings.IsStackApplied;
            this.comboBoxStackType.SelectedItem = NeuralNetworkSettings.StackTypeUsed;
            this.textBoxStackISplit.Text = NeuralNetworkSettings.StackISplitValue.ToString();
            this.textBoxStackIINumber.Text = NeuralNetworkSettings.StackIIStackNumber.ToString();
            this.comboBoxStackIIWeights.SelectedItem = NeuralNetworkSettings.StackIIWeightsDistribution;
            this.textBoxStackIIINumber.Text = NeuralNetworkSettings.StackIIINetworkNumber.ToString();
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
                this.textBoxFiles.Text = string.Join(";", this.openFileDialog1.FileNames);
        }

        /// <summary>
        /// Stores the choices and closes with OK. With no dataset or a non-numeric entry the dialog
        /// stays open.
        /// </summary>
        private void buttonTrain_Click(object sender, EventArgs e)
        {
            var files = this.textBoxFiles.Text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(f => f.Trim()).ToArray();
            if (files.Length == 0 || !int.TryParse(this.textBoxRepetitions.Text, out var repetitions)
                || !double.TryParse(this.textBoxStackISplit.Text, out var splitValue)
                || !int.TryParse(this.textBoxStackIINumber.Text, out var stackIINumber) || stackIINumber < 1
                || !int.TryParse(this.textBoxStackIIINumber.Text, out var stackIIINumber) || stackIIINumber < 1)
            {
                MessageBox.Show("Choose at least one dataset and enter whole numbers for the repetitions and network numbers.");
                return;
            }

            this.OpenedFiles = files;
            this.NoRepetitions = repetitions;
            this.SelectedOptimizer = (MyEnums.Optimizers)this.comboBoxOptimizer.SelectedItem;
            NeuralNetworkSettings.IsStackApplied = this.checkBoxStack.Checked;
            NeuralNetworkSettings.StackTypeUsed = (StackTypes)this.comboBoxStackType.SelectedItem;
            NeuralNetworkSettings.StackISplitValue = splitValue;
            NeuralNetworkSettings.StackIIStackNumber = stackIINumber;
            NeuralNetworkSettings.StackIIWeightsDistribution = (StackTypeIIWeightsDistribution)this.comboBoxStackIIWeights.SelectedItem;
            NeuralNetworkSettings.StackIIINetworkNumber = stackIIINumber;
            // The default weights are equal shares of StackIIStackNumber.
            NeuralNetworkSettings.StackIIWeights = new StackTypeIIWeightsSettings();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// One training run: solve, save the .log, then rename the run folder with the optimizer,
        /// the fitness and the run number. The fitness and the result text are handed back.
        /// </summary>
        public void ResolveProblem(RichTextBox displayer, MyEnums.Optimizers optimizer, NNDataset dataset, ref double minValue, ref string consoleResults, Form1.ProblemType problemType, double[,] testingPhenData, double[,] validationPhenData, double[,] trainingPhenData)
        {
            GeneralSettings.StopTraining = false;
            Problem problem = new AITB.Problems.MLP(dataset, optimizer);
            displayer.AppendText("The normalized dataset " + dataset.FileName + " has been loaded. Starting " + optimizer.GetDescription() + " training. Please wait...\r\n\r\n");
            Application.DoEvents();
            GenericSolver solver = Activator.CreateInstance(OptimizerSettings.Optimizer_Type[optimizer]) as GenericSolver;
            solver.Displayer = displayer;
            solver.Solve(problem);
            displayer.AppendText("Training done.\r\n");
            solver.Solution.ComputeFitness(ref problem);
            displayer.AppendText(solver.Solution.FitnessInfo);
            solver.Solution.SaveToFile(problem);
            displayer.AppendText("\r\n\r\nNetwork predictions and performance have been saved into the .log file.\r\n\r\n");
            minValue = solver.Solution.Fitness;
            consoleResults = solver.Solution.FitnessInfo;
            IOFunctions.RenameDirectory(GeneralSettings.WorkingFolder + "\\" + IOFunctions.CreateFolderName(), GeneralSettings.WorkingFolder + "\\" + optimizer.GetDescription() + "__" + IOFunctions.CreateFolderName(minValue) + "__" + _runNumber++);
        }

        /// <summary>
        /// Stack I: one network per dataset, combined with equal weights.
        /// </summary>
        public void ResolveStackIProblemWithMLP(RichTextBox displayer, string[] files)
        {
            this.RunStack(displayer, () =>
            {
                foreach (var file in files)
                    this.TrainBaseNetwork(displayer, file, this.SelectedOptimizer);
                NeuralNetworkSettings.StackIIWeights = new StackTypeIIWeightsSettings(Enumerable.Repeat(1.0 / files.Length, files.Length));
                return this.CombineBaseNetworks(false);
            });
        }

        /// <summary>
        /// Stack II: StackIIStackNumber networks on the first dataset, combined with the weights of
        /// StackIIWeightsDistribution.
        /// </summary>
        public void ResolveStackIIProblemwithMLP(RichTextBox displayer)
        {
            this.RunStack(displayer, () =>
            {
                for (int i = 0; i < NeuralNetworkSettings.StackIIStackNumber; i++)
                    this.TrainBaseNetwork(displayer, this.OpenedFiles[0], this.SelectedOptimizer);
                return this.CombineBaseNetworks(true);
            });
        }

        /// <summary>
        /// Stack III: StackIIINetworkNumber networks on the first dataset; their outputs form a new
        /// dataset on which a meta-network is trained.
        /// </summary>
        public void ResolveStackIIIProblemwithMLP(RichTextBox displayer, MyEnums.Optimizers optimizer)
        {
            this.RunStack(displayer, () =>
            {
                for (int i = 0; i < NeuralNetworkSettings.StackIIINetworkNumber; i++)
                    this.TrainBaseNetwork(displayer, this.OpenedFiles[0], optimizer);
                IOFunctions.CreateMultipleSolutionFileDataSet();
                var combined = GeneralSettings.WorkingFolder + "\\Combined.nds";
                new Normalizer(combined);
                return this.TrainBaseNetwork(displayer, combined + ".norm", optimizer);
            });
        }

        private double TrainBaseNetwork(RichTextBox displayer, string file, MyEnums.Optimizers optimizer)
        {
            double fitness = 0;
            string results = string.Empty;
            this.ResolveProblem(displayer, optimizer, new NNDataset(file), ref fitness, ref results, Form1.ProblemType.MLP, null, null, null);
            return fitness;
        }

        /// <summary>
        /// Combines the logs of the base networks into Results.log and returns its fitness.
        /// </summary>
        private double CombineBaseNetworks(bool setWeights)
        {
            double[,] training = null, testing = null, searchTraining = null, searchTesting = null;
            double[] fitnessData = null, mseData = null;
            IOFunctions.GetResultsDataFromMultipleFiles(ref training, ref testing, ref searchTraining, ref searchTesting, ref fitnessData, ref mseData);
            if (setWeights)
                StackResolve.SetWeights(fitnessData, mseData);
            double mse = 0, fitness = 0;
            StackResolve.DetermineStatistics(testing, training, searchTraining, searchTesting, ref mse, ref fitness);
            return fitness;
        }

        /// <summary>
        /// Runs one stacked training in a folder of its own under the WorkingFolder, which stands as
        /// the WorkingFolder meanwhile, and renames it with the stack type and the fitness.
        /// </summary>
        private void RunStack(RichTextBox displayer, Func<double> trainAndCombine)
        {
            var root = GeneralSettings.WorkingFolder;
            var stackFolder = root + "\\" + IOFunctions.CreateFolderName(true, double.NaN);
            GeneralSettings.WorkingFolder = stackFolder;
            IOFunctions.CreateResultsFolder(string.Empty);
            double fitness;
            try
            {
                fitness = trainAndCombine();
            }
            finally
            {
                GeneralSettings.WorkingFolder = root;
            }
            displayer.AppendText("Stacked training done. Fitness: " + fitness + "\r\n");
            IOFunctions.RenameDirectory(stackFolder, root + "\\" + IOFunctions.CreateFolderName(true, fitness) + "__" + _runNumber++);
        }
    }
}
