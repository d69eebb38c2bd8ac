/*
 * Encodes a perceptron with one or two hidden layers as a flat real-valued vector, so that an
 * optimizer can evolve it. Each vector is scored by building a NeuralNetwork from it and measuring
 * its error on the training and testing sets. The constructor sizes the vector and sets bounds for
 * every gene using GetIndex. GetIndex maps each region (header, weights, thresholds, activation
 * codes, steepness) to an offset derived from the static network-size settings. The constructor
 * also caches those offsets in static properties that VerifyBoundaries and GetEquation read.
 * FitnessFunction rebuilds Net on each call, and SaveToFile then writes a log for Net and
 * CurrentIndividual that ends with the network as plain-text formulas.
 */
using AITB.Core;
using AITB.Helpers;
using AITB.Problems.NeuralNetworks;
using AITB.Settings;
using MathNet.Numerics;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using static AITB.Core.MyEnums;
using static AITB.Problems.NeuralNetworks.CommonFunctions;

namespace AITB.Problems
{
    /// <summary>
    /// Dimensionality counts only the network genes. TotalDimensionality adds the optimizer's own
    /// control parameters, which are appended after them.
    /// </summary>
    public class MLP : Problem
    {
        /// <summary>
        /// Labels the regions of the chromosome; positions come from GetIndex, not from these
        /// values. WeightsH1O and WeightsH1H2 start at the same offset, and only one of them is
        /// counted, depending on whether a second hidden layer is allowed.
        /// </summary>
        public enum NNEncCategory
        {
            Header, // 0
            WeightsIH1,    // 1
            WeightsH1H2,    // 2
            WeightsH1O,    // 3
            WeightsH2O,    // 4
            ThresholdH1, // 5
            ThresholdH2, // 6
            ThresholdO, // 7
            ActivationH1, // 8
            ActivationH2, // 9
            SteepnessH1, // 10
            SteepnessH2  // 11
        }

        #region Properties

        /// <summary>
        /// Start offset of each region, filled by the constructor from GetIndex with relative index
        /// 0. They are static, so all instances share the values last computed from the static size
        /// settings.
        /// </summary>
        public static int WeightsIH1 { get; private set; }
        public static int WeightsH1H2 { get; private set; }
        public static int WeightsH1O { get; private set; }
        public static int WeightsH2O { get; private set; }

        public static int ThresholdH1 { get; private set; }
        public static int ThresholdH2 { get; private set; }
        public static int ThresholdO { get; private set; }
        public static int ActivationH1 { get; private set; }
        public static int ActivationH2 { get; private set; }

        public static int SteepnessH1 { get; private set; }
        public static int SteepnessH2 { get; private set; }

        /// <summary>
        /// Network decoded from the chromosome most recently passed to FitnessFunction; SaveToFile,
        /// GetEquation and ToString read this instance.
        /// </summary>
        public NeuralNetwork Net { get; protected set; }
        #endregion

