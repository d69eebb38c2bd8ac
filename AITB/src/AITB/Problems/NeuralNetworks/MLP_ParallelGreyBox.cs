using System;
using System.IO;
using System.Windows.Forms;
using AITB.Core;
using AITB.Settings;

namespace AITB.Problems.NeuralNetworks
{
    /// <summary>
    /// This class implements a MLP whose last layer output is averaged with the phenomenological data
    /// </summary>
    class MLP_ParallelGreyBox : MLP
    {
        /// <summary>
        /// Phenomenological result for the testing process
        /// </summary>
        private readonly double[,] _testingPhenomenological;
        /// <summary>
        /// Phenomenological result for the training process
        /// </summary>
        private readonly double[,] _trainingPhenomenological;
        /// <summary>
        /// Phenomenological result for the validation process
        /// </summary>
        private readonly double[,] _validationPhenomenological;

        /// <summary>
        /// Constructor
        /// </summary>
        public MLP_ParallelGreyBox(NNDataset nds, double[,] testingPhenData, double[,] validationPhenData, double[,] trainingPhenData, MyEnums.Optimizers opt)
          : base (nds, opt)
        {
            //normalize phenomenological data
            _trainingPhenomenological = new double[nds.Training.GetLength(0), NeuralNetworkSettings.NoOutputs];
            // Each output column j is normalised with the normaliser column NoInputs + j, the same
            // column index the dataset uses for that output. The network output and the
            // phenomenological value are then on one scale and can be averaged directly.
            for (int i = 0; i < nds.Training.GetLength(0); i++)
                for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                    _trainingPhenomenological[i, j] = Normalizer.NormalizeValue(NeuralNetworkSettings.NoInputs + j, trainingPhenData[i, j]);
            // Rows are indexed like nds.Validation, so the validation phenomenological array needs
            // at least as many rows and NoOutputs columns, or this loop throws.
            _validationPhenomenological = new double[nds.Validation.GetLength(0), NeuralNetworkSettings.NoOutputs];
            for (int i = 0; i < nds.Validation.GetLength(0); i++)
                for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                    _validationPhenomenological[i, j] = Normalizer.NormalizeValue(NeuralNetworkSettings.NoInputs + j, validationPhenData[i, j]);
            _testingPhenomenological = new double[nds.Testing.GetLength(0), NeuralNetworkSettings.NoOutputs];
            for (int i = 0; i < nds.Testing.GetLength(0); i++)
                for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                    _testingPhenomenological[i, j] = Normalizer.NormalizeValue(NeuralNetworkSettings.NoInputs + j, testingPhenData[i, j]);
        }

