/*
 * Builds real-valued candidate solutions for the optimizer. Each one holds a gene array sized from
 * EncodingInfo and filled randomly within per-gene bounds; for neural-network encodings the array
 * holds structure genes followed by symmetric random weights. Copy constructors duplicate the
 * genes together with the fitness results, so a variant can be transformed and scored without
 * touching its source. Initialize fills a population of OptimizerSettings.PopSize entries and
 * scores each through ComputeFitness. The two ODE modes pair each random chromosome with a
 * TransformToODECoreEntity variant and keep the one with the higher Fitness.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AITB.Helpers;
using AITB.Problems;
using AITB.Settings;
using OPT.Settings;

namespace AITB.Core
{
    public class Chromosome : CoreEntity
    {
        /// <summary>
        /// Draws each gene as MinValues[i] plus a random draw times the gene's range. For example,
        /// bounds -1..3 and a draw of 0.25 give -1 + 0.25*4 = 0. Both bound arrays need at least
        /// NoGenes entries.
        /// </summary>
        public Chromosome(AITBParameters parameters)
        {
            _isNNChromosome = parameters.IsNeuralNetwork;

            NoGenes = parameters.EncodingInfo.NoGenes;

            Data = new double[NoGenes];

            for (var i = 0; i < NoGenes; i++)
            {
                Data[i] = parameters.EncodingInfo.MinValues[i] + ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) *
                          (parameters.EncodingInfo.MaxValues[i] - parameters.EncodingInfo.MinValues[i]);
            }

        }

        /// <summary>
        /// Uses the same per-gene draw, run through Parallel.For; each iteration writes only its
        /// own index. When createRandomValues is false, every gene keeps the array default of 0.0.
        /// </summary>
        public Chromosome(AITBParameters parameters, bool createRandomValues)
        {
            _isNNChromosome = parameters.IsNeuralNetwork;

            NoGenes = parameters.EncodingInfo.NoGenes;

            Data = new double[NoGenes];

            if (createRandomValues == true)
            {
                Parallel.For(0, NoGenes, (i, state) =>
                {
                    Data[i] = parameters.EncodingInfo.MinValues[i] + ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) *
                              (parameters.EncodingInfo.MaxValues[i] - parameters.EncodingInfo.MinValues[i]);

                });
            }


        }

        /// <summary>
        /// For neural-network encodings, the first three genes are drawn within their bounds. The
        /// weight genes start at index 3 and ignore the bounds. When DE self-adaptation is active,
        /// two trailing genes are also drawn within their bounds.
        /// </summary>
        public Chromosome(AITBParameters parameters, double max)
        {
            _isNNChromosome = parameters.IsNeuralNetwork;

            NoGenes = parameters.EncodingInfo.NoGenes;

            Data = new double[NoGenes];

            var noNetGenes = NoGenes;

            if (parameters.IsNeuralNetwork)
            {
                for (var i = 0; i < 3; i++)
                {
                    Data[i] = parameters.EncodingInfo.MinValues[i] + ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) *
                         (parameters.EncodingInfo.MaxValues[i] - parameters.EncodingInfo.MinValues[i]);
                }

                if (DESettings.SelfAdaptationVersion != SelfAdaptiveVersion.None)
                {
                    // The trailing pair sits at NoGenes-2 and NoGenes-1. Shrinking noNetGenes by
                    // two keeps the weight loop off them; with NoGenes 20, the weights fill
                    // indices 3 to 17.
                    var i = NoGenes - 2;
                    Data[i] = parameters.EncodingInfo.MinValues[i] + ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) *
                              (parameters.EncodingInfo.MaxValues[i] - parameters.EncodingInfo.MinValues[i]);
                    i = i + 1;
                    Data[i] = parameters.EncodingInfo.MinValues[i] + ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) *
                              (parameters.EncodingInfo.MaxValues[i] - parameters.EncodingInfo.MinValues[i]);

                    // no of weights
                    noNetGenes = noNetGenes - 2;
                }

                for (var i = 3; i < noNetGenes; i++)
                {
                    // Weights are spread around zero and scaled by max. A draw of 0.75 with max 2
                    // gives (0.25)*2*2 = 1, and a draw of 0 gives -max.
                    Data[i] = (ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) - 0.5) * 2 * max;
                }    
            }
            else
            {
                for (var i = 0; i < NoGenes; i++)
                {
                    Data[i] = parameters.EncodingInfo.MinValues[i] + ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) *
                              (parameters.EncodingInfo.MaxValues[i] - parameters.EncodingInfo.MinValues[i]);
                }
            }

            

        }

        /// <summary>
        /// Uses the same gene layout as the constructor above. The difference is that genes 0 to 2
        /// take the given layerNumber and neuron counts rather than random values, so the caller
        /// fixes the network shape while the weights stay random.
        /// </summary>
        public Chromosome(AITBParameters parameters, double max, double layerNumber, double neuronNumberH1, double neuronNumberH2)
        {
            _isNNChromosome = parameters.IsNeuralNetwork;

            NoGenes = parameters.EncodingInfo.NoGenes;

            var noNetGenes = NoGenes;

            Data = new double[NoGenes];

            if (parameters.IsNeuralNetwork)
            {

                Data[0] = layerNumber;
                Data[1] = neuronNumberH1;
                Data[2] = neuronNumberH2;

                if (DESettings.SelfAdaptationVersion != SelfAdaptiveVersion.None)
                {
                    Data[NoGenes - 2] = parameters.EncodingInfo.MinValues[NoGenes - 2] + ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) *
                              (parameters.EncodingInfo.MaxValues[NoGenes - 2] - parameters.EncodingInfo.MinValues[NoGenes - 2]);
                    Data[NoGenes - 1] = parameters.EncodingInfo.MinValues[NoGenes - 1] + ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) *
                              (parameters.EncodingInfo.MaxValues[NoGenes - 1] - parameters.EncodingInfo.MinValues[NoGenes - 1]);

                    // no of weights
                    noNetGenes = noNetGenes - 2;

                }

                for (var i = 3; i < noNetGenes; i++)
                {
                    Data[i] = (ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) - 0.5) * 2 * max;
                }
            }
            else
            {
                Parallel.For(0, NoGenes, (i, state) =>
                {
                    Data[i] = parameters.EncodingInfo.MinValues[i] + ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) *
                        (parameters.EncodingInfo.MaxValues[i] - parameters.EncodingInfo.MinValues[i]);

                });
            }
        }

        // copy constructor
        public Chromosome(Chromosome c)
        {
            _isNNChromosome = c._isNNChromosome;

            NoGenes = c.NoGenes;
            Fitness = c.Fitness;
            MSEtesting = c.MSEtesting;
            MSEtraining = c.MSEtraining;
            FitnessInfo = c.FitnessInfo;

            if (c.Data == null)
                Data = null;
            else
            {
                Data = new double[c.Data.Length];
                // BlockCopy counts bytes, hence Length * sizeof(double); five genes copy 40 bytes.
                // Because the copy gets a new array, transforming or mutating it leaves the
                // source's genes unchanged.
                Buffer.BlockCopy(c.Data, 0, Data, 0, c.Data.Length * sizeof(double));
            }
        }

        // alternate copy constructor
        public Chromosome(CoreEntity c)
        {
            _isNNChromosome = c._isNNChromosome;

            // NoGenes is taken from the source's Data length, not from a stored count.
            NoGenes = c.Data.Length;
            Fitness = c.Fitness;
            MSEtesting = c.MSEtesting;
            MSEtraining = c.MSEtraining;
            FitnessInfo = c.FitnessInfo;

            if (c.Data == null)
                Data = null;
            else
            {
                Data = new double[c.Data.Length];
                Buffer.BlockCopy(c.Data, 0, Data, 0, c.Data.Length * sizeof(double));
            }
        }

        /// <summary>
        /// Copies the given values one by one into a new array and starts Fitness at 0.0.
        /// </summary>
        public Chromosome(double[] data)
        {
            NoGenes = data.Length;
            Fitness = 0.0;
            Data = new double[NoGenes];

            for (var i = 0; i < NoGenes; i++)
                Data[i] = data[i];
        }

        public int NoGenes { get; }

        public void CreateDynamicsOfModeledProcess(Problem problem)
        {
            if (problem.GetType() == typeof(MLP))
            {
            }
        }

        public static Chromosome[] InitializePopulation(Problem _problem)
        {
            var population = Initialize(_problem);

            return population;
        }
        /// <summary>
        /// A call with only the problem resolves to the array overload. This list overload is
        /// chosen only when the bool is passed explicitly, and its value is not read.
        /// </summary>
        public static List<Chromosome> InitializePopulation(Problem _problem, bool isList = true)
        {
            var population = Initialize(_problem);

            return population.ToList();
        }

        private static Chromosome[] Initialize(Problem _problem)
        {
            // Slots stay null if OptimizerSettings.Initialization matches none of the cases below.
            var chromosomes = new Chromosome[OptimizerSettings.PopSize];

            switch (OptimizerSettings.Initialization)
            {

                case ModeOfInitialization.Normal:
                    for (var i = 0; i < OptimizerSettings.PopSize; i++)
                    {
                        // Each new chromosome goes through VerifyExcedingLimits against the
                        // encoding before it is scored.
                        var ochromosome = new Chromosome(_problem.Parameters);
                        ochromosome.VerifyExcedingLimits(_problem.Parameters.EncodingInfo);
                        ochromosome.ComputeFitness(ref _problem);
                        chromosomes[i] = ochromosome;
                    }
                    break;
                case ModeOfInitialization.ODECompareOneByOne:
                    for (var i = 0; i < OptimizerSettings.PopSize; i++)
                    {
                        // c1 is the random chromosome and c2 is its transformed copy. Both are
                        // scored, so every slot costs two fitness evaluations.
                        var c1 = new Chromosome(_problem.Parameters);
                        c1.ComputeFitness(ref _problem);
                        var c2 = new Chromosome(c1);
                        c2.TransformToODECoreEntity(_problem.Parameters.EncodingInfo);
                        c2.ComputeFitness(ref _problem);
                        // Keeps the higher fitness. A tie keeps the untransformed c1.
                        if (c1.Fitness < c2.Fitness)
                            chromosomes[i] = c2;
                        else
                            chromosomes[i] = c1;
                    }
                    break;
                case ModeOfInitialization.ODETakeNpIndividualsFromTheCombinedCrowd:
                    // generate secondary population
                    var c1s = new Chromosome[OptimizerSettings.PopSize];
                    var c2s = new Chromosome[OptimizerSettings.PopSize];

                    for (var j = 0; j < OptimizerSettings.PopSize; j++)
                    {
                        c2s[j] = new Chromosome(_problem.Parameters);
                        c2s[j].ComputeFitness(ref _problem);

                        c1s[j] = new Chromosome(c2s[j]);
                        c1s[j].TransformToODECoreEntity(_problem.Parameters.EncodingInfo);
                        c1s[j].ComputeFitness(ref _problem);
                    }

                    // sort populations
                    c1s = c1s.OrderByDescending(x => x.Fitness).ToArray();
                    c2s = c2s.OrderByDescending(x => x.Fitness).ToArray();

                    var idx = 0;
                    var idx1 = 0;
                    var idx2 = 0;

                    // Merges the two sorted arrays, taking the higher head each step; a tie takes
                    // from c1s. For example, c2s fitness [9,5] and c1s [7,6] with PopSize 2 yield
                    // [9,7]. idx1 + idx2 always equals idx, so neither index can pass PopSize-1.
                    while (idx < OptimizerSettings.PopSize)
                    {
                        if (c2s[idx2].Fitness > c1s[idx1].Fitness)
                        {
                            chromosomes[idx] = c2s[idx2];
                            idx2++;
                        }
                        else
                        {
                            chromosomes[idx] = c1s[idx1];
                            idx1++;
                        }
                        idx++;
                    }

                    break;
            }

            return chromosomes;
        }

        public override object Clone()
        {
            var _p = this;
            // _p is typed Chromosome, so this resolves to the Chromosome copy constructor rather
            // than the CoreEntity one.
            var clone = new Chromosome(_p);
            return clone;
        }
    }
}
