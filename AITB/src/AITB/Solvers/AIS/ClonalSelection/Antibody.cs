/*
 * Represents one candidate solution for a clonal selection search as a vector of real-valued
 * genes. The genes are either sampled inside per-gene bounds or laid out as a multilayer
 * perceptron encoding whose regions are found through MLP.GetIndex. The Mutate overloads,
 * MutateNonUniform, MutateDiferential and SomaticContiguousHyperMutation change Data in place.
 * TransformToOpposedAntibody, ConvertFeedForwardNeuralNetworkToAntibody and BackPropagation each
 * start from Clone and return a new antibody. The static GetBest helpers pick the highest fitness,
 * and Aging and ResetAge keep the Age counter that Clone carries over.
 */
using AITB.Core;
using AITB.Helpers;
using AITB.Problems;
using AITB.Settings;
using Imsl.DataMining.Neural;
using OPT.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace AITB.Solvers.AIS.ClonalSelection
{
    /// <summary>
    /// Data, Fitness, FitnessInfo, the MSE values and VerifyExcedingLimits come from its base
    /// types; this class adds age tracking and a mutation factor fixed at construction.
    /// </summary>
    public class Antibody : CoreEntity
    {
        /// <summary>
        /// Divisor in the step size of Mutate and MutateNonUniform: h starts as (1 / factor) times
        /// an exponential, so a larger factor gives smaller steps; it never changes after
        /// construction and Clone passes it on.
        /// </summary>
        private readonly double _mutationFactor;

        #region Properties

        /// <summary>
        /// Value that represents the normalized value of the antibody fitness
        /// Used for affinity maturation
        /// </summary>
        public double NormalizedFitness { get; private set; }


        /// <summary>
        /// Value used to detect how many times the antibody have been selected to 
        /// the next generation
        /// </summary>
        public int Age { get; private set; }

    

        #endregion

        /// <summary>
        /// Bare constructor used by Clone within this class; it leaves Data, Age and the neural
        /// flag unset so Clone can fill them from the source.
        /// </summary>
        private Antibody(double mutationFct)
        {
            _mutationFactor = mutationFct;
        }

        /// <summary>
        /// Creates a random solution
        /// </summary>
        /// <param name="param">Problem which will uses the chromosome.</param>
        public Antibody(AITBParameters param, double currentMutationFactor)
        {
            Age = 0;
            // The neural flag is copied from the parameters, but every gene is still filled
            // uniformly within its bounds, with no fixed layout.
            _isNNChromosome = param.IsNeuralNetwork;
            _mutationFactor = currentMutationFactor;
            Data = new double[param.EncodingInfo.NoGenes];
            // Each gene is drawn uniformly between its minimum and maximum: with bounds -2 and 4
            // and a draw of 0.5, the gene is -2 + 6 * 0.5 = 1.
            for (int i = 0; i < param.EncodingInfo.NoGenes; i++)
                Data[i] = param.EncodingInfo.MinValues[i] + ((param.EncodingInfo.MaxValues[i] - param.EncodingInfo.MinValues[i]) * ExtendedRandom.NextUniform());
        }
        
        


        /// <summary>
        /// Creates a chromosome for Neural Network.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="max">The maximum value that will be assigned to each link.</param>
        /// <param name="layerNumber">The layer number.</param>
        /// <param name="neuronNumberH1">The neuron number h1.</param>
        /// <param name="neuronNumberH2">The neuron number h2.</param>
        public Antibody(AITBParameters parameters, double max, double layerNumber, double neuronNumberH1, double neuronNumberH2)
        {
            _isNNChromosome = parameters.IsNeuralNetwork;
            // The mutation factor comes from the global ClonalSelectionSettings rather than from a
            // caller argument, unlike the other public constructor.
            _mutationFactor = ClonalSelectionSettings.MutationFactor;

            int noGenes = parameters.EncodingInfo.NoGenes;
            // lenght marks where random weights stop; it shrinks by two when the last two genes
            // are reserved below.
            int lenght = noGenes;
            Data = new double[noGenes];
            // In the neural layout the first three genes hold the layer count and the two hidden
            // layer sizes exactly as given, so the weight loop below starts at index 3.
            if (parameters.IsNeuralNetwork)
            {
                //We force to create the configuration on the the next three genes

                Data[0] = layerNumber;
                Data[1] = neuronNumberH1;
                Data[2] = neuronNumberH2;
                //
                // We verify if the specific version of differential evolution
                // uses an adaptive system for mutation using the chromosome
                //
                if (DESettings.SelfAdaptationVersion != SelfAdaptiveVersion.None)
                {
                    // When a DE self-adaptive version is active, the last two genes are drawn
                    // uniformly within their own bounds and kept out of the weight loop, which
                    // then fills indices 3 to noGenes - 3.
                    Data[noGenes - 2] = parameters.EncodingInfo.MinValues[noGenes - 2] + ExtendedRandom.NextUniform() * (parameters.EncodingInfo.MaxValues[noGenes - 2] - parameters.EncodingInfo.MinValues[noGenes - 2]);
                    Data[noGenes - 1] = parameters.EncodingInfo.MinValues[noGenes - 1] + ExtendedRandom.NextUniform() * (parameters.EncodingInfo.MaxValues[noGenes - 1] - parameters.EncodingInfo.MinValues[noGenes - 1]);
                    lenght -= 2;
                }

                // Weights are centred on zero and scaled by max: a generator value of 0.75 with
                // max 2 gives (0.75 - 0.5) * 2 * 2 = 1; the EncodingInfo bounds are not applied to
                // these genes.
                for (int i = 3; i < lenght; i++)
                    Data[i] = ((ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng)) - 0.5) * 2 * max;
            }
            else
            {
                // The non-neural case matches the other public constructor but draws from the
                // generator chosen by OptimizerSettings.Rng.
                for (int i = 0; i < noGenes; i++)
                    Data[i] = parameters.EncodingInfo.MinValues[i] + ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) * (parameters.EncodingInfo.MaxValues[i] - parameters.EncodingInfo.MinValues[i]);
            }
        }

        /// <summary>
        /// Clone an instance of Antibody.
        /// </summary>
        /// <returns>New instance of Antibody.</returns>
        public override object Clone()
        {
            // Copies fitness, age and the error values; NormalizedFitness and the neural flag are
            // not assigned, so the copy holds their defaults.
            Antibody chromosome = new Antibody(_mutationFactor)
            {
                Fitness = this.Fitness,
                FitnessInfo = this.FitnessInfo,
                Data = new double[this.Data.Length],
                Age = this.Age,
                MSEtesting = this.MSEtesting,
                MSEtraining = this.MSEtraining,
                MSEvalidation = this.MSEvalidation
            };
            // Data gets a new array filled element by element, so later mutations of the clone
            // write to its own array and not to the source's.
            for (int i = 0; i < Data.Length; i++)
                chromosome.Data[i] = this.Data[i];

            return chromosome;
        }

        /// <summary>
        /// Transforms to opposed solution.
        /// </summary>
        /// <param name="eInfo">The coding information.</param>
        /// <returns>A new solution with the genes mapped for the opposed solution.</returns>
        public Antibody TransformToOpposedAntibody(EncodingInformation eInfo)
        {
            // Each gene is reflected inside its interval as min + max - x: with bounds 0 and 10, a
            // gene of 3 becomes 7. Each iteration writes only its own index, which lets the loop
            // run in parallel.
            Antibody chr = (Antibody)this.Clone();
            Parallel.For(0, chr.Data.Length, i =>
            {
                chr.Data[i] = eInfo.MinValues[i] + eInfo.MaxValues[i] - chr.Data[i];
            });
            // The whole vector is checked against the bounds after reflection, which matters for a
            // gene that was outside its interval before.
            chr.VerifyExcedingLimits(eInfo);
            return chr;
        }



        /// <summary>
        /// Convert a Feed Forward Network into Antibody.
        /// </summary>
        /// <param name="ann">Feed Forward Network to be converted.</param>
        /// <returns>Antibody with ANN properties.</returns>
        public Antibody ConvertFeedForwardNeuralNetworkToAntibody(FeedForwardNetwork ann)
        {
            // Starts from a clone so that genes not written below, such as the first three
            // configuration genes, keep the values of this antibody.
            Antibody ch = (Antibody)this.Clone();

            int idxBias = MLP.GetIndex(MLP.NNEncCategory.ThresholdO, 0);
            int idxBias1 = MLP.GetIndex(MLP.NNEncCategory.ThresholdH1, 0);

            // Hidden layer sizes come from the network itself; a second layer of size zero selects
            // the single-layer branch below.
            int noH1 = ann.HiddenLayers.Any() ? ann.HiddenLayers[0].Nodes.Count() : 0;
            int noH2 = ann.HiddenLayers.Count() > 1 ? ann.HiddenLayers[1].Nodes.Count() : 0;

            int ni = NeuralNetworkSettings.NoInputs;
            int no = NeuralNetworkSettings.NoOutputs;

            // ann.Weights is read as consecutive blocks: input-to-H1 first, one row per input,
            // then either H1-to-output, or H1-to-H2 followed by H2-to-output. With 2 inputs, 3
            // hidden nodes and 1 output, Weights[0..5] go to the WeightsIH1 region and
            // Weights[6..8] to WeightsH1O.
            int idx = MLP.GetIndex(MLP.NNEncCategory.WeightsIH1, 0);
            int offset;
            for (int i = 0; i < ni; i++)
            {
                int indicator = i * noH1;
                for (int j = 0; j < noH1; j++)
                    ch.Data[idx + indicator + j] = ann.Weights[indicator + j];
            }

            // offset skips the ni * noH1 input weights already copied, so the next block is read
            // from there.
            offset = ni * noH1;
            if (noH2 == 0)
            {
                //single hidden layer
                idx = MLP.GetIndex(MLP.NNEncCategory.WeightsH1O, 0);
                int idxAct = MLP.GetIndex(MLP.NNEncCategory.ActivationH1, 0);
                for (int i = 0; i < noH1; i++)
                {
                    int indicator = i * no;
                    for (int j = 0; j < no; j++)
                        ch.Data[idx + indicator + j] = ann.Weights[offset + indicator + j];

                    // Perceptrons lists hidden nodes first and outputs after them: hidden node i
                    // takes its bias and activation from Perceptrons[i], and output i takes its
                    // bias from Perceptrons[noH1 + i].
                    ch.Data[idxBias1 + i] = ann.Perceptrons[i].Bias;
                    // Activations are stored as codes matched by runtime type: Logistic is written
                    // as 4, Tanh as 11 and any other type as 1.
                    ch.Data[idxAct + i] = ann.Perceptrons[i].Activation.GetType() == Activation.Logistic.GetType() ? 4 : ((ann.Perceptrons[i].Activation).GetType() == Activation.Tanh.GetType() ? 11 : 1);
                }

                for (int i = 0; i < ann.OutputLayer.Nodes.Count(); i++)
                {
                    ch.Data[idxBias + i] = ann.Perceptrons[noH1 + i].Bias;
                }
            }
            else
            {
                //double hidden layer
                idx = MLP.GetIndex(MLP.NNEncCategory.WeightsH1H2, 0);
                // offset2 is the size of the H1-to-H2 block, so H2-to-output weights start at
                // offset + offset2.
                int offset2 = noH1 * noH2;
                int idxAct = MLP.GetIndex(MLP.NNEncCategory.ActivationH1, 0);
                for (int i = 0; i < noH1; i++)
                {
                    int indicator = i * noH2;
                    for (int j = 0; j < noH2; j++)
                        ch.Data[idx + indicator + j] = ann.Weights[offset + indicator + j];

                    ch.Data[idxBias1 + i] = ann.Perceptrons[i].Bias;
                    ch.Data[idxAct + i] = ann.Perceptrons[i].Activation.GetType() == Activation.Logistic.GetType() ? 4 : ((ann.Perceptrons[i].Activation).GetType() == Activation.Tanh.GetType() ? 11 : 1);
                }

                idx = MLP.GetIndex(MLP.NNEncCategory.WeightsH2O, 0);
                int idxBias2 = MLP.GetIndex(MLP.NNEncCategory.ThresholdH2, 0);
                idxAct = MLP.GetIndex(MLP.NNEncCategory.ActivationH2, 0);
                for (int i = 0; i < noH2; i++)
                {
                    int indicator = i * no;
                    for (int j = 0; j < no; j++)
                        ch.Data[idx + indicator + j] = ann.Weights[offset + offset2 + indicator + j];

                    // With two hidden layers, Perceptrons holds the H1 nodes, then the H2 nodes,
                    // then the outputs, so H2 node i is at noH1 + i and output i is at noH1 + noH2
                    // + i.
                    ch.Data[idxBias2 + i] = ann.Perceptrons[noH1 + i].Bias;
                    ch.Data[idxAct + i] = ann.Perceptrons[noH1 + i].Activation.GetType() == Activation.Logistic.GetType() ? 4 : ((ann.Perceptrons[noH1 + i].Activation).GetType() == Activation.Tanh.GetType() ? 11 : 1);
                }

                for (int i = 0; i < no; i++)
                {
                    ch.Data[idxBias + i] = ann.Perceptrons[noH1 + noH2 + i].Bias;
                }
            }

            return ch;
        }

       


        /// <summary>
        /// Updates the age.
        /// </summary>
        public void Aging()
        {
            // Age only grows here and returns to zero in ResetAge; Clone carries the current value
            // over.
            Age++;
        }

        /// <summary>
        /// Resets the age.
        /// </summary>
        public void ResetAge()
        {
            Age = 0;
        }

        /// <summary>
        /// Apply the Backpropagation algorithm over the current chromosome.
        /// </summary>
        /// <param name="ds">The ds.</param>
        /// <param name="learningRate">The learning rate.</param>
        /// <returns></returns>
        public Antibody BackPropagation(NNDataset ds, double learningRate)
        {
            // Training runs on a network built from a clone's genes, and the updated weights and
            // biases are written back into that clone, which is returned; activation genes are not
            // rewritten.
            Antibody ch = (Antibody)this.Clone();
            NeuralNetwork ANN = new NeuralNetwork(ch.Data);


            ANN.Backpropagation(ds, learningRate);

            // Input-to-H1 weights are written from index 3, just after the three configuration
            // genes, rather than through MLP.GetIndex as the other blocks are.
            int idx = 3;
            for (int i = 0; i < NeuralNetworkSettings.NoInputs; i++)
            {
                for (int j = 0; j < ANN.NoH1; j++)
                {
                    int indicator = i * ANN.NoH1 + j;
                    ch.Data[idx + indicator] = ANN.Weights[indicator];
                }
            }

            // ANN.Weights follows the same block order as in
            // ConvertFeedForwardNeuralNetworkToAntibody: input-to-H1, then H1-to-output for one
            // hidden layer, or H1-to-H2 followed by H2-to-output for two.
            if (ANN.NoHiddenLayers == 1)
            {
                idx = MLP.GetIndex(MLP.NNEncCategory.WeightsH1O, 0);
                int offset = NeuralNetworkSettings.NoInputs * ANN.NoH1;
                for (int i = 0; i < ANN.NoH1; i++)
                {
                    for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                    {
                        int indicator = i * NeuralNetworkSettings.NoOutputs + j;
                        ch.Data[idx + indicator] = ANN.Weights[offset + indicator];
                    }
                }
            }
            else
            {
                idx = MLP.GetIndex(MLP.NNEncCategory.WeightsH1H2, 0);
                int offset = NeuralNetworkSettings.NoInputs * ANN.NoH1;
                for (int i = 0; i < ANN.NoH1; i++)
                {
                    for (int j = 0; j < ANN.NoH2; j++)
                    {
                        int indicator = i * ANN.NoH2 + j;
                        ch.Data[idx + indicator] = ANN.Weights[offset + indicator];
                    }
                }

                idx = MLP.GetIndex(MLP.NNEncCategory.WeightsH2O, 0);
                // offset moves past both earlier blocks: with 4 inputs, 5 H1 nodes and 3 H2 nodes,
                // the H2-to-output weights start at 20 + 15 = 35.
                offset += ANN.NoH1 * ANN.NoH2;
                for (int i = 0; i < ANN.NoH2; i++)
                {
                    for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                    {
                        int indicator = i * NeuralNetworkSettings.NoOutputs + j;
                        ch.Data[idx + indicator] = ANN.Weights[offset + indicator];
                    }
                }
            }

            // ANN.Biases lists H1, then H2, then outputs; with one hidden layer the H2 loop runs
            // zero times as long as NoH2 is zero.
            int idxBias = MLP.GetIndex(MLP.NNEncCategory.ThresholdH1, 0);
            for (int i = 0; i < ANN.NoH1; i++)
                ch.Data[idxBias + i] = ANN.Biases[i];

            idxBias = MLP.GetIndex(MLP.NNEncCategory.ThresholdH2, 0);
            for (int i = 0; i < ANN.NoH2; i++)
                ch.Data[idxBias + i] = ANN.Biases[ANN.NoH1 + i];

            idxBias = MLP.GetIndex(MLP.NNEncCategory.ThresholdO, 0);
            for (int i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
                ch.Data[idxBias + i] = ANN.Biases[ANN.NoH1 + ANN.NoH2 + i];

            return ch;
        }

        /// <summary>
        /// Gets the best of the list of chromosomes.
        /// </summary>
        /// <param name="antibodies">The chromosome list.</param>
        /// <returns>Best Chromosome.</returns>
        public static Antibody GetBest(List<Antibody> antibodies)
        {
            // Higher fitness wins, and the search starts from a threshold of 0.0, so only a
            // strictly positive fitness replaces the first element. If no antibody beats 0.0,
            // antibodies[0] is returned even when it is null. Ties keep the earlier entry, and an
            // empty list throws on the first index.
            Antibody best = antibodies[0];
            double bestFitness = 0.0;
            foreach (Antibody s in antibodies)
                if (s != null)
                    if (s.Fitness > bestFitness)
                    {
                        bestFitness = s.Fitness;
                        best = s;
                    }

            return best;
        }

        /// <summary>
        /// Gets the index of best chromosome.
        /// </summary>
        /// <param name="antibodies">The chromosome list.</param>
        /// <returns>Best index.</returns>
        public static int GetIndexofBest(List<Antibody> antibodies)
        {
            // Follows the same rule as GetBest for lists: null entries are skipped but still
            // counted, so the returned position matches the list. With fitnesses 0.2, null, 0.9,
            // 0.9 the result is 2; when every fitness is at or below zero it is 0.
            Antibody best = antibodies[0];
            int idx = 0;
            int idxBest = 0;
            double bestFitness = 0.0;
            foreach (Antibody s in antibodies)
            {
                if (s != null)
                    if (s.Fitness > bestFitness)
                    {
                        bestFitness = s.Fitness;
                        idxBest = idx;
                    }
                idx++;
            }
            return idxBest;
        }

        /// <summary>
        /// Gets the best of the list of chromosomes.
        /// </summary>
        /// <param name="antibodies">The chromosome list.</param>
        /// <returns>Best Chromosome.</returns>
        public static Antibody GetBest(Antibody[] antibodies)
        {
            // The array version does not skip null entries, so a null element throws when its
            // Fitness is read; otherwise it follows the list version.
            Antibody best = antibodies[0];
            double bestFitness = 0.0;
            foreach (Antibody s in antibodies)
                if (s.Fitness > bestFitness)
                {
                    bestFitness = s.Fitness;
                    best = s;
                }

            return best;
        }

        #region Mutation

        /// <summary>
        /// Mutates the differential.
        /// </summary>
        /// <param name="neighboorLeft">The left neighboor.</param>
        /// <param name="neighboorRight">The right neighboor.</param>
        /// <param name="eInfo">The coding info.</param>
        public void MutateDiferential(Antibody neighboorLeft, Antibody neighboorRight, EncodingInformation eInfo)
        {
            // Only a middle span is changed: the start is drawn from the lower half and the end
            // from above the midpoint. With 10 genes, start comes from NextUniformInteger(0, 5)
            // and end from NextUniformInteger(6, 10).
            int idxStart = ExtendedRandom.NextUniformInteger(0, eInfo.NoGenes / 2);
            int idxEnd = ExtendedRandom.NextUniformInteger(eInfo.NoGenes / 2 + 1, eInfo.NoGenes);

            Parallel.For(idxStart, idxEnd, i =>
            {
                // Each gene moves by a fresh uniform fraction of the difference between the two
                // neighbours at that index, then is checked against its own bounds; each iteration
                // touches only index i.
                Data[i] += ExtendedRandom.NextUniform() * (neighboorLeft.Data[i] - neighboorRight.Data[i]);
                VerifyExcedingLimits(i, eInfo.MinValues[i], eInfo.MaxValues[i]);
            });

        }


        /// <summary>
        /// Mutates the hipermutation clonal factor proportional.
        /// </summary>
        public void Mutate(EncodingInformation eInfo)
        {
            // Step size h grows as fitness shrinks. With a factor of 0.5 and fitness 1, h = 2 *
            // e^5, about 296.8, which the cap divides once to about 2.97. With fitness 10, h = 2 *
            // e^0.5, about 3.30, and stays as is. Only one division is made, so values above
            // 10,000 stay above 100, and a fitness of zero makes h infinite.
            double h = ((1.0 / _mutationFactor) * Math.Exp((1.0 / Fitness) * 5));
            if (h > 100) h /= 100;
            int idxStart = 0;
            int idxEnd = Data.Length;
            // Half the time the whole vector is perturbed; otherwise a span with its start in the
            // lower half and its end above the midpoint.
            double sign = ExtendedRandom.NextUniform();
            if (sign > 0.5)
            {
                idxStart = ExtendedRandom.NextUniformInteger(0, eInfo.NoGenes / 2);
                idxEnd = ExtendedRandom.NextUniformInteger(eInfo.NoGenes / 2 + 1, eInfo.NoGenes);
            }

            for (int i = idxStart; i < idxEnd; i++)
            {
                // Each gene moves up or down with equal chance by h times a fresh uniform draw,
                // then is checked against its bounds.
                sign = ExtendedRandom.NextUniform();
                if (sign > 0.5)
                    Data[i] += h * ExtendedRandom.NextUniform();
                else
                    Data[i] -= h * ExtendedRandom.NextUniform();

                VerifyExcedingLimits(i, eInfo.MinValues[i], eInfo.MaxValues[i]);
            }
        }

        /// <summary>
        /// Mutates the hipermutation clonal factor proportional.
        /// </summary>
        /// <param name="partialAffinity">The part of fitness compared to others.</param>
        public void Mutate(double partialAffinity, EncodingInformation eInfo)
        {
            // Uses the same scheme as the overload above, but the exponent is the given
            // partialAffinity: with a factor of 0.5 and partialAffinity 2, h = 2 * e^2, about
            // 14.8, which is below the cap.
            double h = ((1.0 / _mutationFactor) * Math.Exp(partialAffinity));
            if (h > 100)
                h /= 100;

            int idxStart = 0;
            int idxEnd = Data.Length;
            double sign = ExtendedRandom.NextUniform();
            if (sign > 0.5)
            {
                idxStart = ExtendedRandom.NextUniformInteger(0, eInfo.NoGenes / 2);
                idxEnd = ExtendedRandom.NextUniformInteger(eInfo.NoGenes / 2 + 1, eInfo.NoGenes);
            }

            for (int i = idxStart; i < idxEnd; i++)
            {
                sign = ExtendedRandom.NextUniform();
                if (sign > 0.5)
                    Data[i] += h * ExtendedRandom.NextUniform();
                else
                    Data[i] -= h * ExtendedRandom.NextUniform();

                VerifyExcedingLimits(i, eInfo.MinValues[i], eInfo.MaxValues[i]);
            }

        }


        /// <summary>
        /// Mutates the non-uniform.
        /// </summary>
        public void MutateNonUniform(EncodingInformation eInfo)
        {
            //
            //  Defines the probability of mutation, when the fitness is higher the probability
            //  is lower and vice-versa
            //
            double h = ((1.0 / _mutationFactor) * Math.Exp((1.0 / Fitness) * 20));
            // The exponent here uses 20 / Fitness, so h rises much faster than in Mutate as
            // fitness falls; after the single division by 100 it can still exceed 1.
            if (h > 100) h /= 100;
            // Unlike Mutate, a middle span is always used rather than the whole vector half the
            // time.
            int idxStart = ExtendedRandom.NextUniformInteger(0, eInfo.NoGenes / 2);
            int idxEnd = ExtendedRandom.NextUniformInteger(eInfo.NoGenes / 2 + 1, eInfo.NoGenes);
            //
            //  Makes mutation of each gene
            //
            for (int i = idxStart; i < idxEnd; i++)
            {
                // result = 1 - u^(1 - h). For h below 1 it lies in [0, 1] and moves the gene that
                // fraction of the way toward the chosen bound: h = 0.5 and u = 0.25 give 1 - 0.5 =
                // 0.5, halfway. For h above 1 the exponent is negative, u^(1 - h) is at least 1
                // and result is zero or negative, so the gene moves away from that bound.
                double result = 1.0 - Math.Pow(ExtendedRandom.NextUniform(), (1 - h));
                //Verifica de acordo com o indivíduo
                if (ExtendedRandom.NextUniform() > 0.5)
                    Data[i] = Data[i] + (eInfo.MaxValues[i] - Data[i]) * result;
                else
                    Data[i] = Data[i] - (Data[i] - eInfo.MinValues[i]) * result;

                VerifyExcedingLimits(i, eInfo.MinValues[i], eInfo.MaxValues[i]);
            }
        }

        /// <summary>
        /// Mutates the non-uniform.
        /// </summary>
        /// <param name="partialFitness">The part of fitness compared to others.</param>
        public void MutateNonUniform(double partialFitness, EncodingInformation eInfo)
        {
            // Same operator with partialFitness as the exponent: a factor of 1 and a
            // partialFitness of 0 give h = 1, so 1 - h is 0, u^0 is 1 and result is 0, leaving
            // every gene unchanged before the bound check.
            double h = ((1.0 / _mutationFactor) * Math.Exp(partialFitness));
            if (h > 100) h /= 100;
            int idxStart = ExtendedRandom.NextUniformInteger(0, eInfo.NoGenes / 2);
            int idxEnd = ExtendedRandom.NextUniformInteger(eInfo.NoGenes / 2 + 1, eInfo.NoGenes);

            for (int i = idxStart; i < idxEnd; i++)
            {
                double result = 1.0 - Math.Pow(ExtendedRandom.NextUniform(), (1 - h));
                //Verifica de acordo com o indivíduo
                if (ExtendedRandom.NextUniform() > 0.5)
                    Data[i] = Data[i] + (eInfo.MaxValues[i] - Data[i]) * result;
                else
                    Data[i] = Data[i] - (Data[i] - eInfo.MinValues[i]) * result;

                VerifyExcedingLimits(i, eInfo.MinValues[i], eInfo.MaxValues[i]);
            }
        }

        /// <summary>
        /// Mutates the specified neighboor.
        /// </summary>
        /// <param name="neighboor">The neighboor.</param>
        public void Mutate(Antibody neighboor, EncodingInformation eInfo)
        {
            // Recombination with one neighbour: each gene in the range becomes the midpoint of its
            // own value and the neighbour's, so 2 and 6 give 4. The range is the whole vector or a
            // middle span, with equal chance.
            int idxStart = 0;
            int idxEnd = Data.Length;
            double sign = ExtendedRandom.NextUniform();
            if (sign > 0.5)
            {
                idxStart = ExtendedRandom.NextUniformInteger(0, eInfo.NoGenes / 2);
                idxEnd = ExtendedRandom.NextUniformInteger(eInfo.NoGenes / 2 + 1, eInfo.NoGenes);
            }

            Parallel.For(idxStart, idxEnd, i =>
            {
                Data[i] = (Data[i] + neighboor.Data[i]) / 2.0;
                VerifyExcedingLimits(i, eInfo.MinValues[i], eInfo.MaxValues[i]);
            });
        }

        /// <summary>
        /// Mutates the specified neighboor left.
        /// </summary>
        /// <param name="neighboorLeft">The left neighboor.</param>
        /// <param name="neighboorRight">The right neighboor.</param>
        public void Mutate(Antibody neighboorLeft, Antibody neighboorRight, EncodingInformation eInfo)
        {
            // Always uses a middle span; each gene becomes the mean of itself and both neighbours,
            // so 1, 2 and 6 give 3.
            int idxStart = ExtendedRandom.NextUniformInteger(0, eInfo.NoGenes / 2);
            int idxEnd = ExtendedRandom.NextUniformInteger(eInfo.NoGenes / 2 + 1, eInfo.NoGenes);

            Parallel.For(idxStart, idxEnd, i =>
            {
                Data[i] = (Data[i] + neighboorLeft.Data[i] + neighboorRight.Data[i]) / 3.0;
                VerifyExcedingLimits(i, eInfo.MinValues[i], eInfo.MaxValues[i]);
            });
        }

        public void SomaticContiguousHyperMutation(EncodingInformation eInfo)
        {
            // Two positions are drawn in the region between MLP.WeightsIH1 and MLP.ActivationH1;
            // start is the base index, and end only caps how many genes are touched.
            int start = ExtendedRandom.NextUniformInteger(MLP.WeightsIH1, MLP.ActivationH1);
            int end = ExtendedRandom.NextUniformInteger(MLP.WeightsIH1, MLP.ActivationH1);

            // limit keeps start + i below MLP.ActivationH1 - 1 while the loop counts from
            // MLP.WeightsIH1. With WeightsIH1 = 3, ActivationH1 = 20, start = 10 and end = 15,
            // limit = min(14, 9) = 9, so i runs from 3 to 8 and genes 13 to 18 are candidates. If
            // limit is at or below WeightsIH1, nothing changes.
            int limit = Math.Min(end - 1, MLP.ActivationH1 - 1 - start);
            for (int i = MLP.WeightsIH1; i < limit; i++)
            {
                // Each candidate is replaced by 5.0 minus its value with probability one half.
                if (ExtendedRandom.NextUniform() < 0.5)
                    Data[start + i] = 5.0 - Data[start + i];
            }

            // With probability one half, a second pass covers the region from MLP.ActivationH1 to
            // the end of Data, replacing each chosen gene by its maximum minus its value.
            if (ExtendedRandom.NextUniform() < 0.5)
            {
                start = ExtendedRandom.NextUniformInteger(MLP.ActivationH1, Data.Length);
                end = ExtendedRandom.NextUniformInteger(MLP.ActivationH1, Data.Length);

                // Here the loop also starts at MLP.ActivationH1, so start + i is at least start +
                // MLP.ActivationH1, and limit keeps it below Data.Length - 1.
                limit = Math.Min(end - 1, Data.Length - 1 - start);
                for (int i = MLP.ActivationH1; i < limit; i++)
                {
                    if (ExtendedRandom.NextUniform() < 0.5)
                        Data[start + i] = eInfo.MaxValues[start + i] - Data[start + i];
                }
            }

        }


        #endregion

    }
}
