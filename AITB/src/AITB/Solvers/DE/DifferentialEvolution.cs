using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AITB.Core;
using AITB.Settings;
using AITB.Helpers;
using AITB.Problems;
using OPT.Settings;

namespace AITB.Solvers.DE
{
    /// <summary>
    /// Differential evolution solver. Higher Fitness counts as better throughout: selection,
    /// sorting and the stop test all compare with "&gt;" or order descending.
    /// </summary>
    public class DifferentialEvolution:GenericSolver
    {   
        public Chromosome[] Population
        {
            get;
            private set;
        }

        /// <summary>
        /// Static, so every instance shares the last problem passed to Solve; two solvers running
        /// at once would overwrite each other's problem.
        /// </summary>
        private static Problem _problem;
        /// <summary>
        /// When true, Solve keeps the population given to the constructor instead of building one
        /// from the problem.
        /// </summary>
        private readonly bool _ExternalInitialization;
        private int _chromosomeLength; // Hold the length of the chromosome just for a not to get it on every calls on SetControlParameters and PerformMutationAndCrossover
        private int _indexOfBestSolution; // Hold the index of the best solution just for a not to get it on every calls on SetControlParameters and PerformMutationAndCrossover
        private double _previousBestFitness;
        #region Constructors

        public DifferentialEvolution()
        {
            // Only sizes the array, and its slots stay null. InitializePopulation replaces the
            // whole array in Solve, so the settings size only matters if something reads
            // Population before that.
            Population = new Chromosome[OPT.Settings.OptimizerSettings.PopSize];
            _ExternalInitialization = false;
        }

        /// <summary>
        /// Constructor with external initialization
        /// </summary>
        /// <param name="population">Initial population of solutions</param>
        public DifferentialEvolution(CoreEntity[] population)
        {
            // Each entity is wrapped in a new Chromosome. Mutation later writes into copies of
            // these, and the caller's array is not indexed again.
            Population = new Chromosome[population.Length];
            for (short i = 0; i < population.Length; i++)
                Population[i] = new Chromosome(population[i]);
            _ExternalInitialization = true;
        }

        #endregion

        /// <summary>
        /// Initializes the population of DE algorithm
        /// </summary>
        private void InitializePopulation()
        {
            Population = Chromosome.InitializePopulation(_problem);
            // Every chromosome is taken to have the same length, so reading index 0 is enough. The
            // self-adaptive modes store F and Cr in the last two genes and rely on this length.
            _chromosomeLength = Population[0].Data.Length; // To be used in SetControlParameters method and not to get it in every calls we will initialize this attribute here because it has all chromosomes have the same length
        }

        #region MutationAndCrossover

        /// <summary>
        /// Performs selfadaptive half mutation and crossover depends of how the parameter for mutation and crossover are going to be picked up
        /// </summary>
        /// <param name="target">Index of the target vector in population</param>
        private Chromosome PerformSelfAdaptiveHalfMutationAndCrossover(int target)
        {
            SetControlParameters(target);
            return PerformHalfMutationAndCrossover(target);
        }

        /// <summary>
        /// sets the mutation and crossover parameter values depending of the self adapatation approach selected.
        /// </summary>
        /// <param name="target">Target index value</param>
        private void SetControlParameters(int target)
        {
            // With self-adaptation off, F and Cr keep their configured values. These are global
            // settings, so each call here also changes them for every later trial vector.
            if (OptimizerSettings.SelfAdaptationParam)
                switch (DESettings.SelfAdaptationVersion)
                {
                    case SelfAdaptiveVersion.Simple_GenerationLevel:
                        // Generation level takes F and Cr from the current best Solution, so every
                        // target in one generation shares them until Solution changes.
                        DESettings.F = Solution.Data[_chromosomeLength - 2];
                        DESettings.Cr = Solution.Data[_chromosomeLength - 1];
                        break;

                    case SelfAdaptiveVersion.Simple_IndividualLevel:
                        DESettings.F = Population[target].Data[_chromosomeLength - 2];
                        DESettings.Cr = Population[target].Data[_chromosomeLength - 1];
                        break;
                    case SelfAdaptiveVersion.BrestSADE:
                        // With probability 0.1 each value is resampled in [0.1, 1.1); otherwise
                        // the target's own stored genes are used. The resampled value is not
                        // written back into the target's genes.
                        if (ExtendedRandom.NextUniform() < 0.1)
                            DESettings.F = 0.1 + ExtendedRandom.NextUniform();
                        else
                            DESettings.F = Population[target].Data[_chromosomeLength - 2];
                        if (ExtendedRandom.NextUniform() < 0.1)
                            DESettings.Cr = 0.1 + ExtendedRandom.NextUniform();
                        else
                            DESettings.Cr = Population[target].Data[_chromosomeLength - 1];
                        break;
                }
        }

