/*
 * Blends the outputs of several stacked models into one weighted prediction and scores it.
 * SetWeights fills NeuralNetworkSettings.StackIIWeights with one weight per stack, and
 * DetermineStatistics then reads those weights, so the weights must be set before statistics are
 * computed. DetermineStatistics also writes its results through IOFunctions.
 */
using AITB.Helpers;
using AITB.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace AITB.Solvers.Stack {
    public static class StackResolve {
        public static void DetermineStatistics(double[,] testingData, double[,] trainingData, double[,] searchTrainingData, double[,] searchTestingData, ref double mse, ref double fitness) {
            double[,] stackTraining = new double[searchTrainingData.GetLength(0), searchTrainingData.GetLength(1)];
            double[,] stackTesting = new double[searchTestingData.GetLength(0), searchTestingData.GetLength(1)];
            double STrainError = 0, STestError = 0;
            // The input arrays hold one block of columns per stack, each block as wide as the
            // desired output; testing widths 6 and 2 give three blocks, and output column 0
            // becomes w0*col0 + w1*col2 + w2*col4. The same block count is used for the training
            // data.
            int numberOfRegisters = testingData.GetLength(1) / searchTestingData.GetLength(1);
            for (int z = 0; z < numberOfRegisters; z++) {
                for (int i = 0; i < trainingData.GetLength(0); i++) {
                    int start2 = z * searchTrainingData.GetLength(1);
                    for (int j = start2; j < start2 + searchTrainingData.GetLength(1); j++) {
                        stackTraining[i, j - start2] += trainingData[i, j] * NeuralNetworkSettings.StackIIWeights.Get(z);
                    }
                }
                for (int i = 0; i < testingData.GetLength(0); i++) {
                    int start2 = z * searchTestingData.GetLength(1);
                    for (int j = start2; j < start2 + searchTestingData.GetLength(1); j++) {
                        stackTesting[i, j - start2] += testingData[i, j] * NeuralNetworkSettings.StackIIWeights.Get(z);
                    }
                }
            }

            for (int i = 0; i < stackTraining.GetLength(0); i++)
                for (int j = 0; j < stackTraining.GetLength(1); j++) {
                    // Error is taken against the desired outputs, searchTrainingData.
                    double inner = stackTraining[i, j] - searchTrainingData[i, j];
                    STrainError += inner * inner;
                }

            // Keeps the raw training squared-error sum before it is turned into a per-element
            // mean.
            mse = STrainError;
            STrainError /= (stackTraining.GetLength(0) * stackTraining.GetLength(1));

            for (int i = 0; i < stackTesting.GetLength(0); i++)
                for (int j = 0; j < stackTesting.GetLength(1); j++) {
                    double inner = stackTesting[i, j] - searchTestingData[i, j];
                    STestError += inner * inner;
                }
            mse += STestError;
            STestError /= (stackTesting.GetLength(0) * stackTesting.GetLength(1));
            double aux = GeneralSettings.NormConstant;
            // Fitness grows as the two mean errors shrink; NormConstant is added to their sum in
            // the denominator.
            fitness = 1d / (STestError + STrainError + aux);
            // The total squared error of both sets is divided by the row count, not the element
            // count.
            mse /= (trainingData.GetLength(0) + testingData.GetLength(0));

            IOFunctions.WriteResultsFile(trainingData, testingData, stackTesting, stackTraining, searchTestingData, searchTrainingData,
                                      fitness, mse);
        }

        public static void SetWeights(double[] fitness, double[] mse) {
            double aux;
            switch (NeuralNetworkSettings.StackIIWeightsDistribution) {
                case StackTypeIIWeightsDistribution.Random:
                    NeuralNetworkSettings.StackIIWeights.Clear();
                    double w = 0;
                    // Draws weights for every stack but the last, redrawing any value that would
                    // push the running total above 1; the last weight takes the remainder, so all
                    // weights sum to 1.
                    for (int i = 0; i < NeuralNetworkSettings.StackIIStackNumber - 1; i++) {
                        aux = ExtendedRandom.NextUniform();
                        while (w + aux > 1) {
                            aux = ExtendedRandom.NextUniform();
                        }
                        w += aux;
                        NeuralNetworkSettings.StackIIWeights.Add(aux);
                    }
                    NeuralNetworkSettings.StackIIWeights.Add(1 - w);
                    break;
                case StackTypeIIWeightsDistribution.MseProportional:
                    // Uses inverse errors, so a lower error gets a larger weight: mse values 1 and
                    // 2 give 1 and 0.5, normalized to about 0.667 and 0.333.
                    NeuralNetworkSettings.StackIIWeights = new StackTypeIIWeightsSettings(GetproportionalData(mse.Select(m => 1 / m).ToArray()));
                    break;
                case StackTypeIIWeightsDistribution.FitnessProportional:
                    NeuralNetworkSettings.StackIIWeights = new StackTypeIIWeightsSettings(GetproportionalData(fitness));
                    break;
                // Other distributions leave the current weights unchanged.
                default:
                    break;
            }
        }

        private static double[] GetproportionalData(double[] data) {
            double[] w = new double[data.Length];
            double sum = data.Sum();
            double dispWeights = 0;
            for (int i = 0; i < data.Length - 1; i++) {
                w[i] = data[i] / sum;
                dispWeights += w[i];
            }

            // The last share is 1 minus the others, so the weights sum to exactly 1 despite
            // rounding; data 2 and 6 give 0.25 and 0.75. Needs at least one element, since an
            // empty array makes this index -1.
            w[data.Length - 1] = 1 - dispWeights;

            return w;
        }
    }
}
