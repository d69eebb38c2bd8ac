/*
 * Holds one candidate solution as a gene vector with its fitness and error figures, and gives the
 * search algorithms the operations they run on it. These are evaluation against a Problem,
 * Gaussian and polynomial mutation, repair of genes that leave their limits, a backpropagation
 * step on the weights, and distances to another entity. Evaluation copies results out of the
 * Problem right after its FitnessFunction returns, so that per-call state must be read in that
 * order. Concrete subclasses supply Clone.
 */
using AITB.Helpers;
using AITB.Problems;
using AITB.Settings;
using MathNet.Numerics;
using OPT.Settings;
using System;

namespace AITB.Core
{
    public abstract class CoreEntity : IComparable, ICloneable
    {
        public bool _isNNChromosome;

        #region Properties
        public double[] Data { get; set; }
        public double Fitness { get; set; }
        public string FitnessInfo { get; set; }
        public double MSEtraining { get; set; }
        public double MSEvalidation { get; set; }
        public double MSEtesting { get; set; }
        public double Time { get; set; }
        #endregion

        /// <summary>
        /// Sorting puts the lowest fitness first. obj must be a CoreEntity. A NaN fitness on
        /// either side is read as 0.
        /// </summary>
        public int CompareTo(object obj)
        {
            CoreEntity entity = (CoreEntity)obj;
            double own = double.IsNaN(this.Fitness) ? 0.0 : this.Fitness;
            double other = double.IsNaN(entity.Fitness) ? 0.0 : entity.Fitness;

            if (own < other)
                return -1;
            else if (own > other)
                return 1;
            return 0;
        }

        #region Public Methods

        /// <summary>
        /// Reads FitnessInfo, MSEtraining and MSEtesting from problem after FitnessFunction
        /// returns, so FitnessFunction must set them for this entity. Each call also adds one to
        /// the global evaluation counter ActualFes.
        /// </summary>
        public void ComputeFitness(ref Problem problem)
        {
            this.Fitness = problem.FitnessFunction(this);
            this.FitnessInfo = problem.FitnessInfo;
            MSEtraining = problem.MSEtraining;  //MSE training computed in fitness function
            MSEtesting = problem.MSEtesting;    //MSE testing computed in fitness function
            GeneralSettings.ActualFes++;
        }
        public void SaveToFile(Problem problem)
        {
            // Evaluates again before saving, which refreshes the problem's per-call fields and
            // counts one more evaluation. SaveToFile then writes whatever CurrentIndividual holds.
            this.ComputeFitness(ref problem);
            problem.CurrentIndividual = this;
            problem.SaveToFile();
        }

        public void CreateDynamicOfProcess(Problem problem)
        {
            // The exact-type test matches MLP itself only, so an instance of a class derived from
            // MLP is skipped without error.
            if (problem.GetType() == typeof(MLP))
            {
                problem.CurrentIndividual = this;
                ((MLP)problem).CreateFileWithDynamicOfProcess();
            }
        }

        public void CreateDynamicOfProcessWithComputedLfrozenAndMLP(Problem problem)
        {
            if (problem.GetType() == typeof(MLP))
            {
                problem.CurrentIndividual = this;
                ((MLP)problem).CreateFileWithDynamicOfProcessWhenLfrozenIsComputed();
            }
        }

        #endregion

        #region Mutation

        public void PairIntechangeMutation(int i, int j)
        {
            double interchangeVar = this.Data[i];
            this.Data[i] = this.Data[j];
            this.Data[j] = interchangeVar;
        }

        public void GaussianMutation(double mutationProbability, double stDev,
            EncodingInformation eInfo)
        {
            // Only a random contiguous window of genes is considered, beginning in the first half
            // of Data and ending in the second half, and genes outside it never change. Every gene
            // in the window passes through the limit repair, whether it was mutated or not.
            int start = ExtendedRandom.NextUniformInteger(0, Data.Length / 2);
            int stop = ExtendedRandom.NextUniformInteger(Data.Length / 2, Data.Length);
            for (int j = start; j < stop; ++j)
            {
                if (ExtendedRandom.NextUniform() < mutationProbability)
                {
                    this.Data[j] = ExtendedRandom.NextNormal(this.Data[j], stDev);
                }
                VerifyExcedingLimits(j, eInfo.MinValues[j], eInfo.MaxValues[j]);
            }
        }

