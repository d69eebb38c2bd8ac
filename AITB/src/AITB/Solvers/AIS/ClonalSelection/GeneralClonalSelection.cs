/*
 * Runs a clonal selection search over a population of Antibody candidates for a Problem, where a
 * higher Fitness is better. Solve builds a starting population in one of four ways: networks
 * trained with the IMSL quasi-Newton trainer, mutated copies of seeded solutions, a sweep of
 * hidden-layer topologies for MLP problems, or random cells. It can then swap in opposed
 * candidates. Each generation refreshes the control parameters, prunes NaN and old weak cells,
 * ages the rest, and runs the inner ClonalSelection loop of CloneCells plus optional
 * backpropagation or random refinement. It then appends fresh random cells and improves the best
 * entry. ComputeFitnessInteractions sets _mediumFitness and GetControlParametersValues sets the
 * clone counts, and CloneCells reads both, so that order within a generation matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Imsl.DataMining.Neural;
using AITB.Core;
using AITB.Helpers;
using AITB.Settings;
using AITB.Problems;
using OPT.Settings;

namespace AITB.Solvers.AIS.ClonalSelection
{
    /// <summary>
    /// Throughout this class a candidate counts as better when its Fitness is larger: sorting is
    /// descending and every replacement requires a higher Fitness.
    /// </summary>
    class GeneralClonalSelection : GenericSolver
    {
        #region DATA

        /// <summary>
        /// The inner ClonalSelection loop stops once the average fitness rises by less than this
        /// amount in one pass; GetControlParametersValues sets it to 0.07.
        /// </summary>
        private double _clonalSelectionThreshold;

        /// <summary>
        /// _cloningIndividuals is how many parents CloneCells clones per pass, and _cloneNumber
        /// scales how many clones each parent gets.
        /// </summary>
        private int _cloneNumber, _cloningIndividuals;

        /// <summary>
        /// Fraction of PopSize that is added back as fresh random cells each generation; it is
        /// PercentOfNewlyAddedIndividuals divided by 100.
        /// </summary>
        private double _diversity;

        /// <summary>
        /// _mediumFitness is the population mean computed in ComputeFitnessInteractions, and
        /// CloneCells accepts clones only above 98% of it. _minFitness divides clone counts and
        /// mutation amplitudes, and CloneCells raises a negative value to 0.001.
        /// </summary>
        private double _mediumFitness, _minFitness;

        /// <summary>
        /// Passed to every new Antibody constructor. It is assigned only in
        /// GetControlParametersValues, which runs inside the generation loop, so the initial
        /// population is built with whatever the field holds before the first generation.
        /// </summary>
        private double _mutationFactor;

        private Problem _problem;

        /// <summary>
        /// The population list. Clones are appended during cloning, so it can grow well past
        /// PopSize; ComputeFitnessInteractions and CreateAntibodies prune it.
        /// </summary>
        public List<Antibody> Antibodies;

        #endregion

        #region METHODS

        public override void Solve(Problem problem)
        {
            _problem = problem;
            // Start of the topology sweep used for MLP problems: one hidden layer with 3 neurons
            // and no second layer. InitializeDistributedHiddenLayerNeurons advances these counters
            // through its ref parameters.
            int currentNrOfLayers = 1, currentNrNeuronsH1 = 3, currentNrNeuronsH2 = 0;
            bool isOk = true;
            // PopSize is only the starting capacity; the list is not limited to it.
            Antibodies = new List<Antibody>(OptimizerSettings.PopSize);
            if (ClonalSelectionSettings.InitializationWithLM)
            {
                LMInitialization(); 
            }
            else
            {
                // Each seeded solution is copied into a new Antibody, evaluated, and given age
                // zero so the age pruning does not remove it early.
                if (SolutionFromAnotherSource != null && SolutionFromAnotherSource.Count > 0)
                {
                    SolutionFromAnotherSource.ForEach(x =>
                    {
                        var ab = new Antibody(problem.Parameters, _mutationFactor) {Data = x.Data};
                        ab.ComputeFitness(ref problem);
                        ab.ResetAge();
                        Antibodies.Add(ab);
                    });
                    // The count is taken before any copies are added, so only the original seeds
                    // are copied, three times each. For example, 4 seeds with PopSize 30 give 4 +
                    // 12 = 16 entries, and 14 random cells fill the rest. The copies are not
                    // capped, so 9 seeds with PopSize 30 yield 36 antibodies.
                    int arhLength = Antibodies.Count;
                    if (arhLength < OptimizerSettings.PopSize)
                    {
                        for (int i = 0; i < arhLength; i++)
                            for (int j = 0; j < 3; j++)
                            {
                                var ab = (Antibody) Antibodies[i].Clone();
                                ab.GaussianMutation(0.5, 0.5, _problem.Parameters.EncodingInfo);
                                // The non-uniform step is scaled by the ratio of _minFitness to
                                // the seed's own fitness.
                                ab.MutateNonUniform(_minFitness / Antibodies[i].Fitness, _problem.Parameters.EncodingInfo);
                                ab.ComputeFitness(ref problem);
                                ab.ResetAge();
                                Antibodies.Add(ab);
                            }
                        if (Antibodies.Count < OptimizerSettings.PopSize)
                        {
                            int missing = OptimizerSettings.PopSize - Antibodies.Count;
                            for (int i = 0; i < missing; i++)
                            {
                                Antibodies.Add(new Antibody(problem.Parameters, _mutationFactor));
                                Antibodies[Antibodies.Count - 1].ComputeFitness(ref problem);
                            }
                        }
                    }
                }
                else
                {
                    // For MLP problems each antibody takes the next topology of the sweep; other
                    // problem types get plain random antibodies.
                    if (problem.GetType() == typeof(MLP))
                    for (int p = 0; p < OptimizerSettings.PopSize; p++)
                    {
                        // One antibody is added per pass. The layer counters are passed by
                        // reference, so each pass takes the next topology of the sweep, and each
                        // Solve call starts again with 1 layer and 3 neurons.
                        Antibody trsd = InitializeDistributedHiddenLayerNeurons(ref isOk, ref currentNrOfLayers,
                            ref currentNrNeuronsH1, ref currentNrNeuronsH2, _problem, _mutationFactor);
                        if (_problem.Parameters.IsNeuralNetwork)
                        {
                            // Genes from ActivationH1 up to, but excluding, SteepnessH1 are
                            // integer coded here. Any that fall outside their bounds are redrawn
                            // as a random integer built from that gene's MinValues and MaxValues.
                            for (int i = MLP.ActivationH1; i < MLP.SteepnessH1; i++)
                            {
                                if (trsd.Data[i] < _problem.Parameters.EncodingInfo.MinValues[i])
                                    trsd.Data[i] = ExtendedRandom.NextUniformInteger(
                                        (int) _problem.Parameters.EncodingInfo.MinValues[i],
                                        (int) _problem.Parameters.EncodingInfo.MaxValues[i] + 1);
                                else if (trsd.Data[i] > _problem.Parameters.EncodingInfo.MaxValues[i])
                                    trsd.Data[i] = ExtendedRandom.NextUniformInteger(
                                        (int) _problem.Parameters.EncodingInfo.MinValues[i],
                                        (int) _problem.Parameters.EncodingInfo.MaxValues[i] + 1);
                            }
                        }
                        trsd.ComputeFitness(ref _problem);
                        Antibodies.Add(trsd);
                    }
                    else
                    {
                        for (int i = 0; i < OptimizerSettings.PopSize; i++)
                        {
                            Antibodies.Add(new Antibody(problem.Parameters, _mutationFactor));
                            Antibodies[i].ComputeFitness(ref problem);
                        }
                    }
                }
            }
            // This may replace members with their opposed versions before the best one is chosen.
            ImproveInitialization();
            // The best initial antibody is both the starting Solution and the first reference for
            // the lowest testing error.
            BestSolutionWihtoutOverfitting = Antibody.GetBest(Antibodies);
            Solution = BestSolutionWihtoutOverfitting;
            for (int iteration = 0; iteration < OptimizerSettings.Generations; iteration++)
            {
                GetControlParametersValues(Solution);
                // Number of fresh random cells to add this generation. With PopSize 50 and
                // diversity 0.1 the rounded value 5 is below 10, so it becomes 7; with PopSize 200
                // it becomes 20 - 2 = 18.
                int numOfCells = (int) Math.Round(OptimizerSettings.PopSize*_diversity);
                numOfCells += numOfCells < 10 ? 2 : -2;

                // This must run before cloning, because it recomputes _mediumFitness, which
                // CloneCells uses as its acceptance floor, and removes NaN entries.
                ComputeFitnessInteractions();

                // Aging follows the pruning, so an antibody that is older than 5 and below the
                // mean is removed only in the next generation's pruning.
                Antibodies.ForEach(x => x.Aging());
                // When stop is requested, the counter jumps to the last generation, so this
                // generation still finishes before the loop exits.
                if (GeneralSettings.StopTraining)
                    iteration = OptimizerSettings.Generations - 1;
                ClonalSelection();
                CreateAntibodies(numOfCells);

                int ind = Antibody.GetIndexofBest(Antibodies);
                // The improved entity is written back into the list at the best index, so later
                // passes work on the improved version.
                Antibodies[ind] = (Antibody) Antibodies[ind].ImproveEntity(_problem);
                var sol = Antibodies[ind];

                // Tracked separately from Fitness: a clone of any antibody with a lower testing
                // MSE replaces the stored one, whether or not its Fitness is higher.
                if (BestSolutionWihtoutOverfitting.MSEtesting > sol.MSEtesting)
                    BestSolutionWihtoutOverfitting = (Antibody)sol.Clone();

                Solution = sol;
                Solution.WriteSolutionToFile();
                // FesValues holds evaluation counts at which a snapshot of the current solution is
                // also written.
                if (FesValues.Contains(GeneralSettings.ActualFes))
                {
                    Solution.WriteSolutionToFile(GeneralSettings.ActualFes);
                }

                if (OptimizerSettings.PerformanceMetrics)
                {
                    CoreEntity[] array = Antibodies.ToArray();
                    array.DeterminePerformanceMetrics(iteration, ref CurrentPopulationDiversity, false);
                }
                // Shows the remaining generation count. DoEvents lets the form process input,
                // which is how StopTraining can change while this loop runs.
                Displayer.AppendText((OptimizerSettings.Generations - iteration) + " ");
                Application.DoEvents();

                // Setting the counter to Generations ends the loop after the increment. This
                // happens on a stop request, on the budget being exceeded, or when Fitness equals
                // that exact value.
                if (GeneralSettings.StopTraining || Solution.Fitness == 10000000000 ||
                    GeneralSettings.ActualFes > OptimizerSettings.MaximFes)
                    iteration = OptimizerSettings.Generations;
            }
        }

        /// <summary>
        /// Sets the weights w and recsaves them only if the descent of the gradient is improves the antibody
        /// </summary>
        /// <param name="problem">problem to find its optima</param>
        /// <param name="mySol">antibody to improve; replaced by the improved copy when one is found</param>
        /// <param name="learningRate">learning rate that is used to control descent rate</param>
        private void ApplyBackPropagation(ref Problem problem, ref Antibody mySol, double learningRate)
        {
            // The best fitness seen so far starts as the input's own fitness, so only real gains
            // count as improvements.
            double solutionFitness = mySol.Fitness;
            short sutk = 0;
            bool isBkMutation = false;
            // Work is done on a copy, so mySol and the list stay untouched unless an epoch
            // improves on it.
            var backPropgatedAb = (Antibody) mySol.Clone();

            // Each epoch backpropagates from the best copy so far. A worse result is discarded,
            // and the next epoch starts again from the same best copy.
            for (int i = 0; i < NeuralNetworkSettings.BPEpochs; i++)
            {
                Antibody bkPopgated = backPropgatedAb.BackPropagation(problem.DataSet, learningRate);
                bkPopgated.ComputeFitness(ref problem);

                if (bkPopgated.Fitness > solutionFitness)
                {
                    solutionFitness = bkPopgated.Fitness;
                    backPropgatedAb = (Antibody) bkPopgated.Clone();
                    isBkMutation = true;
                }
                // sutk counts consecutive epochs without progress and resets to zero on an
                // improvement. Once it passes 50, i is pushed to the limit and the loop ends.
                if (bkPopgated.Fitness < backPropgatedAb.Fitness || bkPopgated.Fitness < solutionFitness - 5)
                    sutk++;
                else
                    sutk = 0;
                if (sutk > 50)
                    i = NeuralNetworkSettings.BPEpochs;
            }
            // mySol is removed by reference and the improved copy is appended. The caller's
            // reference then points to a separate clone, not to the object now in the list.
            if (isBkMutation)
            {
                Antibodies.Remove(mySol);
                Antibodies.Add(backPropgatedAb);
                mySol = (Antibody) backPropgatedAb.Clone();
            }
        }

        /// <summary>
        /// Clones and improves the antibodies until the average fitness stops improving by more than the threshold
        /// </summary>
        private void ClonalSelection()
        {
            bool notStopConditionReached;

            // Starting from zero means the first pass is compared against 0. For example, an
            // average of 0.05 is below the 0.07 threshold, so the loop stops after one pass.
            double previousFitnessAvg = 0;

            do
            {
                // CloneCells sorts the list in descending order and then removes some parents.
                // Antibodies[0] below is whatever entry comes first after that.
                CloneCells();

                // Backpropagation mode: one step is tried on the first entry. If it gains nothing
                // and that entry is older than 5, a random entry from the front half of the list
                // is tried instead.
                if (OptimizerSettings.SolutionUpgradeMode ==
                    MyEnums.SolutionUpgrade.WithBackpropagation)
                {
                    Antibody trsd =
                        Antibodies[0].BackPropagation(_problem.DataSet, NeuralNetworkSettings.BPLearningRate);

                    trsd.ComputeFitness(ref _problem);

                    trsd.ResetAge();
                    if (trsd.Fitness > Antibodies[0].Fitness)
                    {
                        Antibodies[0] = trsd;
                    }
                    else
                    {
                        if (Antibodies[0].Age > 5)
                        {
                            // The front half holds the higher-ranked entries of the sorted list.
                            int ind = ExtendedRandom.NextUniformInteger(0, Antibodies.Count/2);
                            trsd = Antibodies[ind].BackPropagation(_problem.DataSet,
                                NeuralNetworkSettings.BPLearningRate);

                            trsd.ComputeFitness(ref _problem);

                            trsd.ResetAge();
                            if (trsd.Fitness > Antibodies[ind].Fitness)
                                Antibodies[ind] = trsd;
                        }
                    }
                }
                // In this mode a coin flip chooses between 25 small random perturbations of the
                // first entry and the same backpropagation path as above.
                if (OptimizerSettings.SolutionUpgradeMode ==
                    MyEnums.SolutionUpgrade.WithBKorRandomOptimization)
                    if (ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) < 0.5)
                    {
                        for (int step = 0; step < 25; step++)
                        {
                            var trsd = (Antibody) Antibodies[0].Clone();
                            for (int i = 0; i < trsd.Data.Length; i++)
                            {
                                // Each gene moves by up to 1/100 of a random draw, with the sign
                                // set by (-1) raised to a random integer. VerifyExcedingLimits
                                // then keeps the gene inside its encoding bounds. Only a fitter
                                // result replaces Antibodies[0], so later steps perturb the newest
                                // best.
                                trsd.Data[i] += ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng)/
                                                100.0*
                                                Math.Pow(-1,
                                                    ExtendedRandom.NextUniformInteger(0, 4));
                                trsd.VerifyExcedingLimits(i, _problem.Parameters.EncodingInfo.MinValues[i],
                                    _problem.Parameters.EncodingInfo.MaxValues[i]);
                            }
                            trsd.ComputeFitness(ref _problem);
                            if (trsd.Fitness > Antibodies[0].Fitness)
                                Antibodies[0] = trsd;
                        }
                    }
                    else
                    {
                        Antibody trsd =
                            Antibodies[0].BackPropagation(_problem.DataSet,
                                NeuralNetworkSettings.BPLearningRate);

                        trsd.ComputeFitness(ref _problem);

                        trsd.ResetAge();
                        if (trsd.Fitness > Antibodies[0].Fitness)
                        {
                            Antibodies[0] = trsd;
                        }
                        else
                        {
                            if (Antibodies[0].Age > 5)
                            {
                                int ind = ExtendedRandom.NextUniformInteger(0,
                                    Antibodies.Count/2);
                                trsd = Antibodies[ind].BackPropagation(_problem.DataSet,
                                    NeuralNetworkSettings.BPLearningRate);

                                trsd.ComputeFitness(ref _problem);

                                trsd.ResetAge();
                                if (trsd.Fitness > Antibodies[ind].Fitness)
                                    Antibodies[ind] = trsd;
                            }
                        }
                    }
                // The average is taken over the whole list, including the clones appended in this
                // pass.
                var fitnessSum = 0.0;
                Antibodies.ForEach(x =>
                {
                    fitnessSum += x.Fitness;
                });
                double currentFitnessAvg = fitnessSum/Antibodies.Count;

                // The loop continues only while the average rises by at least the threshold; the
                // new average then becomes the baseline for the next pass.
                if (currentFitnessAvg - previousFitnessAvg < _clonalSelectionThreshold) notStopConditionReached = false;
                else
                {
                    notStopConditionReached = true;
                    previousFitnessAvg = currentFitnessAvg;
                }

                // Exceeding the evaluation budget or getting a NaN average ends the loop whatever
                // the gain.
                if (GeneralSettings.ActualFes > OptimizerSettings.MaximFes || double.IsNaN(currentFitnessAvg))
                    notStopConditionReached = false;

                if (FesValues.Contains(GeneralSettings.ActualFes))
                {
                    Solution = Antibody.GetBest(Antibodies);
                    Solution.WriteSolutionToFile(GeneralSettings.ActualFes);
                }
            } while (notStopConditionReached);
        }

        /// <summary>
        /// Runs the operations for the cloning and mutation of the antibodies 
        /// </summary>
        private void CloneCells()
        {
            // The descending sort puts the fittest first, which the end-alternating parent choice
            // below relies on.
            Antibodies = Antibodies.OrderByDescending(x => x.Fitness).ToList();
            // A negative _minFitness is raised to a small positive value before it is used as a
            // divisor.
            if (_minFitness < 0)
                _minFitness = 0.001;

            // The number of parents is capped by the list size.
            int clones = _cloningIndividuals < Antibodies.Count ? _cloningIndividuals : Antibodies.Count;

            // Clones must beat 98% of the mean fitness to be kept; for example, a mean of 0.80
            // gives a floor of 0.784.
            double localFitness = _mediumFitness*0.98;

            var backForTheDeath = new List<Antibody>();
            // The count is captured before the loop because AddToPopulation appends clones during
            // it. Indexing from ct therefore keeps reaching the original tail.
            int ct = Antibodies.Count;
            for (int i = 0; i < clones; i++)
            {
                // Parents alternate between the two ends: i = 0, 1, 2, 3 pick indices 0, ct - 1, 1
                // and ct - 2, so the best and the worst are cloned in turn.
                Antibody selectedClone = (i%2 == 0) ? Antibodies[i/2] : Antibodies[ct - i/2 - 1];

                // The clone count grows with the parent's fitness. For example, with _cloneNumber
                // 8 and fitness 0.5, the count is 4 when _minFitness is zero, and 4000 when
                // _minFitness is 0.001.
                int cloneNumber = (int) (_minFitness <= 0 ? _cloneNumber*selectedClone.Fitness : _cloneNumber*selectedClone.Fitness/_minFitness);
                // Counts above PopSize drop to PopSize / 2, so the 4000 above becomes 25 with
                // PopSize 50. Counts of zero or less become 1.
                cloneNumber = cloneNumber > OptimizerSettings.PopSize ? OptimizerSettings.PopSize/2 : cloneNumber <= 0 ? 1 : cloneNumber;
                var array = new Antibody[cloneNumber];
                bool isClonePositiveMutated = false;

                for (int cln = 0; cln < cloneNumber; cln++)
                {
                    // The entry just before i in the list acts as the neighbour; the first parent
                    // has none.
                    array[cln] = MutationStep((Antibody) selectedClone.Clone(), i > 0 ? Antibodies[i - 1] : null);

                    // If any clone beats its parent on the first try, the parent is marked for
                    // removal, because the better clone has already joined the list.
                    if (AddToPopulation(array[cln], selectedClone.Fitness, localFitness)) isClonePositiveMutated = true;
                }
                if (isClonePositiveMutated)
                    backForTheDeath.Add(selectedClone);
            }
            // Removal is deferred until after the loop so that indexing during cloning stays
            // valid.
            backForTheDeath.ForEach(x => Antibodies.Remove(x));
        }

        private Antibody MutationStep(Antibody antibody, Antibody leftNeighbour)
        {
            // One of seven operators is picked from the value returned; a value outside 1 to 7
            // leaves the clone unmutated before evaluation.
            switch (ExtendedRandom.SplitDataInInterval(7))
            {
                case 1:
                    antibody.GaussianMutation(0.5, ExtendedRandom.NextUniform(), _problem.Parameters.EncodingInfo);
                    break;
                case 2:
                    if (leftNeighbour != null) antibody.Mutate(leftNeighbour, _problem.Parameters.EncodingInfo);
                        else antibody.Mutate(_problem.Parameters.EncodingInfo);
                    break;
                case 3:
                    // The amplitude argument is the ratio of _minFitness to this clone's fitness.
                    antibody.Mutate(_minFitness / antibody.Fitness, _problem.Parameters.EncodingInfo);
                    break;
                case 4:
                    antibody.MutateNonUniform(_problem.Parameters.EncodingInfo);
                    break;
                case 5:
                    antibody.SomaticContiguousHyperMutation(_problem.Parameters.EncodingInfo);
                    break;
                case 6:
                    // The differential step uses the neighbour and the list's current first entry;
                    // without a neighbour it falls back to plain mutation.
                    if (leftNeighbour != null)
                        antibody.MutateDiferential(leftNeighbour, Antibodies[0], _problem.Parameters.EncodingInfo);
                    else antibody.Mutate(_problem.Parameters.EncodingInfo);
                    break;
                case 7:
                    antibody.PolynomialMutation(0.5, 20, _problem.Parameters.EncodingInfo);
                    break;
            }
            antibody.ComputeFitness(ref _problem);

            if (FesValues.Contains(GeneralSettings.ActualFes))
            {
                Solution = Antibody.GetBest(Antibodies);
                Solution.WriteSolutionToFile(GeneralSettings.ActualFes);
            }
            // Age is reset so the new clone is not caught by the pruning of antibodies older than
            // 5.
            antibody.ResetAge();
            return antibody;
        }

        /// <summary>
        /// A clone is kept only if it beats its parent by more than 0.0001 and also beats
        /// localFitness. For example, with parent 0.80 and floor 0.784, a clone at 0.8001 fails and
        /// one at 0.81 passes. True is returned only when the first try passes. The repair attempts
        /// below may still add the clone, but they return false, so the parent stays.
        /// </summary>
        private bool AddToPopulation(Antibody clone, double parentFitness, double localFitness)
        {
            if (parentFitness < clone.Fitness && clone.Fitness > localFitness &&
                clone.Fitness - parentFitness > 0.0001)
            {
                Antibodies.Add(clone);
                    return true;
            }
            else
            {
                // For most problems one gene from the first half of Data is swapped with one from
                // the second half, and the first index is then checked against its bounds.
                if (_problem.GetType() != typeof(ProcessOptimizationWithNeuralNetworkModel))
                {
                    int firstIndex = ExtendedRandom.NextUniformInteger(0, clone.Data.Length/2);
                    int secondIndex = ExtendedRandom.NextUniformInteger(clone.Data.Length/2 + 1, clone.Data.Length - 1);
                    clone.PairIntechangeMutation(firstIndex,
                        secondIndex);
                    Boundary.VerifyBoundaries(_problem.Parameters, firstIndex, clone, typeof (double));
                }
                else
                {
                    // For this problem type the swap stays inside the region from just after
                    // WeightsIH1 up to ThresholdH1, split at its midpoint.
                    clone.PairIntechangeMutation(
                        ExtendedRandom.NextUniformInteger(MLP.WeightsIH1 + 1, MLP.ThresholdH1/2),
                        ExtendedRandom.NextUniformInteger(MLP.ThresholdH1/2 + 1, MLP.ThresholdH1 - 1));
                }
                clone.ComputeFitness(ref _problem);
                if (parentFitness < clone.Fitness && clone.Fitness > localFitness &&
                    clone.Fitness - parentFitness > 0.0001)
                {
                    Antibodies.Add(clone);
                }
                else
                {
                    // Last attempt: a non-uniform mutation. Here the 0.0001 margin is dropped and
                    // any strict gain over the parent above the floor is enough.
                    clone.MutateNonUniform(_minFitness/clone.Fitness, _problem.Parameters.EncodingInfo);
                    clone.ComputeFitness(ref _problem);
                    if (parentFitness < clone.Fitness && clone.Fitness > localFitness)
                        Antibodies.Add(clone);
                }
                return false;
            }
        }

        private void ComputeFitnessInteractions()
        {
            // Null and NaN entries are collected first and removed after the loop, because the
            // list cannot change while ForEach runs. Only the remaining fitness values are summed.
            _mediumFitness = 0.0;
            var toRemove = new List<Antibody>();
            Antibodies.ForEach(x =>
            {
                if (x == null)
                    toRemove.Add(x);
                else if (!double.IsNaN(x.Fitness))
                    _mediumFitness += x.Fitness;
                else
                    toRemove.Add(x);
            });
            toRemove.ForEach(x => Antibodies.Remove(x));
            // The divisor is the count after removal, so the mean covers only valid entries.
            _mediumFitness /= Antibodies.Count;

            double localFitness = _mediumFitness;

            // When the list exceeds ten times PopSize, the pruning floor is raised by 10% so more
            // entries fall below it.
            if (Antibodies.Count > OptimizerSettings.PopSize*10)
                localFitness*= 1.1;

            // Only entries that are both below the floor and older than 5 are removed, so new
            // clones and fresh cells survive at least a few generations.
            Antibodies.RemoveAll(x => x.Fitness < localFitness && x.Age > 5);
        }

        /// <summary>
        /// Creates a set number of randomized antibodies 
        /// </summary>
        /// <param name="numOfCells">Number of antibodies to be created </param>
        private void CreateAntibodies(int numOfCells)
        {
            if (Antibodies.Count > OptimizerSettings.PopSize*500)
            {
                // When the list exceeds 500 times PopSize, the upper half is cut from the end,
                // keeping indices up to and including the starting Count/2.
                for (int i = (Antibodies.Count - 1), half = Antibodies.Count/2; i > half; i--)
                    Antibodies.RemoveAt(i);
            }
            // New random cells are evaluated and appended at the end of the list.
            for (int i = 0; i < numOfCells; i++)
            {
                var cell = new Antibody(_problem.Parameters, _mutationFactor);
                cell.ComputeFitness(ref _problem);
                Antibodies.Add(cell);
            }
        }

        private void LMInitialization()
        {
            // Builds PopSize feed-forward networks, trains each with the quasi-Newton trainer, and
            // converts it into an Antibody.
            for (int i = 0; i < OptimizerSettings.PopSize; i++)
            {
                var network = new FeedForwardNetwork();

                network.InputLayer.CreateInputs(_problem.DataSet.Inputs);

                network.OutputLayer.CreatePerceptrons(_problem.DataSet.Outputs, Activation.Logistic,
                    ExtendedRandom.NextUniformInteger(-10, 10));

                // The first hidden layer takes a random neuron count starting from 2 and bounded
                // by MaxNeuronsH1.
                network.CreateHiddenLayer()
                    .CreatePerceptrons(ExtendedRandom.NextUniformInteger(2, GeneralSettings.MaxNeuronsH1),
                        Activation.Tanh, ExtendedRandom.NextUniformInteger(-10, 10));

                // A second hidden layer is added only when MaxNeuronsH2 is positive; its neuron
                // count is drawn starting from 0.
                if (GeneralSettings.MaxNeuronsH2 > 0)
                    network.CreateHiddenLayer()
                        .CreatePerceptrons(ExtendedRandom.NextUniformInteger(0, GeneralSettings.MaxNeuronsH2),
                            Activation.Tanh, ExtendedRandom.NextUniformInteger(-10, 10));

                network.LinkAll();

                var trainer = new QuasiNewtonTrainer {MaximumTrainingIterations = ClonalSelectionSettings.LMIterations};
                // Train runs twice on the same training data, each run limited to LMIterations.
                trainer.Train(network, _problem.DataSet.xxTrainingData, _problem.DataSet.yyTrainingData);
                trainer.Train(network, _problem.DataSet.xxTrainingData, _problem.DataSet.yyTrainingData);
                Antibodies.Add(new Antibody(_problem.Parameters, _mutationFactor).ConvertFeedForwardNeuralNetworkToAntibody(network));
                // Antibodies[i] is the entry just added, because Solve creates an empty list
                // before calling this method.
                Antibodies[i].ComputeFitness(ref _problem);
            }
        }

        private void ImproveInitialization()
        {
            var removeList = new List<Antibody>();
            var addList = new List<Antibody>();
            // Opposition step: each antibody is compared with its opposite and replaced when the
            // opposite is fitter. The swaps are deferred until after ForEach.
            if (OptimizerSettings.Initialization == ModeOfInitialization.ODECompareOneByOne)
            {
                Antibodies.ForEach(x =>
                {
                    Antibody antiAB = x.TransformToOpposedAntibody(_problem.Parameters.EncodingInfo);
                    antiAB.ComputeFitness(ref _problem);
                    if (antiAB.Fitness > x.Fitness)
                    {
                        removeList.Add(x);
                        addList.Add(antiAB);
                    }
                });
                removeList.ForEach(x => Antibodies.Remove(x));
                addList.ForEach(x => Antibodies.Add(x));
            }
            // Here every opposite is added, the combined list is sorted, and RemoveRange drops N
            // entries starting at index N. For example, 30 antibodies become 60, and the 30
            // fittest remain.
            if (OptimizerSettings.Initialization == ModeOfInitialization.ODETakeNpIndividualsFromTheCombinedCrowd)
            {
                Antibodies.ForEach(x =>
                {
                    Antibody antiAB = x.TransformToOpposedAntibody(_problem.Parameters.EncodingInfo);
                    antiAB.ComputeFitness(ref _problem);
                    addList.Add(antiAB);
                });
                removeList.ForEach(x => Antibodies.Remove(x));
                int toRemove = addList.Count();
                addList.ForEach(x => Antibodies.Add(x));
                Antibodies = Antibodies.OrderByDescending(x=>x.Fitness).ToList();
                Antibodies.RemoveRange(toRemove, toRemove);

            }
        }

        /// <summary>
        /// Creates a predefined number of antibodies containing 1..GenaralSettings.MaxNeuronsH1(2) neurons on each hidden layer
        /// </summary>
        /// <param name="isOk">whether to continue or not</param>
        /// <param name="currentNrOfLayers">if necessary increments the hidden layers number</param>
        /// <param name="currentNrNeuronsH1">if necessary increments the first hidden layer neurons</param>
        /// <param name="currentNrNeuronsH2">if necessary increments the second hidden layer neurons, if any hidden layers number is set</param>
        /// <param name="_problem">the problem instance </param>
        /// <param name="mutationFactor">the mutation amplitude for all parameters</param>
        static Antibody InitializeDistributedHiddenLayerNeurons(ref bool isOk, ref int currentNrOfLayers,
            ref int currentNrNeuronsH1, ref int currentNrNeuronsH2, Problem _problem, double mutationFactor)
        {
            // The sweep advances one step per call. With MaxNeuronsH1 4 and MaxNeuronsH2 2, the
            // calls go (1,3,0), (1,4,0), (2,1,1), (2,2,2), (2,3,2), (2,4,2). The last combination
            // sets isOk to false, and later calls return random antibodies.
            if (isOk && _problem.GetType() != typeof(ProcessOptimizationWithNeuralNetworkModel))
            {
                var trgg2 = new Antibody(_problem.Parameters, DESettings.InitializationMaximumValue,
                    currentNrOfLayers, currentNrNeuronsH1, currentNrNeuronsH2);
                if (currentNrOfLayers == 2 && currentNrNeuronsH1 == GeneralSettings.MaxNeuronsH1 &&
                    currentNrNeuronsH2 == GeneralSettings.MaxNeuronsH2)
                {
                    // The antibody for the final combination is still returned; only the following
                    // calls switch to random ones.
                    isOk = false;
                }
                else
                {
                    if (currentNrNeuronsH1 < GeneralSettings.MaxNeuronsH1)
                        currentNrNeuronsH1++;
                    else
                    {
                        // Once the first layer reaches its maximum, the sweep moves to two layers
                        // and restarts the first layer at 1 neuron.
                        currentNrOfLayers++;
                        currentNrNeuronsH1 = 1;
                    }
                    if (currentNrOfLayers == 2 && currentNrNeuronsH2 < GeneralSettings.MaxNeuronsH2)
                        currentNrNeuronsH2++;
                }
                return trgg2;
            }
            else
            {
                Antibody spd =  new Antibody(_problem.Parameters, mutationFactor);
                return spd;
            }
        }

        /// <summary>
        /// Gets the values for the self adapted parameters, or static ones
        /// </summary>
        /// <param name="individual">the most promising individual</param>
        private void GetControlParametersValues(CoreEntity individual)
        {
            // With self-adaptation on, only _cloningIndividuals is recomputed, and the other
            // fields keep whatever values they already hold.
            if (OptimizerSettings.SelfAdaptationParam && individual != null)
            {
                _cloningIndividuals = (int) (OptimizerSettings.PopSize*ClonalSelectionSettings.PercentOfClonedAntibodies/
                                             100.0);
                return;
            }
            // Integer arithmetic: CloneNumber 20 with PopSize 50 gives 1000 / 100 = 10, which is
            // not above 10, so the result is 12.
            _cloneNumber = ClonalSelectionSettings.CloneNumber*OptimizerSettings.PopSize/100;
            _cloneNumber += _cloneNumber > 10 ? -2 : 2;
            _mutationFactor = ClonalSelectionSettings.MutationFactor;
            _clonalSelectionThreshold = 0.07;
            _diversity = ClonalSelectionSettings.PercentOfNewlyAddedIndividuals/100.0;
            // For example, PopSize 50 with 30 percent cloned gives 15 parents per pass.
            _cloningIndividuals = (int) (OptimizerSettings.PopSize*ClonalSelectionSettings.PercentOfClonedAntibodies/
                                         100.0);
        }


        /// <summary>
        /// No control parameters are reported for this solver.
        /// </summary>
        public override string GetControlParameters()
        {
            return string.Empty;
        }

        #endregion
    }
}