        public MLP(NNDataset nds, Optimizers opt)
        {
            DataSet = nds;

            Parameters = new AITBParameters() { IsNeuralNetwork = true };
            // Gene count: 3 header genes, then input→H1 weights, then either H1→O or H1→H2 plus
            // H2→O weights, then 3 genes per possible hidden neuron (threshold, activation code,
            // steepness) and one threshold per output. Example: 2 inputs, 1 output, MaxNeuronsH1 =
            // 4, MaxNeuronsH2 = 0 gives 3 + 8 + 4 + 12 + 1 = 28.
            Dimensionality = 3 + GeneralSettings.MaxNeuronsH1 * NeuralNetworkSettings.NoInputs
                + (GeneralSettings.MaxNeuronsH2 > 0 ? GeneralSettings.MaxNeuronsH1 * GeneralSettings.MaxNeuronsH2 + GeneralSettings.MaxNeuronsH2 * NeuralNetworkSettings.NoOutputs :
                GeneralSettings.MaxNeuronsH1 * NeuralNetworkSettings.NoOutputs) + 3 * (GeneralSettings.MaxNeuronsH1 + GeneralSettings.MaxNeuronsH2) + NeuralNetworkSettings.NoOutputs;

            // The extra optimizer parameters occupy indices from Dimensionality up to
            // TotalDimensionality; SetLimitsToAdditionalParameters bounds them later.
            TotalDimensionality = Dimensionality + DetermineAdditionalParameters(opt);

            Parameters.EncodingInfo = new EncodingInformation(TotalDimensionality, EncodingType.RealValued);

            //Header
            if (GeneralSettings.MaxNeuronsH2 == 0)
            {
                // Gene 0 holds the hidden-layer count. Its half-unit margins mean any value in
                // range rounds to 1, or to 1 or 2 when a second layer is allowed.
                Parameters.EncodingInfo.MinValues[0] = 0.51;
                Parameters.EncodingInfo.MaxValues[0] = 1.49;
            }
            else
            {
                Parameters.EncodingInfo.MinValues[0] = 0.51;
                Parameters.EncodingInfo.MaxValues[0] = 2.49;
            }
            // Gene 1 holds the H1 size, which rounds to between 3 and MaxNeuronsH1.
            Parameters.EncodingInfo.MinValues[1] = 3;
            Parameters.EncodingInfo.MaxValues[1] = GeneralSettings.MaxNeuronsH1 + 0.49;
            if (GeneralSettings.MaxNeuronsH2 == 0)
            {
                // With no second layer allowed, gene 2 is pinned to 0, giving an H2 size of 0.
                Parameters.EncodingInfo.MinValues[2] = 0;
                Parameters.EncodingInfo.MaxValues[2] = 0;
            }
            else
            {
                // Otherwise the H2 size rounds to between 1 and MaxNeuronsH2.
                Parameters.EncodingInfo.MinValues[2] = 0.51;
                Parameters.EncodingInfo.MaxValues[2] = GeneralSettings.MaxNeuronsH2 + 0.49;
            }



            // All weights and all thresholds sit contiguously between WeightsIH1 and ActivationH1,
            // so one loop bounds them all to [-1, 1].
            int tmp = GetIndex(NNEncCategory.WeightsIH1, 0);

            int steepnessComp = GetIndex(NNEncCategory.ActivationH1, 0);
            for (int i = tmp; i < steepnessComp; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -1;
                Parameters.EncodingInfo.MaxValues[i] = 1;
            }

            tmp = steepnessComp;
            steepnessComp = GetIndex(NNEncCategory.SteepnessH1, 0);
            for (int i = tmp; i < steepnessComp; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = 0.51;
                // GetUpperBound(0) is the enum count minus one, so the top limit is count + 0.49.
                // For example, with 5 functions the range is 0.51 to 5.49, which rounds to codes 1
                // to 5.
                Parameters.EncodingInfo.MaxValues[i] = Enum.GetValues(typeof(ActivationFunction)).GetUpperBound(0) + 1.49;
            }

            // The remaining network genes are the steepness values from SteepnessH1 up to
            // Dimensionality, and they lie in [0, 1].
            for (int i = steepnessComp; i < Dimensionality; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = 0;
                Parameters.EncodingInfo.MaxValues[i] = 1;
            }
            SetLimitsToAdditionalParameters(opt);
            Parameters.MutationInfo.MutationProbability = GeneralSettings.MutationRate;
            Parameters.MutationInfo.Mutation = MutationType.MicroNeighborhood;
            // Offsets are cached here, and VerifyBoundaries and GetEquation read them, so those
            // methods depend on a constructor having run.
            WeightsIH1 = GetIndex(NNEncCategory.WeightsIH1, 0);
            WeightsH1H2 = GetIndex(NNEncCategory.WeightsH1H2, 0);
            WeightsH2O = GetIndex(NNEncCategory.WeightsH2O, 0);
            WeightsH1O = GetIndex(NNEncCategory.WeightsH1O, 0);

            ActivationH1 = GetIndex(NNEncCategory.ActivationH1, 0);
            ActivationH2 = GetIndex(NNEncCategory.ActivationH2, 0);
            ThresholdH1 = GetIndex(NNEncCategory.ThresholdH1, 0);
            ThresholdH2 = GetIndex(NNEncCategory.ThresholdH2, 0);
            ThresholdO = GetIndex(NNEncCategory.ThresholdO, 0);

            SteepnessH1 = GetIndex(NNEncCategory.SteepnessH1, 0);
            SteepnessH2 = GetIndex(NNEncCategory.SteepnessH2, 0);
        }

