/*
 * Fits a linear model with intercept to a dataset. Each candidate's first six entries are read as
 * an intercept followed by five input weights, and the candidate is scored by mean squared error
 * on the training and testing rows. FitnessFunction records the entity it scored in
 * CurrentIndividual. SaveToFile relies on that, so it must run after at least one evaluation, and
 * it reports the predictions of whichever individual was evaluated last. InitializeDataCoreEntity
 * seeds candidates near a fixed coefficient vector.
 */
using AITB.Core;
using AITB.Helpers;
using AITB.Problems.NeuralNetworks;
using AITB.Settings;
using MathNet.Numerics.LinearAlgebra.Double;
using System;
using System.IO;
using System.Text;

namespace OPT.Problems.Processes
{
    public class StyrenePolymerization : Problem
    {
        /// <summary>
        /// Training, Testing and Validation rows are read with inputs in the leading columns and
        /// the target at column NeuralNetworkSettings.NoInputs.
        /// </summary>
        public StyrenePolymerization(NNDataset nn, MyEnums.Optimizers alg) : base()
        {
            this.DataSet = nn;
            // + 1 is bias
            this.Dimensionality = 6;
            this.TotalDimensionality = this.Dimensionality + DetermineAdditionalParameters(alg);
            Parameters = new AITBParameters();
            Parameters.EncodingInfo = new EncodingInformation(this.TotalDimensionality, EncodingType.RealValued);
            
            // Every coefficient shares the symmetric range [-GeneralSettings.Domain,
            // GeneralSettings.Domain].
            for (int i = 0; i < Dimensionality; i++)
            {
                this.Parameters.EncodingInfo.MinValues[i] = -GeneralSettings.Domain;
                this.Parameters.EncodingInfo.MaxValues[i] = GeneralSettings.Domain;
            }
            
            SetLimitsToAdditionalParameters(alg);

            this.Parameters.IsNeuralNetwork = false;

        }

        public override double FitnessFunction(CoreEntity coreEntity)
        {
            this.FunctionEvaluationNumber++;
            this.FitnessInfo = string.Empty;
            // Stored for SaveToFile, which recomputes predictions from this entity.
            this.CurrentIndividual = coreEntity;
            double fitnessTraining, fitnessTesting;
            double errorTraining = 0, errorTesting = 0;

            for (int i = 0; i < DataSet.Training.GetLength(0); i++)
            {
                // Prediction is Data[0] plus the sum of row[j] * Data[j + 1] for j = 0..4. With
                // intercept 1, all weights 0.1 and a row of ones, it is 1.5.
                double sum = coreEntity.Data[0];
                for (int w_ix = 0; w_ix < Dimensionality-1; w_ix++)
                {
                    sum += DataSet.Training[i, w_ix] * coreEntity.Data[w_ix + 1];
                }

                // Squared error against the target column. Dividing by the row count below gives
                // the mean, which is NaN for an empty set.
                errorTraining += Math.Pow(DataSet.Training[i, NeuralNetworkSettings.NoInputs] - sum, 2);
            }
            errorTraining /= DataSet.Training.GetLength(0);

            // Same prediction on the testing rows; both mean errors go into the returned fitness.
            for (int i = 0; i < DataSet.Testing.GetLength(0); i++)
            {
                double sum = coreEntity.Data[0];
                for (int w_ix = 0; w_ix < Dimensionality-1; w_ix++)
                {
                    sum += DataSet.Testing[i, w_ix] * coreEntity.Data[w_ix + 1];
                    
                }

                errorTesting += Math.Pow(DataSet.Testing[i, NeuralNetworkSettings.NoInputs] - sum, 2);
            }
            errorTesting /= DataSet.Testing.GetLength(0);

            double corr = 0;

            // CommonFunctions.ComputeFitness combines the two mean errors into the returned value
            // and hands back a second figure through corr, which is logged as FitnessTRaining.
            fitnessTraining = CommonFunctions.ComputeFitness(errorTraining, errorTesting, out corr);
            
            // The Eval and MSE fields print the literal 0; F and Cr come from DESettings.
            FitnessInfo = $"Etr = {errorTraining:F10}\tEts = {errorTesting:F10}\tEval = {0:F10}\tF={DESettings.F}\tCr={DESettings.Cr}\tFitnessTRaining = {corr} \tFitness={fitnessTraining}\tMSE={0}";

            // Kept on the problem as well as in the log line.
            this.MSEtesting = errorTesting;
            this.MSEtraining = errorTraining;
            return fitnessTraining;
        }

