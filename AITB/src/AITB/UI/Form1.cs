/*
 * Runs every menu command of the main window: each handler builds a problem (a normalized dataset,
 * a loaded network, a benchmark or process model), creates a solver, runs it on the UI thread and
 * writes progress and fitness into the shared rich text box. Most optimization handlers follow one
 * pattern: create a results folder named by IOFunctions.CreateFolderName(), call Solve, compute
 * the fitness, then rename that folder to a name built from the problem, optimizer, fitness and
 * repetition index. Run settings are passed through static settings classes rather than
 * parameters, so the order in which those settings are assigned matters. The loaded-network fields
 * link the Load network command to Sensitivity Analysis.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AITB.Core;
using AITB.Helpers;

namespace AITB.UI
{
    //Form1 is the main class of the toolbox , it call all the methods i need for different problems
    public partial class Form1 : Form
    {
        /// <summary>
        /// Network read from a .log file by the Load network command and consumed by Sensitivity
        /// Analysis; stays null until a load succeeds.
        /// </summary>
        private CoreEntity _currentNetwork;
        /// <summary>
        /// Input and output counts read from the same .log file; Sensitivity Analysis compares them
        /// against NeuralNetworkSettings before running.
        /// </summary>
        private int _currentNetworkNoInputs;
        private int _currentNetworkNoOutputs;
     
        private int _i;

        private Chromosome[] _population;

        /// <summary>
        /// Problem kind passed to MLPOptimizer.ResolveProblem; the Train MLP command passes MLP.
        /// </summary>
        public enum ProblemType
        {
            MLP = 1,

            GreyBox_MLP = 2,
        };

        public Form1()
        {
            InitializeComponent();
        }

       /// <summary>
       /// Shows the settings dialog modally and only reports an update when it closes with OK.
       /// </summary>
       private void changeSetingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdateSettings settings = new UpdateSettings();
            if (settings.ShowDialog() == DialogResult.OK)
                richTextBox.AppendText("GeneralSettings updated.\r\n\r\n");
        }
        /// <summary>
        /// Asks for a raw .nds dataset; the Normalizer constructor does the work, so nothing else
        /// is called on the instance.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
                return;
            new Normalizer(openFileDialog1.FileName);
            richTextBox.AppendText("The file " + openFileDialog1.FileName + " has been normalized. Two files with extentions .norm and .nset have been generated.\r\n\r\n");
        }

        /// <summary>
        /// Only sets the global StopTraining flag. Because training runs on the UI thread, this
        /// click is handled only when messages are pumped, for example during the
        /// Application.DoEvents calls.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            AITB.Settings.GeneralSettings.StopTraining = true;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Artificial Intelligence Toolbox, Version 1.7\r\nJane Doe, 2011, jane.doe@example.com\r\nCurtesy: John Smith: Simple DE&ANN, Normalization-Denormalization\r\nAlex Brown: Back-Propagation\r\nChris Green: ReliefF, InfoGain", "About Artificial Intelligence Toolbox");
        }

        private void Form1_Load(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Grid sweep of differential evolution control settings: 10 outer passes times 14 inner
        /// passes give 140 full training runs on the same normalized dataset.
        /// </summary>
        private void trainWithDEVaryingParameterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog2.ShowDialog() != DialogResult.OK)
                return;

            //crossover factor modified
            AITB.Settings.DESettings.Cr = 0.9;
            // Cr starts at 0.9 and is raised by 0.01 at the top of each outer pass, so the passes
            // use 0.91, 0.92, and so on up to 1.00.
            for (int j = 0; j < 10; j++)
            {
                // F is reset each outer pass and raised by 0.1 before each inner run, so the runs
                // use F = 0.2, 0.3, and so on up to 1.5.
                AITB.Settings.DESettings.F = 0.1;
                AITB.Settings.DESettings.Cr += 0.01;
                for (int i = 0; i < 14; i++)
                {
                    AITB.Settings.DESettings.F += 0.1;
                    //mutation scale factor modified
                    NNDataset dataset = new NNDataset(openFileDialog2.FileName);
                    Problem problem = new Problems.MLP(dataset, MyEnums.Optimizers.BacterialForagingOptimization);
                    richTextBox.AppendText("The normalized dataset " + openFileDialog2.FileName + " has been loaded. Starting DE training. Please wait...\r\n\r\n");
                    // Pumps pending window messages so the text box repaints before the long,
                    // blocking Solve call.
                    Application.DoEvents();
                    Solvers.DE.DifferentialEvolution mySolver = new Solvers.DE.DifferentialEvolution() { Displayer = this.richTextBox };
                    mySolver.Solve(problem);
                    richTextBox.AppendText("Training done.\r\n");
                    mySolver.Solution.ComputeFitness(ref problem);
                    richTextBox.AppendText(mySolver.Solution.FitnessInfo);
                    mySolver.Solution.SaveToFile(problem);
                    richTextBox.AppendText("\r\n\r\nNetwork predictions and performance have been saved into the .log file.\r\n\r\n");
                    // Renames the folder named by CreateFolderName() to one that includes the
                    // fitness, which relies on the no-argument name being the same as when the run
                    // started.
                    Helpers.IOFunctions.RenameDirectory(AITB.Settings.GeneralSettings.WorkingFolder + "\\" + AITB.Helpers.IOFunctions.CreateFolderName(), AITB.Settings.GeneralSettings.WorkingFolder + "\\" + AITB.Helpers.IOFunctions.CreateFolderName(mySolver.Solution.Fitness));
                }
            }
        }

        /// <summary>
        /// The dialog filter limits the choice to .log files; the counts are filled through the ref
        /// parameters at the same time as the network.
        /// </summary>
        private void loadNetworkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog3.ShowDialog() != DialogResult.OK)
                return;
            _currentNetwork = Helpers.IOFunctions.LoadEntityFromLogFile(openFileDialog3.FileName, ref _currentNetworkNoInputs, ref _currentNetworkNoOutputs);
            richTextBox.AppendText("The network has been loaded.\r\n\r\n");
            // Re-enables the analysis item, which the analysis handler disables when clicked with
            // no network loaded.
            sensitivityAnalysisToolStripMenuItem.Enabled = true;
            Application.DoEvents();
          
        }

        private void sensitivityAnalysisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no network loaded, the item is disabled until a network is loaded, and nothing
            // runs.
            if (_currentNetwork == null)
            {
                sensitivityAnalysisToolStripMenuItem.Enabled = false;
                return;
            }
            // The dataset is loaded before the size check, so a dataset that does not match the
            // network is still read from disk.
            if (openFileDialog2.ShowDialog() != DialogResult.OK)
                return;

            NNDataset dataset = new NNDataset(openFileDialog2.FileName);
            // Runs only when the loaded network has the same number of inputs and outputs as the
            // current NeuralNetworkSettings; otherwise it returns without writing anything.
            if (_currentNetworkNoInputs != AITB.Settings.NeuralNetworkSettings.NoInputs
                || _currentNetworkNoOutputs != AITB.Settings.NeuralNetworkSettings.NoOutputs)
                return;

            // Wraps the loaded network's data in a Chromosome so the NeuralNetwork problem can
            // evaluate it.
            Problems.NeuralNetwork network = new Problems.NeuralNetwork(new Chromosome(_currentNetwork.Data));
            double[,] results = network.SensitivityAnalisys(dataset);
            richTextBox.AppendText("\nSensitivity analysis performed\r\n");
            // Prints the result matrix one row per line, with tab-separated columns; the loop's
            // increment clause appends the line break after each row.
            for (int i = 0; i < results.GetLength(0); i++, richTextBox.AppendText("\r\n"))
                for (int j = 0; j < results.GetLength(1); j++)
                    richTextBox.AppendText(results[i, j].ToString() + "\t");
            
            
        }

        /// <summary>
        /// Runs the process problem and optimizer chosen in the dialog 50 times, each in its own
        /// results folder, and shows an error box if the dialog is not confirmed.
        /// </summary>
        private void optimizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
           OPT.UI.ChemEngBenchmarks chemBench = new OPT.UI.ChemEngBenchmarks();
           
            if (chemBench.ShowDialog() == DialogResult.OK)
            {
              
                Type myProblem = chemBench.ChemicalProblem;
                Type myOptimizer = chemBench.Optimizer;
                for (int i = 0; i < 50; i++)
                {
                    // Each problem type is built through reflection with the optimizer enum as its
                    // only constructor argument, so every selectable problem type needs such a
                    // constructor.
                    var parameters = new object[] { chemBench.OptimizerEnum };
                    Problem problem =
                        Activator.CreateInstance(myProblem, parameters) as
                            Problem;
                    // The results folder is created before Solve, and the same CreateFolderName()
                    // name is renamed after the run.
                    Helpers.IOFunctions.CreateResultsFolder(AITB.Helpers.IOFunctions.CreateFolderName());
                    Solvers.GenericSolver opt = Activator.CreateInstance(myOptimizer) as Solvers.GenericSolver;
                    opt.Displayer = richTextBox;
                    opt.Solve(problem);
                    string information = "Optimzation done for problem: " + myProblem.Name +
                                         "and with optimizer: " + myOptimizer.Name + "\r\n";
                    richTextBox.AppendText(information);
                    opt.Solution.ComputeFitness(ref problem);

                    richTextBox.AppendText(opt.Solution.FitnessInfo + "\r\n");
                    // The final folder name joins problem type, optimizer type, fitness-based name
                    // and run index with double underscores; the index keeps the 50 runs apart
                    // when fitness names repeat.
                    var fileName = AITB.Settings.GeneralSettings.WorkingFolder + "\\" +
                                   myProblem.Name + "__" +
                                   myOptimizer.Name + "__" +
                                   AITB.Helpers.IOFunctions.CreateFolderName(opt.Solution.Fitness) + "__" + i;

                    Helpers.IOFunctions.RenameDirectory(AITB.Settings.GeneralSettings.WorkingFolder + "\\" + AITB.Helpers.IOFunctions.CreateFolderName(), fileName);
                }
            }
            else
            {
                MessageBox.Show("error!!");
            }
        }

        /// <summary>
        /// Merges result files by column. For each group folder directly under the chosen folder,
        /// it opens 102 output files in that group and, for every file whose path contains
        /// SolutionsFES in any subfolder, writes line i of that file to output file i.
        /// </summary>
        private void CentralizeResultsByGroups()
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog() { ShowNewFolderButton = false };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string allTypesOfResults = dialog.SelectedPath;
                DirectoryInfo dir = new DirectoryInfo(allTypesOfResults);
                // Column labels are function-evaluation counts: index 0 is 0.1% of MaximFes and
                // indices 1 to 100 are 1% to 100%. With MaximFes = 1000, index 0 is FES=1, index 1
                // is FES=10 and index 2 is FES=20. Index 101 gets no label, so its file name has
                // nothing after the underscore.
                string[] columnNames = new string[102];
                columnNames[0] = "FES=" + ((int)((.001) * OPT.Settings.OptimizerSettings.MaximFes)).ToString();
                for (int i = 0; i < 100; i++)
                {
                    columnNames[i+1] = "FES=" + ((int)((.01 + i * .01) * OPT.Settings.OptimizerSettings.MaximFes)).ToString();
                }
                DirectoryInfo[] subdirs = dir.GetDirectories();
                foreach (var oneTypeOfResults in subdirs)
                {
                    string oneGroupOfResults = oneTypeOfResults.FullName;
                    List<System.IO.StreamWriter> fileWriters = new List<StreamWriter>();

                    // Creating the writers overwrites any ConcatenatedResults files left by an
                    // earlier run in the same group.
                    for (int i = 0; i < 102; i++)
                         fileWriters.Add(new StreamWriter(oneGroupOfResults + "\\ConcatenatedResults_" + columnNames[i] + ".txt"));
                    
                    DirectoryInfo oneGroupInfo = new DirectoryInfo(oneGroupOfResults);


                    DirectoryInfo[] subdirectories2 = oneGroupInfo.GetDirectories();
                    foreach (var oneResulstType in subdirectories2)
                    {
                        FileInfo[] files = oneResulstType.GetFiles();
                        if (files.Count() > 0)
                        {
                            foreach (var file in files)
                            {
                                if(file.FullName.Contains("SolutionsFES"))
                                {
                                    var lines = File.ReadLines(file.FullName).ToList();
                                    // Line i goes to writer i, so each SolutionsFES file must have
                                    // at most 102 lines, one per column. Files are read in
                                    // directory order, so the rows in each output follow that
                                    // order.
                                    for( int i =0; i< lines.Count();i++)
                                        fileWriters[i].WriteLine(lines[i]);
                                }
                            }
                        }
                    }
                    // The writers are closed only after every subfolder of the group has been
                    // read, so all results of a group reach the output files together.
                    for (int i = 0; i < 102; i++)
                        fileWriters[i].Close();
                }
                MessageBox.Show(OPT.Properties.Resources.Form1_centralizeMoreGroupResultsToolStripMenuItem_Click_Results_were_succesfuly_concatenated_);
            }
        }



        private void richTextBox_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Single run of the bacterial foraging optimizer on a 2-dimensional Sphere. The results
        /// folder is created but not renamed, so it keeps its CreateFolderName() name.
        /// </summary>
        private void sphereToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Problem mySphere = new Problems.Sphere(2, AITB.Core.MyEnums.Optimizers.BacterialForagingOptimization);
            AITB.Helpers.IOFunctions.CreateResultsFolder(AITB.Helpers.IOFunctions.CreateFolderName());
            Solvers.BFO.BacterialForagingOptimization mySolver = new Solvers.BFO.BacterialForagingOptimization() { Displayer = this.richTextBox };
            mySolver.Solve(mySphere);
            richTextBox.AppendText("Optimzation done.\r\n");
            mySolver.Solution.ComputeFitness(ref mySphere);
            richTextBox.AppendText(mySolver.Solution.FitnessInfo + "\r\n");

        }

        private void swefelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same single-run flow as Sphere, applied to a 2-dimensional Schwefel problem.
            Problem mySwefel = new Problems.Schwefel(2, MyEnums.Optimizers.BacterialForagingOptimization);
            AITB.Helpers.IOFunctions.CreateResultsFolder(AITB.Helpers.IOFunctions.CreateFolderName());
            Solvers.BFO.BacterialForagingOptimization mySolver = new Solvers.BFO.BacterialForagingOptimization() { Displayer = this.richTextBox };
            mySolver.Solve(mySwefel);
            richTextBox.AppendText(" Schwefel optimization done.\r\n");
            mySolver.Solution.ComputeFitness(ref mySwefel);
            richTextBox.AppendText(mySolver.Solution.FitnessInfo + "\r\n");
        }

        private void generalizedSchwefelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The problem is built with the bacterial foraging enum, but the solver used for the
            // run is differential evolution.
            Problem genSchwefel = new Problems.GeneralizedSchwefel(2, MyEnums.Optimizers.BacterialForagingOptimization);
            AITB.Helpers.IOFunctions.CreateResultsFolder(AITB.Helpers.IOFunctions.CreateFolderName());
            Solvers.DE.DifferentialEvolution mySolver = new Solvers.DE.DifferentialEvolution() { Displayer = this.richTextBox };
            mySolver.Solve(genSchwefel);
            richTextBox.AppendText(" Generalized Schwefel optimization done.\r\n");
            mySolver.Solution.ComputeFitness(ref genSchwefel);
            richTextBox.AppendText(mySolver.Solution.FitnessInfo + "\r\n");
        }

        /// <summary>
        /// Runs CEC or standard benchmarks in one of two modes: a single function already stored in
        /// GeneralSettings, or every entry of the dialog's filtered list at several
        /// dimensionalities.
        /// </summary>
        private void cECToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OPT.UI.CECBenchmark myBenchmark = new OPT.UI.CECBenchmark();
            if (myBenchmark.ShowDialog() == DialogResult.OK)
            {
                if (myBenchmark.UseFileteredList == false)
                {
                    var function = AITB.Settings.GeneralSettings.BenchmarkFunctionSelected;
                    //we need to texecude the function for 50 times
                    var dimensionality = AITB.Settings.GeneralSettings.BenchmarkFunctionSelectedDimensionality;
                    // In the single-function mode the optimizer id is taken from the last element
                    // of the stored constructor parameters, so that array must end with it.
                    var length = AITB.Settings.GeneralSettings.BenchmarkFunctionParamsSelected.Length - 1;
                    var optimizer = (int)AITB.Settings.GeneralSettings.BenchmarkFunctionParamsSelected[length];
                    for (int i = 0; i < 50; i++)
                    {
                        RunOptimizerforBenchmark(dimensionality, optimizer, function, i);

                    }
                }
                else //filter list {
                {
                    // Each filtered entry is run at 30, 50 and 100 dimensions, 50 times each,
                    // giving 150 runs per entry.
                    var dimensionalities = new int[] { 30, 50, 100 };
                    var filteredList = myBenchmark.FilteredList;
                    foreach (var item in filteredList)
                    {
                        // Entry layout as read here: element 0 selects the benchmark family,
                        // element 1 is the first argument to the parameter builders and element 2
                        // is the function type to create.
                        var function = item.Item1[2] as Type;
                        var optimizer = item.Item1[1];
                        var benchmarkFamily = item.Item1[0];
                        // The selected function is stored globally before the runs because
                        // RunOptimizerforBenchmark takes its constructor arguments from
                        // GeneralSettings.
                        AITB.Settings.GeneralSettings.BenchmarkFunctionSelected = function;
                        //will be execute 50 times
                        for (int i = 0; i < dimensionalities.Length; i++)
                        {
                            // Families 0 to 2 take their parameters from the CEC 2013, 2014 and
                            // 2015 builders and family 3 from the standard, non-shifted builder.
                            // Any other value leaves the previous parameters and group in place.
                            switch (benchmarkFamily)
                            {
                                case 0:
                                    AITB.Settings.GeneralSettings.BenchmarkFunctionParamsSelected =
                                        AITB.Problems.Benchmark_Problems.CEC.CECGlobal.GetParametersForCEC2013((int)optimizer, dimensionalities[i], myBenchmark.SelectedOptimizer);
                                    AITB.Settings.GeneralSettings.BenchmarkGroup = MyEnums.BeenchmarkProblemTypes.CEC2013;
                                    break;
                                case 1:
                                    AITB.Settings.GeneralSettings.BenchmarkFunctionParamsSelected =
                                        AITB.Problems.Benchmark_Problems.CEC.CECGlobal.GetListForCEC2014((int)optimizer, dimensionalities[i], myBenchmark.SelectedOptimizer);
                                    AITB.Settings.GeneralSettings.BenchmarkGroup = MyEnums.BeenchmarkProblemTypes.CEC2014;
                                    break;
                                case 2:
                                    AITB.Settings.GeneralSettings.BenchmarkFunctionParamsSelected =
                                        AITB.Problems.Benchmark_Problems.CEC.CECGlobal.GetListForCEC2015((int)optimizer, dimensionalities[i], myBenchmark.SelectedOptimizer);
                                    AITB.Settings.GeneralSettings.BenchmarkGroup = MyEnums.BeenchmarkProblemTypes.CEC2015;
                                    break;
                                case 3:
                                    AITB.Settings.GeneralSettings.BenchmarkFunctionParamsSelected =
                                        AITB.Problems.Benchmark_Problems.NonShiftedAndRotatedBenchmarks.GetParametersForFunction((int)optimizer, dimensionalities[i], myBenchmark.SelectedOptimizer);
                                    AITB.Settings.GeneralSettings.BenchmarkGroup = MyEnums.BeenchmarkProblemTypes.Standard;
                                    break;
                                default:
                                    break;
                            }
                            for (int j = 0; j < 50; j++)
                            {
                                RunOptimizerforBenchmark(dimensionalities[i], myBenchmark.SelectedOptimizer, function, j);
                            }
                            // Clears the log after each batch of 50 runs so the text box does not
                            // keep growing across dimensionalities.
                            richTextBox.Text = String.Empty;
                        }
                    }


                }
            }
        }

        /// <summary>
        /// One benchmark run. It creates the problem from the stored
        /// BenchmarkFunctionParamsSelected, finds the solver type for the optimizer id, solves,
        /// prints the fitness and renames the run folder. The dimensionality argument is used only
        /// in the folder name.
        /// </summary>
        private void RunOptimizerforBenchmark(int dimensionality, int optimizer, Type function, int repetition)
        {

            AITB.Helpers.IOFunctions.CreateResultsFolder(AITB.Helpers.IOFunctions.CreateFolderName());
            // The integer id is cast to the Optimizers enum and used as the key into
            // OptimizerSettings.Optimizer_Type, so an id missing from that map fails here.
            MyEnums.Optimizers currentOptimizer = (MyEnums.Optimizers)optimizer;
            Type mySolver = OPT.Settings.OptimizerSettings.Optimizer_Type[currentOptimizer];
            Problem problem = Activator.CreateInstance(function, AITB.Settings.GeneralSettings.BenchmarkFunctionParamsSelected) as Problem;
         
            Solvers.GenericSolver opt = Activator.CreateInstance(mySolver) as Solvers.GenericSolver;
           
            opt.Displayer = richTextBox;
            opt.Solve(problem);
            
            richTextBox.AppendText("\r\nOptimzation done with " + function.Name + ".\r\n");
            opt.Solution.ComputeFitness(ref problem);
            richTextBox.AppendText("\r\n Solution is: " + opt.Solution.FitnessInfo + "\r\n");
            richTextBox.AppendText("\r\n________________________________________________________________\r\n"); //this is to improve the vizuals for the Bechmark results

            // Example folder name: optimizer description, benchmark group description and function
            // name, then dimensionality, the fitness-based name and the repetition index, joined
            // by double underscores.
            var fileName = AITB.Settings.GeneralSettings.WorkingFolder + "\\" + currentOptimizer.GetDescription() + "_" + AITB.Settings.GeneralSettings.BenchmarkGroup.GetDescription() + "_" +
                           function.Name + "__" + dimensionality + "__" +
                           AITB.Helpers.IOFunctions.CreateFolderName(opt.Solution.Fitness) + "__" + repetition;
            
            Helpers.IOFunctions.RenameDirectory(AITB.Settings.GeneralSettings.WorkingFolder + "\\" + AITB.Helpers.IOFunctions.CreateFolderName(), fileName);
        }
        /// <summary>
        /// Runs the BL process model 50 times with bacterial foraging optimization, renaming each
        /// run's folder to start with " BL__" followed by the fitness name and run index.
        /// </summary>
        private void bLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            for (int i = 0; i < 50; i++)
            {
                Problem myBL = new OPT.Problems.Benchmark_Problems.ChemEng.BL(MyEnums.Optimizers.BacterialForagingOptimization);
                AITB.Helpers.IOFunctions.CreateResultsFolder(AITB.Helpers.IOFunctions.CreateFolderName());
                Solvers.BFO.BacterialForagingOptimization mySolver = new Solvers.BFO.BacterialForagingOptimization() { Displayer = this.richTextBox };
                mySolver.Solve(myBL);
                richTextBox.AppendText("Optimzation done.\r\n");
                mySolver.Solution.ComputeFitness(ref myBL);
                richTextBox.AppendText("\r\n Solution is: " + mySolver.Solution.FitnessInfo + "\r\n");
                richTextBox.AppendText("\r\n________________________________________________________________\r\n"); //this is to improve the vizuals for the Bechmark results

                var fileName = AITB.Settings.GeneralSettings.WorkingFolder + "\\ BL__" +
                               Helpers.IOFunctions.CreateFolderName(mySolver.Solution.Fitness) + "__" + i;
                Helpers.IOFunctions.RenameDirectory(AITB.Settings.GeneralSettings.WorkingFolder + "\\" + Helpers.IOFunctions.CreateFolderName(), fileName);
            }



        }

        /// <summary>
        /// Same 50-run flow as Optimize, but the solver is created before the results folder, and
        /// the final folder name has no optimizer part.
        /// </summary>
        private void chemicalEngineeringBenchmarksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OPT.UI.ChemEngBenchmarks chemBench = new OPT.UI.ChemEngBenchmarks();
         
            if (chemBench.ShowDialog() == DialogResult.OK)
            {
                for (int i = 0; i < 50; i++)
                {
                    var parameters = new object[] { chemBench.OptimizerEnum };
                    Problem problem =
                        Activator.CreateInstance(chemBench.ChemicalProblem, parameters) as
                            Problem;
                    Solvers.GenericSolver opt = Activator.CreateInstance(chemBench.Optimizer) as Solvers.GenericSolver;
                    Helpers.IOFunctions.CreateResultsFolder(AITB.Helpers.IOFunctions.CreateFolderName());
                    opt.Displayer = richTextBox;
                    opt.Solve(problem);
                    richTextBox.AppendText("\r\nOptimzation of problem " + chemBench.ChemicalProblem.Name + "done with " + chemBench.Optimizer.Name + ".\r\n");
                    opt.Solution.ComputeFitness(ref problem);
                    richTextBox.AppendText("\r\n Solution is: " + opt.Solution.FitnessInfo + "\r\n");
                    richTextBox.AppendText("\r\n________________________________________________________________\r\n"); //this is to improve the vizuals for the Bechmark results

                    var fileName = AITB.Settings.GeneralSettings.WorkingFolder + "\\" + chemBench.ChemicalProblem.Name + "__"  + AITB.Helpers.IOFunctions.CreateFolderName(opt.Solution.Fitness) + "__" + i;

                    Helpers.IOFunctions.RenameDirectory(AITB.Settings.GeneralSettings.WorkingFolder + "\\" + AITB.Helpers.IOFunctions.CreateFolderName(), fileName);
                }
            }



        }

        /// <summary>
        /// Trains MLP classifiers with the optimizer chosen in the dialog, either as one of three
        /// stacking schemes or as a plain repeated run.
        /// </summary>
        private void trainMLPToolStripMenuItem_Click(object sender, EventArgs e)
        {
         
            OPT.UI.MLPOptimizer mlpOptimizer = new OPT.UI.MLPOptimizer();

            if (mlpOptimizer.ShowDialog() == DialogResult.OK)
            {
                

                // The number of self-adaptive parameters is looked up for the selected optimizer
                // and stored globally before any run, since the solvers read it from settings.
                OPT.Settings.OptimizerSettings.NoSelfAdaptationParams = OPT.Settings.OptimizerSettings.NoControlParameters[mlpOptimizer.SelectedOptimizer];
                //if we have to stack the ANN classifiers
                if (AITB.Settings.NeuralNetworkSettings.IsStackApplied == true)
                {
                    // Each stacking type is run 100 times, whatever repetition count the dialog
                    // holds; an unknown type runs nothing.
                    switch (AITB.Settings.NeuralNetworkSettings.StackTypeUsed)
                    {
                        case AITB.Solvers.Stack.StackTypes.TypeI:
                            for (int i = 0; i < 100; i++)
                                mlpOptimizer.ResolveStackIProblemWithMLP(richTextBox, mlpOptimizer.OpenedFiles);
                            break;

                        case AITB.Solvers.Stack.StackTypes.TypeII:
                            for (int i = 0; i < 100; i++)
                                mlpOptimizer.ResolveStackIIProblemwithMLP(richTextBox);
                            break;
                        case AITB.Solvers.Stack.StackTypes.TypeIII:
                            for (int i = 0; i < 100; i++)
                                mlpOptimizer.ResolveStackIIIProblemwithMLP(richTextBox, mlpOptimizer.SelectedOptimizer);
                            break;
                        default:
                            break;

                    }
                }
                else //for the other ones
                {


                    // In the plain case, the dialog's repetition count sets the number of runs,
                    // and only the first opened file is loaded as the dataset.
                    for (int i = 0; i < mlpOptimizer.NoRepetitions; i++)
                    {
                        //create dataset for better computational intelligence
                        NNDataset dataset = new NNDataset(mlpOptimizer.OpenedFiles[0]);
                        // minValue and consoleResults are created fresh for each run, so whatever
                        // ResolveProblem writes back through the ref parameters is dropped when
                        // the iteration ends.
                        double minValue = 0;
                        string consoleResults = string.Empty;
                        mlpOptimizer.ResolveProblem(richTextBox, mlpOptimizer.SelectedOptimizer, dataset, ref minValue, ref consoleResults, ProblemType.MLP, null, null, null);
                    }
                   
                }
            }

        }

     

        
    }
}
