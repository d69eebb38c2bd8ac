/*
 * Searches for process inputs that optimize a trained network's prediction. The first NoInputs
 * values of each candidate go to the shared static network NN, and the denormalized outputs are
 * summed. Fitness is that sum when maximizing, or its shifted reciprocal when minimizing, less
 * penalties from OtherProcessLimits. The constructor overwrites the static NoInputs and NoOutputs,
 * which NeuralNetworkBase also reads, and bounds each input by the data range. SaveToFile writes
 * the current individual to a .log file.
 */
#region

using System;
using System.IO;
using AITB.Core;
using AITB.Settings;

#endregion

namespace AITB.Problems
{
    public class ProcessOptimizationWithNeuralNetworkModel : Problem
    {
        #region Fields

        /// <summary>
        /// Static, so constructing another instance replaces the network that every instance uses.
        /// </summary>
        public static NeuralNetwork NN;

        public static int RecurrentIndex;

        public bool Maximization;

        #endregion

        #region Constructor

        public ProcessOptimizationWithNeuralNetworkModel(NNDataset nds, NeuralNetwork nn, MyEnums.Optimizers alg, bool maximization)
        {
            Maximization = maximization;
            NN = nn;
            DataSet = nds;
            NeuralNetworkSettings.NoInputs = nds.Inputs;
            NeuralNetworkSettings.NoOutputs = nds.Outputs;
            //Settings the parameters
            Parameters = new AITBParameters() { IsNeuralNetwork = false };
            Dimensionality = NeuralNetworkSettings.NoInputs;
            TotalDimensionality = Dimensionality + DetermineAdditionalParameters(alg);
            Parameters.EncodingInfo = new EncodingInformation(TotalDimensionality, EncodingType.RealValued);

            double[] problemMax = new double[NeuralNetworkSettings.NoInputs];
            double[] problemMin = new double[NeuralNetworkSettings.NoInputs];

            for (int i = 0; i < NeuralNetworkSettings.NoInputs; i++)
            {
                // Both bounds start at 0, so each range always contains 0: an input whose data
                // lies in [0.2, 0.8] gets bounds [0, 0.8].
                problemMax[i] = problemMin[i] = 0.0;
                // Training and testing rows are scanned alike, with column i of both matrices
                // taken as input i.
                for (int j = 0; j < nds.Training.GetLength(0); j++)
                {
                    if (nds.Training[j, i] < problemMin[i])
                        problemMin[i] = nds.Training[j, i];
                    if (nds.Training[j, i] > problemMax[i])
                        problemMax[i] = nds.Training[j, i];
                }

                for (int j = 0; j < nds.Testing.GetLength(0); j++)
                {
                    if (nds.Testing[j, i] < problemMin[i])
                        problemMin[i] = nds.Testing[j, i];
                    if (nds.Testing[j, i] > problemMax[i])
                        problemMax[i] = nds.Testing[j, i];
                }
            }

            for (int i = 0; i < NeuralNetworkSettings.NoInputs; i++)
            {
                Parameters.EncodingInfo.MaxValues[i] = problemMax[i];
                Parameters.EncodingInfo.MinValues[i] = problemMin[i];
            }

            SetLimitsToAdditionalParameters(alg);
            Parameters.MutationInfo.MutationProbability = GeneralSettings.MutationRate;
            Parameters.MutationInfo.Mutation = MutationType.MicroNeighborhood;
        }

        #endregion

        #region Methods