        /// <summary>
        /// Function that receives a list of weights and thresholds and computes the network fitness.
        /// </summary>
        /// <param name="coreEntity">Spot to evaluate</param>
        public override double FitnessFunction(CoreEntity coreEntity)
        {
            // Scores one candidate weight vector. Each prediction is the mean of the network
            // output and the normalised phenomenological value. The error is MSE or a Bernoulli KL
            // divergence, as set by GeneralSettings.MSE.
            double result,resultTraining,resultTesting,resultFitness;
            FunctionEvaluationNumber++;
            // Lets the Windows Forms message loop run between evaluations, so the UI stays
            // responsive during a long optimisation.
            Application.DoEvents();
            result = 0;
            //Create a network to compute the fitness and set the internal weights
            Net = new NeuralNetwork(coreEntity.Data);
            CurrentIndividual = coreEntity;
            resultTraining = 0;
            resultTesting = 0;

            double[] xinputs = new double[NeuralNetworkSettings.NoInputs];
            double[] neuralResult = new double[NeuralNetworkSettings.NoOutputs];
            double[] Output = new double[NeuralNetworkSettings.NoOutputs];

            int noTrnExamples = DataSet.Training.GetLength(0);
            int noTestExamples = DataSet.Testing.GetLength(0);

            // Both branches average with the phenomenological value before comparing with the
            // target, so the optimiser only ever sees the combined grey-box prediction.
            if (GeneralSettings.MSE)
            {
                //for each row in the training set
                for (int i = 0; i < noTrnExamples; i++)
                {
                    //read the inputs
                    xinputs = DataSet.xTrainingData[i];
                    //compute the prediction using the network
                    neuralResult = Net.ForwardPropagation(xinputs);
                    for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                    {
                        // Here we average the network output (neuralResult) with the phenomenological result
                        neuralResult[j] = (neuralResult[j] + _trainingPhenomenological[i, j]) / 2.0;
                        Output[j] = DataSet.Training[i, j + NeuralNetworkSettings.NoInputs];
                        double kempt = Output[j] - neuralResult[j];
                        resultTraining += kempt * kempt;
                    }
                }
            }
            else
            {
                //for each row in the training set
                for (int i = 0; i < noTrnExamples; i++)
                {
                    //read the inputs
                    xinputs = DataSet.xTrainingData[i];
                    //compute the prediction using the network
                    neuralResult = Net.ForwardPropagation(xinputs);
                    for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                    {
                        //read the outputs
                        Output[j] = DataSet.Training[i, j + NeuralNetworkSettings.NoInputs];
                        // Here we average the network output (neuralResult) with the phenomenological result
                        neuralResult[j] = (neuralResult[j] + _trainingPhenomenological[i, j]) / 2.0;
                        //compute the error
                        double P = (Output[j]+1)/2.0;
                        // P and Q map targets and predictions from [-1, 1] to [0, 1]; for example,
                        // -0.5 becomes 0.25. If Q reaches 0 or 1, or P lies strictly between, the
                        // log term becomes infinite or NaN.
                        double Q = (neuralResult[j]+1)/2.0;
                        resultTraining += P * Math.Log(P / Q) + (1-P) * Math.Log((1-P)/(1-Q));
                    }
                }
            }

            // Divides by the outputs; the rows are divided out below, once there are any.
            resultTraining /= NeuralNetworkSettings.NoOutputs;
            // result keeps this per-output sum before the division by rows and the square root;
            // the MSE reported in FitnessInfo divides it by all rows.
            result = resultTraining;
            // With 2 outputs, 50 rows and a summed error of 10, the first division gives 5, this
            // one 0.1, and the square root about 0.316.
            if (noTrnExamples > 0) resultTraining /= noTrnExamples;
            resultTraining = Math.Sqrt(resultTraining);

            // The test set is scored like the training set but with the testing phenomenological
            // rows. Row i of DataSet.Testing must line up with row i of that array.
            if (GeneralSettings.MSE)
            {
                //use the test set
                for (int i = 0; i < noTestExamples; i++)
                {
                    xinputs = DataSet.xTestingData[i];
                    neuralResult = Net.ForwardPropagation(xinputs);
                    for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                    {
                        Output[j] = DataSet.Testing[i, j + NeuralNetworkSettings.NoInputs];
                        // Here we average the network output (neuralResult) with the phenomenological result
                        neuralResult[j] = (neuralResult[j] + _testingPhenomenological[i, j]) / 2.0;
                        double kempt = Output[j] - neuralResult[j];
                        resultTesting += kempt * kempt;
                    }
                }
            }
            else
            {
                //use the test set
                for (int i = 0; i < noTestExamples; i++)
                {
                    xinputs = DataSet.xTestingData[i];
                    neuralResult = Net.ForwardPropagation(xinputs);
                    for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                    {
                        Output[j] = DataSet.Testing[i, j + NeuralNetworkSettings.NoInputs];
                        // Here we average the network output (neuralResult) with the phenomenological result
                        neuralResult[j] = (neuralResult[j] + _testingPhenomenological[i, j]) / 2.0;
                        double P = (Output[j] + 1) / 2.0;
                        double Q = (neuralResult[j] + 1) / 2.0;
                        resultTesting += P * Math.Log(P / Q) + (1 - P) * Math.Log((1 - P) / (1 - Q));
                    }
                }
            }
            resultTesting /= NeuralNetworkSettings.NoOutputs;
            result += resultTesting;

            if (noTestExamples > 0) resultTesting /= noTestExamples;
            resultTesting = Math.Sqrt(resultTesting);

            double penalty = 0.0;

            // The returned fitness comes only from the two root errors; penalty is used just for
            // the info string.
            resultFitness = CommonFunctions.ComputeFitness(resultTraining, resultTesting, out penalty);

            // The Correl fields format the literal 0, not a computed correlation.
            FitnessInfo = $"Etr = {resultTraining:F10}\tEts = {resultTesting:F10}\t\r\nCorrelTr={0:F10}\t\r\nCorrelTest={0:10}\t\r\nFitnessTRaining = {penalty} \tFitness={resultFitness}\tMSE={result / (noTestExamples + noTrnExamples)}\r\n ControlParams: {coreEntity.GetControlParameterValues(CurrentOptimizer)}";

            // These keep the last evaluation's root errors; they are not the MSE values that the
            // names suggest.
            MSEtesting = resultTesting;
            MSEtraining = resultTraining;

            return resultFitness;
        }

