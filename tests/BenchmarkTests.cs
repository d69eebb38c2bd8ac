/*
 * Drives the benchmark features of the main form and its CEC dialog by clicking their controls,
 * then checks the text the form prints and the run folders left under Folder; other tests call
 * benchmark fitness functions and solvers directly. Dialog tests register a WhenShown callback
 * before the menu click that opens the dialog, and the callback fills in and submits it.
 * OptimizerSettings values are static, so tests set the generations, population and evaluation
 * limits the solver runs will read, and create a results folder before solving. For the
 * non-shifted benchmarks checked here, fitness is 1 / (objective + 1e-9), so a lower objective
 * scores higher.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AITB.Core;
using AITB.Problems.Benchmark_Problems;
using AITB.Problems.Benchmark_Problems.CEC;
using AITB.Settings;
using AITB.UI;
using OPT.Solvers.Plants;
using OPT.UI;
using Xunit;

namespace Tests
{
    public class BenchmarkTests : AppTest
    {
        /// <summary>
        /// Each menu item runs one benchmark and prints a completion message. The test finds the
        /// first output line containing that message and requires the next line to hold non-blank
        /// text, the printed result. Trimming copes with any stray '\r' left by splitting on '\n'.
        /// A message on the very last line would make lines[done + 1] throw and fail the test.
        /// </summary>
        [Theory]
        [InlineData("sphereToolStripMenuItem", "Optimzation done.")]
        [InlineData("swefelToolStripMenuItem", "Schwefel optimization done.")]
        [InlineData("generalizedSchwefelToolStripMenuItem", "Generalized Schwefel optimization done.")]
        public void BenchmarkMenuRunsOnceAndPrintsTheResult(string menuItem, string message)
        {
            using (var form = new Form1())
            {
                Field<ToolStripMenuItem>(form, menuItem).PerformClick();
                var lines = form.richTextBox.Text.Split('\n');
                var done = System.Array.FindIndex(lines, l => l.Contains(message));
                Assert.True(done >= 0);
                Assert.NotEmpty(lines[done + 1].Trim());
            }
        }

        /// <summary>
        /// Checks the radio button for the other benchmark group first and the chosen one last, so
        /// when both share a group the chosen one always changes state and its change handler runs,
        /// even if it started checked. function is a zero-based combo index, and the optimizer is
        /// selected by its enum value.
        /// </summary>
        private static void ChooseCec(CECBenchmark dialog, bool cec2013, int function, string dimension, MyEnums.Optimizers optimizer)
        {
            Field<RadioButton>(dialog, cec2013 ? "radioButton4" : "radioButton1").Checked = true;
            Field<RadioButton>(dialog, cec2013 ? "radioButton1" : "radioButton4").Checked = true;
            Field<ComboBox>(dialog, "comboBox1").SelectedIndex = function;
            Field<TextBox>(dialog, "textBox1").Text = dimension;
            Field<ComboBox>(dialog, "comboBox2").SelectedItem = optimizer;
        }

        [Fact]
        public void CecRunSolvesTheChosenFunctionFiftyTimesWithTheChosenOptimizer()
        {
            using (var form = new Form1())
            {
                // Function 12 (Rastring2) and DS: neither reached a run before.
                WhenShown<CECBenchmark>(d =>
                {
                    // Zero-based index 11 is function 12, and the dimension goes in as text, here
                    // 10.
                    ChooseCec(d, true, 11, "10", MyEnums.Optimizers.DifferentialSearch);
                    Field<Button>(d, "button1").PerformClick();
                });
                Field<ToolStripMenuItem>(form, "cECToolStripMenuItem").PerformClick();
                // Each of the 50 runs leaves one folder named from the optimizer abbreviation, the
                // benchmark group, the function name and the dimension, with a suffix after the
                // final double underscore that the wildcard absorbs.
                Assert.Equal(50, Directory.GetDirectories(Folder, "DS_CEC2013_RastringFunction__10__*").Length);
                Assert.Contains("Optimzation done with RastringFunction.", form.richTextBox.Text);
            }
        }

        /// <summary>
        /// Dimensions "5" and "" must both be refused: the Run click raises a message box, the
        /// dialog stays open and no run folder appears. Before that, every optimizer the dialog
        /// offers must have an entry in Optimizer_Type, the map SphereRuns below uses to build a
        /// solver by type.
        /// </summary>
        [Theory]
        [InlineData("5")]
        [InlineData("")]
        public void CecRefusedDimensionEndsAtTheMessage(string dimension)
        {
            using (var form = new Form1())
            {
                bool messageShown = false;
                WhenShown<CECBenchmark>(d =>
                {
                    Assert.All(Field<ComboBox>(d, "comboBox2").Items.Cast<MyEnums.Optimizers>(),
                        o => Assert.Contains(o, OPT.Settings.OptimizerSettings.Optimizer_Type.Keys));
                    ChooseCec(d, true, 0, dimension, MyEnums.Optimizers.BacterialForagingOptimization);
                    // The watcher is set up before the click and read after it, since a modal
                    // message box would otherwise hold the click open; shown() reports whether a
                    // box appeared.
                    var shown = CloseNextMessageBox();
                    Field<Button>(d, "button1").PerformClick();
                    messageShown = shown();
                    Assert.True(d.Visible);
                    // The refused dialog stays open, so the test closes it to let the menu click
                    // that opened it return.
                    d.Close();
                });
                Field<ToolStripMenuItem>(form, "cECToolStripMenuItem").PerformClick();
                Assert.True(messageShown);
                Assert.Empty(Directory.GetDirectories(Folder));
            }
        }

        [Fact]
        public void CecRunForAllRunsEveryFilteredFunctionAtThreeDimensions()
        {
            // One generation of two individuals keeps the many runs short.
            OPT.Settings.OptimizerSettings.Generations = 1;
            OPT.Settings.OptimizerSettings.PopSize = 2;
            using (var form = new Form1())
            {
                WhenShown<CECBenchmark>(d =>
                {
                    // The typed dimension of 2 is not among those checked: the run-for-all button
                    // is expected to give 50 folders per kept function at each of 30, 50 and 100.
                    ChooseCec(d, false, 10, "2", MyEnums.Optimizers.GreyWolfOptimizer);
                    // Separability code 6 keeps ChungReynolds and Schwefel; rotated and shifted
                    // codes 1 keep only the non-shifted group.
                    Field<ComboBox>(d, "cbSeparability").SelectedIndex = 6;
                    Field<Button>(d, "btDOE").PerformClick();
                });
                Field<ToolStripMenuItem>(form, "cECToolStripMenuItem").PerformClick();
                foreach (var dimension in new[] { 30, 50, 100 })
                {
                    // Runs outside CEC2013 name their folders with Standard in that place, and the
                    // filter must keep both ChungReynolds and Schwefel.
                    Assert.Equal(50, Directory.GetDirectories(Folder, "GWO_Standard_ChungReynoldsFunction__" + dimension + "__*").Length);
                    Assert.Equal(50, Directory.GetDirectories(Folder, "GWO_Standard_SchwefelFunction__" + dimension + "__*").Length);
                }
            }
        }

        /// <summary>
        /// Solve writes into the results folder named by CreateFolderName, so that folder is
        /// created first. The solution found on 2-D Mishra 7 must keep every coordinate inside
        /// [-10, 10].
        /// </summary>
        [Fact]
        public void MishraBoundsAreFiniteSoSamplingEnds()
        {
            AITB.Helpers.IOFunctions.CreateResultsFolder(AITB.Helpers.IOFunctions.CreateFolderName());
            var solver = new OPT.Solvers.GWO.GreyWolfOptimizer() { Displayer = new RichTextBox() };
            solver.Solve(new NonShiftedAndRotatedBenchmarks.Mishra7Function(2, MyEnums.Optimizers.GreyWolfOptimizer));
            Assert.All(solver.Solution.Data, x => Assert.InRange(x, -10, 10));
        }

        /// <summary>
        /// With CEC2013 selected, GetM(1, 2) must give 40 values: Skip(36) matching exactly four
        /// values shows the length, which is ten 2x2 matrices for dimension 2, the first and the
        /// last both the identity.
        /// </summary>
        [Fact]
        public void GetMReadsEachMatrixFromItsOwnLine()
        {
            GeneralSettings.BenchmarkGroup = MyEnums.BeenchmarkProblemTypes.CEC2013;
            var m = CECGlobal.GetM(1, 2);
            Assert.Equal(new double[] { 1, 0, 0, 1 }, m.Take(4));
            Assert.Equal(new double[] { 1, 0, 0, 1 }, m.Skip(36));
        }

        /// <summary>
        /// Only positive entries are raised: the last of three entries gets exponent 1 + 0.5 · (2 /
        /// 2) · sqrt(4) = 2, so 4 becomes 16, while -2 and 0 pass through unchanged.
        /// </summary>
        [Fact]
        public void AsyfuncKeepsNonPositiveEntries()
        {
            var z = CECGlobal.asyfunc(new[] { -2.0, 0.0, 4.0 }, 3, 0.5);
            Assert.Equal(new[] { -2.0, 0.0, 16.0 }, z);
        }

        /// <summary>
        /// Two calls on the same point must agree, so the fitness may not depend on state left
        /// behind by an earlier evaluation.
        /// </summary>
        [Fact]
        public void PowellSingular2GivesTheSameValueTwice()
        {
            var problem = new NonShiftedAndRotatedBenchmarks.PowellSingular2Function(5, MyEnums.Optimizers.GreyWolfOptimizer);
            var point = new Chromosome(new[] { 1.0, 2, 3, 4, 5 });
            Assert.Equal(problem.FitnessFunction(point), problem.FitnessFunction(point));
        }

        /// <summary>
        /// Wraps the coordinates in a Chromosome and returns its fitness.
        /// </summary>
        private static double Fitness(Problem problem, params double[] point)
        {
            return problem.FitnessFunction(new Chromosome(point));
        }

        [Fact]
        public void NonShiftedFunctionsMatchTheirDefinitions()
        {
            const MyEnums.Optimizers gwo = MyEnums.Optimizers.GreyWolfOptimizer;
            // Worked values: Dixon and Price at (0, 1) is (0 - 1)² + 2(2·1² - 0)² = 9; Schwefel
            // 1.2 at (1, 2) sums the squared prefix sums 1² + 3² = 10; Zakharov at (1, 1) is 2 +
            // 1.5² + 1.5⁴ = 9.3125, where 1.5 = 0.5·1·1 + 0.5·2·1. Each is compared to 12
            // decimals.
            Assert.Equal(1 / (9 + 1e-9), Fitness(new NonShiftedAndRotatedBenchmarks.DixonAndPriceFunction(2, gwo), 0, 1), 12);
            var eggHolder = -47 * Math.Sin(Math.Sqrt(47.5)) - Math.Sin(Math.Sqrt(46));
            Assert.Equal(1 / (eggHolder + 1e-9), Fitness(new NonShiftedAndRotatedBenchmarks.EggHolderFunction(2, gwo), 1, 0), 12);
            var pathological = 0.5 + (Math.Pow(Math.Sin(10), 2) - 0.5) / 1.001;
            Assert.Equal(1 / (pathological + 1e-9), Fitness(new NonShiftedAndRotatedBenchmarks.PathologicalFunction(2, gwo), 1, 0), 12);
            Assert.Equal(1 / (19.062151039784414 + 1e-9), Fitness(new NonShiftedAndRotatedBenchmarks.PinterFunction(4, gwo), 0.3, -0.2, 0.4, 0.1), 12);
            Assert.Equal(1 / (10 + 1e-9), Fitness(new NonShiftedAndRotatedBenchmarks.Schwefel12Function(2, gwo), 1, 2), 12);
            Assert.Equal(1 / (6 + 1e-9), Fitness(new NonShiftedAndRotatedBenchmarks.Schwefel24Function(2, gwo), 2, 1), 12);
            Assert.Equal(1 / (3 + 1e-9), Fitness(new NonShiftedAndRotatedBenchmarks.Schwefel220Function(2, gwo), 1, -2), 12);
            Assert.Equal(1 / (9.3125 + 1e-9), Fitness(new NonShiftedAndRotatedBenchmarks.ZakharovFunction(2, gwo), 1, 1), 12);
            // The CEC 2013 Weierstrass function is 0 at its optimum, the origin on the shipped data.
            var args = CECGlobal.GetParametersForCEC2013(9, 10, (int)gwo);
            var weierstrass = new CEC2013Functions.WeierstrassFunction(10, (double[])args[1], (double[])args[2], (int)args[3], gwo);
            // Inverting the fitness gives back the objective plus 1e-9, which must lie within 1e-9
            // of 0 at the origin.
            Assert.InRange(1 / weierstrass.FitnessFunction(new Chromosome(new double[10])), -1e-9, 1e-9);
        }

        [Fact]
        public void LowerObjectivesScoreHigherWhereTheObjectiveCrossesZero()
        {
            // A plain 1 / (objective + 1e-9) would rank a negative objective below a positive one,
            // so each pair requires the ranking to follow the objective across zero.
            // Styblinski-Tang is negative near -2.903534 and 0 at 0; Easom is -1 at (π, π) and
            // about 0 at (π/2, π), where cos(π/2) vanishes.
            const MyEnums.Optimizers gwo = MyEnums.Optimizers.GreyWolfOptimizer;
            // Each pair is (a point with the lower objective, a point with a higher one near 0).
            var styblinskiTang = new NonShiftedAndRotatedBenchmarks.StyblinskiTangFunction(1, gwo);
            Assert.True(Fitness(styblinskiTang, -2.903534) > Fitness(styblinskiTang, 0));
            var shubert3 = new NonShiftedAndRotatedBenchmarks.Shubert3Function(1, gwo);
            Assert.True(Fitness(shubert3, -1) > Fitness(shubert3, 0.5));
            var easom = new AITB.Problems.EasomNDimensional(2, gwo);
            Assert.True(Fitness(easom, Math.PI, Math.PI) > Fitness(easom, Math.PI / 2, Math.PI));
            // Griewank is 0 only at the origin, not wherever the cosine product is 1.
            var griewank = new AITB.Problems.Griewank(2, gwo);
            // At (2π, 0) the cosine product is 1, leaving (2π)²/4000 ≈ 0.0099, so the origin must
            // still score higher.
            Assert.True(Fitness(griewank, 0, 0) > Fitness(griewank, 2 * Math.PI, 0));
        }

        [Fact]
        public void CompositionFunctionScoresItsOptimumBest()
        {
            // On the shipped zero-shift data the origin is the optimum of every component.
            var args = CECGlobal.GetParametersForCEC2013(21, 10, (int)MyEnums.Optimizers.GreyWolfOptimizer);
            var cf01 = new CEC2013Functions.CF01(10, (double[])args[1], (double[])args[2], (int)args[3], MyEnums.Optimizers.GreyWolfOptimizer);
            var origin = cf01.FitnessFunction(new Chromosome(new double[10]));
            // Fitness is higher for better points here, so the origin must beat both the all-ones
            // point and the all -50 point.
            Assert.True(origin > cf01.FitnessFunction(new Chromosome(Enumerable.Repeat(1.0, 10).ToArray())));
            Assert.True(origin > cf01.FitnessFunction(new Chromosome(Enumerable.Repeat(-50.0, 10).ToArray())));
        }

        [Fact]
        public void DifferentialEvolutionReportsTheBestOfItsFinalPopulation()
        {
            OPT.Settings.OptimizerSettings.Generations = 30;
            OPT.Settings.OptimizerSettings.PopSize = 20;
            // int.MaxValue for MaximFes leaves 30 generations of 20 individuals as the limit on
            // each run.
            OPT.Settings.OptimizerSettings.MaximFes = int.MaxValue;
            AITB.Helpers.IOFunctions.CreateResultsFolder(AITB.Helpers.IOFunctions.CreateFolderName());
            // Selection moves the best vector in most runs, not in all: three runs catch it.
            for (int run = 0; run < 3; run++)
            {
                var solver = new AITB.Solvers.DE.DifferentialEvolution() { Displayer = new RichTextBox() };
                solver.Solve(new AITB.Problems.GeneralizedSchwefel(2, MyEnums.Optimizers.BacterialForagingOptimization));
                // The reported solution's fitness must equal the highest fitness left in the final
                // population, in each of the three runs.
                Assert.Equal(solver.Population.Max(p => p.Fitness), solver.Solution.Fitness);
            }
        }

        /// <summary>
        /// Runs a fresh solver of the given kind on a new 3-D sphere each time, building it by type
        /// from Optimizer_Type. It returns each run's objective by undoing the fitness map: a
        /// fitness of 1 / (0.25 + 1e-9) gives back 0.25.
        /// </summary>
        private static double[] SphereRuns(MyEnums.Optimizers optimizer, int runs)
        {
            OPT.Settings.OptimizerSettings.Generations = 20;
            OPT.Settings.OptimizerSettings.PopSize = 10;
            OPT.Settings.OptimizerSettings.MaximFes = int.MaxValue;
            AITB.Helpers.IOFunctions.CreateResultsFolder(AITB.Helpers.IOFunctions.CreateFolderName());
            return Enumerable.Range(0, runs).Select(run =>
            {
                Problem problem = new NonShiftedAndRotatedBenchmarks.SphereFunction(3, optimizer);
                var solver = (AITB.Solvers.GenericSolver)Activator.CreateInstance(OPT.Settings.OptimizerSettings.Optimizer_Type[optimizer]);
                solver.Displayer = new RichTextBox();
                solver.Solve(problem);
                return 1 / solver.Solution.Fitness - 1e-9;
            }).ToArray();
        }

        [Fact]
        public void VirusColonyAndInvasiveWeedSearchesCloseInOnTheSphere()
        {
            // 20 generations of 10 individuals on a 3-D sphere: each solver gets close to 0.
            var vcs = SphereRuns(MyEnums.Optimizers.VirusColonySearch, 3);
            // Virus colony search must bring all 3 runs below 1e-6, while invasive weed needs only
            // one of 8 runs below 1. Each failure message lists all objectives.
            Assert.True(vcs.Max() < 1e-6, string.Join(" ", vcs));
            var iwo = SphereRuns(MyEnums.Optimizers.InvasiveWeedOptimizer, 8);
            Assert.True(iwo.Min() < 1, string.Join(" ", iwo));
        }

        [Fact]
        public void InvasiveWeedBestNeverWorsens()
        {
            // PopSize is not set here, so the run uses whatever static value is current.
            OPT.Settings.OptimizerSettings.Generations = 15;
            AITB.Helpers.IOFunctions.CreateResultsFolder(AITB.Helpers.IOFunctions.CreateFolderName());
            var solver = new InvasiveWeedOptimization() { Displayer = new RichTextBox() };
            solver.Solve(new NonShiftedAndRotatedBenchmarks.SphereFunction(3, MyEnums.Optimizers.InvasiveWeedOptimizer));
            // Each line of Solutions.sol ends in a tab-separated best fitness, and that value may
            // never drop from one line to the next.
            var best = File.ReadAllLines(Path.Combine(Folder, AITB.Helpers.IOFunctions.CreateFolderName(), "Solutions.sol"))
                .Select(l => double.Parse(l.Split('\t').Last())).ToArray();
            for (int i = 1; i < best.Length; i++)
                Assert.True(best[i] >= best[i - 1]);
        }
    }
}
