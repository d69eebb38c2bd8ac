/*
 * Holds shared helpers for the neural-network problems. They turn training and testing errors into
 * a fitness score, with the formula chosen by GeneralSettings.FitnessType, and build the text of
 * an activation-function expression around a given net-input expression. They also write a
 * readable report of one individual's network. The report reads CurrentIndividual.Data as a flat
 * genome: the layer and neuron counts come first, then weights, biases, activation codes and
 * steepness values at offsets taken from MLP. Fitness and expression building touch no state, and
 * the report only writes to the writer it is given.
 */
using AITB.Core;
using AITB.Settings;
using System;
using System.Globalization;
using MathNet.Numerics.LinearAlgebra.Single;
using System.IO;
using static AITB.Core.MyEnums;
using AITB.Helpers;

namespace AITB.Problems.NeuralNetworks
{
    public static class CommonFunctions
    {
        /// <summary>
        /// Added to every error before its reciprocal is taken, so a zero error gives a fitness of
        /// 1e15 instead of a division by zero.
        /// </summary>
        public const double eps = 1e-15; // to avoid division by zero


      
        #region COMPUTE FITNESS
        /// <summary>
        /// Returns the reciprocal of an error sum, so lower error means higher fitness. Example:
        /// errTrain 0.5 and errTest 1.5 give about 2 for TrainingFitness, about 0.5 for
        /// TrainingAndTestingFitness and 1/(0.5 + 0.15) ≈ 1.54 for TrainingAnd10PercentTesting. In
        /// the last two cases fitnessTraining is also set, to the training-only value of about 2.
        /// </summary>
        public static double ComputeFitness(double errTrain, double errTest, out double fitnessTraining)
        {
            double fitness = 0;
            // Stays 0 for TrainingFitness. A FitnessType the switch does not handle returns 0 for
            // both values.
            fitnessTraining = 0; 
            
            switch (GeneralSettings.FitnessType)
            {
                case FitnessType.TrainingFitness:
                    fitness = 1.0 / (errTrain + CommonFunctions.eps);
                    break;
                case FitnessType.TrainingAndTestingFitness:
                    fitnessTraining = 1.0 / (errTrain + CommonFunctions.eps);
                    fitness = 1.0 / (errTrain + errTest + CommonFunctions.eps);
                    break;
                case FitnessType.TrainingAnd10PercentTesting:
                    fitnessTraining = 1.0 / (errTrain + CommonFunctions.eps);
                    fitness = (1.0 / (errTrain + errTest / 10.0 + CommonFunctions.eps));
                    break;
            }
            
            return fitness;
        }

        /// <summary>
        /// Returns the text of an expression in a Python-like syntax (math.exp, x if c else y) that
        /// applies activation code d to netInput. netInput is inserted verbatim as text, so the
        /// result of one call can serve as the net input of another.
        /// </summary>
        public static string ActivationFunctionString(double d, double Steepness,
            string netInput)
        {
            // Convert.ToInt16 rounds d to the nearest whole number, so 2.6 selects case 3. Codes
            // outside 1 to 13 fall to the absolute-value default. Steepness affects only cases 1,
            // 2 and 10.
            switch (Convert.ToInt16(d))
            {
                case 1: //Sigmoid symmetric
                    // Steepness is put in with the invariant culture, so the decimal separator is
                    // always a dot.
                    return "(1.0 / (1.0 + math.exp(-" + Steepness.ToString(CultureInfo.InvariantCulture) + "*(" + netInput + "))))";
                   
                case 2: //Hyperbolic tan symmetric
                    return "(2.0 / (1.0 + math.exp(-" + Steepness.ToString(CultureInfo.InvariantCulture) + "*(" + netInput + "))) - 1.0)";
                   
                case 3: //Sigmoid
                    return  "(1.0 / (1.0 + math.exp(-(" + netInput + "))))";
                  
                case 4: //Hyperbolic tan
                    return "(2.0 / (1.0 + math.exp(-2 *( " + netInput + "))) - 1.0)";
                   
                case 5: //Sine
                    return    "math.sin(" + netInput + ")";
                   
                case 6: //Gaussian
                    // Negating the input before squaring changes nothing, so this is exp(-x²) of
                    // the net input.
                    return  "math.exp(-math.pow(-(" + netInput + "), 2.0))";
                   
                case 7:
                    return "(1.0 / (1.0 + math.exp(-(" + netInput + "))))";
                   
                case 8:
                    return "(2.0/(1.0+math.exp(-2 *(" + netInput + "))) - 1)";
                   
                case 9:
                    return "((math.sqrt(math.pow(" + netInput+ ", 2) + 1.0) - 1.0) / 2.0 +" + netInput+ ")";
                   
                case 10:
                    // The sign test runs before the near-zero test, so a steepness of -0.000001
                    // takes this log branch and not the identity branch below. Only values in [0,
                    // 0.00001) give the plain net input.
                    if (Steepness < 0)
                        return "(-math.log(1 -" + Steepness.ToString(CultureInfo.InvariantCulture) + " * (" + netInput + "+" + Steepness.ToString(CultureInfo.InvariantCulture) + ")) /" + Steepness.ToString(CultureInfo.InvariantCulture) + ")";
                    if (Math.Abs(Steepness) < 0.00001)
                        return "(" + netInput + ")";
                    return "((math.exp(" + Steepness.ToString(CultureInfo.InvariantCulture) + " *(" + netInput + ")) - 1) /" +
                        Steepness.ToString(CultureInfo.InvariantCulture) + "+" + Steepness.ToString(CultureInfo.InvariantCulture) + ")";
                    
                case 11:
                    return "math.abs(" + netInput + ")";
                   
                case 12:
                    return "(0.01*(" + netInput + ") if (" + netInput + ")<0 else (" + netInput + "))";
                   
                case 13:
                    return "max(0, " + netInput +")";
                   

                default:
                    return "math.abs(" + netInput + ")";
            }
        }