        /// <summary>
        /// Mutates and crosses over only the second half of the genes, from Length/2 to the end.
        /// For a length of 7 that is indices 3 to 6; indices 0 to 2 are copied unchanged from the
        /// base vector.
        /// </summary>
        private Chromosome PerformHalfMutationAndCrossover(int target)
        {
            int diffChrom1, diffChrom2, mutChrom, diffChrom3, diffChrom4;
            GetCandidates(target, Population.Length, out diffChrom1, out diffChrom2, out mutChrom, out diffChrom3, out diffChrom4); // Get the candidates for mutation and crossover
            Chromosome diffVect = new Chromosome(Population[diffChrom1]);
            Chromosome trialVect;
            // The cut point for exponential crossover is drawn once per trial vector, so every
            // gene in the loop uses the same cut.
            int indexForExponentialCrossover = ExtendedRandom.NextUniformInteger(0, _chromosomeLength - 1);

            if (DESettings.DeMutationSolutionType != DEMutationType.RandToBest) // Make this statement outside the loop because will speed up the method, in order to save some bits of time in memory operations
            {
                // The base vector is mutChrom. GetCandidates has already made it the current
                // target, the best vector or a random distinct index, depending on the mutation
                // type.
                trialVect = new Chromosome(Population[mutChrom]);
                for (int j = diffVect.Data.Length / 2; j < diffVect.Data.Length; j++) // Compute the difference vector
                {
                    diffVect.Data[j] -= Population[diffChrom2].Data[j];
                    if (DESettings.NumberOfDifferentialVectors == DifferentialVectors.Two) // if the number of vectors for the difference is two
                    {
                        diffVect.Data[j] += Population[diffChrom3].Data[j];
                        diffVect.Data[j] -= Population[diffChrom4].Data[j];
                    }


                    diffVect.Data[j] *= DESettings.F; // Apply weigth to the difference vector
                    trialVect.Data[j] += diffVect.Data[j];
                    // Crossover runs per gene inside the loop. It may overwrite the gene just
                    // mutated with the target's value, so it must come after the mutation of gene
                    // j.
                    Crossover(target, ref trialVect, indexForExponentialCrossover, j);
                }
            }
            else // Copy the target vector and make it RAND/BEST by doing so
            {
                // Rand-to-best starts from the target, then pulls it toward the best vector by
                // Alfa and adds the scaled difference. Only one difference vector is used here,
                // even when Two is configured.
                trialVect = new Chromosome(Population[target]);
                int indexOfBestSolution = CoreEntityExtendedMethods.GetIndexOfBestSolution(Population);
                for (int j = diffVect.Data.Length / 2; j < diffVect.Data.Length; j++) // Compute the difference vector
                {
                    diffVect.Data[j] -= Population[diffChrom2].Data[j];
                    diffVect.Data[j] *= DESettings.F; // Apply weigth to the difference vector
                    trialVect.Data[j] += (DESettings.Alfa * (Population[indexOfBestSolution].Data[j] - trialVect.Data[j]));
                    trialVect.Data[j] += diffVect.Data[j];
                    Crossover(target, ref trialVect, indexForExponentialCrossover, j);
                }
            }

            return trialVect;
        }

        /// <summary>
        /// Performs selfadaptive third of mutation and crossover depends of how the parameter for mutation and crossover are going to be picked up
        /// </summary>
        /// <param name="target">Index of the target vector in population</param>
        private Chromosome PerformSelfAdaptiveThridMutationAndCrossover(int target)
        {
            SetControlParameters(target);
            return PerformAThirdOfMutationAndCrossover(target);
        }

