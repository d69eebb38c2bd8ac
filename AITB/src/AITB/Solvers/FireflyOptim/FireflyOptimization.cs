/*
 * Runs a firefly-style search over a real-valued gene vector. Solve seeds a population of Firefly
 * entities with each gene drawn inside its bounds. It then repeatedly moves every firefly toward
 * each brighter one, adds small random jitter, re-evaluates it and refreshes its intensity from
 * the new fitness. After each pass the population is sorted, the front entity is refined by
 * ImproveEntity, and a clone of the best seen is kept in Solution and written out. The loop ends
 * on the generation count, the StopTraining flag, a fitness of exactly 1e10, or _actualFES passing
 * maximFES.
 */
using System.Linq;
using AITB.Helpers;
using AITB.Core;
using OPT.Settings;
using System;
using AITB.Settings;

namespace AITB.Solvers.FireflyOptim
{
    public class Firefly : CoreEntity
    {
        /// <summary>
        /// Brightness that decides which firefly moves toward which; Solve sets it to 1 / (1 /
        /// Fitness + 1), which equals Fitness / (1 + Fitness) and rises with positive fitness.
        /// </summary>
        public double intensity;
        public Firefly(int dim)
        {
            Data = new double[dim];

            intensity = 0;
        }

        /// <summary>
        /// Deep copy: the scalar results are copied and Data gets its own array, so moving the copy
        /// never moves the source; nothing assigns to the ref parameter.
        /// </summary>
        public Firefly(ref Firefly c)
        {
            _isNNChromosome = c._isNNChromosome;
            intensity = c.intensity;

            Fitness = c.Fitness;
            MSEtesting = c.MSEtesting;
            MSEtraining = c.MSEtraining;
            FitnessInfo = c.FitnessInfo;
            if (c.Data == null)
            {
                Data = null;
            }
            else
            {
                Data = new double[c.Data.Length];
                // BlockCopy counts bytes, hence Length * sizeof(double); 4 genes copy 32 bytes.
                Buffer.BlockCopy(c.Data, 0, Data, 0, c.Data.Length * sizeof(double));
            }
        }

        public override object Clone()
        {
            // A ref argument must be a variable and this is not one inside a class, so it goes
            // through a local.
            Firefly ret_value = this;
            return new Firefly(ref ret_value);
        }
    }

    public class FireflyOptimization : GenericSolver
    {
        /// <summary>
        /// Evaluations spent by this solver instance, one per ComputeFitness call in Solve.
        /// </summary>
        private int _actualFES;

        public FireflyOptimization()
        {
            _actualFES = 0;
        }

        public override string GetControlParameters()
        {
            return string.Empty;
        }