        /// <summary>
        /// Converts a region and a position within it into an absolute gene index, using only
        /// static settings. Sizes use the maximum neuron counts, so the layout does not change with
        /// the neuron counts the header genes select. Example with 2 inputs, 1 output, MaxNeuronsH1
        /// = 4, MaxNeuronsH2 = 0: weights start at 3, H1O at 11, ThresholdH1 at 15, ThresholdO at
        /// 19, ActivationH1 at 20, SteepnessH1 at 24 and SteepnessH2 at 28, which equals
        /// Dimensionality. An unknown category yields -1.
        /// </summary>
        public static int GetIndex(NNEncCategory categ, int relIndex)
        {
            // First index after all weights, which is where thresholds begin.
            int tmp = 3 + NeuralNetworkSettings.NoInputs * GeneralSettings.MaxNeuronsH1 +
                (GeneralSettings.MaxNeuronsH2 == 0 ? GeneralSettings.MaxNeuronsH1 * NeuralNetworkSettings.NoOutputs : GeneralSettings.MaxNeuronsH1 * GeneralSettings.MaxNeuronsH2 + GeneralSettings.MaxNeuronsH2 * NeuralNetworkSettings.NoOutputs);

            // Number of hidden-neuron slots; the hidden thresholds, activation codes and steepness
            // regions each have this length.
            int steepnessComp = GeneralSettings.MaxNeuronsH1 + GeneralSettings.MaxNeuronsH2;

            switch (categ)
            {
                case NNEncCategory.Header:
                    return relIndex;
                case NNEncCategory.WeightsIH1:
                    return 3 + relIndex;
                // Shares its start with WeightsH1H2, because Dimensionality counts either H1→O or
                // H1→H2 weights at this position.
                case NNEncCategory.WeightsH1O:
                    return 3 + NeuralNetworkSettings.NoInputs * GeneralSettings.MaxNeuronsH1 + relIndex;
                case NNEncCategory.WeightsH1H2:
                    return 3 + NeuralNetworkSettings.NoInputs * GeneralSettings.MaxNeuronsH1 + relIndex;
                case NNEncCategory.WeightsH2O:
                    return 3 + NeuralNetworkSettings.NoInputs * GeneralSettings.MaxNeuronsH1 + GeneralSettings.MaxNeuronsH1 * GeneralSettings.MaxNeuronsH2 + relIndex;
                case NNEncCategory.ThresholdH1:
                    return tmp + relIndex;
                case NNEncCategory.ThresholdH2:
                    return tmp + GeneralSettings.MaxNeuronsH1 + relIndex;
                case NNEncCategory.ThresholdO:
                    // Output thresholds follow all hidden thresholds; activation codes follow
                    // them, and steepness values come last.
                    return tmp + steepnessComp + relIndex;
                case NNEncCategory.ActivationH1:
                    return tmp + steepnessComp + NeuralNetworkSettings.NoOutputs + relIndex;
                case NNEncCategory.ActivationH2:
                    return tmp + steepnessComp + GeneralSettings.MaxNeuronsH1 + NeuralNetworkSettings.NoOutputs + relIndex;
                case NNEncCategory.SteepnessH1:
                    return tmp + 2 * steepnessComp + NeuralNetworkSettings.NoOutputs + relIndex;
                case NNEncCategory.SteepnessH2:
                    return tmp + 2 * steepnessComp + GeneralSettings.MaxNeuronsH1 + NeuralNetworkSettings.NoOutputs + relIndex;
                default:
                    return -1;
            }
        }

