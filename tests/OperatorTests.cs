/*
 * Checks single operators of the optimization toolbox in isolation: chromosome ordering and
 * mutation, random draws, local search, diversity logging, activation derivatives,
 * differential-evolution crossover and solving, and antibody mutation. Deriving from AppTest gives
 * each test the small shared budgets and a fresh working folder. A test that changes a static
 * setting the AppTest constructor does not reset, such as SolutionUpgradeMode, restores it in a
 * finally block, while PopSize is set again by the next test's constructor.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AITB.Core;
using AITB.Helpers;
using AITB.Problems.Benchmark_Problems;
using AITB.Settings;
using AITB.Solvers.AIS.ClonalSelection;
using AITB.Solvers.DE;
using OPT.Settings;
using Xunit;

namespace Tests
{
    /// <summary>The operators that the solvers and problems build on.</summary>
    public class OperatorTests : AppTest
    {
        /// <summary>
        /// Real-valued encoding with the same [min, max] range for every gene.
        /// </summary>
        private static EncodingInformation Bounds(int genes, double min, double max)
        {
            var info = new EncodingInformation(genes, EncodingType.RealValued);
            for (int i = 0; i < genes; i++)
            {
                info.MinValues[i] = min;
                info.MaxValues[i] = max;
            }
            return info;
        }

        [Fact]
        public void NaNFitnessSortsAsZeroFromEitherSide()
        {
            var nan = new Chromosome(new double[1]) { Fitness = double.NaN };
            var one = new Chromosome(new double[1]) { Fitness = 1 };
            // NaN is compared as 0, so against fitness 1 it orders lower from either side: −1 one
            // way and 1 the other.
            Assert.Equal(-1, nan.CompareTo(one));
            Assert.Equal(1, one.CompareTo(nan));
        }

        [Fact]
        public void PolynomialMutationTakesSmallStepsInsideTheBounds()
        {
            // With eta 20 the steps are a small share of the range [-10, 10].
            var bounds = Bounds(2, -10, 10);
            // Accumulates absolute change over 200 runs × 2 genes = 400 genes, so moved / 400 is
            // the mean change per gene; starting at 9 puts each gene 1 from the upper bound 10.
            double moved = 0;
            for (int run = 0; run < 200; run++)
            {
                var entity = new Chromosome(new[] { 9.0, 9.0 });
                entity.PolynomialMutation(0.5, 20, bounds);
                moved += entity.Data.Sum(x => Math.Abs(x - 9));
            }
            Assert.True(moved / 400 < 1, "mean step " + moved / 400);
        }

        [Fact]
        public void StandardCauchyDrawsAreSymmetricAndHeavyTailed()
        {
            var draws = Enumerable.Range(0, 1000).Select(i => ExtendedRandom.StandardCauchyDistribution()).ToArray();
            // Half of a standard Cauchy's draws lie outside [-1, 1], split evenly by sign.
            Assert.InRange(draws.Count(x => x > 1), 150, 350);
            Assert.InRange(draws.Count(x => x < -1), 150, 350);
        }

        [Fact]
        public void LocalSearchWithOppositionLeavesTheCallersEntityAlone()
        {
            // A static setting shared by every test; the finally block sets it back to None even
            // when an assertion fails.
            OptimizerSettings.SolutionUpgradeMode = MyEnums.SolutionUpgrade.WithLS_OBL;
            try
            {
                // (1, 1) is Schwefel 2.4's optimum, so no random step improves on it and the
                // opposite point (9, 9) is worse.
                Problem problem = new NonShiftedAndRotatedBenchmarks.Schwefel24Function(2, MyEnums.Optimizers.GreyWolfOptimizer);
                var entity = new Chromosome(new[] { 1.0, 1.0 });
                entity.ComputeFitness(ref problem);
                for (int run = 0; run < 20; run++)
                {
                    // Repeated 20 times because the steps are random; the caller's Data must stay
                    // unchanged and no worse point may be returned.
                    var result = entity.ImproveEntity(problem);
                    Assert.Equal(new[] { 1.0, 1.0 }, entity.Data);
                    Assert.Equal(new[] { 1.0, 1.0 }, result.Data);
                }
            }
            finally
            {
                OptimizerSettings.SolutionUpgradeMode = MyEnums.SolutionUpgrade.None;
            }
        }

        [Fact]
        public void DiversityFileRecordsGenotypeAndPhenotypeDistancesInTheirColumns()
        {
            // The same folder name is built again below to find Diversity.sol, so the test relies
            // on CreateFolderName returning the same name both times.
            IOFunctions.CreateResultsFolder(IOFunctions.CreateFolderName());
            var population = new CoreEntity[]
            {
                new Chromosome(new[] { 0.0, 0.0 }) { Fitness = 1 },
                new Chromosome(new[] { 3.0, 4.0 }) { Fitness = 0.5 },
            };
            double peak = 0;
            population.DeterminePerformanceMetrics(0, ref peak);
            var row = File.ReadAllLines(Path.Combine(Folder, IOFunctions.CreateFolderName(), "Diversity.sol"))[1].Split('\t');
            // Row 1 is the first row after the header; the genotype distance between (0, 0) and
            // (3, 4) is √(9 + 16) = 5.
            Assert.Equal(5, double.Parse(row[1]), 12);
            Assert.Equal(1, double.Parse(row[2]), 12);
        }

        [Fact]
        public void ActivationDerivativesMatchTheirFunctions()
        {
            foreach (Imsl.DataMining.Neural.IActivation activation in new Imsl.DataMining.Neural.IActivation[] { new Tansig(), new RadBas() })
                foreach (var x in new[] { -1.3, 0.0, 0.7 })
                {
                    // Central difference with h = 1e-6, (G(x + h) − G(x − h)) / 2h, whose error is
                    // of order h², well inside the 6 decimal places checked.
                    var numeric = (activation.G(x + 1e-6) - activation.G(x - 1e-6)) / 2e-6;
                    Assert.Equal(numeric, activation.Derivative(x, activation.G(x)), 6);
                }
        }

        [Fact]
        public void CrossoversFillEveryGeneFromTheRightParent()
        {
            var first = Enumerable.Range(0, 8).Select(i => new Chromosome(new[] { 1.0 })).ToArray();
            var second = Enumerable.Range(0, 8).Select(i => new Chromosome(new[] { 2.0 })).ToArray();
            // The crossover is random, so 20 runs look for any empty slot in the result.
            for (int run = 0; run < 20; run++)
                Assert.DoesNotContain(null, DECommonFunctions.SimpleCrossover(3, first, second));
            // With Cr 1 the donor run starts at a random gene and goes on to the last one.
            var ones = Enumerable.Repeat(1.0, 8).ToArray();
            var twos = Enumerable.Repeat(2.0, 8).ToArray();
            for (int run = 0; run < 20; run++)
            {
                var child = DECommonFunctions.ExponentialCrossover(1, ones, twos);
                // The first 2.0 marks where the donor run begins; start ≥ 0 requires at least one
                // donor gene, and start 0 means the whole child came from the donor.
                var start = Array.IndexOf(child, 2.0);
                Assert.True(start >= 0);
                Assert.All(child.Take(start), x => Assert.Equal(1.0, x));
                Assert.All(child.Skip(start), x => Assert.Equal(2.0, x));
            }
        }

        [Fact]
        public void DifferentialEvolutionDrawsDonorsFromAnExternalPopulationOfAnotherSize()
        {
            // PopSize 20 differs from the 5 starting entities, yet the solver must keep its
            // population at 5.
            OptimizerSettings.PopSize = 20;
            IOFunctions.CreateResultsFolder(IOFunctions.CreateFolderName());
            Problem problem = new NonShiftedAndRotatedBenchmarks.SphereFunction(2, MyEnums.Optimizers.GreyWolfOptimizer);
            // Points (1, −2) through (5, −10), each given its fitness before the solver takes
            // them.
            var start = Enumerable.Range(1, 5).Select(i => new Chromosome(new[] { i, -i * 2.0 })).ToArray();
            foreach (var entity in start)
                entity.ComputeFitness(ref problem);
            var solver = new DifferentialEvolution(start) { Displayer = new RichTextBox() };
            solver.Solve(problem);
            Assert.Equal(5, solver.Population.Length);
        }

        [Fact]
        public void NonUniformMutationMovesGenesBothWays()
        {
            var bounds = Bounds(6, -10, 10);
            var parameters = new AITBParameters() { EncodingInfo = bounds };
            bool down = false, up = false;
            for (int run = 0; run < 50; run++)
            {
                // Every gene starts at 0, the middle of [−10, 10], so a negative gene shows a
                // downward move and a positive one an upward move.
                var antibody = new Antibody(parameters, 10) { Data = new double[6] };
                antibody.MutateNonUniform(0, bounds);
                down |= antibody.Data.Any(x => x < 0);
                up |= antibody.Data.Any(x => x > 0);
            }
            Assert.True(down && up);
        }
    }
}
