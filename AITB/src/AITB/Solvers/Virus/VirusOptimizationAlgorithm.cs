/*
 * Runs a growth-and-cull population search with Virus entities. In each pass the StrongMembers
 * last-sorted members each spawn StrongGrowthRate perturbed copies, and every other member spawns
 * CommonGrowthRate copies. Offspring join their parents, the list is sorted, and the last entry is
 * refined and becomes Solution. If mean fitness barely moved since the previous pass, intensity
 * grows and strong steps shrink. PopulationReduction then removes a random number of members from
 * below the strong block. Evaluation checkpoints in FesValues trigger extra writes of Solution.
 */
using System.Collections.Generic;
using System.Linq;
using AITB.Helpers;
using AITB.Core;
using AITB.Settings;
using OPT.Settings;

namespace AITB.Solvers.Virus
{

    /// <summary>
    /// Virus optimization algorithm with strong and common members of the population.
    /// </summary>
    public class VirusOptimizationAlgorithm : GenericSolver
    {
        private List<Virus> population;
        private Problem _problem;
        /// <summary>
        /// Mean fitness of the previous pass, compared with the current mean to detect stagnation.
        /// </summary>
        private double meanFitnessOld;
        /// <summary>
        /// Divisor of strong-member steps; it starts at 1 and is only ever increased.
        /// </summary>
        private int intensity = 1;

        public VirusOptimizationAlgorithm()
        {

            // Resets the shared evaluation counter that the checkpoint and stop tests read.
            AITB.Settings.GeneralSettings.ActualFes = 0;
            // Setting FES values
            FesValues[0] = (int)(0.0001 * OPT.Settings.OptimizerSettings.MaximFes);
            // Worked for MaximFes = 100000: checkpoints 10 and 100, then roughly 1000, 2000 and so
            // on up to 100000 after truncation to int, filling FesValues indices 0 to 101.
            FesValues[1] = (int)(0.001 * OPT.Settings.OptimizerSettings.MaximFes);
            for (var i = 0; i < 100; i++) FesValues[i + 2] = (int)((0.01 + i * 0.01) * OPT.Settings.OptimizerSettings.MaximFes);
        }
        public override void Solve(Core.Problem problem)
        {
            _problem = problem;
            // Without self-adaptation the fixed control-parameter string is set from
            // GetControlParameters, which returns an empty string here.
            if (!OPT.Settings.OptimizerSettings.SelfAdaptationParam)
                OPT.Settings.OptimizerSettings.ControlParameters_FixedValues = GetControlParameters();
            population = new List<Virus>();
            var notFinished = true;
            var count = 0;
            InitializePopulation();
            // The code treats the last sorted entry as the best: Solution is taken from it here,
            // and strong members are counted back from the end.
            population.Sort();
            Solution = (Virus)population[OPT.Settings.OptimizerSettings.PopSize - 1].Clone();
            meanFitnessOld = ComputeMeanFitness(population);
            while (notFinished)
            {
                var strongPopulation = new List<Virus>();
                for (var i = 0; i < VOAsettings.StrongMembers; i++)
                {
                    // Offspring go into separate lists, so max stays valid and the population does
                    // not grow until both spawning loops finish.
                    var max = population.Count() - 1;

                    for (var j = 0; j < VOAsettings.StrongGrowthRate; j++)
                    {
                        // population[max - i] is the i-th best, and the perturbation below scales
                        // by that parent's own values.
                        var individual = new Virus(population[max - i]);
                        if (OPT.Settings.OptimizerSettings.AdaptationOfInitializationParameters)
                        {
                            for (var k = 0; k < population[i].Data.Length; k++)
                            {
                                // The step is the draw divided by intensity, times the parent's
                                // own gene, so it is relative: r = 0.4, intensity 2 and gene 5 add
                                // 1, and a gene of 0 never moves. The draw is parameterised by
                                // Solution's gene at TotalDimensionality - 1.
                                individual.Data[k] += ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng, Solution.Data[problem.TotalDimensionality - 1]) / intensity * population[max - i].Data[k];
                            }
                        }
                        else
                        {
                            for (var k = 0; k < population[i].Data.Length; k++)
                            {
                                individual.Data[k] += ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) / intensity * population[max - i].Data[k];
                            }
                        }
                        individual.VerifyExcedingLimits(problem.Parameters.EncodingInfo);
                        individual.ComputeFitness(ref problem);
                        // A checkpoint write needs ActualFes to equal a FesValues entry exactly;
                        // what is written is the Solution from the previous pass, not this
                        // offspring.
                        if (FesValues.Contains(GeneralSettings.ActualFes)) { Solution.WriteSolutionToFile(GeneralSettings.ActualFes); }
                        strongPopulation.Add(individual);
                    }
                }