        /// <summary>
        /// Mutates only the middle third of the genes, from Length/3 to 2*Length/3 (integer
        /// division). For a length of 9 that is indices 3 to 5.
        /// </summary>
        private Chromosome PerformAThirdOfMutationAndCrossover(int target)
        {
            int diffChrom1, diffChrom2, mutChrom, diffChrom3, diffChrom4;
            GetCandidates(target, Population.Length, out diffChrom1, out diffChrom2, out mutChrom, out diffChrom3, out diffChrom4); // Get the candidates for mutation and crossover
            // The exponential cut is drawn over the whole chromosome, so it can fall outside the
            // middle third. Then every gene in the range is either before the cut or past it.
            int indexForExponentialCrossover = ExtendedRandom.NextUniformInteger(0, _chromosomeLength - 1);
            Chromosome diffVect = new Chromosome(Population[diffChrom1]);
            Chromosome trialVect;


            if (DESettings.DeMutationSolutionType != DEMutationType.RandToBest) // Make this statement outside the loop because will speed up the method, in order to save some bits of time in memory operations
            {
                trialVect = new Chromosome(Population[mutChrom]);
                for (int j = _chromosomeLength / 3; j < _chromosomeLength * 2 / 3; j++) // Compute the difference vector
                {
                    diffVect.Data[j] -= Population[diffChrom2].Data[j];
                    if (DESettings.NumberOfDifferentialVectors == DifferentialVectors.Two) // if the number of vectors for the difference is two
                    {
                        diffVect.Data[j] += Population[diffChrom3].Data[j];
                        diffVect.Data[j] -= Population[diffChrom4].Data[j];
                    }


                    diffVect.Data[j] *= DESettings.F; // Apply weigth to the difference vector
                    trialVect.Data[j] += diffVect.Data[j];
                    Crossover(target, ref trialVect, indexForExponentialCrossover, j);
                }
            }
            else // Copy the target vector and make it RAND/BEST by doing so
            {
                trialVect = new Chromosome(Population[target]);
                int indexOfBestSolution = CoreEntityExtendedMethods.GetIndexOfBestSolution(Population);
                for (int j = _chromosomeLength / 3; j < _chromosomeLength * 2 / 3; j++) // Compute the difference vector
                {
                    diffVect.Data[j] -= Population[diffChrom2].Data[j];
                    diffVect.Data[j] *= DESettings.F; // Apply weigth to the difference vector
                    trialVect.Data[j] += (DESettings.Alfa * (Population[indexOfBestSolution].Data[j] - trialVect.Data[j]));
                    trialVect.Data[j] += diffVect.Data[j];
                    Crossover(target, ref trialVect, indexForExponentialCrossover, j);
                }
            }

            return trialVect;
        }