        public void PolynomialMutation(double mutationProbability, double miu, EncodingInformation eInfo)
        {
            int start = ExtendedRandom.NextUniformInteger(0, Data.Length / 2);
            int stop = ExtendedRandom.NextUniformInteger(Data.Length / 2, Data.Length); ;
            for (int j = start; j < stop; j++)
            {
                double rand = ExtendedRandom.NextUniform();
                double rand2 = 0;
                // Both branches assign a step, so every gene in the window moves. The comparison
                // with mutationProbability only chooses which of the two formulas builds the step
                // from rand and the gene's position in its range.
                if (rand < mutationProbability)
                {
                    rand2 = Math.Pow(2 * rand + (1 - 2 * rand) * Math.Pow((eInfo.MaxValues[j] - Data[j]) / (eInfo.MaxValues[j] - eInfo.MinValues[j]), miu + 1), 1 / (miu + 1)) - 1;
                }
                else
                    rand2 = 1 - Math.Pow(2 * (1 - rand) + 2 * (rand - 0.5) * Math.Pow((Data[j] - eInfo.MinValues[j]) / (eInfo.MaxValues[j] - eInfo.MinValues[j]), miu + 1), 1 / (miu + 1));



                // The step is scaled by the gene's range width. Any result outside the limits, or
                // NaN from Math.Pow of a negative base, is redrawn in the next call.
                Data[j] = Data[j] + rand2 * (eInfo.MaxValues[j] - eInfo.MinValues[j]);
                VerifyExcedingLimits(j, eInfo.MinValues[j], eInfo.MaxValues[j]);
            }
        }

        #endregion

        #region Exceeding Limits Verification

        public void VerifyExcedingLimits(int index, double min, double max)
        {
            // Redraws uniformly across [min, max] until the value is a number inside the limits,
            // so NaN is replaced too. A value already inside keeps its value.
            while (double.IsNaN(Data[index]) || Data[index] > max || Data[index] < min)
            {
                Data[index] = min + ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) * (max - min);
            }
        }

        public void VerifyExcedingLimits(EncodingInformation eInfo)
        {
            // Applies the same repair as the single-index overload to every gene, with limits from
            // eInfo at the same index, so eInfo's arrays must be at least as long as Data.
            for (int i = 0; i < Data.Length; i++)
            {
                while ((double.IsNaN(Data[i]) || Data[i] > eInfo.MaxValues[i] || Data[i] < eInfo.MinValues[i]))
                {
                    Data[i] = eInfo.MinValues[i] + ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) * (eInfo.MaxValues[i] - eInfo.MinValues[i]);
                }
            }
        }
        #endregion

        public abstract Object Clone();

        public CoreEntity BackPropagation(NNDataset ds, double learningRate)
        {
            CoreEntity cePrev = this;
            // The network is built from the clone's genes, its trained weights are written back
            // into the clone from index 3 onward, and the clone is returned.
            CoreEntity ceReturned = (CoreEntity)this.Clone();

            NeuralNetwork nn = new NeuralNetwork(ceReturned.Data);
            nn.Backpropagation(ds, learningRate);

            for (int i = 0; i < nn.Weights.Length; i++)
            {
                ceReturned.Data[3 + i] = nn.Weights[i];     //3-no of variable parameters; 4-no of fixed parameters
            }
            return ceReturned;
        }

        public string GetControlParameterValues(MyEnums.Optimizers opt)
        {
            string s = string.Empty;

            // With self-adaptation on, the last NoSelfAdaptationParams genes are listed from the
            // farthest back to the last. For example, a count of 2 with 10 genes gives P2 =
            // Data[8] and then P1 = Data[9]. Otherwise the fixed-value text from the settings is
            // returned as it is.
            if (OptimizerSettings.SelfAdaptationParam)
            {
                for (int k = OptimizerSettings.NoSelfAdaptationParams; k > 0; k--)
                {
                    s += "\t P" + k.ToString() + " = " + Data[Data.Length - k].ToString();
                }
            }
            else
                s = OptimizerSettings.ControlParameters_FixedValues;

            return s;
        }

        #region Distance between entities in search space
        public double EuclidianDistance(CoreEntity e2, bool phenotype = false)
        {
            // With phenotype set, the entities are compared by the reciprocal of their fitness as
            // one-element vectors instead of by their genes, and a fitness of 0 gives an infinite
            // reciprocal.
            if (phenotype)
                return Distance.Euclidean(new double[] { 1.0 / this.Fitness }, new double[] { 1.0 / e2.Fitness });
            else
                return Distance.Euclidean(this.Data, e2.Data);
        }

        public double CosineDistance(CoreEntity e2, bool phenotype = false)
        {
            if (phenotype)
                return Distance.Cosine(new double[] { 1.0 / this.Fitness }, new double[] { 1.0 / e2.Fitness });
            else
                return Distance.Cosine(this.Data, e2.Data);
        }
        #endregion
    }
}