        #region Methods
        /// <summary>
        /// Returns the value from ComputeFitness, which combines training and testing error. As
        /// side effects it updates FitnessInfo, MSEtraining, MSEtesting and the evaluation counter.
        /// </summary>
        public override double FitnessFunction(CoreEntity coreEntity)
        {
            double cummulatedFitness = 0;
            double eTraining, eTesting, rSquared, finalFitness;

            FunctionEvaluationNumber++;
            // Processes pending Windows Forms messages so the window keeps responding during long
            // runs.
            Application.DoEvents();
            cummulatedFitness = 0;
            // Replaced on every evaluation, so Net always reflects the last chromosome scored.
            Net = new NeuralNetwork(coreEntity.Data);
            eTraining = 0;
            eTesting = 0;
            rSquared = 0;
            double[] correlationsTr = new double[NeuralNetworkSettings.NoOutputs];
            double[] correlationsTest = new double[NeuralNetworkSettings.NoOutputs];
            double[] R2Tr = new double[NeuralNetworkSettings.NoOutputs];
            double[] R2Test = new double[NeuralNetworkSettings.NoOutputs];

            int noTrainingRows = DataSet.Training.GetLength(0);
            int noTestingRows = DataSet.Testing.GetLength(0);
            double[][] actualOutput = new double[noTrainingRows][];
            List<double[]> aOut = new List<double[]>();
            List<double[]> dOut = new List<double[]>();

            // Results are stored column-wise, one array per output: aOut[o][i] is the network
            // value and dOut[o][i] the target from column NoInputs + o.
            for (int cOut = 0; cOut < NeuralNetworkSettings.NoOutputs; cOut++)
            {
                aOut.Add(new double[noTrainingRows]);
                dOut.Add(new double[noTrainingRows]);
            }

            // Rows run in parallel; each iteration writes only row i's slots, so no two iterations
            // write the same element.
            Parallel.For(0, noTrainingRows, (i) =>
            {
                actualOutput[i] = Net.ForwardPropagation(DataSet.xTrainingData[i]);

                for (int o = 0; o < NeuralNetworkSettings.NoOutputs; o++)
                {
                    aOut[o][i] = actualOutput[i][o];
                    dOut[o][i] = DataSet.Training[i, o + NeuralNetworkSettings.NoInputs];
                }
            });

            // Per-output MSEs are summed; R and R² are collected only for the report.
            for (int o = 0; o < NeuralNetworkSettings.NoOutputs; o++)
            {
                eTraining += Distance.MSE(aOut[o], dOut[o]);
                correlationsTr[o] = GoodnessOfFit.R(aOut[o], dOut[o]);
                R2Tr[o] = GoodnessOfFit.RSquared(aOut[o], dOut[o]);
            }

            // For classification, each row whose normalized actual and target round to different
            // integers adds 10 × their gap. Example: target 1 and actual 0.4 round to 1 and 0,
            // adding 6; actual 0.6 rounds to 1 and adds nothing.
            if (GeneralSettings.IsClassificationProblem)
            {
                for (int o = 0; o < NeuralNetworkSettings.NoOutputs; o++)
                {
                    for (int i = 0; i < noTrainingRows; i++)
                    {
                        double target = Normalizer.NormalizeValue(NeuralNetworkSettings.NoInputs + o, dOut[o][i]);
                        double actual = Normalizer.NormalizeValue(NeuralNetworkSettings.NoInputs + o, aOut[o][i]);

                        // Both rounded values are whole numbers, so a difference above 0.1 simply
                        // means they differ.
                        if (Math.Abs(Math.Round(actual, 0) - Math.Round(target, 0)) > 0.1)
                            eTraining = eTraining + Math.Abs(actual - target) * 10;
                    }
                }
            }

            // Averages the error over the outputs.
            eTraining /= NeuralNetworkSettings.NoOutputs;
            // finalFitness sums training and testing error and is used only for the MSE figure in
            // FitnessInfo.
            finalFitness = eTraining;

            // The same lists are reused for the testing set, with arrays sized to the testing row
            // count.
            aOut.Clear();
            dOut.Clear();
            for (int cOut = 0; cOut < NeuralNetworkSettings.NoOutputs; cOut++)
            {
                aOut.Add(new double[noTestingRows]);
                dOut.Add(new double[noTestingRows]);
            }

            actualOutput = new double[noTestingRows][];
            Parallel.For(0, noTestingRows, (i) =>
            {
                actualOutput[i] = Net.ForwardPropagation(DataSet.xTestingData[i]);

                for (int o = 0; o < NeuralNetworkSettings.NoOutputs; o++)
                {
                    aOut[o][i] = actualOutput[i][o];
                    dOut[o][i] = DataSet.Testing[i, o + NeuralNetworkSettings.NoInputs];
                }
            });

            // With no testing rows, eTesting stays 0 and no statistics are computed on the empty
            // arrays.
            if (noTestingRows > 0)
            {
                eTesting = 0;
                for (int o = 0; o < NeuralNetworkSettings.NoOutputs; o++)
                {
                    eTesting += Distance.MSE(aOut[o], dOut[o]);
                    correlationsTest[o] = GoodnessOfFit.R(aOut[o], dOut[o]);
                    R2Test[o] = GoodnessOfFit.RSquared(aOut[o], dOut[o]);
                }

                if (GeneralSettings.IsClassificationProblem)
                {
                    for (int o = 0; o < NeuralNetworkSettings.NoOutputs; o++)
                    {
                        for (int i = 0; i < noTestingRows; i++)
                        {
                            double target = Normalizer.NormalizeValue(NeuralNetworkSettings.NoInputs + o, dOut[o][i]);
                            double actual = Normalizer.NormalizeValue(NeuralNetworkSettings.NoInputs + o, aOut[o][i]);

                            if (Math.Abs(Math.Round(actual, 0) - Math.Round(target, 0)) > 0.1)
                                eTesting = eTesting + Math.Abs(actual - target) * 10;

                        }
                    }
                }

                eTesting /= NeuralNetworkSettings.NoOutputs;
                finalFitness += eTesting;
            }

            // R3 comes back from ComputeFitness and appears only in the report.
            cummulatedFitness = CommonFunctions.ComputeFitness(eTraining, eTesting, out double R3);

            // The reported MSE divides the combined error by the total row count of both sets.
            FitnessInfo = $"Etr = {eTraining:F10}\tEts = {eTesting:F10}\t\r\nCorrelTr={correlationsTr.TransformToString()}\t\r\nCorrelTest={correlationsTest.TransformToString()}\t\r\nFitnessTRaining = {R3} \tFitness={cummulatedFitness}\tMSE={finalFitness / (noTestingRows + noTrainingRows)}\r\n ControlParams: {coreEntity.GetControlParameterValues(CurrentOptimizer)}\t\r\nR2Tr={R2Tr.TransformToString()}\t\r\nR2Test={R2Test.TransformToString()}\t\r\n";
            MSEtesting = eTesting;
            MSEtraining = eTraining;

            return cummulatedFitness;
        }