        public override void SaveToFile()
        {
            // Strips the extension from both names, so each must contain a dot; a second call
            // strips one more dot-separated part.
            int occ = DataSet.NewFileName.LastIndexOf('.');
            DataSet.NewFileName = DataSet.NewFileName.Substring(0, occ);
            occ = DataSet.FileName.LastIndexOf('.');
            DataSet.FileName = DataSet.FileName.Substring(0, occ);

            // The log name is the stripped new name plus the scored individual's testing error.
            StreamWriter sw = new StreamWriter(DataSet.NewFileName + "_" + CurrentIndividual.MSEtesting.ToString() + ".log");

            // Each row is written as inputs, a bar, the target outputs, a bar, then the model
            // prediction.
            sw.WriteLine("TRAINING {0} {1} {2}", 6, 3, DataSet.Training.GetLength(0));
            for (int tr = 0; tr < DataSet.Training.GetLength(0); tr++)
            {
                for (int p = 0; p < NeuralNetworkSettings.NoInputs; p++)
                {
                    sw.Write("{0}\t", DataSet.Training[tr, p]);
                }

                sw.Write("|\t");
                for (int p = 0; p < NeuralNetworkSettings.NoOutputs; p++)
                {
                    int start_outputs = p + NeuralNetworkSettings.NoInputs;
                    sw.Write("{0}\t", DataSet.Training[tr, start_outputs]);
                }

                sw.Write("|\t");
                double[] outputs = new double[1];
                for (int o = 0; o < 1; o++)
                {
                    int gid = DataSet.xTrainingData[tr].GetLength(0) + o;
                    // Recomputes the same linear prediction as FitnessFunction from
                    // CurrentIndividual.
                    double sum = CurrentIndividual.Data[0];
                    for (int w_ix = 0; w_ix < Dimensionality-1; w_ix++)
                    {

                        sum += DataSet.Training[tr, w_ix] * CurrentIndividual.Data[w_ix + 1];
                    }

                    sw.Write("{0}\t", sum);

                }
                sw.WriteLine();
            }

            // Validation rows play no part in fitness; they appear only here, with the same
            // layout.
            sw.WriteLine("\r\nVALIDATION " + DataSet.Validation.GetLength(0));
            for (int tr = 0; tr < DataSet.Validation.GetLength(0); tr++)
            {
                double[] inputs = new double[NeuralNetworkSettings.NoInputs];
                for (int p = 0; p < NeuralNetworkSettings.NoInputs; p++)
                {
                    sw.Write("{0}\t", DataSet.Validation[tr, p]);
                }

                sw.Write("|\t");
                for (int p = 0; p < NeuralNetworkSettings.NoOutputs; p++)
                {
                    sw.Write("{0}\t", DataSet.Validation[tr, p + NeuralNetworkSettings.NoInputs]);
                }

                sw.Write("|\t");
                double[] outputs = new double[1];
                for (int o = 0; o < 1; o++)
                {
                    int gid = DataSet.xTrainingData[tr].GetLength(0) + o;
                    double sum = CurrentIndividual.Data[0];
                    for (int w_ix = 0; w_ix < Dimensionality-1; w_ix++)
                    {

                        sum += DataSet.Validation[tr, w_ix] * CurrentIndividual.Data[w_ix + 1];
                    }

                    sw.Write("{0}\t", sum);

                }
                sw.WriteLine();
            }

            sw.WriteLine("\r\nTESTING " + DataSet.Testing.GetLength(0));
            for (int tr = 0; tr < DataSet.Testing.GetLength(0); tr++)
            {
                for (int p = 0; p < NeuralNetworkSettings.NoInputs; p++)
                {
                    sw.Write("{0}\t", DataSet.Testing[tr, p]);
                }

                sw.Write("|\t");
                for (int p = 0; p < NeuralNetworkSettings.NoOutputs; p++)
                {
                    int start_outputs = p + NeuralNetworkSettings.NoInputs;
                    sw.Write("{0}\t", DataSet.Testing[tr, start_outputs]);
                }

                sw.Write("|\t");
                double[] outputs = new double[1];
                for (int o = 0; o < 1; o++)
                {
                    int gid = DataSet.xTrainingData[tr].GetLength(0) + o;
                    double sum = CurrentIndividual.Data[0];
                    for (int w_ix = 0; w_ix < Dimensionality-1; w_ix++)
                    {
                        sum += DataSet.Testing[tr, w_ix] * CurrentIndividual.Data[w_ix+1];
                    }

                    sw.Write("{0}\t", sum);

                }
                sw.WriteLine();
            }

            // Ends with the last evaluation's log line, the evaluation count and every entry of
            // the individual, including extra optimizer parameters.
            sw.WriteLine("\r\nERROR");
            sw.WriteLine(this.FitnessInfo);
            sw.WriteLine("\r\nCORRELATION");
            sw.WriteLine("Training");
            sw.Write("\r\n Function Evaluations: ");
            sw.Write(FunctionEvaluationNumber);
            sw.WriteLine("\r\nAll values:");
            foreach (var item in CurrentIndividual.Data)
            {
                sw.Write("{0} ", item);
            }
            sw.WriteLine();
            sw.Close();
        }

        public override void InitializeDataCoreEntity(ref CoreEntity ce)
        {
            // Only the six model coefficients are set; any extra optimizer parameters in ce.Data
            // are left as they are.
            double[] solSomnatik = new double[6] { 1.3443, 0.0000036315, -.0031, .0158, -.0273, .0074 };
            for (int i = 0; i < 6; i++)
            {
                // Each entry gets an offset of a tenth of a uniform draw, with its sign chosen by
                // a separate draw compared to 0.5.
                ce.Data[i] = solSomnatik[i] + (ExtendedRandom.NextUniform() > 0.5 ? ExtendedRandom.NextUniform() / 10 : -ExtendedRandom.NextUniform() / 10);
            }
        }

    }
}