        #endregion



        #region I/O FILES
        

        public static void WriteNetworkCharacteristicsToFile(StreamWriter sw, CoreEntity CurrentIndividual)
        {
            //writes the number of active layers, number of neurons/layer, weights, biases, activation fnc. in use

            sw.WriteLine("\r\nNETWORK");
            // Data[0] is the hidden-layer count, and Data[1] and Data[2] are the neuron counts of
            // the two hidden layers, each rounded to a short. The second count is read even for a
            // one-layer network, but it is printed only when the layer count is exactly 2.
            short nLayers = Convert.ToInt16(CurrentIndividual.Data[0]);
            sw.WriteLine("Number of hidden layers: " + nLayers);
            short L1 = Convert.ToInt16(CurrentIndividual.Data[1]);
            short L2 = Convert.ToInt16(CurrentIndividual.Data[2]);

     
            sw.WriteLine("Number of neurons in first hidden layers: " + L1);
            if (nLayers == 2)
                sw.WriteLine("Number of neurons in second hidden layers: " + L2);

            sw.Write("Weights: ");
            int posWeight;
            //WRITES THE WEIGHTS
            for (int i = 0; i < NeuralNetworkSettings.NoInputs; i++)
            {
                for (int j = 0; j < L1; j++)
                {
                    
                    string text = "I." + i.ToString() + "-H1." + j.ToString();
                   
                    // Weight (i, j) is at 3 + i*MaxNeuronsH1 + j, as the network reads the genome.
                    sw.Write("({0}):{1:F3} ", text, CurrentIndividual.Data[3 + i * GeneralSettings.MaxNeuronsH1 + j]);//WEIGHT (I:H1)
                }
            }

            // Any layer count other than 1 is written as a two-layer network here and in the
            // biases. The activation and steepness sections below print the second layer only when
            // the count is exactly 2.
            if (nLayers == 1)
            {
                int posWeight2 = MLP.WeightsH1O;
                for (int i = 0; i < L1; i++)
                {
                    for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                    {
                        //WRITES THE WEIGHTS (H1:O)
                        string text = "H1." + i.ToString() + "-O." + j.ToString();
                       
                        // Hidden-to-output rows have a stride of NoOutputs, so weight (i, j) sits
                        // at WeightsH1O + i*NoOutputs + j. With 2 outputs, the second weight of
                        // neuron 3 is at offset 7.
                        sw.Write("({0}):{1:F3} ", text, CurrentIndividual.Data[posWeight2 + i * NeuralNetworkSettings.NoOutputs + j]);
                    }
                }
            }
            else
            {
                posWeight = MLP.WeightsH1H2;
                for (int i = 0; i < L1; i++)
                {
                    for (int j = 0; j < L2; j++)
                    {
                        //WRITES THE WEIGHTS (H1:H2)
                        string text = "H1." + i.ToString() + "-H2." + j.ToString();
                       
                        // Unlike the input weights, these rows use the actual second-layer size L2
                        // as their stride, not a maximum.
                        sw.Write("({0}):{1:F3} ", text, CurrentIndividual.Data[posWeight + i * L2 + j]);
                    }
                }
                posWeight = MLP.WeightsH2O;
                for (int i = 0; i < L2; i++)
                {
                    for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                    {
                        //WRITES THE WEIGHTS (H2:O)
                        string text = "H2." + i.ToString() + "-O." + j.ToString();
                       
                        sw.Write("({0}):{1:F3} ", text, CurrentIndividual.Data[posWeight + i * NeuralNetworkSettings.NoOutputs + j]);
                    }
                }

            }

            sw.WriteLine();
            sw.Write("Biases: ");

            posWeight = MLP.ThresholdH1;
            // Biases, activation codes and steepness values are stored one per neuron from their
            // MLP offset, so only the first L1 (or L2) entries of each block are printed.
            for (int i = 0; i < L1; i++)
                                         //WRITES THE BIASES (H1)
                                         //posWeight+i->  i-th node in HL 1
                sw.Write("(H1.{0}):{1:F3} ", i, CurrentIndividual.Data[posWeight + i]);

            if (nLayers == 1)
            {
                posWeight = MLP.ThresholdO;
                for (int i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
                    //WRITES THE BIASES (O)
                    sw.Write("(O.{0}):{1:F3} ", i, CurrentIndividual.Data[posWeight + i]);
            }
            else
            {
                posWeight = MLP.ThresholdH2;
                for (int i = 0; i < L2; i++)
                    //WRITES THE BIASES (H2)
                    //posWeight + i-i-th node in HL2
                    sw.Write("(H2.{0}):{1:F3} ", i, CurrentIndividual.Data[posWeight + i]);

                posWeight = MLP.ThresholdO;
                for (int i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
                    //WRITES THE BIAS (O)
                    sw.Write("(O.{0}):{1:F3} ", i, CurrentIndividual.Data[posWeight + i]);

             
            }
            sw.WriteLine();

            //WRITES THE NAME OF THE ACTIVATION FUNCTIONS FOR NODES IN DIFFERENT HIDDEN LAYERS
            sw.Write("Activation functions: ");
            posWeight = MLP.ActivationH1;
            //WRITES THE ACTIVATION (H1)
            //posWeight + i->  i-th node in HL 1
            for (int i = 0; i < L1; ++i)
                sw.Write("(H1.{0}):{1} ", i, ((ActivationFunction)Convert.ToInt16(CurrentIndividual.Data[i + posWeight])).GetDescription());

            if (nLayers == 2)
            {
                posWeight = MLP.ActivationH2;
                for (int i = 0; i < L2; ++i)
                    //WRITES THE ACTIVATION (H2)
                    //posWeight + i ->  i-th node in HL 2
                    sw.Write("(H2.{0}):{1:F0} ", i, ((ActivationFunction)Convert.ToInt16(CurrentIndividual.Data[i + posWeight])).GetDescription());
            }

            sw.WriteLine();

            sw.Write("Steepness factors: ");
            posWeight = MLP.SteepnessH1;
            //WRITES THE STEEPNESS (H1)
            //posWeight + i->  i-th node in HL 1
            for (int i = 0; i < L1; ++i)
                sw.Write("(H1.{0}):{1:F3} ", i, CurrentIndividual.Data[i + posWeight]);

            if (nLayers == 2)
            {
                posWeight = MLP.SteepnessH2;
                for (int i = 0; i < L2; ++i)
                    //WRITES THE STEEPNESS (H2)
                    //posWeight + i-i-th node in HL2
                    sw.Write("(H2.{0}):{1:F3} ", i, CurrentIndividual.Data[i + posWeight]);
            }

            sw.WriteLine();


            sw.WriteLine("\r\nAll values:");
            // The whole genome is then written raw, including the slots past the active neurons
            // that the labelled sections skip.
            foreach (var i in CurrentIndividual.Data)
                sw.Write("{0} ", i);
            sw.WriteLine();

            // The writer is left open; closing it is up to the caller.
            sw.WriteLine("\r\nApplication settings:");
            sw.WriteLine("Max Neurons H1:" + GeneralSettings.MaxNeuronsH1);
            sw.WriteLine("Max Neurons H2:" + GeneralSettings.MaxNeuronsH2);
            sw.WriteLine("Population:" + OPT.Settings.OptimizerSettings.PopSize);
            sw.WriteLine("Generations:" + OPT.Settings.OptimizerSettings.Generations);

            sw.WriteLine();
        }




 

        #endregion
    }
}