        public override void VerifyBoundaries(Chromosome chromosome)
        {
            // The three header genes are checked as integers.
            for (int i = 0; i < 3; i++)
                Boundary.VerifyBoundaries(Parameters, i, chromosome, typeof(int));

            for (int i = MLP.ActivationH1; i < MLP.ThresholdH1; i++)
                Boundary.VerifyBoundaries(Parameters, i, chromosome, typeof(int));

            // Each steepness gene, one per hidden-neuron slot, is checked as a double.
            for (int i = MLP.SteepnessH1; i < MLP.SteepnessH1 + GeneralSettings.MaxNeuronsH1 + GeneralSettings.MaxNeuronsH2; i++)
                Boundary.VerifyBoundaries(Parameters, i, chromosome, typeof(double));
        }

        /// <summary>
        /// Writes a log with per-row results, the fitness report, predictions, network
        /// characteristics, normalization ranges and formulas. It reads Net and CurrentIndividual.
        /// </summary>
        public override void SaveToFile()
        {
            // Cuts the extension off both names in place, so DataSet keeps the shortened names
            // after this call.
            int lsI = DataSet.NewFileName.LastIndexOf('.');
            DataSet.NewFileName = DataSet.NewFileName.Substring(0, lsI);
            lsI = DataSet.FileName.LastIndexOf('.');
            DataSet.FileName = DataSet.FileName.Substring(0, lsI);
            // The log is named after the new file name plus the current individual's testing MSE.
            StreamWriter writer = new StreamWriter(DataSet.NewFileName + "_" + CurrentIndividual.MSEtesting.ToString() + ".log");

            // Section header: input count, output count and training row count.
            writer.WriteLine("TRAINING {0} {1} {2}", NeuralNetworkSettings.NoInputs, NeuralNetworkSettings.NoOutputs, DataSet.Training.GetLength(0));
            double[][] arrayedExpected = new double[DataSet.Outputs][];
            double[][] arrayedActual = new double[DataSet.Outputs][];
            double[][] arrayedExpectedTesting = new double[DataSet.Outputs][];
            double[][] arrayedActualTesting = new double[DataSet.Outputs][];
            int noTrRows = DataSet.Training.GetLength(0);
            int noTestRows = DataSet.Testing.GetLength(0);

            for (int o = 0; o < DataSet.Outputs; o++)
            {
                arrayedActual[o] = new double[noTrRows];
                arrayedExpected[o] = new double[noTrRows];
                arrayedActualTesting[o] = new double[noTestRows];
                arrayedExpectedTesting[o] = new double[noTestRows];
            }

            // Each training line holds denormalized inputs | expected outputs | network outputs,
            // tab-separated and formatted to 8 decimals.
            for (int i = 0; i < DataSet.Training.GetLength(0); i++)
            {
                double[] input = new double[NeuralNetworkSettings.NoInputs];
                double[] actualOut = new double[NeuralNetworkSettings.NoOutputs];

                // Training inputs come from xTrainingData, while testing and prediction inputs are
                // copied from the first NoInputs columns of their tables.
                input = DataSet.xTrainingData[i];
                //computed output for the given input
                actualOut = Net.ForwardPropagation(input);
                for (int k = 0; k < NeuralNetworkSettings.NoInputs; k++)
                {
                    double denr = Normalizer.Denormalize(k, input[k]);
                    writer.Write("{0:N8}\t", denr);
                }

                writer.Write("|\t");

                for (int k = 0; k < NeuralNetworkSettings.NoOutputs; k++)
                {
                    int un1 = k + NeuralNetworkSettings.NoInputs;
                    double denr = Normalizer.Denormalize(un1, DataSet.Training[i, un1]);
                    writer.Write("{0:N8}\t", denr);
                    arrayedExpected[k][i] = denr;
                }

                writer.Write("|\t");

                //output from the NN
                double[] outValues = new double[NeuralNetworkSettings.NoOutputs];
                for (int k = 0; k < NeuralNetworkSettings.NoOutputs; k++)
                {
                    int un1 = k + NeuralNetworkSettings.NoInputs;
                    double denr = Normalizer.Denormalize(un1, actualOut[k]);
                    outValues[k] = denr;
                    writer.Write("{0:N8}\t", denr);
                    arrayedActual[k][i] = denr;
                }

                // For two-output classification, a one-hot choice is appended. The larger output
                // wins and a tie goes to the first, so outputs 0.2 and 0.7 give "0.00 1.00".
                if (GeneralSettings.IsClassificationProblem)
                {
                    writer.Write("|\t");
                    if (NeuralNetworkSettings.NoOutputs == 2)
                        writer.Write(outValues[0] < outValues[1] ? "0.00 \t 1.00" : "1.00 \t 0.00");
                }
                writer.WriteLine();
            }

            // The testing section uses the same line layout; its header gives only the row count.
            writer.WriteLine("\r\nTESTING " + noTestRows.ToString());
            for (int i = 0; i < noTestRows; i++)
            {
                double[] input = new double[NeuralNetworkSettings.NoInputs];
                double[] actualOut = new double[NeuralNetworkSettings.NoOutputs];

                for (int j = 0; j < NeuralNetworkSettings.NoInputs; j++)
                    input[j] = DataSet.Testing[i, j];
                //computed output for the given input
                actualOut = Net.ForwardPropagation(input);

                for (int k = 0; k < NeuralNetworkSettings.NoInputs; k++)
                {
                    double denr = Normalizer.Denormalize(k, input[k]);
                    writer.Write("{0:N8}\t", denr);
                }

                writer.Write("|\t");

                for (int k = 0; k < NeuralNetworkSettings.NoOutputs; k++)
                {
                    int un1 = k + NeuralNetworkSettings.NoInputs;
                    double denr = Normalizer.Denormalize(un1, DataSet.Testing[i, un1]);
                    writer.Write("{0:N8}\t", denr);
                    arrayedExpectedTesting[k][i] = denr;
                }

                writer.Write("|\t");
                //output from the NN
                double[] outValues = new double[NeuralNetworkSettings.NoOutputs];
                for (int k = 0; k < NeuralNetworkSettings.NoOutputs; k++)
                {
                    int un1 = k + NeuralNetworkSettings.NoInputs;
                    outValues[k] = Normalizer.Denormalize(un1, actualOut[k]);
                    writer.Write("{0:N8}\t", outValues[k]);
                    arrayedActualTesting[k][i] = outValues[k];
                }

                if (GeneralSettings.IsClassificationProblem)
                {
                    writer.Write("|\t");
                    if (NeuralNetworkSettings.NoOutputs == 2)
                        writer.Write(outValues[0] < outValues[1] ? "0.00 \t 1.00" : "1.00 \t 0.00");
                }
                writer.WriteLine();
            }

            // The ERROR section holds the current individual's fitness report and the number of
            // function evaluations.
            writer.WriteLine("\r\nERROR");
            writer.WriteLine(CurrentIndividual.FitnessInfo);
            writer.Write("\r\n Function Evaluations: "); writer.Write(FunctionEvaluationNumber);

            // Prediction rows have no targets, so each line holds inputs and network outputs only,
            // in default number formatting.
            writer.WriteLine("\r\nPREDICTION");
            for (int i = 0; i < DataSet.Prediction.GetLength(0); i++)
            {
                double[] input = new double[NeuralNetworkSettings.NoInputs];
                double[] actualOut = new double[NeuralNetworkSettings.NoOutputs];

                for (int j = 0; j < NeuralNetworkSettings.NoInputs; j++)
                    input[j] = DataSet.Prediction[i, j];

                actualOut = Net.ForwardPropagation(input);

                for (int k = 0; k < NeuralNetworkSettings.NoInputs; k++)
                {
                    double denr = Normalizer.Denormalize(k, input[k]);
                    writer.Write("{0}\t", denr);
                }

                writer.Write("|\t");

                for (int k = 0; k < NeuralNetworkSettings.NoOutputs; k++)
                {
                    int un1 = k + NeuralNetworkSettings.NoInputs;
                    double denr = Normalizer.Denormalize(un1, actualOut[k]);
                    writer.Write("{0}\t", denr);
                }

                writer.WriteLine();
            }

            CommonFunctions.WriteNetworkCharacteristicsToFile(writer, CurrentIndividual);

            // Writes the min and max of each data column, inputs first and then outputs, matching
            // the column indices Normalizer uses.
            writer.WriteLine("Normalization data");
            for (int i = 0; i < NeuralNetworkSettings.NoInputs + NeuralNetworkSettings.NoOutputs; i++)
            {
                writer.WriteLine("{0}\t{1}", GeneralSettings.MinValuesInDataSet[i], GeneralSettings.MaxValuesInDataSet[i]);
            }
            writer.WriteLine();

            // The log ends with the formulas from GetEquation.
            writer.Write(GetEquation());
            writer.Close();
        }
        /// <summary>
        /// Builds one text formula per line: input normalization, each hidden neuron, each output
        /// and its denormalization. Weights come from Net, while thresholds, activation codes and
        /// steepness come from CurrentIndividual.Data at the cached offsets. The text therefore
        /// describes a single network only when Net was built from CurrentIndividual.
        /// </summary>
        public string GetEquation()
        {
            string equation = string.Empty;
            List<string> inValues = new List<string>(NeuralNetworkSettings.NoInputs);
            List<string> actFunction = new List<string>(Net.NoH1);
            List<string> actFunctionNames = new List<string>(Net.NoH1);
            List<string> actFunction2 = new List<string>(Net.NoH2);
            List<string> actFunctionNames2 = new List<string>(Net.NoH2);
            List<string> out1Values = new List<string>(NeuralNetworkSettings.NoOutputs);
            List<string> out1ActVal = new List<string>(NeuralNetworkSettings.NoOutputs);
            List<string> hValues = new List<string>(Net.NoH1);
            List<string> hValues2 = new List<string>(Net.NoH2);

            for (int i = 0; i < NeuralNetworkSettings.NoInputs; i++)
            {
                // The leading '+' lets GetInput join terms into a sum such as "+INP_0*w+INP_1*w".
                inValues.Add("+INP_" + i);
            }

            for (int i = 0; i < Net.NoH1; i++)
            {
                // The pre-activation text is the weighted sum plus the neuron's threshold gene.
                actFunction.Add(GetInput(i, 1, inValues) + "+" + CurrentIndividual.Data[MLP.ThresholdH1 + i]);
                hValues.Add("+H1_" + i);
                actFunctionNames.Add(CommonFunctions.ActivationFunctionString(CurrentIndividual.Data[MLP.ActivationH1 + i], CurrentIndividual.Data[MLP.SteepnessH1 + i], actFunction[i]));
            }

            if (Net.NoHiddenLayers == 1)
            {
                for (int i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
                {
                    out1Values.Add(GetInput(i, 3, hValues) + "+" + CurrentIndividual.Data[MLP.ThresholdO + i]);
                    // Output neurons get the fixed arguments 11 and 0 instead of activation and
                    // steepness genes.
                    out1ActVal.Add(CommonFunctions.ActivationFunctionString(11, 0, out1Values[i]));
                }
            }
            else
            {
                for (int i = 0; i < Net.NoH2; i++)
                {
                    actFunction2.Add(GetInput(i, 2, hValues) + "+" + CurrentIndividual.Data[MLP.ThresholdH2 + i]);
                    hValues2.Add("+H2_" + i);
                    actFunctionNames2.Add(CommonFunctions.ActivationFunctionString(CurrentIndividual.Data[MLP.ActivationH2 + i], CurrentIndividual.Data[MLP.SteepnessH2 + i], actFunction2[i]));
                }

                for (int i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
                {
                    out1Values.Add(GetInput(i, 3, hValues2) + "+" + CurrentIndividual.Data[MLP.ThresholdO + i]);
                    out1ActVal.Add(CommonFunctions.ActivationFunctionString(11, 0, out1Values[i]));
                }
            }

            // Each line has the form INP = -NormConstant + NormMinTarget + (value - min) ×
            // (NormMaxTarget - NormMinTarget) / (max - min). Example: with min 0, max 10, targets
            // 0 to 1 and constant 0, a value of 5 gives 0.5.
            for (int i = 0; i < NeuralNetworkSettings.NoInputs; i++)
                equation += $"INP_" + i + $"= - " + GeneralSettings.NormConstant + "+" + GeneralSettings.NormMinTarget + $" +(value - " + GeneralSettings.MinValuesInDataSet[i] + ")*(" + GeneralSettings.NormMaxTarget + "-" + GeneralSettings.NormMinTarget + ") /(" + GeneralSettings.MaxValuesInDataSet[i] + $" -" + GeneralSettings.MinValuesInDataSet[i] + ")\r\n";

            for (int i = 0; i < Net.NoH1; i++)
                equation += $"H1_" + i + "=" + actFunctionNames[i] + "\r\n";

            for (int i = 0; i < Net.NoH2; i++)
                equation += $"H2_" + i + "=" + actFunctionNames2[i] + "\r\n";

            for (int i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
            {
                equation += "OUTPUT_" + (i + 1) + "=" + out1ActVal[i] + "\r\n";
                // Inverts the input mapping using the output column's min and max; with the same
                // settings OUTPUT 0.5 gives 5. Output names count from 1, while inputs and hidden
                // neurons count from 0.
                equation += "OUTPUT_DENORM" + (i + 1) + "=(OUTPUT_" + (i + 1) + "+" + GeneralSettings.NormConstant + "-" + GeneralSettings.NormMinTarget + ")*(" +
                    GeneralSettings.MaxValuesInDataSet[i + NeuralNetworkSettings.NoInputs] + "-" + GeneralSettings.MinValuesInDataSet[i + NeuralNetworkSettings.NoInputs] +
                    ")/ (" + GeneralSettings.NormMaxTarget + "-" + GeneralSettings.NormMinTarget + ") +" + GeneralSettings.MinValuesInDataSet[i + NeuralNetworkSettings.NoInputs] + "\r\n";
            }

            return equation;
        }

        /// <summary>
        /// Produces one tab-separated line each for Net.Weights, Net.Biases,
        /// Net.ActivationFunctionsList and Net.Steepness.
        /// </summary>
        public override string ToString()
        {
            string result = "Weights:";

            for (int a = 0; a < Net.Weights.Length; a++)
                result = result + "\t" + Net.Weights[a];

            result += "\r\n";
            result += "Biases: ";
            for (int a = 0; a < Net.Biases.Length; a++)
                result = result + "\t" + Net.Biases[a];

            result += "\r\n";
            result += "Activation functions: ";
            for (int a = 0; a < Net.ActivationFunctionsList.Length; a++)
                result = result + "\t" + Net.ActivationFunctionsList[a];

            result += "\r\n";
            result += "Thresholds: ";
            for (int a = 0; a < Net.Steepness.Length; a++)
                result = result + "\t" + Net.Steepness[a];

            result += "\r\n";

            return result;
        }

        /// <summary>
        /// Builds the weighted-sum text for one neuron from the previous layer's term names.
        /// Net.Weights is laid out source by source: the weight from source i to target n sits at
        /// start + i × targets + n. It uses the network's actual neuron counts, not the maximums
        /// used by GetIndex.
        /// </summary>
        private string GetInput(int neuronIndex, int layer, List<string> dataPrevLayer)
        {
            string result = "";
            int tmp = 0;
            switch (layer)
            {
                case 1:
                    // Weights are stored source by source. For example, with 4 H1 neurons, H1
                    // neuron 1 uses weights 1, 5, 9, ...
                    tmp = neuronIndex;
                    break;
                case 2:
                    // H1→H2 weights start right after the NoInputs × NoH1 input weights.
                    tmp = neuronIndex + NeuralNetworkSettings.NoInputs * Net.NoH1;
                    break;
                default:
                    // Output weights follow the input→H1 weights and, with two layers, the H1→H2
                    // weights. Example: 2 inputs, 4 H1 neurons, one layer and 1 output, so output
                    // 0 uses weights 8, 9, 10 and 11.
                    tmp = Net.NoHiddenLayers == 1 ? neuronIndex + NeuralNetworkSettings.NoInputs * Net.NoH1 : neuronIndex + NeuralNetworkSettings.NoInputs * Net.NoH1 + Net.NoH1 * Net.NoH2;
                    break;
            }
            // The stride is the size of the target layer, because consecutive sources are that far
            // apart in Net.Weights.
            int targets = layer == 1 ? Net.NoH1 : layer == 2 ? Net.NoH2 : NeuralNetworkSettings.NoOutputs;

            for (int i = 0; i < dataPrevLayer.Count; i++)
            {
                result = result + dataPrevLayer[i] + "*" + Net.Weights[tmp + i * targets];
            }
            return result ?? "";
        }
        #endregion

    }
}
