/*
 * Runs a three-phase population search per generation over a list of Virus entities, and each
 * phase replaces a member only with a candidate of higher fitness. First each member is resampled
 * around the current Solution, with a spread proportional to its distance from it. Then each
 * member is resampled around a per-dimension centre, minoffSpores, using the spread left in
 * _gaussParam. Finally each gene is rebuilt from two random members. After sorting, the last
 * member is refined with ImproveEntity and becomes Solution. The centre starts as the population
 * mean and is later rebuilt from the last n_best sorted members.
 */
using System.Collections.Generic;
using System.Linq;
using AITB.Helpers;
using AITB.Core;
using OPT.Settings;
using System;
using AITB.Settings;

namespace AITB.Solvers.Virus
{
    /// <summary>
    /// This class presents Virus Colony Search algorithm.
    /// </summary>
    class VirusColonySearch : GenericSolver
    {
        /// <summary>
        /// Stored so the helper methods can reach the problem; ComputeFitness receives it by ref.
        /// </summary>
        private Problem _problem;
        private List<Virus> population;
        /// <summary>
        /// Spread per dimension, overwritten for each member in the first phase and then scaled in
        /// place, so the second phase uses the values from the last member processed.
        /// </summary>
        private double[] _gaussParam;
        /// <summary>
        /// Set by GetControlParametersValues for each member in the first phase; the value left
        /// after that loop, from the last member, drives the centre rebuild.
        /// </summary>
        private int n_best;
        public VirusColonySearch() { }
        public override string GetControlParameters()
        {
            return string.Empty;
        }