                var commonPopulation = new List<Virus>();
                // The first Count - StrongMembers entries are the lower-ranked members; their
                // steps use VOAsettings.RNG and no intensity divisor.
                for (var i = 0; i < population.Count - VOAsettings.StrongMembers; i++)
                {
                    for (var j = 0; j < VOAsettings.CommonGrowthRate; j++)
                    {
                        var individual = new Virus(population[i]);

                        for (var k = 0; k < population[i].Data.Length; k++)
                        {
                            individual.Data[k] += ExtendedRandom.GenerateRandomNumber(VOAsettings.RNG) * population[i].Data[k];
                        }

                        individual.VerifyExcedingLimits(problem.Parameters.EncodingInfo);
                        individual.ComputeFitness(ref problem);
                        if (FesValues.Contains(GeneralSettings.ActualFes))
                        {
                            Solution.WriteSolutionToFile(GeneralSettings.ActualFes);
                        }
                        commonPopulation.Add(individual);
                    }
                }


                // Parents stay in the list, so the sort below ranks parents and offspring
                // together.
                population.AddRange(strongPopulation);
                population.AddRange(commonPopulation);
                population.Sort();



                var max2 = population.Count() - 1;
                // The top entry is refined in place, and a clone of it replaces Solution on every
                // pass.
                population[max2] = (Virus)population[max2].ImproveEntity(problem);

                Solution = (Virus)population[max2].Clone();
                Solution.WriteSolutionToFile();

                double meanFitness = ComputeMeanFitness(population);

                // A mean change under 0.0001 counts as stagnation; moving intensity from 1 to 2
                // halves later strong steps.
                if (System.Math.Abs(meanFitnessOld - meanFitness) < 0.0001)
                {
                    intensity++;
                }
                meanFitnessOld = meanFitness;

                // Removals keep the relative order of the rest, so the list stays sorted for the
                // next pass's strong selection.
                population = PopulationReduction(population);

                if (OptimizerSettings.PerformanceMetrics)
                {
                    CoreEntity[] toLoadPopulation = population.ToArray();
                    toLoadPopulation.DeterminePerformanceMetrics(count, ref CurrentPopulationDiversity, false);
                }

                count++;
                // count is incremented before the test, so up to Generations + 1 passes run, and
                // the final Solution is written as a checkpoint on exit.
                if (count > OptimizerSettings.Generations || GeneralSettings.ActualFes > OptimizerSettings.MaximFes)
                {
                    notFinished = false;
                    Solution.WriteSolutionToFile(GeneralSettings.ActualFes);
                }

                Displayer.AppendText((OptimizerSettings.Generations - count) + " ");

                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Arithmetic mean of Fitness; an empty list gives 0 / 0, which is NaN for doubles.
        /// </summary>
        private double ComputeMeanFitness(List<Virus> population)
        {
            double sumfit = 0;
            population.ForEach(x => sumfit += x.Fitness);
            sumfit /= population.Count;
            return sumfit;
        }

        public override string GetControlParameters()
        {
            var ControlParameters = string.Empty;
            return ControlParameters;
        }