        /// <summary>
        /// Performs weigth mutation and crossover depends of how the parameter for mutation and crossover are going to be picked up
        /// </summary>
        /// <param name="target">Index of the target vector in population</param>
        private Chromosome PerformWeigthMutationAndCrossover(int target)
        {
            int diffChrom1, diffChrom2, mutChrom, diffChrom3, diffChrom4;
            GetCandidates(target, Population.Length, out diffChrom1, out diffChrom2, out mutChrom, out diffChrom3, out diffChrom4); // Get the candidates for mutation and crossover
            Chromosome diffVect = new Chromosome(Population[diffChrom1]);
            Chromosome trialVect;


            // Earlier genes keep the base vector's values. Which genes count as weights is set by
            // MLP.ThresholdH1 from the network layout.
            int initialWeigthIndex = MLP.ThresholdH1;
            int endWeigthIndex = diffVect.Data.Length;
            SetControlParameters(target);

            int indexForExponentialCrossover = ExtendedRandom.NextUniformInteger(0, diffVect.Data.Length - 1);
            if (DESettings.DeMutationSolutionType != DEMutationType.RandToBest) // Make this statement outside the loop because will speed up the method, in order to save some bits of time in memory operations
            {
                trialVect = new Chromosome(Population[mutChrom]);
                for (int j = initialWeigthIndex; j < endWeigthIndex; j++) // Compute the difference vector
                {
                    diffVect.Data[j] -= Population[diffChrom2].Data[j];
                    if (DESettings.NumberOfDifferentialVectors == DifferentialVectors.Two) // if the number of vectors for the difference is two
                    {
                        diffVect.Data[j] += Population[diffChrom3].Data[j];
                        diffVect.Data[j] -= Population[diffChrom4].Data[j];
                    }


                    diffVect.Data[j] *= DESettings.F; // Apply weigth to the difference vector
                    trialVect.Data[j] += diffVect.Data[j];
                    Crossover(target, ref trialVect, indexForExponentialCrossover, j);
                }
            }
            else // Copy the target vector and make it RAND/BEST by doing so
            {
                trialVect = new Chromosome(Population[target]);
                int indexOfBestSolution = CoreEntityExtendedMethods.GetIndexOfBestSolution(Population);
                for (int j = initialWeigthIndex; j < endWeigthIndex; j++) // Compute the difference vector
                {
                    diffVect.Data[j] -= Population[diffChrom2].Data[j];
                    diffVect.Data[j] *= DESettings.F; // Apply weigth to the difference vector
                    trialVect.Data[j] += (DESettings.Alfa * (Population[indexOfBestSolution].Data[j] - trialVect.Data[j]));
                    trialVect.Data[j] += diffVect.Data[j];
                    Crossover(target, ref trialVect, indexForExponentialCrossover, j);
                }
            }

            return trialVect;
        }

        /// <summary>
        /// Performs self adaptive mutation and crossover depends of how the parameter for mutation and crossover are going to be picked up
        /// </summary>
        /// <param name="target">Index of the target vector in population</param>
        private Chromosome PerformSelfAdaptiveMutationAndCrossover(int target)
        {
            SetControlParameters(target);
            return PerformMutationAndCrossover(target);
        }

        /// <summary>
        /// Performs mutation and crossover operations proper of DE algorithm
        /// </summary>
        /// <param name="target">Index of the target vector in population</param>
        private Chromosome PerformMutationAndCrossover(int target)
        {
            int diffChrom1, diffChrom2, mutChrom, diffChrom3, diffChrom4;
            GetCandidates(target, Population.Length, out diffChrom1, out diffChrom2, out mutChrom, out diffChrom3, out diffChrom4); // Get the candidates for mutation and crossover
            int indexForExponentialCrossover = ExtendedRandom.NextUniformInteger(0, _chromosomeLength - 1);
            Chromosome trialVect;
            Chromosome diffVect = new Chromosome(Population[diffChrom1]);


            if (DESettings.DeMutationSolutionType != DEMutationType.RandToBest) // Make this statement outside the loop because will speed up the method, in order to save some bits of time in memory operations
            {
                trialVect = new Chromosome(Population[mutChrom]);
                for (int j = 0; j < diffVect.Data.Length; j++) // Compute the difference vector
                {
                    diffVect.Data[j] -= Population[diffChrom2].Data[j];
                    if (DESettings.NumberOfDifferentialVectors == DifferentialVectors.Two) // if the number of vectors for the difference is two
                    {
                        diffVect.Data[j] += Population[diffChrom3].Data[j];
                        diffVect.Data[j] -= Population[diffChrom4].Data[j];
                    }


                    diffVect.Data[j] *= DESettings.F; // Apply weigth to the difference vector
                    trialVect.Data[j] += diffVect.Data[j];
                    Crossover(target, ref trialVect, indexForExponentialCrossover, j);
                }
            }
            else // Copy the target vector and make it RAND/BEST by doing so
            {
                trialVect = new Chromosome(Population[target]);
                int indexOfBestSolution = CoreEntityExtendedMethods.GetIndexOfBestSolution(Population);
                for (int j = 0; j < diffVect.Data.Length; j++) // Compute the difference vector
                {
                    diffVect.Data[j] -= Population[diffChrom2].Data[j];
                    diffVect.Data[j] *= DESettings.F; // Apply weigth to the difference vector
                    trialVect.Data[j] += (DESettings.Alfa * (Population[indexOfBestSolution].Data[j] - trialVect.Data[j]));
                    trialVect.Data[j] += diffVect.Data[j];
                    Crossover(target, ref trialVect, indexForExponentialCrossover, j);
                }
            }

            return trialVect;
        }

