/*
 * Exercises the dataset, MLP-training, stacking, network-loading and settings features of the main
 * form through its menus and dialogs, and calls the neural-network and stacking code directly.
 * Most form tests chain helpers: Normalize writes a raw dataset, picks it through the first
 * open-file dialog and runs the normalize item, giving the .norm path, and Train feeds that path
 * to the MLP dialog and collects every .log below Folder. GeneralSettings, NeuralNetworkSettings
 * and OptimizerSettings are static values that the code under test reads, so tests set the ones
 * they rely on first. Numeric tests compare activation derivatives, sensitivities and
 * backpropagation steps with central differences.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AITB.Core;
using AITB.Settings;
using AITB.UI;
using OPT.Settings;
using OPT.UI;
using Xunit;

namespace Tests
{
    public class DatasetAndSettingsTests : AppTest
    {
        /// <summary>Normalizes the raw dataset through Dataset > Normalize and returns the .norm.</summary>
        private string Normalize(Form1 form)
        {
            // ChooseFile sets what the first open-file dialog will return before the menu click
            // opens it. Normalizing is expected to write its result beside the raw file with .norm
            // appended, which is the path returned.
            var raw = WriteRawDataset();
            ChooseFile(form, "openFileDialog1", raw);
            Field<ToolStripMenuItem>(form, "toolStripMenuItem1").PerformClick();
            return raw + ".norm";
        }

        /// <summary>Trains through MLP > Train MLP and returns the .log files written.</summary>
        private string[] Train(Form1 form, string norm, int repetitions)
        {
            // The callback is registered before the menu click that shows the dialog; it picks the
            // file, GWO and the repetition count, typed as text, then presses Train.
            WhenShown<MLPOptimizer>(d =>
            {
                Field<TextBox>(d, "textBoxFiles").Text = norm;
                Field<ComboBox>(d, "comboBoxOptimizer").SelectedItem = MyEnums.Optimizers.GreyWolfOptimizer;
                Field<TextBox>(d, "textBoxRepetitions").Text = repetitions.ToString();
                Field<Button>(d, "buttonTrain").PerformClick();
            });
            Field<ToolStripMenuItem>(form, "trainMLPToolStripMenuItem").PerformClick();
            // The search covers every folder below Folder, so it also finds logs from any earlier
            // training in the same test; callers that use Single() depend on there being just one
            // run.
            return Directory.GetFiles(Folder, "*.log", SearchOption.AllDirectories);
        }

        [Fact]
        public void NormalizeWritesNormAndNsetInTheTargetRange()
        {
            using (var form = new Form1())
            {
                var norm = Normalize(form);
                // Dropping .norm and adding .nset names the settings file, so data.nds.norm gives
                // data.nds.nset.
                Assert.True(File.Exists(Path.ChangeExtension(norm, null) + ".nset"));
                // Splitting on null splits on whitespace. Only lines whose first token starts with
                // a digit and that have more than two tokens count as data rows: 15 rows of 3
                // columns give 45 values, each within [0.001, 0.999] up to 1e-9 of rounding.
                var values = File.ReadAllLines(norm).Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                    .Where(t => t.Length > 0 && char.IsDigit(t[0][0]) && t.Length > 2)
                    .SelectMany(t => t).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                Assert.Equal(15 * 3, values.Length);
                Assert.All(values, v => Assert.InRange(v, 0.001 - 1e-9, 0.999 + 1e-9));
            }
        }

        [Fact]
        public void TrainMlpRunsEachRepetitionInItsOwnFolderWithALog()
        {
            using (var form = new Form1())
            {
                var logs = Train(form, Normalize(form), 2);
                // Two repetitions must leave logs in two different folders, each named from the
                // GWO abbreviation followed by two underscores.
                Assert.Equal(2, logs.Select(Path.GetDirectoryName).Distinct().Count());
                Assert.All(logs, l => Assert.StartsWith("GWO__", Path.GetFileName(Path.GetDirectoryName(l))));
                Assert.Contains("Fitness=", form.richTextBox.Text);
            }
        }

        [Theory]
        [InlineData(AITB.Solvers.Stack.StackTypes.TypeI, "Stack I ")]
        [InlineData(AITB.Solvers.Stack.StackTypes.TypeII, "Stack II ")]
        [InlineData(AITB.Solvers.Stack.StackTypes.TypeIII, "Stack III ")]
        public void TrainMlpStackedRunsWriteTheirCombinedResults(AITB.Solvers.Stack.StackTypes stackType, string folderPrefix)
        {
            // One generation keeps the 100 stacked runs short.
            OptimizerSettings.Generations = 1;
            using (var form = new Form1())
            {
                var norm = Normalize(form);
                var files = norm;
                if (stackType == AITB.Solvers.Stack.StackTypes.TypeI)
                {
                    ChooseFile(form, "openFileDialog1", WriteRawDataset("second.nds"));
                    Field<ToolStripMenuItem>(form, "toolStripMenuItem1").PerformClick();
                    files = norm + ";" + Path.Combine(Folder, "second.nds.norm");
                }
                WhenShown<MLPOptimizer>(d =>
                {
                    Field<TextBox>(d, "textBoxFiles").Text = files;
                    Field<CheckBox>(d, "checkBoxStack").Checked = true;
                    Field<ComboBox>(d, "comboBoxStackType").SelectedItem = stackType;
                    Field<TextBox>(d, "textBoxStackIINumber").Text = "2";
                    Field<ComboBox>(d, "comboBoxStackIIWeights").SelectedItem = AITB.Solvers.Stack.StackTypeIIWeightsDistribution.FitnessProportional;
                    Field<TextBox>(d, "textBoxStackIIINumber").Text = "2";
                    Field<Button>(d, "buttonTrain").PerformClick();
                });
                Field<ToolStripMenuItem>(form, "trainMLPToolStripMenuItem").PerformClick();

                // The trailing space in the prefix keeps "Stack I " from also matching folders
                // that start "Stack II" or "Stack III". Each stack folder holds two subfolders,
                // three for type III, which must also write Combined.nds.norm; the other types
                // must write a Results.log with no NaN in it.
                var stacks = Directory.GetDirectories(Folder, folderPrefix + "*");
                Assert.Equal(100, stacks.Length);
                foreach (var stack in stacks)
                {
                    Assert.Equal(stackType == AITB.Solvers.Stack.StackTypes.TypeIII ? 3 : 2, Directory.GetDirectories(stack).Length);
                    if (stackType == AITB.Solvers.Stack.StackTypes.TypeIII)
                        Assert.True(File.Exists(Path.Combine(stack, "Combined.nds.norm")));
                    else
                        Assert.DoesNotContain("NaN", File.ReadAllText(Path.Combine(stack, "Results.log")));
                }
            }
        }

        [Fact]
        public void StackStatisticsMeasureTheWeightedCombinationAgainstTheTargets()
        {
            // Two networks with one output: network 1 gives 0, network 2 gives 2, weighted 0.5
            // each, so the stack gives 1 where the targets are 1, 2 (training) and 3 (testing).
            NeuralNetworkSettings.StackIIWeights = new AITB.Solvers.Stack.StackTypeIIWeightsSettings(new[] { 0.5, 0.5 });
            double mse = 0, fitness = 0;
            // The outputs have one row per sample and one column per network: the single-row array
            // pairs with the testing target, the two-row one with the training targets. The stack
            // gives 0.5·0 + 0.5·2 = 1 everywhere, so squared errors are 0 and 1 in training (MSE
            // 0.5) and 4 in testing (MSE 4); mse averages all three, (0 + 1 + 4) / 3 = 5/3, while
            // fitness inverts the sum of the two MSEs plus NormConstant.
            AITB.Solvers.Stack.StackResolve.DetermineStatistics(new double[,] { { 0, 2 } }, new double[,] { { 0, 2 }, { 0, 2 } },
                new double[,] { { 1 }, { 2 } }, new double[,] { { 3 } }, ref mse, ref fitness);
            Assert.Equal(5.0 / 3, mse, 10);
            Assert.Equal(1 / (0.5 + 4 + GeneralSettings.NormConstant), fitness, 10);
        }

        [Fact]
        public void MseProportionalWeightsFavourTheSmallerMse()
        {
            NeuralNetworkSettings.StackIIWeightsDistribution = AITB.Solvers.Stack.StackTypeIIWeightsDistribution.MseProportional;
            // The expected weights match inverse-MSE weighting: 1/0.001 = 1000 and 1/0.003 ≈ 333.3
            // normalize to 0.75 and 0.25, giving the smaller MSE three times the weight.
            AITB.Solvers.Stack.StackResolve.SetWeights(new[] { 1.0, 1.0 }, new[] { 0.001, 0.003 });
            Assert.Equal(0.75, NeuralNetworkSettings.StackIIWeights.Get(0), 10);
            Assert.Equal(0.25, NeuralNetworkSettings.StackIIWeights.Get(1), 10);
        }

        [Fact]
        public void StackIiiWithNoNetworksIsRefusedAndTheDialogStaysOpen()
        {
            using (var form = new Form1())
            {
                bool messageShown = false;
                WhenShown<MLPOptimizer>(d =>
                {
                    Field<TextBox>(d, "textBoxFiles").Text = Path.Combine(Folder, "data.nds.norm");
                    Field<CheckBox>(d, "checkBoxStack").Checked = true;
                    Field<ComboBox>(d, "comboBoxStackType").SelectedItem = AITB.Solvers.Stack.StackTypes.TypeIII;
                    Field<TextBox>(d, "textBoxStackIIINumber").Text = "0";
                    var shown = CloseNextMessageBox();
                    Field<Button>(d, "buttonTrain").PerformClick();
                    messageShown = shown();
                    Assert.True(d.Visible);
                    d.Close();
                });
                Field<ToolStripMenuItem>(form, "trainMLPToolStripMenuItem").PerformClick();
                Assert.True(messageShown);
                Assert.Empty(Directory.GetDirectories(Folder));
            }
        }

        [Fact]
        public void LoadNetworkTakesTheLogsLayerLimitsAndEnablesSensitivity()
        {
            using (var form = new Form1())
            {
                var norm = Normalize(form);
                var log = Train(form, norm, 1).Single();
                var sensitivity = Field<ToolStripMenuItem>(form, "sensitivityAnalysisToolStripMenuItem");
                sensitivity.PerformClick();
                // Clicking sensitivity analysis before any network is loaded must leave it
                // disabled.
                Assert.False(sensitivity.Enabled);

                // MaxNeuronsH1 is preset to 20 so that loading the trained log is seen to
                // overwrite it with the trained value 4 and to enable the analysis.
                GeneralSettings.MaxNeuronsH1 = 20;
                ChooseFile(form, "openFileDialog3", log);
                Field<ToolStripMenuItem>(form, "loadNetworkToolStripMenuItem").PerformClick();
                Assert.Equal(4, GeneralSettings.MaxNeuronsH1);
                Assert.True(sensitivity.Enabled);

                ChooseFile(form, "openFileDialog2", norm);
                sensitivity.PerformClick();
                // Run against the .norm file, the analysis must print exactly two lines after its
                // heading.
                var table = form.richTextBox.Text.Split(new[] { "Sensitivity analysis performed" }, StringSplitOptions.None)[1]
                    .Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(2, table.Length);
            }
        }

        [Theory]
        [InlineData(0)]
        [InlineData(3)]
        public void LogRoundTripGivesTheTrainedGenomeAndSensitivityMatchesTheNetwork(int maxNeuronsH2)
        {
            // MaxNeuronsH2 is set before training so the logged network carries 0 or 3; both
            // limits are then raised to 20 so the load is seen to restore that value.
            GeneralSettings.MaxNeuronsH2 = maxNeuronsH2;
            using (var form = new Form1())
            {
                var norm = Normalize(form);
                var log = Train(form, norm, 1).Single();
                int inputs = 0, outputs = 0;
                GeneralSettings.MaxNeuronsH1 = GeneralSettings.MaxNeuronsH2 = 20;
                // The genome is returned, and the input and output counts come back through the
                // ref arguments: 2 and 1 for the test dataset.
                var entity = AITB.Helpers.IOFunctions.LoadEntityFromLogFile(log, ref inputs, ref outputs);
                Assert.Equal(maxNeuronsH2, GeneralSettings.MaxNeuronsH2);
                Assert.Equal(2, inputs);
                Assert.Equal(1, outputs);

                var network = new AITB.Problems.NeuralNetwork(new Chromosome(entity.Data));
                var x = new[] { 0.3, 0.6 };
                // CalculateSensitivity(i, x)[0] must match the central difference (f(x + h·e_i) -
                // f(x - h·e_i)) / 2h of the first output, with h = 1e-6 at x = (0.3, 0.6), to 4
                // decimals.
                for (int i = 0; i < 2; i++)
                {
                    var up = (double[])x.Clone(); up[i] += 1e-6;
                    var down = (double[])x.Clone(); down[i] -= 1e-6;
                    var numeric = (network.ForwardPropagation(up)[0] - network.ForwardPropagation(down)[0]) / 2e-6;
                    Assert.Equal(numeric, network.CalculateSensitivity(i, x)[0], 4);
                }
            }
        }

        [Theory]
        [InlineData(0)]
        [InlineData(3)]
        public void BackpropagationMovesEachWeightAgainstTheErrorGradient(int maxNeuronsH2)
        {
            // One Backpropagation step with rate 1e-3 must change each weight by -1e-3 times the
            // derivative of E = ½Σ(y - o)² over the training rows, the error function below.
            GeneralSettings.MaxNeuronsH2 = maxNeuronsH2;
            using (var form = new Form1())
            {
                var norm = Normalize(form);
                int inputs = 0, outputs = 0;
                var data = AITB.Helpers.IOFunctions.LoadEntityFromLogFile(Train(form, norm, 1).Single(), ref inputs, ref outputs).Data;
                // Three first-layer neurons against two inputs, and two in the second layer.
                data[0] = maxNeuronsH2 == 0 ? 1 : 2;
                data[1] = 3;
                data[2] = maxNeuronsH2 == 0 ? 0 : 2;
                var dataset = new NNDataset(norm);
                Func<AITB.Problems.NeuralNetwork, double> error = n => Enumerable.Range(0, dataset.xTrainingData.Length)
                    .Sum(i => 0.5 * Math.Pow(dataset.yTrainingData[i][0] - n.ForwardPropagation(dataset.xTrainingData[i])[0], 2));
                var network = new AITB.Problems.NeuralNetwork(data);
                var before = (double[])network.Weights.Clone();
                network.Backpropagation(dataset, 1e-3);
                for (int k = 0; k < before.Length; k++)
                {
                    // Each probe is built from the same data as the trained network, so it starts
                    // from the weights saved in before; it is moved to w + 1e-6, then to w - 1e-6,
                    // for a central difference.
                    var probe = new AITB.Problems.NeuralNetwork(data);
                    probe.Weights[k] += 1e-6;
                    var up = error(probe);
                    probe.Weights[k] -= 2e-6;
                    var gradient = (up - error(probe)) / 2e-6;
                    // Dividing the weight change by the rate gives the step per unit rate,
                    // compared to -gradient to 4 decimals.
                    Assert.Equal(-gradient, (network.Weights[k] - before[k]) / 1e-3, 4);
                }
            }
        }

        [Fact]
        public void SoftExponentialWithNegativeSteepnessDividesTheLogarithmBySteepness()
        {
            // Input and output counts are static settings read when the network is built, so they
            // are set first; the genome is {1, 1} followed by 40 zeros.
            NeuralNetworkSettings.NoInputs = NeuralNetworkSettings.NoOutputs = 1;
            var network = new AITB.Problems.NeuralNetwork(new double[] { 1, 1 }.Concat(new double[40]).ToArray());
            network.ActivationFunctionsList[0] = 10;
            network.Steepness[0] = -0.5;
            // Function 10 with steepness α = -0.5 at x = 1: 1 - α(x + α) = 1 + 0.5·0.5 = 1.25, and
            // -ln(1.25)/α = ln(1.25)/0.5. The derivative is then checked against a central
            // difference with h = 1e-6, to 6 decimals.
            Assert.Equal(Math.Log(1.25) / 0.5, network.GetBiasedActivation(1, 0), 12);
            var numeric = (network.GetBiasedActivation(1 + 1e-6, 0) - network.GetBiasedActivation(1 - 1e-6, 0)) / 2e-6;
            Assert.Equal(numeric, network.GetDerivatedBiasedActivation(1, 0), 6);
        }

        [Fact]
        public void FormulaTextGivesEachNeuronOneInvariantExpression()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma, so the expected '.' separators show the
            // formatting ignores the thread culture; finally restores the culture for later code
            // on this thread.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // The strings are Python expressions: function 1 is the logistic with steepness
                // 0.5, function 10 prints the negative steepness after a minus sign as --0.5, and
                // function 12 is a leaky linear unit with slope 0.01 below 0.
                Assert.Equal("(1.0 / (1.0 + math.exp(-0.5*(x))))", AITB.Problems.NeuralNetworks.CommonFunctions.ActivationFunctionString(1, 0.5, "x"));
                Assert.Equal("(-math.log(1 --0.5 * (x+-0.5)) /-0.5)", AITB.Problems.NeuralNetworks.CommonFunctions.ActivationFunctionString(10, -0.5, "x"));
                Assert.Equal("(0.01*(x) if (x)<0 else (x))", AITB.Problems.NeuralNetworks.CommonFunctions.ActivationFunctionString(12, 0, "x"));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void UpdateSettingsSavesTheResultsFolderAndKeepsTheDialogOpenOnABadNumber()
        {
            var target = Path.Combine(Folder, "results");
            using (var form = new Form1())
            {
                WhenShown<UpdateSettings>(d =>
                {
                    // A non-numeric generation count makes the Update click throw FormatException
                    // out of PerformClick, and the dialog must stay open; valid values then save
                    // the working folder, the generations and the population size.
                    Field<TextBox>(d, "textBoxGen").Text = "x";
                    Assert.Throws<FormatException>(() => Field<Button>(d, "buttonUpdate").PerformClick());
                    Assert.True(d.Visible);
                    Field<TextBox>(d, "textBoxGen").Text = "7";
                    Field<TextBox>(d, "textBoxPopSz").Text = "9";
                    Field<TextBox>(d, "textBoxLocation").Text = target;
                    Field<Button>(d, "buttonUpdate").PerformClick();
                });
                Field<ToolStripMenuItem>(form, "changeSetingsToolStripMenuItem").PerformClick();
                Assert.Equal(target, GeneralSettings.WorkingFolder);
                Assert.Equal(7, OptimizerSettings.Generations);
                Assert.Equal(9, OptimizerSettings.PopSize);
                Assert.Contains("GeneralSettings updated.", form.richTextBox.Text);
            }
        }

        [Fact]
        public void StopTrainingEndsTheRunningSolverAndExitCloses()
        {
            // 100000 generations with no evaluation limit would not end soon on their own, so the
            // run has to end through Stop Training.
            OptimizerSettings.Generations = 100000;
            OptimizerSettings.MaximFes = int.MaxValue;
            using (var form = new Form1())
            {
                var stop = Field<ToolStripMenuItem>(form, "toolStripMenuItem3");
                // The solver's DoEvents lets the timer click Stop Training during the run.
                var timer = new Timer() { Interval = 200 };
                // The timer stops itself before clicking, so Stop Training is clicked once; a
                // WinForms Timer ticks on the UI thread only while messages are processed.
                timer.Tick += (s, e) => { timer.Stop(); stop.PerformClick(); };
                timer.Start();
                Field<ToolStripMenuItem>(form, "generalizedSchwefelToolStripMenuItem").PerformClick();
                // The stop flag stays set after the run, and the run still prints its completion
                // message.
                Assert.True(GeneralSettings.StopTraining);
                Assert.Contains("Generalized Schwefel optimization done.", form.richTextBox.Text);

                // The form is shown before Exit so the check covers closing a visible form; either
                // disposal or hiding passes.
                form.Show();
                Field<ToolStripMenuItem>(form, "exitToolStripMenuItem").PerformClick();
                Assert.True(form.IsDisposed || !form.Visible);
            }
        }
    }
}
