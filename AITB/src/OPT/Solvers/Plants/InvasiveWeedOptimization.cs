/*
 * Runs invasive weed optimization: every generation, each member of the population sows a number
 * of Gaussian-perturbed seeds that grows with its normalized fitness. The seeds are appended to
 * the population and evaluated. The combined population is then sorted by descending fitness, its
 * best member is passed to ImproveEntity, and it is cut back to PopSize. The best member is cloned
 * into Solution and written out each generation, and also at the listed evaluation checkpoints.
 */
using AITB.Helpers;
using OPT.Settings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace OPT.Solvers.Plants
{
    /// <summary>
    /// Class which represents an implementation of the Invasive Weed Optimization Algorithm
    /// </summary>
    public class InvasiveWeedOptimization : AITB.Solvers.GenericSolver
    {
        #region Fields

        private AITB.Core.Problem _problem = null;


        private List<AITB.Core.Chromosome> _population;
        /// <summary>
        /// Range of seed counts: the weakest parent gets smin seeds and only the strongest reaches
        /// smax.
        /// </summary>
        private int smin = 0, smax = 5;
        private double exponent = 2;
        /// <summary>
        /// Bounds for the seed spread, which narrows from about sigma_initial toward sigma_final as
        /// generations pass.
        /// </summary>
        private double sigma_initial = 0.5, sigma_final = 0.001;

        #endregion

        #region Methods

        // Method which implements the algorithm solver
        public override string GetControlParameters()
        {
            return string.Empty;
        }

        public override void Solve(AITB.Core.Problem problem)
        {
            _problem = problem;

            _population = AITB.Core.Chromosome.InitializePopulation(_problem, true);


            for (int n = 0; n < OptimizerSettings.Generations; n++)
            {
                // With Generations = 11 and n = 0, the factor is (11/10)^2 = 1.21, giving sigma of
                // about 0.605. At n = 10 it is (1/10)^2 = 0.01, giving about 0.006.
                double sigma = Math.Pow((double)(OptimizerSettings.Generations - n) / (OptimizerSettings.Generations - 1), exponent) * (sigma_initial - sigma_final) + sigma_final;

                // Taken before any seeds are added, so the seeds do not affect this generation's
                // normalization.
                double minFit = _population.Min(x => x.Fitness);
                double maxFit = _population.Max(x => x.Fitness);

                for (int i = 0; i < OptimizerSettings.PopSize; i++)
                {
                    // The highest fitness maps to 1 and the lowest to 0, so higher fitness counts
                    // as fitter here.
                    double normFit = (_population[i].Fitness - minFit) / (maxFit - minFit); //normalize in [0,1]

                    // Floor means normFit 0.5 gives 2.5, which becomes 2 seeds; normFit 0 gives
                    // none.
                    Double s = Math.Floor(smin + (smax - smin) * normFit);

                    // Seeds go to the end of the list, so index i still refers only to the
                    // original parents.
                    for (int j = 0; j < s; j++)
                    {
                        AITB.Core.Chromosome childSol = new AITB.Core.Chromosome(_problem.Parameters);
                        int k = 0;
                        foreach (double x in _population[i].Data)
                        {
                            childSol.Data[k] = ExtendedRandom.NextNormal(x, sigma);
                            k++;
                        }

                        childSol.VerifyExcedingLimits(_problem.Parameters.EncodingInfo);
                        childSol.ComputeFitness(ref _problem);
                        _population.Add(childSol);

                        // At each checkpoint evaluation count in FesValues, a snapshot of the
                        // current best is written.
                        if (FesValues.Contains(AITB.Settings.GeneralSettings.ActualFes))
                        {
                            Solution = (AITB.Core.Chromosome)_population[AITB.Helpers.CoreEntityExtendedMethods.GetIndexOfBestSolution(_population.ToArray())].Clone();
                            Solution.WriteSolutionToFile(AITB.Settings.GeneralSettings.ActualFes);
                        }
                    }
                }

                // Sorting puts the highest fitness first, so the truncation below keeps the best
                // PopSize members.
                _population = _population.OrderByDescending(x => x.Fitness).ToList();

                CoreEntityExtendedMethods.ImproveEntity(_population[0], _problem);
                int remove = _population.Count();
                _population.RemoveRange(OptimizerSettings.PopSize, remove - OptimizerSettings.PopSize);

                Solution = (AITB.Core.Chromosome)_population[0].Clone();
                Solution.WriteSolutionToFile();

                if (OptimizerSettings.PerformanceMetrics)
                    CoreEntityExtendedMethods.DeterminePerformanceMetrics(_population.ToArray(), n, ref CurrentPopulationDiversity, true);

                Displayer.AppendText((OptimizerSettings.Generations - n) + " ");
                System.Windows.Forms.Application.DoEvents();
                // Setting n to Generations ends the loop early when the stop flag is set,
                // Solution.Fitness equals 1e+10, or ActualFes exceeds MaximFes.
                if (!(n <= OptimizerSettings.Generations && !AITB.Settings.GeneralSettings.StopTraining && Solution.Fitness != 1e+10) || AITB.Settings.GeneralSettings.ActualFes > OptimizerSettings.MaximFes) n = OptimizerSettings.Generations;
            }
        }

        #endregion
    }
}