        /// <summary>
        /// Gene by gene, decides whether the trial keeps its mutated value or takes the target's.
        /// Exponential: genes before the cut always take the target's value, and from the cut on
        /// they take it when the draw is above Cr. Binomial: the target's value is taken when the
        /// draw is above Cr. So in both modes Cr is the chance of keeping a mutated gene.
        /// </summary>
        private void Crossover(int target, ref Chromosome trialVect, int indexForExponentialCrossover,
                               int caracteristicsIndex)
        {
            if (DESettings.CrossoverSolutionType == CrossoverType.Exponential)
            {
                if (caracteristicsIndex < indexForExponentialCrossover)
                {
                    trialVect.Data[caracteristicsIndex] = Population[target].Data[caracteristicsIndex];
                }
                else
                {
                    if (ExtendedRandom.NextUniform() > DESettings.Cr)
                        trialVect.Data[caracteristicsIndex] = Population[target].Data[caracteristicsIndex];
                }
            }
            else
            {
                if (ExtendedRandom.NextUniform() > DESettings.Cr)
                    trialVect.Data[caracteristicsIndex] = Population[target].Data[caracteristicsIndex];
            }
        }

        #endregion

        /// <summary>
        /// Returns the current values of the mutation and crossover parameters
        /// </summary>
        public override string GetControlParameters()
        {
            string parameters = string.Empty;
            parameters += "\tF = " + DESettings.F.ToString();
            parameters += "\tCr = " + DESettings.Cr.ToString();
            return parameters;
        }

        #region Solve

