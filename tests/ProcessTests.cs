/*
 * Drives the main window and the chemical-engineering dialog through menu items and combo boxes as
 * a user would, then checks the result folders and text each run leaves behind. Choose sets the
 * dialog's problem and optimizer and presses its button; WhenShown queues that action before the
 * menu click that opens the dialog, and it runs from inside the dialog's own message loop. The
 * last two tests skip the main window to score known points and to solve every listed problem
 * once.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AITB.Core;
using AITB.UI;
using OPT.UI;
using Xunit;

namespace Tests
{
    public class ProcessTests : AppTest
    {
        /// <summary>
        /// Reads the dialog's private controls by name through reflection; pressing button1 is the
        /// step the closed-without-confirming test leaves out.
        /// </summary>
        private static void Choose(ChemEngBenchmarks dialog, MyEnums.ChemicalEngineeringProblems problem, MyEnums.Optimizers optimizer)
        {
            Field<ComboBox>(dialog, "comboBox1").SelectedItem = problem;
            Field<ComboBox>(dialog, "comboBox2").SelectedItem = optimizer;
            Field<Button>(dialog, "button1").PerformClick();
        }

        [Fact]
        public void ChemicalEngineeringBenchmarksSolvesTheChosenProblemFiftyTimes()
        {
            using (var form = new Form1())
            {
                // Queued before the click, because the dialog's message loop runs inside
                // PerformClick and the action has to happen there.
                WhenShown<ChemEngBenchmarks>(d => Choose(d, MyEnums.ChemicalEngineeringProblems.CSTR_SequenceDesign_V2, MyEnums.Optimizers.DragonflyAlgorithm));
                Field<ToolStripMenuItem>(form, "chemicalEngineeringBenchmarksToolStripMenuItem").PerformClick();
                // Each of the 50 runs leaves a folder whose name starts with the problem name and
                // "__".
                Assert.Equal(50, Directory.GetDirectories(Folder, "CSTR_SequenceDesign_V2__*").Length);
                // The expected text spells DragonFlyAlgorithm as written here, not as the enum
                // member.
                Assert.Contains("done with DragonFlyAlgorithm.", form.richTextBox.Text);
            }
        }

        [Fact]
        public void OptimizeNamesTheFoldersWithProblemAndOptimizer()
        {
            // VCS takes up to 10 best viruses (its last control gene), so the population holds 10.
            OPT.Settings.OptimizerSettings.PopSize = 10;
            using (var form = new Form1())
            {
                WhenShown<ChemEngBenchmarks>(d => Choose(d, MyEnums.ChemicalEngineeringProblems.Adsorption_chemosphere, MyEnums.Optimizers.VirusColonySearch));
                Field<ToolStripMenuItem>(form, "optimizeToolStripMenuItem").PerformClick();
                Assert.Equal(50, Directory.GetDirectories(Folder, "Adsorption_Chemosphere__VirusColonySearch__*").Length);
            }
        }

        [Fact]
        public void OptimizeClosedWithoutConfirmingShowsItsMessageAndRunsNothing()
        {
            using (var form = new Form1())
            {
                // Queued before the click; shown() turns true only after a message box appeared
                // and was closed.
                var shown = CloseNextMessageBox();
                WhenShown<ChemEngBenchmarks>(d => d.Close());
                Field<ToolStripMenuItem>(form, "optimizeToolStripMenuItem").PerformClick();
                Assert.True(shown());
                // Closing the dialog without pressing button1 must create no results folder.
                Assert.Empty(Directory.GetDirectories(Folder));
            }
        }

        [Fact]
        public void BlRunsFiftyTimes()
        {
            using (var form = new Form1())
            {
                Field<ToolStripMenuItem>(form, "bLToolStripMenuItem").PerformClick();
                // The folder pattern begins with a space, as the expected folder names do.
                Assert.Equal(50, Directory.GetDirectories(Folder, " BL__*").Length);
                // One "Solution is:" line per run is expected in the main window's text.
                Assert.Equal(50, form.richTextBox.Text.Split('\n').Count(l => l.Contains("Solution is:")));
            }
        }

        [Fact]
        public void ChemicalProblemsScoreKnownPointsByTheirDefinitions()
        {
            const MyEnums.Optimizers gwo = MyEnums.Optimizers.GreyWolfOptimizer;
            // The reactor network's optimum gives x4 = 0.38881 within every limit.
            var reactor = new AITB.Problems.ChemEng.ReactorNetworkDesign(gwo);
            // Checked to 4 decimal places.
            Assert.Equal(0.38881, reactor.FitnessFunction(new Chromosome(new[] { 3.036504, 5.096052 })), 4);
            // At the optimum the fitness text is expected to report nothing about x1.
            Assert.DoesNotContain("x1=", reactor.FitnessInfo);
            // x3 just under its lower limit lowers the result too.
            Assert.True(reactor.FitnessFunction(new Chromosome(new[] { 0.001, 15.74 })) < 0.38881);
            // Cost x1^0.6 + x2^0.6 - 6 x1 - 4 x3 + 3 x4 at x4 = 1 alone is 3, negated.
            var twoStage = new OPT.Problems.Benchmark_Problems.ChemEng.DesignTwoStageProcess(gwo);
            Assert.Equal(-3, twoStage.FitnessFunction(new Chromosome(new[] { 0.0, 0, 1 })), 12);
            // Haverly's optimum (cost -400) outranks a feasible point that costs 100.
            var pooling = new AITB.Problems.ChemEng.Pooling(gwo);
            Assert.True(pooling.FitnessFunction(new Chromosome(new[] { 0.0, 100, 0, 0, 100 }))
                        > pooling.FitnessFunction(new Chromosome(new[] { 0.0, 100, 0, 0, 0 })));
            // With no flow into the pool its quality is undefined, which breaks the quality bound.
            pooling.FitnessFunction(new Chromosome(new double[5]));
            Assert.Contains("Lx10", pooling.FitnessInfo);
        }

        [Fact]
        public void EveryListedProblemRunsWithItsOptimizer()
        {
            foreach (MyEnums.ChemicalEngineeringProblems problem in System.Enum.GetValues(typeof(MyEnums.ChemicalEngineeringProblems)))
            {
                // This one problem is left out of the sweep.
                if (problem == MyEnums.ChemicalEngineeringProblems.IsothermalContinuousStirredReactor)
                    continue;
                using (var dialog = new ChemEngBenchmarks())
                {
                    dialog.Show();
                    Field<ComboBox>(dialog, "comboBox1").SelectedItem = problem;
                    Field<ComboBox>(dialog, "comboBox2").SelectedItem = MyEnums.Optimizers.GreyWolfOptimizer;
                    // The problem type chosen in the dialog is created with the dialog's optimizer
                    // value as its only constructor argument.
                    var instance = (Problem)System.Activator.CreateInstance(dialog.ChemicalProblem, new object[] { dialog.OptimizerEnum });
                    AITB.Helpers.IOFunctions.CreateResultsFolder(AITB.Helpers.IOFunctions.CreateFolderName());
                    // The solver type from the dialog is created with its parameterless
                    // constructor, and its output goes to a RichTextBox.
                    var solver = (AITB.Solvers.GenericSolver)System.Activator.CreateInstance(dialog.Optimizer);
                    solver.Displayer = new RichTextBox();
                    solver.Solve(instance);
                    Assert.NotNull(solver.Solution);
                }
            }
        }
    }
}
