/*
 * Holds a feed-forward network with one or two hidden layers and evaluates it. The array
 * constructor decodes the layer sizes, weights, biases, activation codes and steepness from slots
 * laid out by the maximum neuron counts in GeneralSettings, and packs only the used weights into
 * Weights. ForwardPropagation runs hidden1, then the optional hidden2, then the outputs. GetInput
 * forms each weighted sum and GetBiasedActivation adds the bias and applies the neuron's
 * activation. The overload with neuronsInputs also returns the unbiased sums that
 * GetDerivatedBiasedActivation takes. Layer widths come from the static NeuralNetworkSettings.
 */
#region

using System;
using AITB.Settings;

#endregion

namespace AITB.Problems
{
    public class NeuralNetworkBase
    {
        #region Coefficients

        protected const double LogisticValue = 2.5;

        #endregion

        #region Constructors

        /// <summary>
        ///   Needed for the neural network added problem.
        /// </summary>
        public NeuralNetworkBase()
        {
            // Sizes every array from the maximum counts in GeneralSettings without reading any
            // data. All weights, biases and steepness therefore start at 0, and every activation
            // code starts at 0, which GetBiasedActivation sends to its default absolute-value
            // branch.
            NoHiddenLayers = GeneralSettings.MaxNeuronsH2 == 0 ? 1 : 2;
            NoH1 = GeneralSettings.MaxNeuronsH1;
            NoH2 = GeneralSettings.MaxNeuronsH2;
            NoNeurons = NoH1 + NoH2 + NeuralNetworkSettings.NoOutputs;
            // NoH1 * (NoH2 + NoInputs) + NoH2 * NoOutputs equals inputs·H1 + H1·H2 + H2·outputs,
            // the same count the array constructor packs; without a second layer it is inputs·H1 +
            // H1·outputs.
            Weights = NoH2 != 0
                      ? new double[NoH1 * (NoH2 + (NeuralNetworkSettings.NoInputs)) + NoH2 * NeuralNetworkSettings.NoOutputs]
                      : new double[NoH1 * (NeuralNetworkSettings.NoInputs + NeuralNetworkSettings.NoOutputs)];
            Biases = new double[NoNeurons];
            ActivationFunctionsList = new int[NoNeurons];
            Steepness = new double[NoNeurons];
        }