        /// <summary>
        /// Decides how many members to remove, then removes them from the part of the sorted list
        /// before its last StrongMembers entries, either as one block from the front or one random
        /// index at a time.
        /// </summary>
        private List<Virus> PopulationReduction(List<Virus> population)
        {
            var oldPop = population.Count();
            var el2Remove = 0;
            // Only a list larger than five times PopSize with PopulationLiminitation on gets a
            // lower bound of PopSize removals: with PopSize 20, 150 members and 3 strong, the
            // count is drawn between 20 and 147, and otherwise between 0 and 147.
            if (oldPop > 5 * OPT.Settings.OptimizerSettings.PopSize && VOAsettings.PopulationLiminitation)
            {
                el2Remove = System.Math.Abs((int)ExtendedRandom.GenerateRandomNumber(OPT.Settings.OptimizerSettings.Rng, OPT.Settings.OptimizerSettings.PopSize, oldPop - VOAsettings.StrongMembers));
            }
            else el2Remove = System.Math.Abs((int)ExtendedRandom.GenerateRandomNumber(OPT.Settings.OptimizerSettings.Rng, 0, oldPop - VOAsettings.StrongMembers));

            // Greedy mode drops the first el2Remove entries, which are the lowest in the sort.
            if (VOAsettings.GreedyPopulationReduction) population.RemoveRange(0, el2Remove);
            else
                for (var i = 0; i < el2Remove; i++)
                {
                    // The upper bound drops by one for each removal so the index stays inside the
                    // shrinking list, below the StrongMembers best at its end.
                    var rem = System.Math.Abs((int)ExtendedRandom.GenerateRandomNumber(OPT.Settings.OptimizerSettings.Rng, 0, oldPop - i - VOAsettings.StrongMembers));

                    population.RemoveAt(rem);
                }
            return population;
        }



        /// <summary>
        /// Same three modes as in VirusColonySearch: random members, the better of each member and
        /// its ODE-transformed copy, or the top PopSize of both sets. Any other mode leaves
        /// population empty.
        /// </summary>
        private void InitializePopulation()
        {
            List<Virus> combinedPopulation;
            switch (OptimizerSettings.Initialization)
            {
                case ModeOfInitialization.Normal:
                    for (var i = 0; i < OptimizerSettings.PopSize; i++)
                    {
                        var ent = new Virus(_problem.Parameters);
                        ent.ComputeFitness(ref _problem);
                        population.Add(ent);
                    }
                    break;
                case ModeOfInitialization.ODECompareOneByOne:
                    for (var i = 0; i < OptimizerSettings.PopSize; i++)
                    {
                        var ent = new Virus(_problem.Parameters);
                        ent.ComputeFitness(ref _problem);
                        var entODE = new Virus(ent);
                        entODE.TransformToODECoreEntity(_problem.Parameters.EncodingInfo);
                        entODE.ComputeFitness(ref _problem);
                        if (ent.Fitness < entODE.Fitness) population.Add(entODE);
                        else population.Add(ent);
                    }
                    break;
                case ModeOfInitialization.ODETakeNpIndividualsFromTheCombinedCrowd:
                    combinedPopulation = new List<Virus>();
                    for (var i = 0; i < OptimizerSettings.PopSize; i++)
                    {
                        {
                            var ent = new Virus(_problem.Parameters);
                            ent.ComputeFitness(ref _problem);
                            combinedPopulation.Add(ent);
                        }

                        // The original just added sits at 2 * i because each step appends one
                        // original and one transformed copy.
                        var entODE = new Virus(combinedPopulation[2 * i]);
                        entODE.TransformToODECoreEntity(_problem.Parameters.EncodingInfo);
                        entODE.ComputeFitness(ref _problem);
                        combinedPopulation.Add(entODE);
                    }
                    combinedPopulation = combinedPopulation.OrderByDescending(x => x.Fitness).ToList();
                    for (var i = 0; i < OptimizerSettings.PopSize; i++) population.Add(combinedPopulation[i]);
                    break;
            }

        }
    }
}
