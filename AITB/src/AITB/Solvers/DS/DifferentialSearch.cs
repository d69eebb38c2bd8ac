/*
 * Minimizes nothing itself but runs a differential-search optimizer over a population of
 * chromosomes, where higher fitness counts as better. Solve fills the population through
 * InitializePopulation, then each generation draws control values from GetControlParametersValues
 * and a 0/1 mask from GenerateMapOfActiveIndividuals. It moves every member toward one shared
 * donor on the masked genes and keeps the mutant only when it scores higher. The fields _problem,
 * _superorganism and _map are shared state, set by Solve before the helpers read them.
 */
using AITB.Core;
using AITB.Helpers;
using AITB.Settings;
using OPT.Settings;
using System;
using System.Linq;
using static AITB.Core.MyEnums;

namespace AITB.Solvers.DS
{
    public class DifferentialSearch : GenericSolver
    {
        /// <summary>
        /// Per-individual gene mask, one row per population slot, rebuilt every generation; a 1
        /// lets that gene move, a 0 freezes it.
        /// </summary>
        private byte[][] _map;
        private Problem _problem;
        private Chromosome[] _superorganism;
        /// <summary>
        /// Reciprocal of the initial best fitness, taken once before the first generation.
        /// </summary>
        private double bestFitInitialPop;
        /// <summary>
        /// Read from the last gene of the current best solution, and used only when initialization
        /// parameters adapt.
        /// </summary>
        private double randParam;
        /// <summary>
        /// Running total of the best fitness seen at the end of each generation.
        /// </summary>
        private double sumBestFitPopulation;

        /// <summary>
        /// Reports no control parameters as text.
        /// </summary>
        public override string GetControlParameters()
        {
            return string.Empty;
        }

        public override void Solve(Core.Problem problem)
        {
            _problem = problem;
            var isFinalGeneration = false;

            // Both arrays must be sized before InitializePopulation and
            // GenerateMapOfActiveIndividuals index into them.
            _superorganism = new Chromosome[OptimizerSettings.PopSize];
            _map = new byte[OptimizerSettings.PopSize][];
            InitializePopulation();
            BestSolutionWihtoutOverfitting = _superorganism.GetBestSolution();
            Solution = (CoreEntity)BestSolutionWihtoutOverfitting.Clone();
            bestFitInitialPop = 1 / BestSolutionWihtoutOverfitting.Fitness;
            double p1 = 0, p2 = 0, scale = 0;
            var g = 1;

            while (!isFinalGeneration)
            {
                // The best solution carries its own random parameter in its final gene, so it is
                // refreshed from the current best each generation.
                if ((OptimizerSettings.AdaptationOfInitializationParameters))
                    randParam = ((Chromosome)Solution).Data[(problem.TotalDimensionality - 1)];

                GetControlParametersValues(Solution, ref p1, ref  p2, ref scale);

                // One donor is shared by the whole population this generation; when the donor
                // equals i the difference is zero and the mutant keeps the parent's gene values.
                var donor = ExtendedRandom.NextUniformInteger(0, OptimizerSettings.PopSize);
                GenerateMapOfActiveIndividuals(p1, p2);

                for (var i = 0; i < OptimizerSettings.PopSize; i++)
                {
                    var mutant = new Chromosome(_superorganism[i]);
                    // Only the first NoGenes entries move, so any trailing control-parameter genes
                    // are not touched by this loop.
                    for (ushort j = 0; j < _problem.Parameters.EncodingInfo.NoGenes; j++)
                        mutant.Data[j] = _superorganism[i].Data[j] +
                            scale * _map[i][j] * (_superorganism[donor].Data[j] - _superorganism[i].Data[j]);

                    // Mutants can leave the encoding bounds because scale and the donor difference
                    // are unbounded here, so they are brought back before evaluation.
                    mutant.VerifyExcedingLimits(_problem.Parameters.EncodingInfo);
                    mutant.ComputeFitness(ref _problem);

                    // At selected evaluation counts, the population's current best is snapshotted
                    // to file, before this individual's replacement is decided.
                    if (FesValues.Contains(GeneralSettings.ActualFes))
                    {
                        Solution = (Chromosome)_superorganism[_superorganism.GetIndexOfBestSolution()].Clone();
                        Solution.WriteSolutionToFile(GeneralSettings.ActualFes);
                    }

                    // The comparison is strict, so a tie keeps the parent; a clone is stored so
                    // the mutant object is not shared.
                    if (mutant.Fitness > _superorganism[i].Fitness)
                        _superorganism[i] = (Chromosome)mutant.Clone();

                }
                var besti = _superorganism.GetIndexOfBestSolution();
                // The best member is refined in place, so the improved entity stays in the
                // population as well as becoming Solution.
                _superorganism[besti].ImproveEntity(problem);

                Solution = (Chromosome)_superorganism[besti].Clone();
                Solution.WriteSolutionToFile();
                sumBestFitPopulation += Solution.Fitness;

                if (OptimizerSettings.PerformanceMetrics)
                    _superorganism.DeterminePerformanceMetrics(g - 1, ref CurrentPopulationDiversity, true);


                // Tracks the member with the lowest testing MSE apart from fitness, so a later
                // fitter but worse-testing solution does not replace it.
                if (BestSolutionWihtoutOverfitting.MSEtesting > Solution.MSEtesting)
                    BestSolutionWihtoutOverfitting = (CoreEntity)Solution.Clone();

                Displayer.AppendText((OptimizerSettings.Generations - g) + " ");
                // Pumps pending Windows Forms messages so the displayed countdown updates inside
                // this long loop.
                System.Windows.Forms.Application.DoEvents();
                // g is incremented inside the test; with Generations = 3 the checks see 2, 3, then
                // 4, so exactly three generations run unless training is stopped, fitness hits
                // 1e10, or the evaluation budget is exceeded.
                if ((!(++g <= OptimizerSettings.Generations && !GeneralSettings.StopTraining && Solution.Fitness != 1e10)) || (GeneralSettings.ActualFes > OptimizerSettings.MaximFes))
                    isFinalGeneration = true;
                // A fitness of exactly 1e10 also ends the loop through the condition above, and
                // this prints the message for that case.
                if (Math.Abs(((Chromosome)Solution).Fitness - 1e10) < 1e-10)
                    Displayer.AppendText("Error 0");
            }
        }