        public override void Solve(Core.Problem problem)
        {
            // alpha scales attraction, beta is the coefficient in alpha * exp(-beta * d^2), and
            // gamma scales the random jitter.
            var alpha = 1.0;
            var beta = 1.0;
            var gamma = 0.2;
            // double.MinValue is the most negative finite double, so the first finite fitness
            // always becomes the best.
            var bestFitness = double.MinValue;

            // Compulsory
            if (!OPT.Settings.OptimizerSettings.SelfAdaptationParam) OPT.Settings.OptimizerSettings.ControlParameters_FixedValues = GetControlParameters();


            var popData = new Firefly[OPT.Settings.OptimizerSettings.PopSize];
            for (var i = 0; i < OPT.Settings.OptimizerSettings.PopSize; i++)
            {
                popData[i] = new Firefly(problem.Parameters.EncodingInfo.NoGenes);
                // A draw r is mapped to min + r * (max - min); for bounds [-5, 5] and r = 0.3 the
                // gene becomes -2.
                for (var j = 0; j < problem.Parameters.EncodingInfo.NoGenes; j++)
                    popData[i].Data[j] = (problem.Parameters.EncodingInfo.MaxValues[j] - problem.Parameters.EncodingInfo.MinValues[j]) * ExtendedRandom.GenerateRandomNumber(AITB.Settings.FireflySettings.RNG) + problem.Parameters.EncodingInfo.MinValues[j];

                popData[i].ComputeFitness(ref problem);
                _actualFES++;

                // Worked: fitness 3 gives 1 / (1/3 + 1) = 0.75; fitness 0 gives 1 / (infinity + 1)
                // = 0.
                popData[i].intensity = 1.0 / (1.0 / popData[i].Fitness + 1.0);

                // Storing the best chromosome
                if (popData[i].Fitness > bestFitness)
                {
                    bestFitness = popData[i].Fitness;
                    // Solution holds a clone, so later moves of popData[i] do not alter the stored
                    // best.
                    Solution = (Firefly)popData[i].Clone();
                }
            }
            var g = 0;
            // The loop repeats while this flag is false; it is set once any stop condition holds.
            var notDone = false;
            while (!notDone)
            {
                // Every ordered pair is compared and i moves in place, so its updated intensity is
                // what later j comparisons in the same pass see.
                for (var i = 0; i < OPT.Settings.OptimizerSettings.PopSize; i++)
                    for (var j = 0; j < OPT.Settings.OptimizerSettings.PopSize; j++)
                        if (popData[i].intensity < popData[j].intensity)
                        {
                            var dist = Distance(popData[i].Data, popData[j].Data);
                            // Attraction fades with squared distance: d = 0 gives factor 1, moving
                            // i right onto j; d = 1 gives about 0.368; d = 2 about 0.018.
                            var factor = alpha * Math.Exp(-beta * dist * dist);
                            for (int k = 0; k < problem.Parameters.EncodingInfo.NoGenes; k++)
                            {
                                popData[i].Data[k] += factor * (popData[j].Data[k] - popData[i].Data[k]);
                                // Jitter is gamma * (r - 0.5); for r between 0 and 1 the step lies
                                // within plus or minus 0.1.
                                popData[i].Data[k] += gamma * (ExtendedRandom.GenerateRandomNumber(AITB.Settings.FireflySettings.RNG) - 0.5);

                                // A gene pushed out of bounds is not clamped but redrawn at random
                                // inside its range.
                                if (popData[i].Data[k] < problem.Parameters.EncodingInfo.MinValues[k]) popData[i].Data[k] = (problem.Parameters.EncodingInfo.MaxValues[k] - problem.Parameters.EncodingInfo.MinValues[k]) * ExtendedRandom.GenerateRandomNumber(AITB.Settings.FireflySettings.RNG) + problem.Parameters.EncodingInfo.MinValues[k];
                                if (popData[i].Data[k] > problem.Parameters.EncodingInfo.MaxValues[k]) popData[i].Data[k] = (problem.Parameters.EncodingInfo.MaxValues[k] - problem.Parameters.EncodingInfo.MinValues[k]) * ExtendedRandom.GenerateRandomNumber(AITB.Settings.FireflySettings.RNG) + problem.Parameters.EncodingInfo.MinValues[k];
                            }

                            // Each move costs one evaluation, so a pass can use up to PopSize *
                            // (PopSize - 1) of them.
                            popData[i].ComputeFitness(ref problem);
                            _actualFES++;

                            // Update light intensity...
                            popData[i].intensity = 1.0 / (1.0 / popData[i].Fitness + 1.0);
                        }
                // Sort uses the CoreEntity ordering; Reverse then moves the entity ranked last to
                // index 0, which is the one refined and compared with the best.
                Array.Sort(popData);
                Array.Reverse(popData);
                popData[0] = (Firefly)popData[0].ImproveEntity(problem);
                if (popData[0].Fitness > bestFitness)
                {
                    bestFitness = popData[0].Fitness;
                    Solution = (Firefly)popData[0].Clone();
                }

                if (OptimizerSettings.PerformanceMetrics)
                {
                    popData.DeterminePerformanceMetrics(g, ref CurrentPopulationDiversity, true);
                }

                // The best is written every pass, even when it did not change.
                Solution.WriteSolutionToFile();

                Displayer.AppendText((OPT.Settings.OptimizerSettings.Generations - g).ToString() + " ");
                // Processes pending Windows Forms messages so the display keeps updating during
                // the run.
                System.Windows.Forms.Application.DoEvents();

                g++;
                // g is incremented before the test, so the loop makes Generations + 1 passes: with
                // Generations = 10 it stops after the 11th.
                if ((g > OPT.Settings.OptimizerSettings.Generations) || GeneralSettings.StopTraining || Solution.Fitness == 1e10 || this._actualFES > AITB.Settings.FireflySettings.maximFES) notDone = true;

                if (Solution.Fitness == 1e10) Displayer.AppendText("Error 0");
            }
        }

        /// <summary>
        /// Euclidean distance over posA's length, so posB must be at least as long; (0,0) to (3,4)
        /// gives sqrt(9 + 16) = 5.
        /// </summary>
        private static double Distance(double[] posA, double[] posB)
        {
            var sum = 0.0;
            for (var i = 0; i < posA.Length; i++)
                sum += (posA[i] - posB[i]) * (posA[i] - posB[i]);
            return Math.Sqrt(sum);
        }
    }
}