        /// <summary>
        /// One run runs until the generation limit, a stop request, a fitness above 1e10, or an
        /// evaluation count above MaximFes.
        /// </summary>
        public override void Solve(Problem problemm)
        {
            DateTime inicio = DateTime.Now;

            _problem = problemm;

            bool stopCondition = false;
            short generation = 0;

            // With fixed parameters, the values are recorded once before the loop because they
            // never change during the run.
            if (!OptimizerSettings.SelfAdaptationParam)
                OptimizerSettings.ControlParameters_FixedValues = GetControlParameters();

            /** a) Initialization of population **/
            Chromosome[] childGeneration = new Chromosome[Population.Length];
            if (!_ExternalInitialization)
            {
                InitializePopulation();

                // The best individual is found before the loop so that the per-generation
                // improvement step and the overfitting tracker start from a valid Solution.
                _indexOfBestSolution = CoreEntityExtendedMethods.GetIndexOfBestSolution(Population);
                Solution = (CoreEntity)Population[_indexOfBestSolution].Clone();
                if (FesValues.Contains(GeneralSettings.ActualFes))
                    Solution.WriteSolutionToFile(GeneralSettings.ActualFes);
                _previousBestFitness = 0;
                GeneralSettings.StopTraining = false;
            }
            else
            {
                _chromosomeLength = Population[0].Data.Length; // To be used in SetControlParameters method and not to get it in every calls we will initialize this attribute here because it has all chromosomes have the same length
                _indexOfBestSolution = CoreEntityExtendedMethods.GetIndexOfBestSolution(Population);
                Solution = (CoreEntity)Population[_indexOfBestSolution].Clone();
                _previousBestFitness = 0;
            }
            // Keeps the individual with the lowest testing MSE seen so far. This is kept apart
            // from Solution, which follows training fitness.
            BestSolutionWihtoutOverfitting = (CoreEntity)Solution.Clone();

            int iters = 0;
            while (!stopCondition)
            {
                /**b) Mutation and crossover **/
                bool changedInterpolation = !(ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) < 1 / 2.0);

                bool useBackpropagation = NeuralNetworkSettings.UseBackPropagationInDEALgorithmAtCrossover;
                if (changedInterpolation && NeuralNetworkSettings.AlternateUseOfBackPropagationInDEALgorithmAtCrossover)
                    NeuralNetworkSettings.UseBackPropagationInDEALgorithmAtCrossover = true;
                for (short i = 0; i < Population.Length; i++)
                {
                    Chromosome trialVect = PerformSelfAdaptiveMutationAndCrossover(i);
                    trialVect.VerifyExcedingLimits(_problem.Parameters.EncodingInfo);
                    // ComputeFitness takes the problem by ref and is expected to advance
                    // ActualFes. That is why the FES checkpoint is checked after each evaluation.
                    trialVect.ComputeFitness(ref _problem);
                    if (FesValues.Contains(GeneralSettings.ActualFes))
                        Solution.WriteSolutionToFile(GeneralSettings.ActualFes);
                    if (_problem.Parameters.IsNeuralNetwork && NeuralNetworkSettings.UseBackPropagationInDEALgorithmAtCrossover)
                    {
                        trialVect.ApplyBackPropagation(NeuralNetworkSettings.BPLearningRate, _problem);
                        if (FesValues.Contains(GeneralSettings.ActualFes))
                            Solution.WriteSolutionToFile(GeneralSettings.ActualFes);
                    }
                    // Fills childGeneration. Population is left untouched until every target is
                    // processed, so later trials in this generation still use the old vectors.
                    SelectionStep(i, trialVect, ref childGeneration);
                }

                if (DESettings.ApplyODENpSelection)
                    ApplyODENpRecombination(ref childGeneration);

                // The new generation is swapped in only after the whole generation has been built.
                for (short i = 0; i < Population.Length; i++)
                    Population[i] = childGeneration[i];


                if (changedInterpolation) NeuralNetworkSettings.UseBackPropagationInDEALgorithmAtCrossover = useBackpropagation;
                /** d) Upgrade the best solution in population (if required) **/
                if (OptimizerSettings.SolutionUpgradeMode != MyEnums.SolutionUpgrade.None)
                    ApplyDESettingsToSolutionAndPopulation(_problem);

                /** e) Acquire the best solution in the population **/
                _previousBestFitness = Solution.Fitness;
                // Selection may have moved the best vector, so its index is found again.
                _indexOfBestSolution = CoreEntityExtendedMethods.GetIndexOfBestSolution(Population);
                Population[_indexOfBestSolution] = (Chromosome)CoreEntityExtendedMethods.ImproveEntity(Population[_indexOfBestSolution], _problem);
                Solution = (Chromosome)Population[_indexOfBestSolution].Clone();
                if (FesValues.Contains(GeneralSettings.ActualFes))
                    Solution.WriteSolutionToFile(GeneralSettings.ActualFes);



                // Counts generations in which the best fitness went up, and resets on no
                // improvement. The count is not used further in this method.
                if (_previousBestFitness < Solution.Fitness)
                    iters++;
                else
                    iters = 0;

                _problem.CurrentIndividual = Solution;

                DateTime fin = DateTime.Now;
                // Ticks are 100 ns, so dividing by 10000 gives elapsed milliseconds since Solve
                // began.
                Solution.Time = (fin.Ticks - inicio.Ticks) / 10000;

                if (BestSolutionWihtoutOverfitting.MSEtesting > Solution.MSEtesting)
                    BestSolutionWihtoutOverfitting = (CoreEntity)Solution.Clone();

                if (OptimizerSettings.PerformanceMetrics)
                    CoreEntityExtendedMethods.DeterminePerformanceMetrics(Population, generation, ref CurrentPopulationDiversity, true);

                Solution.WriteSolutionToFile();
                Displayer.AppendText((OptimizerSettings.Generations - generation).ToString() + " ");
                // Keeps the Windows Forms UI responsive and lets a stop request set StopTraining
                // between generations.
                Application.DoEvents();


                // Generation is a short, so a limit above 32767 would overflow before this test
                // stops the loop.
                if (++generation > OptimizerSettings.Generations || GeneralSettings.StopTraining || Solution.Fitness > 1e10 || GeneralSettings.ActualFes > OptimizerSettings.MaximFes)
                    stopCondition = true;

                Population.WriteVectorToFile();
                if (Solution.Fitness > 1e10)
                    Displayer.AppendText("Error 0");

            }