        public override void Solve(Core.Problem problem)
        {
            _problem = problem;
            _gaussParam = new double[_problem.TotalDimensionality];
            double[] minoffSpores = new double[_problem.TotalDimensionality];
            population = new List<Virus>();
            InitializePopulation();
            for (int d = 0; d < _problem.TotalDimensionality; d++)
            {
                minoffSpores[d] = 0;
                // The starting centre is the plain mean: genes 2, 4 and 9 in one dimension give 5.
                for (int i = 0; i < OptimizerSettings.PopSize; i++) minoffSpores[d] += population[i].Data[d];
                minoffSpores[d] = minoffSpores[d] / OptimizerSettings.PopSize;
            }
            // Solution stays fixed through the first phase and is replaced only at the end of each
            // generation.
            Solution = Virus.GetBestSolution(population);
            for (int g = 0; g < OptimizerSettings.Generations; g++)
            {
                for (int i = 0; i < OptimizerSettings.PopSize; i++)
                {
                    GetControlParametersValues(population[i], ref n_best);
                    Virus xk = new Virus(population[i]);
                    // fi and ca are drawn once per member and shared by all its dimensions.
                    double fi = ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng);
                    double ca = ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng);
                    for (int d = 0; d < _problem.TotalDimensionality; d++)
                    {
                        // Generations are counted from 1 here, so the first one divides by 1.
                        _gaussParam[d] = (Math.Log(OptimizerSettings.Generations + 1) / (g + 1)) * (population[i].Data[d] - Solution.Data[d]);
                        // Drawn with Solution.Data[d] and the absolute spread as arguments;
                        // Math.Abs keeps that argument non-negative when the member lies below the
                        // best.
                        double gs = Helpers.ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng, Solution.Data[d], Math.Abs(_gaussParam[d]));
                        // The new gene is the draw plus fi times the best gene minus ca times the
                        // member's own gene.
                        xk.Data[d] = gs + fi * Solution.Data[d] - ca * population[i].Data[d];
                    }
                    xk.VerifyExcedingLimits(_problem.Parameters.EncodingInfo);
                    xk.ComputeFitness(ref _problem);
                    // Only a strict improvement replaces the member, and a clone is stored.
                    if (xk.Fitness > population[i].Fitness) population[i] = (Virus)xk.Clone();
                }
                // For g = 0 the factor is 1 - (Generations + 1) = -Generations, so every spread
                // changes sign.
                for (int d = 0; d < _problem.TotalDimensionality; d++)
                {
                    // (1 + Generations) / (g + 1) is a real division; with 10 generations and
                    // g = 1 the factor is 1 - 5.5 = -4.5.
                    _gaussParam[d] = _gaussParam[d] * (1 - ((1.0 + OptimizerSettings.Generations) / (g + 1)));
                }
                for (int i = 0; i < OptimizerSettings.PopSize; i++)
                {
                    Virus xk = new Virus(population[i]);
                    for (int d = 0; d < _problem.TotalDimensionality; d++)
                    {
                        // This phase draws from the ClassicVS generator rather than
                        // OptimizerSettings.Rng and offsets the centre by the spread times the
                        // draw.
                        xk.Data[d] = minoffSpores[d] + (_gaussParam[d] * (ExtendedRandom.GenerateRandomNumber(MyEnums.RandomNumberGeneratorApproach.ClassicVS)));
                    }
                    xk.VerifyExcedingLimits(_problem.Parameters.EncodingInfo);
                    xk.ComputeFitness(ref _problem);
                    if (population[i].Fitness < xk.Fitness)
                        population[i] = (Virus)xk.Clone();
                }
                // After sorting, the last n_best entries are the ones summed below, and the last
                // entry becomes Solution at the end of the pass.
                population.Sort();
                var fact = 1.0;
                // fact becomes (n_best + 1)!; for n_best = 2 it is 2 * 3 = 6.
                for(int k=2; k<n_best+2; k++)
                {
                    fact *= k;
                }
                // Worked for n_best = 2: auxil = 2 ln 3 - ln 7 ≈ 0.251, then delta = ln 3 / 0.251
                // / 2 ≈ 2.19, so the centre is about 2.19 times the sum of the last two genes.
                double auxil = n_best*Math.Log(1+n_best) - Math.Log(1+fact);
                double delta = Math.Log(1+n_best)/auxil;
                delta /= n_best;
                for (int d = 0; d < _problem.TotalDimensionality; d++)
                {
                    minoffSpores[d] = 0;
                    for (int i = 0; i < n_best; i++)
                    {
                        // PopSize - i - 1 walks back from the end of the sorted list, so n_best
                        // must not exceed PopSize.
                        minoffSpores[d] += population[OptimizerSettings.PopSize - i - 1].Data[d];
                    }
                    minoffSpores[d] = minoffSpores[d] * delta;
                }
                for (int i = 0; i < OptimizerSettings.PopSize; i++)
                {
                    Virus xk = (Virus)population[i].Clone();
                    for (int d = 0; d < _problem.TotalDimensionality; d++)
                    {
                        // Donor indices are drawn with bounds 1 and PopSize and truncated to int;
                        // r2 is redrawn until it differs from r1.
                        int r1 = (int)ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng,1,OptimizerSettings.PopSize);
                        int r2 = (int)ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng, 1, OptimizerSettings.PopSize);
                        while(r1==r2)
                            r2 = (int)ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng, 1, OptimizerSettings.PopSize);
                        // Each dimension gets its own pair of donors, and members replaced earlier
                        // in this same pass can be chosen.
                        xk.Data[d]= population[r1].Data[d] - ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng)* (population[r2].Data[d] - population[i].Data[d]);
                    }
                    xk.VerifyExcedingLimits(_problem.Parameters.EncodingInfo);
                    xk.ComputeFitness(ref _problem);
                    if (population[i].Fitness < xk.Fitness)
                        population[i] = xk;
                    
                }
                population.Sort();
                // The last entry is refined in place, and the clone in Solution can't be changed
                // through the list.
                population[OptimizerSettings.PopSize - 1] = ((Virus)population[OptimizerSettings.PopSize - 1].ImproveEntity(problem));
                Solution = (Virus)population[OptimizerSettings.PopSize - 1].Clone();
                Solution.WriteSolutionToFile();
               if (GeneralSettings.ActualFes > OptimizerSettings.MaximFes)
                {
                    // Setting g to Generations lets the rest of this pass run, and the loop's g++
                    // then ends it; metrics and the display see g = Generations.
                    g = OptimizerSettings.Generations;
                    Solution.WriteSolutionToFile(GeneralSettings.ActualFes);
                }
                if (OptimizerSettings.PerformanceMetrics) population.DeterminePerformanceMetrics(g, ref CurrentPopulationDiversity);
                Displayer.AppendText((OptimizerSettings.Generations - g) + " ");
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Fills population with PopSize members; a mode other than the three handled leaves it
        /// empty.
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
                        // Keeps whichever of the pair has higher fitness; a tie keeps the
                        // original.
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

                        // The ODE copies are interleaved, so the entity just added is at 2 * i.
                        var entODE = new Virus(combinedPopulation[2 * i]);
                        entODE.TransformToODECoreEntity(_problem.Parameters.EncodingInfo);
                        entODE.ComputeFitness(ref _problem);
                        combinedPopulation.Add(entODE);
                    }
                    // 2 * PopSize candidates are ranked by fitness and the top PopSize kept, so
                    // both members of one pair can survive.
                    combinedPopulation = combinedPopulation.OrderByDescending(x => x.Fitness).ToList();
                    for (var i = 0; i < OptimizerSettings.PopSize; i++) population.Add(combinedPopulation[i]);
                    break;
            }

        }
        private void GetControlParametersValues(CoreEntity individual, ref int n_best)
        {
            if (OPT.Settings.OptimizerSettings.SelfAdaptationParam)
            {
                if (OPT.Settings.OptimizerSettings.AdaptationOfInitializationParameters)
                {
                    // n_best is the last control gene (Ts, after delta) at the tail of Data; the
                    // initialization gene after it shifts the index by one. The value is truncated
                    // to int.
                    n_best = (int)individual.Data[_problem.TotalDimensionality - 2];
                }
                else
                {
                    // Without the initialization gene, n_best is read from the last gene and
                    // truncated to int.
                    n_best = (int)individual.Data[_problem.TotalDimensionality - 1];
                }
            }
            else
            {
                // Without self-adaptation n_best is half the population, truncated: PopSize 25
                // gives 12.
                n_best = OPT.Settings.OptimizerSettings.PopSize / 2;
            }
        }
    }
}