        /// <summary>
        /// Save to file information about the network
        /// </summary>
        public override void SaveToFile()
        {
            // Writes one log with training, validation and testing rows, then the error summary,
            // prediction rows and network description. Each row holds denormalised inputs, targets
            // and grey-box predictions, separated by "|".
            double[] xinputs = new double[NeuralNetworkSettings.NoInputs];
            double[] Output = new double[NeuralNetworkSettings.NoOutputs];
            double[] myOutput = new double[NeuralNetworkSettings.NoOutputs];
            double val;

            //remove old extension and add a new one, containing the test error also
            int pos = DataSet.NewFileName.LastIndexOf('.');
            // LastIndexOf returns -1 when the name has no '.', and Substring(0, -1) then throws.
            // Each call also strips one more extension from the stored names.
            DataSet.NewFileName = DataSet.NewFileName.Substring(0, pos);
            pos = DataSet.FileName.LastIndexOf('.');
            DataSet.FileName = DataSet.FileName.Substring(0, pos);

            // The test error of CurrentIndividual is put into the file name, so runs with
            // different errors do not overwrite each other.
            StreamWriter sw = new StreamWriter(DataSet.NewFileName + "_" + CurrentIndividual.MSEtesting.ToString() + ".log");
            sw.WriteLine("TRAINING {0} {1} {2}", NeuralNetworkSettings.NoInputs, NeuralNetworkSettings.NoOutputs, DataSet.Training.GetLength(0));
            //first write the training prediction results
            for (int i = 0; i < DataSet.Training.GetLength(0); i++)
            {
                //read the inputs
                xinputs = DataSet.xTrainingData[i];
                // Net is the network from the last FitnessFunction call, so these predictions
                // match the last evaluated individual, not necessarily the best one.
                Output = Net.ForwardPropagation(xinputs);
                for (int j = 0; j < NeuralNetworkSettings.NoInputs; j++)
                {
                    val = Normalizer.Denormalize(j, xinputs[j]);
                    sw.Write("{0}\t", val);
                }
                sw.Write("|\t");
                for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                {
                    //write the correct outputs
                    int idOut = j + NeuralNetworkSettings.NoInputs;
                    val = Normalizer.Denormalize(idOut, DataSet.Training[i, idOut]);
                    sw.Write("{0}\t", val);
                }
                sw.Write("|\t");
                myOutput = new double[NeuralNetworkSettings.NoOutputs];
                for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                {
                    int idOut = j + NeuralNetworkSettings.NoInputs;
                    // Here we average the network output with the phenomenological result
                    val = Normalizer.Denormalize(idOut, (Output[j] + _trainingPhenomenological[i, j]) / 2.0);
                    myOutput[j] = val;
                    sw.Write("{0}\t", val);
                }
                if (GeneralSettings.IsClassificationProblem)
                {
                    sw.Write("|\t");
                    // Only two-output classification gets a one-hot label; the larger output wins,
                    // and a tie gives "1.00 0.00".
                    if (NeuralNetworkSettings.NoOutputs == 2)
                        sw.Write((myOutput[0] < myOutput[1]) ? "0.00 \t 1.00" : "1.00 \t 0.00");
                }
                sw.WriteLine();
            }

            //then write the validation prediction results
            sw.WriteLine("\r\nVALIDATION " + DataSet.Validation.GetLength(0));
            double[] aux = new double[NeuralNetworkSettings.NoInputs];
            double[] target = new double[NeuralNetworkSettings.NoOutputs];
            for (int i = 0; i < DataSet.Validation.GetLength(0); i++)
            {
                // Validation inputs are copied from the first NoInputs columns. Targets sit in the
                // columns after them.
                for (int j = 0; j < NeuralNetworkSettings.NoInputs; j++)
                    aux[j] = DataSet.Validation[i, j];
                target = Net.ForwardPropagation(aux);
                for (int j = 0; j < NeuralNetworkSettings.NoInputs; j++)
                {
                    val = Normalizer.Denormalize(j, aux[j]);
                    sw.Write("{0}\t", val);
                }
                sw.Write("|\t");
                for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                {
                    int idOut = j + NeuralNetworkSettings.NoInputs;
                    val = Normalizer.Denormalize(idOut, DataSet.Validation[i, idOut]);
                    sw.Write("{0}\t", val);
                }
                sw.Write("|\t");
                myOutput = new double[NeuralNetworkSettings.NoOutputs];
                for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                {
                    int idOut = j + NeuralNetworkSettings.NoInputs;
                    // Here we average the network output with the phenomenological result
                    myOutput[j] = Normalizer.Denormalize(idOut, (target[j] + _validationPhenomenological[i, j]) / 2.0);
                    sw.Write("{0}\t", myOutput[j]);
                }
                if (GeneralSettings.IsClassificationProblem)
                {
                    sw.Write("|\t");
                    if (NeuralNetworkSettings.NoOutputs == 2)
                        sw.Write((myOutput[0] < myOutput[1]) ? "0.00 \t 1.00" : "1.00 \t 0.00");
                }
                sw.WriteLine();
            }

            //then write the testing prediction results
            sw.WriteLine("\r\nTESTING " + DataSet.Testing.GetLength(0));
            for (int i = 0; i < DataSet.Testing.GetLength(0); i++)
            {
                double[] thetestin = new double[NeuralNetworkSettings.NoInputs];
                double[] thetestout = new double[NeuralNetworkSettings.NoOutputs];
                // New arrays are allocated for every row, unlike the validation loop, which reuses
                // one buffer.
                for (int j = 0; j < NeuralNetworkSettings.NoInputs; j++)
                    thetestin[j] = DataSet.Testing[i, j];
                thetestout = Net.ForwardPropagation(thetestin);
                for (int j = 0; j < NeuralNetworkSettings.NoInputs; j++)
                {
                    val = Normalizer.Denormalize(j, thetestin[j]);
                    sw.Write("{0}\t", val);
                }
                sw.Write("|\t");
                for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                {
                    int idOut = j + NeuralNetworkSettings.NoInputs;
                    val = Normalizer.Denormalize(idOut, DataSet.Testing[i, idOut]);
                    sw.Write("{0}\t", val);
                }
                sw.Write("|\t");
                myOutput = new double[NeuralNetworkSettings.NoOutputs];
                for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                {
                    int idOut = j + NeuralNetworkSettings.NoInputs;
                    // Here we average the network output with the phenomenological result
                    myOutput[j] = Normalizer.Denormalize(idOut, (thetestout[j] + _testingPhenomenological[i, j]) / 2.0);
                    sw.Write("{0}\t", myOutput[j]);
                }
                if (GeneralSettings.IsClassificationProblem)
                {
                    sw.Write("|\t");
                    if (NeuralNetworkSettings.NoOutputs == 2)
                        sw.Write((myOutput[0] < myOutput[1]) ? "0.00 \t 1.00" : "1.00 \t 0.00");
                }
                sw.WriteLine();
            }

            sw.WriteLine("\r\nERROR");
            sw.WriteLine(FitnessInfo);

            sw.Write("\r\n Function Evaluations: ");
            sw.Write(FunctionEvaluationNumber);

            //network prediction
            sw.WriteLine("\r\nPREDICTION");
            // There are no phenomenological values for prediction rows, so the raw network output
            // is denormalised and written.
            for (int i = 0; i < DataSet.Prediction.GetLength(0); i++)
            {
                //Form an array that contains the current spot coordinates
                double[] thepredin = new double[NeuralNetworkSettings.NoInputs];
                double[] thepredout = new double[NeuralNetworkSettings.NoOutputs];
                for (int j = 0; j < NeuralNetworkSettings.NoInputs; j++)
                    thepredin[j] = DataSet.Prediction[i, j];
                //compute the network result
                thepredout = Net.ForwardPropagation(thepredin);
                //denormalize the input coordinates
                for (int j = 0; j < NeuralNetworkSettings.NoInputs; j++)
                {
                    val = Normalizer.Denormalize(j, thepredin[j]);
                    sw.Write("{0}\t", val);
                }
                sw.Write("|\t");
                for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                {
                    //denormalize the result
                    int idOut = j + NeuralNetworkSettings.NoInputs;
                    val = Normalizer.Denormalize(idOut, thepredout[j]);
                    sw.Write("{0}\t", val);
                }
                sw.WriteLine();
            }

            //write the architecture of the network and all other informations
            CommonFunctions.WriteNetworkCharacteristicsToFile(sw, CurrentIndividual);

            //close the file
            sw.Close();
        }
    }
}