        /// <summary>
        ///   Called each time we generate a new Neural network.
        /// </summary>
        /// <param name="Data">
        ///   The array that contains the information
        ///   about the neural network.
        /// </param>
        public NeuralNetworkBase(double[] Data)
        {
            // Data layout: [0] hidden-layer count, [1] hidden1 size, [2] hidden2 size, then from
            // index 3 the weight blocks, biases, activation codes and steepness. Each block is
            // sized by MaxH1 and MaxH2 rather than the counts in use, so slot positions do not
            // depend on the decoded sizes.
            MaxH1 = GeneralSettings.MaxNeuronsH1;
            MaxH2 = GeneralSettings.MaxNeuronsH2;
            // Convert.ToInt16 rounds rather than truncates, so 1.6 gives two hidden layers; the
            // next line forces one layer when the settings allow no hidden2.
            NoHiddenLayers = Convert.ToInt16(Data[0]);
            if (GeneralSettings.MaxNeuronsH2 == 0) NoHiddenLayers = 1;
            NoH1 = Convert.ToInt16(Data[1]);
            if (NoHiddenLayers == 2)
            {
                // NoH2 is read only for two layers and otherwise stays 0, so the hidden2 loops
                // below do nothing and the outputs follow hidden1 directly in the neuron arrays.
                NoH2 = Convert.ToInt16(Data[2]);
                Weights = new double[NeuralNetworkSettings.NoInputs * NoH1 + NoH1 * NoH2 + NoH2 * NeuralNetworkSettings.NoOutputs];
            }
            else
            {
                Weights = new double[NeuralNetworkSettings.NoInputs * NoH1 + NoH1 * NeuralNetworkSettings.NoOutputs];
            }

            int NoNeuronsHidden = NoH1 + NoH2;
            NoNeurons = NoNeuronsHidden + NeuralNetworkSettings.NoOutputs;
            Biases = new double[NoNeurons];
            ActivationFunctionsList = new int[NoNeurons];
            Steepness = new double[NoNeurons];

            int index = 3;
            //Creates the weights between input and hidden1 layer
            for (short i = 0; i < NeuralNetworkSettings.NoInputs; i++)
            {
                // Each input owns MaxH1 slots starting at 3 + i·MaxH1. The first NoH1 of them are
                // copied to Weights[i·NoH1 + j], the source-by-source order GetInput reads.
                var index2 = i * NoH1;
                index = 3 + i * MaxH1;
                for (short j = 0; j < NoH1; j++) Weights[index2 + j] = Data[index + j];
            }

            int newIndex = NeuralNetworkSettings.NoInputs * NoH1;
            //Creates the weights between hidden1 and next layer (if no = 1, will be out
            if (NoHiddenLayers == 1)
            {
                // Hidden1-to-output weights start right after the input block and are read in rows
                // of NoOutputs, filling the first NoH1·NoOutputs reserved slots.
                index = 3 + NeuralNetworkSettings.NoInputs * MaxH1;
                for (short i = 0; i < NoH1; i++)
                {
                    var index2 = i * NeuralNetworkSettings.NoOutputs;
                    for (short j = 0; j < NeuralNetworkSettings.NoOutputs; j++) Weights[newIndex + index2 + j] = Data[index + index2 + j];
                }
            }
            else
            {
                for (short i = 0; i < NoH1; i++)
                {
                    var index2 = i * NoH2;
                    // Each hidden1 neuron owns MaxH2 slots for its hidden2 weights, and only the
                    // first NoH2 of them are kept.
                    index = 3 + NeuralNetworkSettings.NoInputs * MaxH1 + i * MaxH2;
                    for (short j = 0; j < NoH2; j++) Weights[newIndex + index2 + j] = Data[index + j];
                }


                // The hidden2-to-output block starts after the full MaxH1·MaxH2 region and is
                // again read in rows of NoOutputs.
                index = 3 + (NeuralNetworkSettings.NoInputs * MaxH1) + MaxH1 * MaxH2;
                newIndex = newIndex + NoH1 * NoH2;

                for (short i = 0; i < NoH2; i++)
                {
                    var index2 = i * (NeuralNetworkSettings.NoOutputs);
                    for (short j = 0; j < NeuralNetworkSettings.NoOutputs; j++) Weights[newIndex + index2 + j] = Data[index + index2 + j];
                }
            }

            // Example with 2 inputs, 1 output, MaxH1 = 3 and MaxH2 = 0: the weights take slots
            // 3–11, so biases start at 12, activation codes at 12 + 3 + 0 + 1 = 16 and steepness
            // at 16 + 3 = 19.
            int biasIndex = 3 + (MaxH1 * NeuralNetworkSettings.NoInputs) + (MaxH2 == 0 ? (MaxH1 * NeuralNetworkSettings.NoOutputs) : (MaxH1 * MaxH2) + (MaxH2 * NeuralNetworkSettings.NoOutputs));
            // The activation and steepness blocks have no output slots, because outputs get a
            // fixed activation code below.
            int activationIndex = biasIndex + MaxH1 + MaxH2 + NeuralNetworkSettings.NoOutputs;
            int steepIndex = activationIndex + MaxH1 + MaxH2;
            for (var i = 0; i < NoH1; i++)
            {
                Biases[i] = Data[biasIndex + i];
                ActivationFunctionsList[i] = Convert.ToInt16(Data[activationIndex + i]);
                Steepness[i] = Data[steepIndex + i];
            }

            // Each block advances by the maximum size rather than the count in use, so hidden2
            // values sit at fixed positions; in the example above the output bias is Data[15].
            biasIndex += MaxH1;
            activationIndex += MaxH1;
            steepIndex += MaxH1;
            for (var i = 0; i < NoH2; i++)
            {
                Biases[i + NoH1] = Data[biasIndex + i];
                ActivationFunctionsList[i + NoH1] = Convert.ToInt16(Data[activationIndex + i]);
                Steepness[i + NoH1] = Data[steepIndex + i];
            }

            biasIndex += MaxH2;
            for (var i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
            {
                Biases[i + NoH1 + NoH2] = Data[biasIndex + i];
                // Code 11 is the absolute value in GetBiasedActivation, which ignores steepness,
                // so output Steepness stays at its default 0.
                ActivationFunctionsList[i + NoH1 + NoH2] = 11;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// One activation code per neuron, in the same order as Biases and Steepness: hidden1, then
        /// hidden2, then outputs.
        /// </summary>
        public int[] ActivationFunctionsList { get; set; }

        /// <summary>
        ///   Stores the biases of the neurons
        /// </summary>
        public double[] Biases { get; set; }

        /// <summary>
        ///   No of H1 and H2
        /// </summary>
        public int MaxH1 { get; set; }

        public int MaxH2 { get; set; }

        /// <summary>
        /// Count of hidden1 neurons in use; when it is below MaxH1, the extra slots in the data
        /// array are skipped.
        /// </summary>
        public int NoH1 { get; set; }

        public int NoH2 { get; set; }

        /// <summary>
        ///   The No of hidden layers
        /// </summary>
        public int NoHiddenLayers { get; set; }

        /// <summary>
        ///   Stores the steepness of the neurons.
        /// </summary>
        public double[] Steepness { get; set; }

        /// <summary>
        ///   Represents the weights of the network
        /// </summary>
        /// <remarks>
        ///   Weights[0] = weight between the first neuron from input and first
        ///   neuron from hidden1
        ///   Weights[1] = weight between the second neuron from input and first
        ///   neuron from hidden1
        ///   Weights[2] = weight between first neuron from input and second neuron
        ///   from next layer
        ///   ...and so on
        /// </remarks>
        public double[] Weights { get; set; }

        /// <summary>
        /// Get-only, so each constructor fixes it at NoH1 + NoH2 + NoOutputs; it sizes Biases,
        /// ActivationFunctionsList, Steepness and neuronsInputs.
        /// </summary>
        public int NoNeurons { get; }

        #endregion

        #region Methods

        /// <summary>
        ///   Method that does the forward computation
        /// </summary>
        /// <param name="actualInput">
        ///   The values from which we compute
        /// </param>
        public double[] ForwardPropagation(double[] actualInput)
        {
            // The WeightedSum arrays hold each neuron's activation output, which feeds the next
            // layer. actualInput must have NoInputs entries, because GetInput walks its whole
            // length.
            double[] hidden1InputWeightedSum = new double[NoH1];
            double[] hidden2InputWeightedSum = new double[NoH2];
            double[] hidden1Inputs = new double[NoH1];
            double[] hidden2Inputs = new double[NoH2];
            double[] outputInputs = new double[NeuralNetworkSettings.NoOutputs];
            double[] outputActivation = new double[NeuralNetworkSettings.NoOutputs];

            for (var i = 0; i < NoH1; i++)
            {
                hidden1Inputs[i] = GetInput(i, 1, actualInput);
                hidden1InputWeightedSum[i] = GetBiasedActivation(hidden1Inputs[i], i);
            }

            if (NoHiddenLayers == 1)
            {
                for (var i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
                {
                    outputInputs[i] = GetInput(i, 3, hidden1InputWeightedSum);
                    // Output i uses neuron index i + NoH1, which equals i + NoH1 + NoH2 because
                    // both constructors leave NoH2 at 0 for a single hidden layer.
                    outputActivation[i] = GetBiasedActivation(outputInputs[i], i + NoH1);
                }
            }
            else
            {
                for (var i = 0; i < NoH2; i++)
                {
                    hidden2Inputs[i] = GetInput(i, 2, hidden1InputWeightedSum);
                    hidden2InputWeightedSum[i] = GetBiasedActivation(hidden2Inputs[i], i + NoH1);
                }

                for (var i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
                {
                    outputInputs[i] = GetInput(i, 3, hidden2InputWeightedSum);
                    outputActivation[i] = GetBiasedActivation(outputInputs[i], i + NoH1 + NoH2);
                }
            }

            return outputActivation;
        }

        /// <summary>
        ///   Method that does the forward computation
        /// </summary>
        /// <param name="actualInput">
        ///   The values from which we compute
        /// </param>
        protected double[] ForwardPropagation(double[] actualInput, out double[] neuronsInputs)
        {
            double[] hidden1InputWeightedSum = new double[NoH1];
            double[] hidden2InputWeightedSum = new double[NoH2];
            double[] hidden1Inputs = new double[NoH1];
            double[] hidden2Inputs = new double[NoH2];
            double[] outputInputs = new double[NeuralNetworkSettings.NoOutputs];
            double[] outputActivation = new double[NeuralNetworkSettings.NoOutputs];

            // neuronsInputs follows the neuron order of Biases. Its sums exclude the bias because
            // both activation methods add it, so passing an entry to GetDerivatedBiasedActivation
            // gives the slope at the same point.
            neuronsInputs = new double[NoNeurons];

            for (short i = 0; i < NoH1; i++)
            {
                hidden1Inputs[i] = GetInput(i, 1, actualInput);
                hidden1InputWeightedSum[i] = GetBiasedActivation(hidden1Inputs[i], i);
            }

            if (NoHiddenLayers == 1)
            {
                for (var i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
                {
                    outputInputs[i] = GetInput(i, 3, hidden1InputWeightedSum);
                    outputActivation[i] = GetBiasedActivation(outputInputs[i], i + NoH1);
                }
            }
            else
            {
                for (var i = 0; i < NoH2; i++)
                {
                    hidden2Inputs[i] = GetInput(i, 2, hidden1InputWeightedSum);
                    hidden2InputWeightedSum[i] = GetBiasedActivation(hidden2Inputs[i], i + NoH1);
                }

                for (var i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
                {
                    outputInputs[i] = GetInput(i, 3, hidden2InputWeightedSum);
                    outputActivation[i] = GetBiasedActivation(outputInputs[i], i + NoH1 + NoH2);
                }
            }

            // With NoH1 = 3, NoH2 = 2 and one output, the hidden2 sums land at indices 3–4 and the
            // output sum at 5.
            for (int i = 0; i < NoH1; i++)
            {
                neuronsInputs[i] = hidden1Inputs[i];
            }

            for (int i = 0; i < NoH2; i++)
            {
                neuronsInputs[NoH1 + i] = hidden2Inputs[i];
            }

            for (int i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
            {
                neuronsInputs[NoH1 + NoH2 + i] = outputInputs[i];
            }

            return outputActivation;
        }

        /// <summary>
        ///   Computes the biased activation function of a neuron.
        /// </summary>
        /// <param name="netInput">
        ///   Input
        /// </param>
        /// <param name="neuronIndex">
        ///   Refers to the neuron index from list
        /// </param>
        /// <returns>
        ///   The output.
        /// </returns>
        public double GetBiasedActivation(double netInput, int neuronIndex)
        {
            double result = 0.0;
            // Callers pass the plain weighted sum, because the bias is added here. Any code
            // outside 1–13, including the default 0, falls to the absolute value.
            netInput += Biases[neuronIndex];
            switch (ActivationFunctionsList[neuronIndex])
            {
                // Steepness scales the input: with steepness 1 and a net input of 0, the result is
                // 0.5.
                case 1:
                    //LogSig Activation Function
                    result = 1 / (1 + Math.Exp(-Steepness[neuronIndex] * netInput));
                    break;
                // A steepness-scaled sigmoid stretched to the range -1 to 1; a net input of 0
                // gives 0.
                case 2:
                    //TanSig
                    result = 2 / (1 + Math.Exp(-Steepness[neuronIndex] * netInput)) - 1;
                    break;
                case 3:
                    //Logistic Sigmoid
                    result = 1 / (1 + Math.Exp(-netInput));
                    break;
                case 4:
                    //Symmetric Sigmoid
                    result = 2 / (1 + Math.Exp(-2 * netInput)) - 1;
                    break;
                case 5:
                    //Sine
                    result = Math.Sin(netInput);
                    break;
                // Squaring -netInput equals squaring netInput, so this is exp(-x²), which is 1 at
                // zero.
                case 6:
                    //Gaussian
                    result = Math.Exp(-Math.Pow(-netInput, 2));
                    break;
                case 7:
                    //Sigmoid Linear 
                    result = 1 / (1 + Math.Exp(-netInput));
                    break;
                case 8:
                    //Sigmoid
                    result = 2 / (1 + Math.Exp(-2 * netInput)) - 1;
                    break;
                // Gives 0 for a net input of 0, and grows at about 1.5 times the input for large
                // positive inputs and 0.5 times for large negative ones.
                case 9:
                    result = (Math.Sqrt(Math.Pow(netInput, 2) + 1) - 1) / 2 + netInput;
                    break;
                // Steepness is the shape parameter. Negative values take the log branch,
                // non-negative values under 1e-5 give the identity, and larger values take the
                // exponential branch. A tiny negative such as -1e-6 still takes the log branch,
                // because that test comes first.
                case 10:
                    if (Steepness[neuronIndex] < 0)
                        result = -Math.Log(1 - Steepness[neuronIndex] * (netInput + Steepness[neuronIndex])) / Steepness[neuronIndex];
                    else if (Math.Abs(Steepness[neuronIndex]) < 1.0e-5) result = netInput;
                    else result = (Math.Exp(Steepness[neuronIndex] * netInput) - 1) / Steepness[neuronIndex] + Steepness[neuronIndex];
                    break;
                case 11:
                    //Absolute
                    result = Math.Abs(netInput);
                    break;
                // Negative inputs keep 1% of their value, so -2 gives -0.02.
                case 12:
                    if (netInput < 0) result = 0.01 * netInput;
                    else result = netInput;
                    break;
                case 13:
                    if (netInput < 0) result = 0;
                    else result = netInput;
                    break;
                default:
                    result = Math.Abs(netInput);
                    break;
            }

            return result;
        }

        /// <summary>
        ///   Computes the derivated biased activation for a neuron.
        /// </summary>
        /// <param name="netInput">
        ///   Inputs
        /// </param>
        /// <param name="neuronIndex">
        ///   Index of the neuron.
        /// </param>
        /// <returns>
        ///   The derivated activation.
        /// </returns>
        public double GetDerivatedBiasedActivation(double netInput, int neuronIndex)
        {
            var result = 0.0;
            // Adds the bias just as GetBiasedActivation does, so it takes the same unbiased sum,
            // and each case returns the slope of the matching activation at that point.
            netInput += Biases[neuronIndex];
            switch (ActivationFunctionsList[neuronIndex])
            {
                case 1:
                    //LogSig Activation Function
                    var temp1 = 1 / (1 + Math.Exp(-Steepness[neuronIndex] * netInput));
                    result = Steepness[neuronIndex] * temp1 * (1 - temp1);
                    break;
                // With y the activation, the slope is s·(1 + y)(1 - y)/2, which is 0.5·s at zero
                // input.
                case 2:
                    //TanSig
                    var temp2 = 2 / (1 + Math.Exp(-Steepness[neuronIndex] * netInput)) - 1;
                    result = 0.5 * Steepness[neuronIndex] * (1 + temp2) * (1 - temp2);
                    break;
                case 3:
                    //Logistic Sigmoid
                    var temp3 = 1 / (1 + Math.Exp(-netInput));
                    result = temp3 * (1 - temp3);
                    break;
                // With t = 1 + e^(-2x), the slope of 2/t - 1 is 4(t - 1)/t², written here as 4(1/t
                // - 1/t²); at zero input t is 2 and the slope is 1.
                case 4:
                    //Symmetric Sigmoid
                    var temp4 = 1 + Math.Exp(-2 * netInput);
                    result = 4 * (1 / temp4 - 1 / (temp4 * temp4));
                    break;
                case 5:
                    //Sine
                    result = Math.Cos(netInput);
                    break;
                // The slope of exp(-x²), which is 0 at zero input.
                case 6:
                    //Gaussian
                    result = -2 * netInput * Math.Exp(-Math.Pow(-netInput, 2));
                    break;
                case 7:
                    //Sigmoid Linear 
                    var temp5 = 1 / (1 + Math.Exp(-netInput));
                    result = temp5 * (1 - temp5);
                    break;
                case 8:
                    //Sigmoid
                    result = 1 - Math.Pow(2 / (1 + Math.Exp(-2 * netInput)) - 1, 2);
                    break;
                // The slope of the case 9 activation: 1 at zero, approaching 1.5 for large
                // positive inputs.
                case 9:
                    result = netInput / (2 * Math.Sqrt(Math.Pow(netInput, 2) + 1)) + 1;
                    break;
                // The non-negative branch returns e^(s·x), which is 1 when s is 0, so the identity
                // case needs no separate test; temp6 is used only for negative steepness.
                case 10:
                    var temp6 = 1 - Steepness[neuronIndex] * (Steepness[neuronIndex] + netInput);
                    if (Steepness[neuronIndex] < 0)
                        result = 1 / temp6;
                    else result = Math.Exp(Steepness[neuronIndex] * netInput);
                    break;
                case 11:
                    // The sign of the input, the slope of Abs.
                    result = Math.Sign(netInput);
                    break;
                case 12:
                    if (netInput < 0) result = 0.01;
                    else result = 1;
                    break;
                case 13:
                    if (netInput < 0) result = 0;
                    else result = 1;
                    break;
                default:
                    // Matches the default absolute-value activation; Math.Sign returns 0 at zero
                    // input.
                    result = Math.Sign(netInput);
                    break;
            }

            return result;
        }

        /// <summary>
        ///   Gives the result in a layer after multiplying
        ///   the weights with corespondent original inputs.
        /// </summary>
        /// <param name="neuronIndex">
        ///   Index of the neuron
        /// </param>
        /// <param name="layer">
        ///   Layer.
        /// </param>
        /// <param name="dataPrevLayer">
        ///   Data from the previous layer.
        /// </param>
        /// <returns>
        ///   The input of a neuron.
        /// </returns>
        private double GetInput(int neuronIndex, int layer, double[] dataPrevLayer)
        {
            // Increment is the start of the layer's weight block plus the target neuron, and each
            // source steps by the target count. With 2 inputs and NoH1 = 3, hidden1 neuron 1 reads
            // Weights[1] and Weights[4].
            var result = 0.0;
            int Increment = 0;
            // Weights are stored source by source, one entry per neuron of the target layer.
            int targets = layer == 1 ? NoH1 : layer == 2 ? NoH2 : NeuralNetworkSettings.NoOutputs;

            //Input - Hidden1;
            if (layer == 1)
            {
                Increment = neuronIndex;
            }

            //Hidden1 - Hidden2
            else if (layer == 2)
            {
                Increment = NeuralNetworkSettings.NoInputs * NoH1 + neuronIndex;
            }

            //Hidden - Output
            else
            {
                // Any layer value other than 1 or 2 is treated as hidden-to-output, and the block
                // offset depends on whether hidden2 exists.
                if (NoHiddenLayers == 1) Increment = NeuralNetworkSettings.NoInputs * NoH1 + neuronIndex;
                else Increment = NeuralNetworkSettings.NoInputs * NoH1 + NoH1 * NoH2 + neuronIndex;
            }

            // Walks every entry of dataPrevLayer, so its length must equal the source layer's
            // size; otherwise the reads land in another block or past the array.
            for (var i = 0; i < dataPrevLayer.Length; i++)
            {
                result += dataPrevLayer[i] * Weights[Increment + i * targets];
            }

            return result;
        }

        #endregion
    }
}