            _problem.MSETotal = Solution.Fitness;
            _problem.CurrentIndividual = Solution;
        }
        #endregion

        /// <summary>
        /// Apply ODE Recombination to a child generation given a population
        /// </summary>
        /// <param name="childGeneration"></param>
        private void ApplyODENpRecombination(ref Chromosome[] childGeneration)
        {
            for (int i = 0; i < childGeneration.Length; i++)
            {
                Chromosome child = new Chromosome(childGeneration[i]);
                child.TransformToODECoreEntity(_problem.Parameters.EncodingInfo);
                child.ComputeFitness(ref _problem);
                if (child.Fitness > childGeneration[i].Fitness)
                    childGeneration[i] = new Chromosome(child);
            }

            // Recombination for the next generation
            childGeneration = childGeneration.OrderByDescending(x => x.Fitness).ToArray();
            // Reassigning Population to a sorted copy breaks the index link between Population and
            // childGeneration. The loop in Solve then copies childGeneration back over it.
            Population = Population.OrderByDescending(x => x.Fitness).ToArray();
            short PopulationIndex = 0, childGenerationIndex = 0;
            Chromosome[] combinedGeneration = new Chromosome[childGeneration.Length];
            // Merge of two lists sorted in descending order. The loop runs Length times and takes
            // one element per step, so neither index can pass the end of its array (the two lists
            // total 2*Length).
            for (int i = 0; i < Population.Length; i++)
            {
                if (Population[PopulationIndex].Fitness > childGeneration[childGenerationIndex].Fitness)
                {
                    combinedGeneration[i] = new Chromosome(Population[PopulationIndex]);
                    PopulationIndex++;
                }
                else
                {
                    combinedGeneration[i] = new Chromosome(childGeneration[childGenerationIndex]);
                    childGenerationIndex++;
                }
            }
            // The better half (the first Length/2 merged entries) is placed in the second half,
            // and entries from Length/2 on go to the front. For an odd length such as 5, entries 2
            // to 4 fill slots 0 to 2, entries 0 and 1 fill slots 3 and 4, and the best entry 0
            // lands in slot 3.
            for (int i = 0; i < Population.Length / 2; i++)
                childGeneration[i] = new Chromosome(combinedGeneration[Population.Length / 2 + i]);

            for (int i = Population.Length / 2; i < Population.Length; i++)
                childGeneration[i] = new Chromosome(combinedGeneration[i - Population.Length / 2]);

        }

        /// <summary>
        /// If enabled, doubles the population with opposition-based copies and keeps the fittest
        /// Population.Length of them. This costs one fitness evaluation per individual.
        /// </summary>
        private void ApplyDESettingsToSolutionAndPopulation(Problem problem)
        {
            // Apply settings to current solution and population
            if (DESettings.ApplyODEWhenSingleStationarySolution)
            {
                List<Chromosome> extendedPopulation = new List<Chromosome>();
                for (short i = 0; i < Population.Length; i++)
                {
                    extendedPopulation.Add(Population[i]);
                    extendedPopulation.Add(new Chromosome(Population[i]));
                    // The copy added just before this line sits at index 2i+1, so the original at
                    // 2i is left as it was.
                    extendedPopulation[i * 2 + 1].TransformToODECoreEntity(_problem.Parameters.EncodingInfo);
                    extendedPopulation[i * 2 + 1].ComputeFitness(ref problem);
                }
                extendedPopulation = extendedPopulation.OrderByDescending(x => x.Fitness).ToList();
                for (short i = 0; i < Population.Length; i++)
                    Population[i] = (Chromosome)extendedPopulation[i].Clone();
            }
        }