        public override double FitnessFunction(CoreEntity coreEntity)
        {
            double otherVal = 0.0;
            double result = 0.0;
            var outputs = new double[NeuralNetworkSettings.NoOutputs];
            var inputs = new double[NeuralNetworkSettings.NoInputs];
            // inputs is copied before OtherProcessLimits truncates Data[0] to Data[2] in place.
            // The network therefore receives the values from before truncation, while the entity
            // keeps the truncated ones.
            for (var i = 0; i < NeuralNetworkSettings.NoInputs; i++) inputs[i] = coreEntity.Data[i];
            double penalty = OtherProcessLimits(ref coreEntity);

            outputs = NN.ForwardPropagation(inputs);

            string info = "";
            for (var i = 0; i < NeuralNetworkSettings.NoInputs; i++)
            {
                // Normalizer columns list inputs first and then outputs, so input i uses column i
                // and output i uses column NoInputs + i.
                var temp = Normalizer.Denormalize(i, inputs[i]);
                info += temp + "\t";
            }

            for (var i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
            {
                otherVal += Normalizer.Denormalize(NeuralNetworkSettings.NoInputs + i, outputs[i]);
                result += outputs[i];
            }

            // The penalty is subtracted in both directions. For minimization the value is
            // 1/(otherVal + 0.1) - penalty, with 0.1 guarding against division by zero.
            double fitnessDenormalized = Maximization ? otherVal - penalty : 1 / (otherVal + 0.1) - penalty;
            // For minimization with otherVal = 9.9 and no penalty the fitness is 1/10 = 0.1, and
            // one violated limit makes it -99.9. FitnessInfo holds the denormalized inputs, then
            // otherVal and the fitness, tab-separated.
            FitnessInfo = string.Format(info + "\t" + otherVal + "\t" + fitnessDenormalized);
            return fitnessDenormalized;
        }

        public override void SaveToFile()
        {
            // Strips the extension from DataSet.NewFileName and stores the shorter name back, so
            // "run.csv" yields "run.log". The name must contain a dot, because LastIndexOf
            // otherwise returns -1 and Substring throws; each call shortens the stored name again.
            int index = DataSet.NewFileName.LastIndexOf('.');
            DataSet.NewFileName = DataSet.NewFileName.Substring(0, index);
            var stream = new StreamWriter(DataSet.NewFileName + ".log");

            stream.WriteLine("Normalized values:\r\n");
            // Writes the first NoInputs values of CurrentIndividual as stored, then the same
            // values passed through the normalizer.
            for (var i = 0; i < NeuralNetworkSettings.NoInputs; i++) stream.Write(CurrentIndividual.Data[i] + "\t");
            stream.WriteLine();
            stream.WriteLine("\r\n Denormalized(searched)values:\r\n");
            for (var i = 0; i < NeuralNetworkSettings.NoInputs; i++)
            {
                var temp = Normalizer.Denormalize(i, CurrentIndividual.Data[i]);
                stream.Write(temp + "\t");
            }

            stream.WriteLine();
            stream.WriteLine("\r\nFunction Evaluations: ");
            stream.Write(FunctionEvaluationNumber);
            stream.WriteLine();
            stream.WriteLine("\r\nFitness");
            stream.Write(FitnessInfo);
            stream.Close();
        }

        private double OtherProcessLimits(ref CoreEntity coreEntity)
        {
            // Each violated limit adds 100, so the penalty is 0, 100, 200 or 300. Data needs at
            // least 13 entries, because index 12 is read.
            double penalty = 0.0;
            //Encoding the data
            coreEntity.Data[0] = (int)coreEntity.Data[0];
            coreEntity.Data[1] = (int)coreEntity.Data[1];
            coreEntity.Data[2] = (int)coreEntity.Data[2];
            // The truncated Data[1] selects the allowed range for Data[3], and values outside 1 to
            // 12 add nothing. For example, Data[1] = 4.9 becomes 4, and Data[3] = 12 falls below
            // 12.2, adding 100.
            switch (coreEntity.Data[1])
            {
                case 1:
                    if (coreEntity.Data[3] > 19.4 || coreEntity.Data[3] < 9.6) penalty += 100;
                    break;
                case 2:
                    if (coreEntity.Data[3] > 28.5 || coreEntity.Data[3] < 11.6) penalty += 100;
                    break;
                case 3:
                    if (coreEntity.Data[3] > 28 || coreEntity.Data[3] < 7.7) penalty += 100;
                    break;
                case 4:
                    if (coreEntity.Data[3] > 30.8 || coreEntity.Data[3] < 12.2) penalty += 100;
                    break;
                case 5:
                    if (coreEntity.Data[3] > 29.7 || coreEntity.Data[3] < 17.6) penalty += 100;
                    break;
                case 6:
                    if (coreEntity.Data[3] > 37.7 || coreEntity.Data[3] < 22.2) penalty += 100;
                    break;
                case 7:
                    if (coreEntity.Data[3] > 37.6 || coreEntity.Data[3] < 24.3) penalty += 100;
                    break;
                case 8:
                    if (coreEntity.Data[3] > 38.8 || coreEntity.Data[3] < 29.1) penalty += 100;
                    break;
                case 9:
                    if (coreEntity.Data[3] > 38.5 || coreEntity.Data[3] < 25) penalty += 100;
                    break;
                case 10:
                    if (coreEntity.Data[3] > 34 || coreEntity.Data[3] < 19.7) penalty += 100;
                    break;
                case 11:
                    if (coreEntity.Data[3] > 30.3 || coreEntity.Data[3] < 13.1) penalty += 100;
                    break;
                case 12:
                    if (coreEntity.Data[3] > 25.1 || coreEntity.Data[3] < 11.7) penalty += 100;
                    break;
            }

            // These checks apply in every case: Data[3] may lie at most 2.1 below Data[7], and
            // Data[7] at most 4 below Data[12].
            if (coreEntity.Data[3] < coreEntity.Data[7] - 2.1) penalty += 100;
            if (coreEntity.Data[7] < coreEntity.Data[12] - 4) penalty += 100;
            return penalty;
        }

        #endregion
    }
}