        /// <summary>
        /// Builds a fresh mask for every individual, choosing one of three shapes at random.
        /// </summary>
        private void GenerateMapOfActiveIndividuals(double p1, double p2)
        {
            // Comparing two draws from the same generator picks either branch with equal chance.
            if (ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) < ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng))
            {
                // With probability p1, each row is all ones or all zeros, decided by a fair
                // two-draw comparison, so some individuals move on every gene and others not at
                // all.
                if (ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) < p1)
                {
                    for (short i = 0; i < OptimizerSettings.PopSize; i++)
                    {
                        _map[i] = new byte[_problem.Parameters.EncodingInfo.NoGenes];
                        var ones = (byte)(ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng)
                                          < ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng)
                                              ? 1
                                              : 0);
                        for (short j = 0; j < _problem.Parameters.EncodingInfo.NoGenes; j++)
                            _map[i][j] = ones;
                    }
                }
                else
                {
                    // Otherwise each row gets exactly one active gene at a random position.
                    for (short i = 0; i < OptimizerSettings.PopSize; i++)
                    {
                        _map[i] = new byte[_problem.Parameters.EncodingInfo.NoGenes];
                        _map[i][ExtendedRandom.NextUniformInteger(0, _problem.Parameters.EncodingInfo.NoGenes)] = 1;
                    }
                }
            }
            else
            {
                for (short i = 0; i < OptimizerSettings.PopSize; i++)
                {
                    _map[i] = new byte[_problem.Parameters.EncodingInfo.NoGenes];
                    // The loop bound is redrawn on every check, and repeated positions can be
                    // chosen. For example, with p2 = 0.15 and a draw of 10 the bound is 1.5,
                    // allowing one more iteration, and each row may end up with fewer ones than
                    // iterations.
                    for (short j = 0;
                         j < p2 * ExtendedRandom.NextUniformInteger(0, _problem.Parameters.EncodingInfo.NoGenes);
                         j++)
                        _map[i][ExtendedRandom.NextUniformInteger(0, _problem.Parameters.EncodingInfo.NoGenes)] = 1;
                }
            }
        }

        /// <summary>
        /// Fills _superorganism with PopSize evaluated chromosomes according to the configured
        /// initialization mode.
        /// </summary>
        private void InitializePopulation()
        {
            switch (OptimizerSettings.Initialization)
            {
                case ModeOfInitialization.Normal:
                    {
                        for (var i = 0; i < OptimizerSettings.PopSize; i++)
                        {
                            var ind = new Chromosome(_problem.Parameters, true);
                            ind.ComputeFitness(ref _problem);
                            _superorganism[i] = ind;
                        }
                        break;
                    }
                // Each random individual is paired with its ODE-transformed copy, and the fitter
                // of the two is kept; a tie keeps the original.
                case ModeOfInitialization.ODECompareOneByOne:
                    {
                        for (var i = 0; i < OptimizerSettings.PopSize; i++)
                        {
                            var ind = new Chromosome(_problem.Parameters, true);
                            ind.VerifyExcedingLimits(_problem.Parameters.EncodingInfo);
                            ind.ComputeFitness(ref _problem);

                            var odeInd = new Chromosome(ind);
                            odeInd.TransformToODECoreEntity(_problem.Parameters.EncodingInfo);
                            odeInd.ComputeFitness(ref _problem);
                            if (ind.Fitness < odeInd.Fitness)
                                _superorganism[i] = odeInd;
                            else _superorganism[i] = ind;

                        }
                        break;
                    }
                // Both candidate sets are sorted best-first and merged like a merge step, taking
                // the PopSize fittest from the combined 2×PopSize pool. Neither index can pass
                // PopSize, because the loop ends once PopSize picks are made.
                case ModeOfInitialization.ODETakeNpIndividualsFromTheCombinedCrowd:
                    {
                        var thetaInd = new Chromosome[OptimizerSettings.PopSize];
                        var randomInd = new Chromosome[OptimizerSettings.PopSize];
                        for (var i = 0; i < OptimizerSettings.PopSize; i++)
                        {
                            randomInd[i] = new Chromosome(_problem.Parameters, true);
                            randomInd[i].ComputeFitness(ref _problem);
                            thetaInd[i] = new Chromosome(randomInd[i]);

                            thetaInd[i].TransformToODECoreEntity(_problem.Parameters.EncodingInfo);
                            thetaInd[i].ComputeFitness(ref _problem);
                        }
                        thetaInd = thetaInd.OrderByDescending(x => x.Fitness).ToArray();
                        randomInd = randomInd.OrderByDescending(x => x.Fitness).ToArray();
                        var indexTheta = 0;
                        var indexRandom = 0;
                        var index = 0;
                        while (index < OptimizerSettings.PopSize)
                        {
                            // Ties go to the transformed individual.
                            if (randomInd[indexRandom].Fitness > thetaInd[indexTheta].Fitness)
                            {
                                _superorganism[index] = randomInd[indexRandom];
                                indexRandom++;
                            }
                            else
                            {
                                _superorganism[index] = thetaInd[indexTheta];
                                indexTheta++;
                            }
                            index++;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Draws p1 and p2 either from genes stored in the given individual, when self-adaptation
        /// is on, or at random; scale is always one draw times the difference of two more.
        /// </summary>
        private void GetControlParametersValues(CoreEntity individual, ref double p1, ref double p2, ref double scale)
        {
            if (OptimizerSettings.SelfAdaptationParam)
                if (OptimizerSettings.AdaptationOfInitializationParameters)
                {
                    // With NoControlParameters = 2 and TotalDimensionality = 12, the adaptive
                    // layout reads p1 from index 9 and p2 from index 10, leaving index 11 for
                    // randParam.
                    p1 = individual.Data[(_problem.TotalDimensionality
                                          - OptimizerSettings.NoControlParameters[Optimizers.DifferentialSearch]) - 1];
                    p2 = individual.Data[(_problem.TotalDimensionality
                                          - OptimizerSettings.NoControlParameters[Optimizers.DifferentialSearch])];
                    scale = ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng, randParam)
                            * (ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng, randParam) - ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng, randParam));
                }
                else
                {
                    // Without adaptive initialization the same example reads p1 from index 10 and
                    // p2 from index 11, the last two genes.
                    p1 = individual.Data[_problem.TotalDimensionality
                                         - OptimizerSettings.NoControlParameters[Optimizers.DifferentialSearch]];
                    p2 = individual.Data[(_problem.TotalDimensionality
                                          - OptimizerSettings.NoControlParameters[Optimizers.DifferentialSearch] + 1)];
                    scale = ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng)
                            * (ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) - ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng));
                }
            else
            {
                // Without self-adaptation, p1 and p2 are 0.3 times a fresh draw each generation.
                p1 = 0.3 * ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng);
                p2 = 0.3 * ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng);
                scale = ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng)
                        * (ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) - ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng));
            }
        }
    }
}