        #region Auxiliar_Methods
        /// <summary>
        /// Returns five distict random numbers in the non open ranges [0,population.Length] and different of target
        /// </summary>
        /// <param name="target">Index of the target vector in population</param>
        /// <param name="popSize">Size of population</param>
        /// <param name="diffChrom1">First index of the difference vector</param>
        /// <param name="diffChrom2">Second index of the difference vector</param>
        /// <param name="mutChrom">Index of the mutation vector</param>
        /// <param name="diffChrom3">First index of the second difference vector</param>
        /// <param name="diffChrom4">Second index of the second difference vector</param>
        private void GetCandidates(int target, int popSize, out int diffChrom1, out int diffChrom2, out int mutChrom, out int diffChrom3, out int diffChrom4)
        {
            diffChrom1 = diffChrom2 = mutChrom = diffChrom3 = diffChrom4 = target;

            if (popSize < 4)
                throw new Exception("Population size for Differential Evolution must be greater than 4");

            while (diffChrom1 == target) diffChrom1 = ExtendedRandom.NextUniformInteger(0, popSize);
            while (diffChrom2 == target || (diffChrom2 == diffChrom1)) diffChrom2 = ExtendedRandom.NextUniformInteger(0, popSize);
            // Puts the fitter of the two donors first, so the difference vector points from the
            // worse donor toward the better one.
            if (DESettings.HybridVersion == HybridApproach.BestFitnessVectorAsFirstMutationVector)
                if (Population[diffChrom1].Fitness < Population[diffChrom2].Fitness)
                {
                    int FitnessPreserver = diffChrom1;
                    diffChrom1 = diffChrom2;
                    diffChrom2 = FitnessPreserver;
                }
            if (DESettings.NumberOfDifferentialVectors == DifferentialVectors.Two)
            {
                while ((diffChrom3 == target) || (diffChrom3 == diffChrom1) || (diffChrom3 == diffChrom2)) diffChrom3 = ExtendedRandom.NextUniformInteger(0, popSize);
                while ((diffChrom4 == target) || (diffChrom4 == diffChrom1) || (diffChrom4 == diffChrom2) || (diffChrom4 == diffChrom3)) diffChrom4 = ExtendedRandom.NextUniformInteger(0, popSize);
            }

            switch (DESettings.DeMutationSolutionType)
            {
                case DEMutationType.Random:
                    while ((mutChrom == target) || (mutChrom == diffChrom1) || (mutChrom == diffChrom2) || (mutChrom == diffChrom3) || (mutChrom == diffChrom4)) mutChrom = ExtendedRandom.NextUniformInteger(0, popSize);
                    break;
                case DEMutationType.Best:
                    // Best mode copies the whole population and zeroes out the fitness of the
                    // target and the first two donors so they cannot be chosen. This assumes real
                    // fitness values are above zero. The optional third and fourth donors are not
                    // excluded.
                    Chromosome[] ChildWithoutTarget = new Chromosome[Population.Length];
                    for (int i = 0; i < Population.Length; i++)
                        ChildWithoutTarget[i] = new Chromosome(Population[i]);
                    ChildWithoutTarget[target].Fitness = 0;
                    ChildWithoutTarget[diffChrom1].Fitness = 0;
                    ChildWithoutTarget[diffChrom2].Fitness = 0;
                    mutChrom = CoreEntityExtendedMethods.GetIndexOfBestSolution(ChildWithoutTarget);
                    break;
                // Rand-to-best ignores mutChrom and uses the target as its base.
                case DEMutationType.RandToBest:
                    break;
                case DEMutationType.Current:
                    mutChrom = target;
                    break;
            }


        }

        /// <summary>
        /// Selection step
        /// </summary>
        /// <param name="vectorIndex">Index of vector</param>
        /// <param name="trialVect">Trial vector</param>
        /// <param name="childGeneration">population</param>
        private void SelectionStep(int vectorIndex, Chromosome trialVect, ref Chromosome[] childGeneration)
        {
            // With ODE selection, the trial is taken with no comparison; the fitness contest
            // happens later in ApplyODENpRecombination.
            if (!DESettings.ApplyODENpSelection)
                if (trialVect.Fitness > Population[vectorIndex].Fitness)
                    childGeneration[vectorIndex] = trialVect;
                else
                    childGeneration[vectorIndex] = Population[vectorIndex];
            else
                childGeneration[vectorIndex] = new Chromosome(trialVect);
        }

        #endregion
    }
}
