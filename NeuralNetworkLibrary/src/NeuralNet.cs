/*
 * Builds a layered feed-forward network as a chain of Layer objects linked through SourceLayer and
 * TargetLayer. inputLayer is the head of the chain and outputLayer is the tail, and every neuron
 * carries an Identifier numbered in sequence across the whole chain. Rows of an NNDataset are
 * split into input and desired-output columns and pushed through ForwardPropagation. BackPropTrain
 * back-propagates each training row and then applies one weight update per epoch. Save and Load
 * keep a binary snapshot in one fixed field order, and SaveLog writes a text report.
 * FindOptimalTopology repeatedly removes hidden neurons, retrains, snapshots each step and logs
 * the best snapshot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace NeuralNetworkLibrary
{
    public class NeuralNet
    {
        /// <summary>
        /// Step size passed to RecursiveTrain. The property setter keeps it inside the open range
        /// (0, 1), but BackPropTrain and Load assign this field directly without that check.
        /// </summary>
        private double learningCoefficient;
        /// <summary>
        /// Number of epochs BackPropTrain runs. FindOptimalTopology reuses the stored value, so it
        /// must be set before that method is called.
        /// </summary>
        private int epochs = 0;
        /// <summary>
        /// Stopping threshold for BackPropTrain: training ends early once half the epoch's sum of
        /// squared errors falls below it.
        /// </summary>
        private double maxError;
        /// <summary>
        /// Passed to RecursiveBackPropagate for every training row in BackPropTrain.
        /// </summary>
        private double momentum;
        /// <summary>
        /// Source of the Training, Testing and Prediction rows. Every dataset-based method reads
        /// it, so it must be set before any of them runs.
        /// </summary>
        private NNDataset neuralNetworkDS = null;
        /// <summary>
        /// SaveLog builds its log path from this name, and Save stores it in the snapshot.
        /// </summary>
        private string inputFileName = null;
        private string outputFileName = null;
        
        private ArrayList neurons = new ArrayList();
        
        /// <summary>
        /// Null until the first AddLayer call. When the network has one layer, inputLayer and
        /// outputLayer refer to the same Layer.
        /// </summary>
        private Layer inputLayer = null;
        private Layer outputLayer = null;

        /// <summary>
        /// Holds the raw squared error before any halving. BackPropTrain sums it over every row of
        /// the latest epoch, while Train sums it over a single sample.
        /// </summary>
        private double sumSquaredError = 0;

        /// <summary>
        /// Counts the layers including input and output. Save writes this value, Load uses it to
        /// rebuild that many layers, and SaveLog reports layerCount - 2 as the number of hidden
        /// layers.
        /// </summary>
        private int layerCount = 0;

        public Layer InputLayer
        {
            get { return inputLayer;}
        }


        public double SumSquaredError
        {
            set { sumSquaredError = value; }
            get { return sumSquaredError; }
        }

        public Layer OutputLayer
        {
            get { return outputLayer;}
        }

        public double LearningCoefficient
        {
            // Values outside (0, 1) are silently dropped, so for example 0 or 1.0 leaves the
            // previous coefficient in place.
            set {if (value > 0 && value < 1) learningCoefficient = value;}
            get {return learningCoefficient;}
        }

        public int Epochs
        {
            set { epochs = value; }
            get { return epochs; }
        }

        public double MaxError
        {
            set { maxError = value; }
            get { return maxError; }
        }

        public double Momentum
        {
            set { momentum = value; }
            get { return momentum; }
        }

        public NNDataset NeuralNetworkDS
        {
            get { return neuralNetworkDS; }
            set { neuralNetworkDS = value; }
        }

        public string InputFileName
        {
            set { inputFileName = value; }
            get { return inputFileName; }
        }

        public string OutputFileName
        {
            set { outputFileName = value; }
            get { return outputFileName; }
        }

        /// <summary>
        /// Builds a one-layer network that is both input and output. Unlike AddLayer, it does not
        /// number the neuron identifiers.
        /// </summary>
        public NeuralNet(int InputNeuronCount)
        {
            inputLayer = new Layer(InputNeuronCount, null);
            outputLayer = inputLayer;

            layerCount++;
        }

        /// <summary>
        /// Leaves both layer references null, so a following Load call starts from an empty chain
        /// when it uses AddLayer.
        /// </summary>
        public NeuralNet()
        {
        }

        /// <summary>
        /// structure gives neuron counts from the input layer to the output layer. For example, {4,
        /// 6, 2} with a dataset of 4 inputs and 2 outputs builds three layers. The layers are only
        /// linked here, so AutoConnect must run before weights are initialised or data is
        /// propagated.
        /// </summary>
        public NeuralNet(NNDataset ds, int[] structure)
        {
            neuralNetworkDS = ds;

            // The check runs before any layer is built, so a mismatch leaves the object with no
            // layers.
            if (structure[0] != ds.Inputs || structure[structure.Length - 1] != ds.Outputs)
                throw new Exception("Warning: Incorect parameters for " +
                        "the number of Inputs or Outputs");      
    
            inputFileName = ds.FileName;
            for (int i = 0; i < structure.Length; i++)
                this.AddLayer(structure[i]);     
        }

        /// <summary>
        /// Same as the dataset constructor, except that the NNDataset is built from the given file
        /// first.
        /// </summary>
        public NeuralNet(String filename,int[] structure)
        {
            inputFileName = filename;
            neuralNetworkDS = new NNDataset(filename);

            if (structure[0] != neuralNetworkDS.Inputs || structure[structure.Length - 1] != neuralNetworkDS.Outputs)
                throw new Exception("Warning: Incorect parameters for " +
                                "the number of Inputs or Outputs");

            // The dataset's own FileName replaces the argument, so SaveLog derives its log name
            // from what the dataset reports.
            inputFileName = neuralNetworkDS.FileName;
            for (int i = 0; i < structure.Length; i++)
                AddLayer(structure[i]);
            
        }

        /// <summary>
        /// No dataset is attached. NeuralNetworkDS must be assigned before any training, testing,
        /// prediction or logging method is used.
        /// </summary>
        public NeuralNet(int[] structure)
        {
            for (int i = 0; i < structure.Length; i++)
                AddLayer(structure[i]);

            
        }

        /// <summary>
        /// The first call creates the input layer with identifiers 1..N. Each later call appends a
        /// layer after the current tail and continues the numbering. For example, counts 3, 4, 2
        /// give ids 1-3, 4-7 and 8-9.
        /// </summary>
        public void AddLayer(int NeuronCount)
        {
            if (OutputLayer == null && inputLayer == null)
            {
                inputLayer = new Layer(NeuronCount, null);
                outputLayer = inputLayer;

                int neuronIdentifier = 1;
                foreach (Neuron n in inputLayer.Neurons)
                {
                    n.Identifier = neuronIdentifier++;
                }
            }
            else
            {
                // The new layer receives the current tail as its source and is linked as that
                // tail's target before outputLayer moves forward.
                outputLayer.TargetLayer = new Layer(NeuronCount, outputLayer);

                // startIndex is captured before outputLayer changes, so index startIndex - 1 picks
                // the last neuron of the previous tail. That layer must not be empty.
                int startIndex = outputLayer.Neurons.Count;
                outputLayer = outputLayer.TargetLayer;

                Neuron n = (Neuron)outputLayer.SourceLayer.Neurons[startIndex - 1];

                // Numbering resumes one past the highest identifier of the previous layer, which
                // keeps identifiers contiguous along the chain.
                int neuronIdentifier = n.Identifier + 1;
                foreach (Neuron neuron in outputLayer.Neurons)
                {
                    neuron.Identifier = neuronIdentifier++;
                }
            }

            // Counts every layer added, including the input layer. Save and SaveLog rely on this
            // total.
            layerCount++;
        }

        /// <summary>
        /// Scans each pair of adjacent layers for a neuron with the source id followed by a neuron
        /// with the destination id. It then searches the source's TargetSynapses for a synapse
        /// pointing at that destination. The loop stops before the last layer because a pair needs
        /// a following layer.
        /// </summary>
        public double Weight(int source, int destination)
        {
            for (Layer layer = inputLayer; layer.TargetLayer != null; layer = layer.TargetLayer)
            {
                foreach (Neuron sourceNeuron in layer.Neurons)
                {
                    foreach (Neuron destinationNeuron in layer.TargetLayer.Neurons)
                    {
                        if (sourceNeuron.Identifier == source && destinationNeuron.Identifier == destination)
                        {
                            foreach (Synapse synapse in sourceNeuron.TargetSynapses)
                                if (synapse.Target == destinationNeuron)
                                    return synapse.Weight;
                        }
                    }
                }
            }
            // double.MinValue signals that the two identifiers are not adjacent or not connected.
            // Callers such as SaveLog print this value as it is.
            return double.MinValue;
        }

        /// <summary>
        /// Linear scan over every layer, including the input layer, for the first neuron with this
        /// identifier.
        /// </summary>
        public double Bias(int neuronIdentifier)
        {
            for (Layer layer = inputLayer; layer != null; layer = layer.TargetLayer)
            {
                foreach (Neuron n in layer.Neurons)
                {
                    if (n.Identifier == neuronIdentifier)
                    {
                        return n.BiasValue;
                    }
                }
            }
            // double.MaxValue signals that no neuron has the identifier.
            return double.MaxValue;
        }

        /// <summary>
        /// Starts after the input layer and reaches every weight through its destination neuron's
        /// SourceSynapses, so each synapse is zeroed exactly once.
        /// </summary>
        public void ResetWeightsGradient()
        {
            for (Layer layer = inputLayer.TargetLayer; layer != null; layer = layer.TargetLayer)
            {
                foreach (Neuron n in layer.Neurons)
                {
                    foreach (Synapse synapse in n.SourceSynapses)
                    {
                        synapse.WeightGradient = 0.0;
                    }
                }
            }
        }

        /// <summary>
        /// Must run after the layers are connected, because it walks SourceSynapses. Each weight
        /// and the bias get Tools.GetRandom called with the neuron's fan-in. For example, a neuron
        /// with 4 incoming synapses calls GetRandom(4) five times.
        /// </summary>
        public void InitWeightsAndBiases()
        {
            for (Layer layer = inputLayer.TargetLayer; layer != null; layer = layer.TargetLayer)
            {
                foreach (Neuron n in layer.Neurons)
                {
                    foreach (Synapse synapse in n.SourceSynapses)
                    {
                        synapse.Weight = Tools.GetRandom(n.SourceSynapses.Count);
                    }

                    n.BiasValue = Tools.GetRandom(n.SourceSynapses.Count);
                }
            }
        }

        /// <summary>
        /// Re-randomises only the biases, with the same fan-in argument as InitWeightsAndBiases,
        /// and leaves every weight unchanged.
        /// </summary>
        public void InitBiases()
        {
            for (Layer layer = inputLayer.TargetLayer; layer != null; layer = layer.TargetLayer)
            {
                foreach (Neuron n in layer.Neurons)
                {
                    n.BiasValue = Tools.GetRandom(n.SourceSynapses.Count);
                }
            }
        }

        //Citeste un pattern de training si intoarce valorile pentru inputuri si outputuri
        public void GetInputsAndOutputsFromDataSet(out double[] inputs, out double[] outputs, int setNumber)
        {
            // A Training row stores its Inputs columns first, then its Outputs columns. For
            // example, with 3 inputs and 2 outputs, columns 0-2 go to inputs and columns 3-4 go to
            // outputs. setNumber is the row index.
            inputs = new double[neuralNetworkDS.Inputs];
            outputs = new double[neuralNetworkDS.Outputs];

            //citesc input-urile
            for (int i = 0; i < neuralNetworkDS.Inputs; i++)
                inputs[i] = neuralNetworkDS.Training[setNumber,i];

            //citesc output-urile
            for (int i = neuralNetworkDS.Inputs; i < neuralNetworkDS.Inputs + neuralNetworkDS.Outputs; i++)
                outputs[i - neuralNetworkDS.Inputs] = neuralNetworkDS.Training[setNumber,i];
        }

        /// <summary>
        /// Same column split as for training rows, but read from the Testing matrix.
        /// </summary>
        public void GetInputsAndOutputsFromDataSetForTesting(out double[] inputs, out double[] outputs, int setNumber)
        {
            inputs = new double[neuralNetworkDS.Inputs];
            outputs = new double[neuralNetworkDS.Outputs];

            //citesc input-urile
            for (int i = 0; i < neuralNetworkDS.Inputs; i++)
                inputs[i] = neuralNetworkDS.Testing[setNumber, i];

            //citesc output-urile
            for (int i = neuralNetworkDS.Inputs; i < neuralNetworkDS.Inputs + neuralNetworkDS.Outputs; i++)
                outputs[i - neuralNetworkDS.Inputs] = neuralNetworkDS.Testing[setNumber, i];
        }

        /// <summary>
        /// Only the first Inputs columns of a Prediction row are read, because prediction rows
        /// carry no desired outputs.
        /// </summary>
        public void GetInputsFromDataSetForPrediction(out double[] inputs, int setNumber)
        {
            inputs = new double[neuralNetworkDS.Inputs];

            //citesc input-urile
            for (int i = 0; i < neuralNetworkDS.Inputs; i++)
                inputs[i] = neuralNetworkDS.Prediction[setNumber, i];
        }

        /// <summary>
        /// Runs every testing row forward and adds up the squared differences of all outputs over
        /// all rows, then halves the total. For example, desired {1, 0} against actual {0.8, 0.1}
        /// adds 0.04 + 0.01 = 0.05, which contributes 0.025 after halving. An empty Testing set
        /// returns 0.
        /// </summary>
        public double CalculateErrorFromTesting()
        {
            double totalError = 0.0;
            double[] inputs;
            double[] outputs;            
            double[] finalOutputs;

            for (int i = 0; i < neuralNetworkDS.Testing.GetLength(0); i++)
            {
                this.GetInputsAndOutputsFromDataSetForTesting(out inputs, out outputs,i);
                this.ForwardPropagation(inputs, out finalOutputs);

                double sse = 0.0;
                double difference = 0.0;
                for (int j = 0; j < outputs.Length; j++)
                {                    
                    difference = outputs[j] - finalOutputs[j];                
                    sse += difference * difference;
                }

                totalError += sse;
            }

            return 0.5 * totalError;
        }

        /// <summary>
        /// Each result row holds the prediction inputs followed by the network outputs. The output
        /// width assumes the output layer has exactly ds.Outputs neurons.
        /// </summary>
        public double[,] GetPrediction()
        {
            double[,] result = new double[neuralNetworkDS.Prediction.GetLength(0), 
                                        neuralNetworkDS.Inputs + neuralNetworkDS.Outputs];

            for (int i = 0; i < neuralNetworkDS.Prediction.GetLength(0); i++)
            {
                double[] inputs;
                double[] finalOutputs;

                this.GetInputsFromDataSetForPrediction(out inputs, i);
                this.ForwardPropagation(inputs, out finalOutputs);

                for (int j = 0; j < inputs.Length; j++)
                    result[i,j] = inputs[j];                

                for (int j = inputs.Length; j < inputs.Length + finalOutputs.Length; j++)
                    result[i,j] = finalOutputs[j - inputs.Length];                
            }

            return result;
        }

        /// <summary>
        /// Connects the layers from the input layer onward. Call it after all layers have been
        /// added and before weights are initialised or data is propagated.
        /// </summary>
        public void AutoConnect()
        {
            inputLayer.RecursiveConnect();
        }
       
        /// <summary>
        /// Calls Neuron.Initialize on every neuron outside the input layer.
        /// </summary>
        public void Initialize()
        {
            for (Layer layer = inputLayer.TargetLayer; layer != null; layer = layer.TargetLayer)
            {
                foreach (Neuron n in layer.Neurons)
                {
                    n.Initialize();
                }
            }
        }

        /// <summary>
        /// Same computation as ForwardPropagation, but the result is returned instead of passed
        /// out. Input must not be longer than the input layer. A shorter array leaves the remaining
        /// input neurons holding their previous Value.
        /// </summary>
        public double[] CollectOutput(double[] Input)
        {
            //assign the values from input into input-neurons
            //and then initiate the forward-propagation of outputs
            double[] Output = new double[outputLayer.Neurons.Count];

            for (int i = 0; i < Input.Length; i++)
                ((Neuron)inputLayer.Neurons[i]).Value = Input[i];

            // Propagation starts at the input layer, so every later layer is recomputed in order
            // before the output values are read.
            inputLayer.RecursivePropagate();

            for (int i = 0; i < Output.Length; i++)
            {
                Output[i] = ((Neuron)outputLayer.Neurons[i]).Value;
            }
            return Output;
        }

        /// <summary>
        /// Overwrites the Value of every neuron in the chain. Later reads of neuron values,
        /// including Save, see the state left by the most recent row.
        /// </summary>
        public void ForwardPropagation(double[] inputs, out double[] outputs)
        {
            outputs = new double[outputLayer.Neurons.Count];

            //assign the values from inputs into input neurons
            //and then initiate the forward-propagation of outputs

            for (int i = 0; i < inputs.Length; i++)
                ((Neuron)inputLayer.Neurons[i]).Value = inputs[i];

            inputLayer.RecursivePropagate();

            //the output-layer has been assigned the new values
            for (int i = 0; i < outputs.Length; i++)
            {
                outputs[i] = ((Neuron)outputLayer.Neurons[i]).Value;
            }
        }

        /// <summary>
        /// Stores the four arguments in their fields so that Save, SaveLog and FindOptimalTopology
        /// reuse them. Returns half the sum of squared errors of the last epoch run, or 0 when
        /// epochs is not positive.
        /// </summary>
        public double BackPropTrain(int epochs, double error, double learningCoefficient, double momentum)
        {
            this.epochs = epochs;
            this.maxError = error;
            this.learningCoefficient = learningCoefficient;
            this.momentum = momentum;

            double maxerr = 0.0;
            for (int epoch = 0; epoch < epochs; epoch++)
            {
                ResetWeightsGradient();

                maxerr = 0.0;
                sumSquaredError = 0.0;
                for (int row = 0; row < neuralNetworkDS.Training.GetLength(0); row++)
                {
                    double[] inputs;
                    double[] outputs;
                    double[] finalOutputs;

                    this.GetInputsAndOutputsFromDataSet(out inputs, out outputs, row);
                    this.ForwardPropagation(inputs, out finalOutputs);

                    for (int i = 0; i < outputLayer.Neurons.Count; i++)
                    {
                        Neuron n = (Neuron)outputLayer.Neurons[i];
                        // The desired-minus-actual difference is squared into the sum before it is
                        // scaled. For example, desired 1 and actual 0.7 add 0.09, and then 0.3 is
                        // multiplied by the activation derivative at the output value.
                        n.Error = outputs[i] - finalOutputs[i];

                        sumSquaredError += n.Error * n.Error;
                        n.Error *= n.ActivateDerivative(n.Value);
                    }
                    // Propagates the output deltas back through the hidden layers, passing the
                    // momentum argument.
                    outputLayer.RecursiveBackPropagate(momentum);                
                }

                // Half of the squared error summed over every row and every output of this epoch.
                maxerr = 0.5 * sumSquaredError;
                // The update is applied before the threshold check, so an early return still
                // includes this epoch's weight change.
                outputLayer.RecursiveTrain(learningCoefficient);

                // The comparison is strict, so an error exactly equal to the threshold keeps
                // training.
                if (maxerr < error)
                    return maxerr;
            }
            return maxerr;

        }

        /// <summary>
        /// Online step for a single sample. It propagates forward, sets the output deltas as
        /// BackPropTrain does, back-propagates and applies RecursiveTrain at once. sumSquaredError
        /// then holds only this sample's squared error.
        /// </summary>
        public void Train(double[] Input, double[] Output)
        {
            //assign the values from i/p to input layer
            //propagate the values forward and replace i/p values with o/p values
            for (int i = 0; i < Input.Length; i++)
                ((Neuron)inputLayer.Neurons[i]).Value = Input[i];

            inputLayer.RecursivePropagate();

            //the output-layer has been assigned the new values
            sumSquaredError = 0.0;
            Neuron n;
            for (int i = 0; i < outputLayer.Neurons.Count; i++)
            {
                n = (Neuron)outputLayer.Neurons[i];
                n.Error = Output[i] - n.Value;

                sumSquaredError += n.Error * n.Error;
                n.Error *= n.ActivateDerivative(n.Value);
            }

            // Uses the parameterless RecursiveBackPropagate overload, so the stored momentum field
            // is not passed here.
            outputLayer.RecursiveBackPropagate();
            outputLayer.RecursiveTrain(learningCoefficient);
        }

        /// <summary>
        /// The file layout must stay in the same order that Load reads it: header string, epochs,
        /// maxError, learningCoefficient, momentum, inputFileName, layerCount, then per layer its
        /// neuron count, (Error, Value) for each neuron, and the activation function. Non-input
        /// layers then add, for each neuron, its bias followed by (Weight, WeightGradient) for each
        /// source synapse. The file ends with SumSquaredError and OutputFileName. Any exception
        /// returns false.
        /// </summary>
        public bool Save(String FileName)
        {
            // Assigned before the try block, so the new name is kept even if writing fails.
            OutputFileName = FileName;

            try
            {
                // FileMode.Create overwrites any existing file with this name.
                FileStream f = new FileStream(FileName, FileMode.Create);
                BinaryWriter bw = new BinaryWriter(f);

                bw.Write("NeuronDotNet - Network");
                bw.Write(epochs);
                bw.Write(maxError);
                bw.Write(learningCoefficient);
                bw.Write(momentum);
                // BinaryWriter.Write(string) throws on null, so a missing input file name is
                // stored as an empty string instead.
                bw.Write(inputFileName ?? string.Empty);
                bw.Write(layerCount);

                // The input layer has no incoming synapses, so only its neuron state and
                // activation function are stored.
                bw.Write(inputLayer.Neurons.Count);
                foreach (Neuron n in inputLayer.Neurons)
                {
                    bw.Write(n.Error);
                    bw.Write(n.Value);
                }
                bw.Write((int)inputLayer.ActivationFunction);

                Layer layer = inputLayer.TargetLayer;
                while (layer != null)
                {
                    bw.Write(layer.Neurons.Count);
                    foreach (Neuron n in layer.Neurons)
                    {
                        bw.Write(n.Error);
                        bw.Write(n.Value);
                    }
                    bw.Write((int)layer.ActivationFunction);

                    // Weights are written per destination neuron in SourceSynapses order. Load
                    // assigns them back in the SourceSynapses order of the rebuilt connections, so
                    // both orders must match.
                    for (int i = 0; i < layer.Neurons.Count; i++)
                    {
                        Neuron n = (Neuron)layer.Neurons[i];

                        bw.Write(n.BiasValue);
                        for (int j = 0; j < n.SourceSynapses.Count; j++)
                        {
                            bw.Write(((Synapse)n.SourceSynapses[j]).Weight);
                            bw.Write(((Synapse)n.SourceSynapses[j]).WeightGradient);
                        }
                    }

                    layer = layer.TargetLayer;
                }

                bw.Write(SumSquaredError);
                bw.Write(OutputFileName);

                bw.Close();
                f.Close();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public bool Load(String FileName)
        {
            try
            {

                // FileMode.Open throws if the file is missing. The exception is caught and the
                // method returns false.
                FileStream f = new FileStream(FileName, FileMode.Open);
                BinaryReader br = new BinaryReader(f);
                int count = 0;
                if (br.ReadString().Equals("NeuronDotNet - Network"))
                {
                    epochs = br.ReadInt32();
                    maxError = br.ReadDouble();
                    learningCoefficient = br.ReadDouble();
                    momentum = br.ReadDouble();
                    inputFileName = br.ReadString();

                    // count is the saved layerCount. The input layer is read first, and the loop
                    // then reads the remaining count - 1 layers.
                    count = br.ReadInt32();


                    // AddLayer creates the input layer only when the network has no layers yet. On
                    // a network that already has layers, the loaded layers are appended after its
                    // tail instead.
                    this.AddLayer(br.ReadInt32());
                    foreach (Neuron n in inputLayer.Neurons)
                    {
                        n.Error = br.ReadDouble();
                        n.Value = br.ReadDouble();
                    }
                    // At this point outputLayer is the just-created input layer, so this sets the
                    // input layer's activation function.
                    outputLayer.ActivationFunction = (ActivationFunction)br.ReadInt32();




                    // Starts at 1 because the input layer has already been read, leaving count - 1
                    // layers.
                    for (int k = 1; k < count; k++)
                    {
                        this.AddLayer(br.ReadInt32());
                        foreach (Neuron n in outputLayer.Neurons)
                        {
                            n.Error = br.ReadDouble();
                            n.Value = br.ReadDouble();
                        }

                        outputLayer.ActivationFunction = (ActivationFunction)br.ReadInt32();
                        // Connects the previous layer to the new one, which creates the
                        // SourceSynapses that the weights below are read into.
                        outputLayer.SourceLayer.ConnectForward();

                        for (int i = 0; i < outputLayer.Neurons.Count; i++)
                        {
                            Neuron n = (Neuron)outputLayer.Neurons[i];
                            // Read order per neuron matches Save: the bias first, then a Weight
                            // and WeightGradient pair for each source synapse.
                            n.BiasValue = br.ReadDouble();

                            for (int j = 0; j < n.SourceSynapses.Count; j++)
                            {
                                ((Synapse)n.SourceSynapses[j]).Weight = br.ReadDouble();
                                ((Synapse)n.SourceSynapses[j]).WeightGradient = br.ReadDouble();
                            }
                        }
                    }

                    SumSquaredError = br.ReadDouble();
                    OutputFileName = br.ReadString();

                    br.Close();
                    f.Close();
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public void SaveLog()
        {
            // Replaces the text after the last dot with ".log", so "data.txt" becomes "data.log".
            // A name without a dot makes LastIndexOf return -1, and Substring then throws.
            FileStream f = new FileStream(inputFileName.Substring(0, inputFileName.LastIndexOf(".")) + ".log",
                        FileMode.Create, FileAccess.Write);

            StreamWriter sw = new StreamWriter(f);
        
            int inputs = neuralNetworkDS.Inputs;
            int outputs = neuralNetworkDS.Outputs;

            double[,] trainingSet = neuralNetworkDS.Training;
            double[,] testingSet = neuralNetworkDS.Testing;
            double[,] predictionSet = neuralNetworkDS.Prediction;
            // These three calls run every row of each set through the network, which overwrites
            // all neuron values.
            double[,] outputTraining = GetRealOutputsForTraining();
            double[,] outputTesting = GetRealOutputsForTesting();            
            double[,] outputPrediction = GetRealOutputsForPrediction();
            
            sw.WriteLine("TRAINING "+inputs+" "+outputs);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < trainingSet.GetLength(0); i++)
            {                
                // Each value is formatted with three decimals. Non-negative values get a leading
                // space so they line up with negative ones: 0.5 becomes " 0.500 " and -0.5 becomes
                // "-0.500 ".
                for (int j = 0; j < inputs; j++)                
                    sb.Append(trainingSet[i,j] >= 0 ? " "+trainingSet[i,j].ToString("f3") + " " : 
                            trainingSet[i,j].ToString("f3") + " ");                         

                // Each training line reads: inputs | desired outputs | network outputs.
                sb.Append("| ");

                double[] d = GetDesiredOutputsForTraining(i);
                for (int j = 0; j < d.Length; j++)
                    sb.Append(d[j] >= 0 ? " " + d[j].ToString("f3") + " " : d[j].ToString("f3") + " ");

                sb.Append("| ");

                for (int j = 0; j < outputTraining.GetLength(1); j++)
                    sb.Append(outputTraining[i,j] >= 0 ? " " + outputTraining[i, j].ToString("f3") + " " :
                                    outputTraining[i, j].ToString("f3") + " ");

                sb.Append(Environment.NewLine);
            }
            sw.WriteLine(sb.ToString());
            sw.WriteLine();

            sw.WriteLine("TESTING");
            // The builder is emptied so each section starts with only its own rows.
            sb.Remove(0,sb.Length);
            for (int i = 0; i < testingSet.GetLength(0); i++)
            {
                for (int j = 0; j < inputs; j++)
                    sb.Append(testingSet[i,j] >= 0 ? " "+testingSet[i,j].ToString("f3") + " " : 
                            testingSet[i,j].ToString("f3") + " ");                         

                sb.Append("| ");

                double[] d = GetDesiredOutputsForTesting(i);
                for (int j = 0; j < d.Length; j++)
                    sb.Append(d[j] >= 0 ? " " + d[j].ToString("f3") + " " : d[j].ToString("f3") + " ");

                sb.Append("| ");

                for (int j = 0; j < outputTesting.GetLength(1); j++)
                    sb.Append(outputTesting[i,j] >= 0 ? " " + outputTesting[i, j].ToString("f3") + " " : 
                            outputTesting[i, j].ToString("f3") + " ");

                sb.Append(Environment.NewLine);
            }
            sw.WriteLine(sb.ToString());
            sw.WriteLine();

            sw.WriteLine("PREDICTION");
            sb.Remove(0,sb.Length);
            // Prediction lines have no desired column: inputs | network outputs.
            for (int i = 0; i < predictionSet.GetLength(0); i++)
            {
                for (int j = 0; j < inputs; j++)
                    sb.Append(predictionSet[i,j] >= 0 ? " "+predictionSet[i,j].ToString("f3") + " " : 
                            predictionSet[i,j].ToString("f3") + " ");                         

                sb.Append("| ");
                
                for (int j = 0; j < outputPrediction.GetLength(1); j++)
                    sb.Append(outputPrediction[i,j] >= 0 ? " "+outputPrediction[i, j].ToString("f3") + " " : 
                            outputPrediction[i, j].ToString("f3") + " ");

                sb.Append(Environment.NewLine);
            }
            sw.WriteLine(sb.ToString());
            sw.WriteLine();

            sw.WriteLine("NETWORK");
            sw.WriteLine("Epochs: "+epochs);
            sw.WriteLine("Maximum error: "+maxError.ToString("f3"));
            sw.WriteLine("Learning rate: "+learningCoefficient.ToString("f3"));
            sw.WriteLine("Momentum: "+momentum.ToString("f3"));
            // The input and output layers are excluded from the hidden-layer count.
            sw.WriteLine("Number of hidden layers: "+(layerCount-2));

            Layer l = inputLayer.TargetLayer;
            int count = 1;            
            // Walks from the first hidden layer up to, but not including, the output layer. With
            // no hidden layers, no line is written.
            while (l != outputLayer)
            {
                sw.WriteLine("Number of neurons in hidden layer "+count+": "+l.Neurons.Count);
                count++;
                l = l.TargetLayer;
            }
            sb.Remove(0, sb.Length);
                        
            l = inputLayer.TargetLayer;
            count = 1;

            sw.WriteLine();
            sw.WriteLine("Weights:");
            sw.WriteLine();
            // Labels each weight by layer and position: I.i-H1.j leads into the first hidden
            // layer, H(k-1).i-Hk.j links hidden layers, and H(last).i-O.j leads into the output
            // layer.
            while (l != null)
            {                            
                for (int i = 0; i < l.SourceLayer.Neurons.Count; i++)
                {
                    for (int j = 0; j < l.Neurons.Count; j++)
                    {
                        sb.Append("(");
                        if (l.SourceLayer == inputLayer)
                            sb.Append("I." + i + "-" + "H" + count + "." + j);

                        if (l.SourceLayer != inputLayer && l != outputLayer)
                            sb.Append( "H" + (count - 1) + "." + i + "-" + "H" + count + "." + j);

                        if (l == outputLayer)
                            sb.Append("H" + (count - 1) + "." + i + "-" + "O."+j);

                        sb.Append(")");
                        // The weight itself is found by global identifiers through Weight, which
                        // yields double.MinValue when the pair is not connected.
                        int inputIndex = (l == inputLayer ? i + 1 : 
                                                    ((Neuron)l.SourceLayer.Neurons[i]).Identifier);
                        int outputIndex = ((Neuron)l.Neurons[j]).Identifier;
                        sb.Append(":"+Weight(inputIndex, outputIndex).ToString("f3") + " ");                      

                    }
                }            
                l = l.TargetLayer;
                count++;
            }
            sw.WriteLine(sb.ToString());
            sb.Remove(0, sb.Length);

            sw.WriteLine();
            sw.WriteLine("Biases: ");
            sw.WriteLine();
            l = inputLayer.TargetLayer;
            count = 1;
            while (l != null)
            {                
                for (int i = 0; i < l.Neurons.Count; i++)
                {                    
                    // Hidden neurons are labelled Hcount.i and output neurons O.i. Each bias is
                    // looked up through Bias by the neuron's identifier.
                    if (l != outputLayer)
                    {
                        sb.Append("(");
                        sb.Append("H" + count + "." + i);
                        sb.Append(")");

                        int neuronIndex = ((Neuron)l.Neurons[i]).Identifier;

                        sb.Append(":"+Bias(neuronIndex).ToString("f3") + " ");             
                    }
                    else
                    {
                        sb.Append("(");
                        sb.Append("O." + i);
                        sb.Append(")");

                        int neuronIndex = ((Neuron)l.Neurons[i]).Identifier;
                        
                        sb.Append(":"+Bias(neuronIndex).ToString("f3") + " ");             
                    }                    
                }
                l = l.TargetLayer;
                count++;
            }
            sw.WriteLine(sb.ToString());
            sb.Remove(0, sb.Length);

            sw.Close();

        }

        /// <summary>
        /// Reads the desired-output columns that follow the inputs in a Training row.
        /// </summary>
        private double[] GetDesiredOutputsForTraining(int index)
        {
            double[] result = new double[neuralNetworkDS.Outputs];
            for (int i = 0; i < neuralNetworkDS.Outputs; i++)
                result[i] = neuralNetworkDS.Training[index, neuralNetworkDS.Inputs + i];

            return result;
        }

        /// <summary>
        /// Reads the desired-output columns that follow the inputs in a Testing row.
        /// </summary>
        private double[] GetDesiredOutputsForTesting(int index)
        {
            double[] result = new double[neuralNetworkDS.Outputs];
            for (int i = 0; i < neuralNetworkDS.Outputs; i++)
                result[i] = neuralNetworkDS.Testing[index, neuralNetworkDS.Inputs + i];

            return result;
        }

        public double[,] GetRealOutputsForPrediction()
        {
            // One row per prediction row, one column per dataset output.
            double[,] result = new double[neuralNetworkDS.Prediction.GetLength(0), neuralNetworkDS.Outputs];
            for (int i = 0; i < neuralNetworkDS.Prediction.GetLength(0); i++)
            {
                double[] inputs;
                double[] finalOutputs;

                this.GetInputsFromDataSetForPrediction(out inputs, i);
                this.ForwardPropagation(inputs, out finalOutputs);

                for (int j = 0; j < finalOutputs.Length; j++)
                    result[i,j] = finalOutputs[j];
            }
            return result;

        }

        public double[,] GetRealOutputsForTraining()
        {
            // One row per training row, holding only the network outputs.
            double[,] result = new double[neuralNetworkDS.Training.GetLength(0), neuralNetworkDS.Outputs];
            for (int i = 0; i < neuralNetworkDS.Training.GetLength(0); i++)
            {
                double[] inputs;
                double[] outputs;
                double[] finalOutputs;

                this.GetInputsAndOutputsFromDataSet(out inputs, out outputs, i);
                this.ForwardPropagation(inputs, out finalOutputs);

                for (int j = 0; j < finalOutputs.Length; j++)
                    result[i,j] = finalOutputs[j];

            }
            return result;

        }

        public double[,] GetRealOutputsForTesting()
        {
            // One row per testing row, holding only the network outputs.
            double[,] result = new double[neuralNetworkDS.Testing.GetLength(0), neuralNetworkDS.Outputs];
            for (int i = 0; i < neuralNetworkDS.Testing.GetLength(0); i++)
            {
                double[] inputs;
                double[] outputs;
                double[] finalOutputs;

                this.GetInputsAndOutputsFromDataSetForTesting(out inputs, out outputs, i);
                this.ForwardPropagation(inputs, out finalOutputs);

                for (int j = 0; j < finalOutputs.Length; j++)
                    result[i,j] = finalOutputs[j];

            }
            return result;

        }

        /// <summary>
        /// The first pass walks every hidden layer and finds the neuron with the lowest signed sum
        /// of outgoing weights. The second pass returns the neuron whose identifier
        /// equals neuronIdentifier, together with its layer. Both out values stay null if no
        /// identifier matches.
        /// </summary>
        public void GetNeuronWithTheLowestOutputWeights(out Neuron neuron, out Layer layer)
        {
            // Starting at double.MaxValue means the first hidden neuron is always accepted. The
            // strict comparison below keeps the earliest neuron when sums tie.
            double w = double.MaxValue;
            Layer current = inputLayer.TargetLayer;
            neuron = null;
            layer = null;

            double tmp;
            int neuronIdentifier = -1;
            // Stops before the output layer, so only hidden neurons are candidates.
            while (current.TargetLayer != null)
            {
                foreach (Neuron n in current.Neurons)
                {                    
                    tmp = this.GetOutputWeightsSum(n);
                    if (tmp < w)
                    {
                        w = tmp;
                        neuronIdentifier = n.Identifier;
                    }
                }
                current = current.TargetLayer;
            }

            // The second pass starts at the input layer and also stops before the output layer.
            current = inputLayer;
            while (current.TargetLayer != null)
            {
                foreach (Neuron n in current.Neurons)
                {
                    if (n.Identifier == neuronIdentifier)
                    {
                        neuron = n;
                        layer = current;
                        break;
                    }
                }
                
                current = current.TargetLayer;
            }

        }

        /// <summary>
        /// A signed sum, so negative weights lower it. For example, outgoing weights 0.5 and -0.9
        /// give -0.4.
        /// </summary>
        private double GetOutputWeightsSum(Neuron n)
        {
            double sum = 0;
            foreach (Synapse s in n.TargetSynapses)
                sum += s.Weight;

            return sum;
        }

        /// <summary>
        /// Removes the neuron from its layer after removing its synapses from both ends. Every later
        /// identifier is then lowered by one, so identifiers stay contiguous across the chain. For
        /// example, removing id 5 turns ids 6..9 into 5..8.
        /// </summary>
        private void DestroyNeuron(Neuron neuron, Layer layer)
        {
            
            // Finds the layer by reference. The given layer must be in the chain, or the walk runs
            // past the tail.
            Layer current = inputLayer;

            while (current != layer)
                current = current.TargetLayer;

            int neuronDestroyIndex = 0;
            for (int i = 0; i < current.Neurons.Count; i++)
            {
                if (((Neuron)current.Neurons[i]).Identifier == neuron.Identifier)
                {
                    // Each synapse is removed from the neighbour's list on the other end, so no
                    // other neuron still points at the removed one.
                    foreach (Synapse s in neuron.SourceSynapses)
                        s.Source.TargetSynapses.Remove(s);
                    foreach (Synapse s in neuron.TargetSynapses)
                        s.Target.SourceSynapses.Remove(s);
                    ((Neuron)current.Neurons[i]).SourceSynapses.Clear();
                    ((Neuron)current.Neurons[i]).TargetSynapses.Clear();

                    neuronDestroyIndex = i;
                }
                if (((Neuron)current.Neurons[i]).Identifier > neuron.Identifier)
                {
                    ((Neuron)current.Neurons[i]).Identifier -= 1;
                }
            }

            // Removal happens after the loop, so the indexes used during renumbering stay valid.
            current.Neurons.RemoveAt(neuronDestroyIndex);
            
            // Every neuron in later layers has a higher identifier than the removed one, so each
            // is lowered by one.
            current = current.TargetLayer;
            while (current != null)
            {
                for (int i = 0; i < current.Neurons.Count; i++)
                {
                    ((Neuron)current.Neurons[i]).Identifier -= 1;                                        
                }
                current = current.TargetLayer;
            }
        }

        /// <summary>
        /// Uses the stored epochs, maxError, learningCoefficient and momentum, which must be set
        /// beforehand. stopSteps is the number of consecutive steps with rising error that ends the
        /// search. Each step is saved to a numbered file, the best file is logged, and all numbered
        /// files are deleted at the end.
        /// </summary>
        public void FindOptimalTopology(int stopSteps)
        {
            double error = 0;
            // l is fixed to the first hidden layer at the start, and the loop watches its neuron
            // count.
            Layer l = inputLayer.TargetLayer;

            int steps = 0;
            int saveId = 1;
            InitWeightsAndBiases();
            error = this.BackPropTrain(this.epochs, this.maxError, this.learningCoefficient, this.momentum);
            this.Save("retea" + saveId + ".net");
            double minerror = error;
            int minIndex = 1;

            List<double> errors = new List<double>();
            errors.Add(error);

            Neuron n;
            Layer ln;
            bool moveLastNeuron = false;
            
            
            double oldError = 0;
            saveId = 2;
            // Stops when the first hidden layer drops below the output layer's size, after
            // stopSteps consecutive worsening steps, or after the hidden and output layers have
            // been merged.
            while (l.Neurons.Count >= outputLayer.Neurons.Count && steps < stopSteps && moveLastNeuron == false)
            {
                oldError = error;
                
                GetNeuronWithTheLowestOutputWeights(out n, out ln);


                // When the weakest neuron sits in the last hidden layer and that layer is as large
                // as the output layer, the hidden layer becomes the output layer and the old
                // output layer is dropped. For example, this happens with 2 output neurons once
                // the last hidden layer shrinks to 2.
                if (ln.TargetLayer == outputLayer && ln.Neurons.Count == outputLayer.Neurons.Count)
                {
                    outputLayer = ln;
                    outputLayer.TargetLayer = null;

                    moveLastNeuron = true;
                    this.layerCount--;
                     
                    error = this.BackPropTrain(this.epochs, this.maxError, this.learningCoefficient, this.momentum);
                    errors.Add(error);

                    // Rising error counts as a worsening step. Equal or lower error resets the
                    // counter and records this snapshot as the best.
                    if (oldError < error)
                    {
                        steps++;

                    }
                    else
                    {
                        steps = 0; minerror = error; minIndex = saveId;
                    }

                    this.Save("retea" + saveId + ".net");
                    saveId++;
                    // moveLastNeuron is now true, so the loop condition ends the search after this
                    // snapshot.
                    continue;
                }

                // Otherwise the weakest neuron is removed with its synapses, and the identifiers
                // are renumbered before retraining.
                this.DestroyNeuron(n, ln);

                error = this.BackPropTrain(this.epochs, this.maxError, this.learningCoefficient, this.momentum);
                errors.Add(error);

                if (oldError < error)
                { 
                    steps++;
                }
                else
                {
                    steps = 0; minerror = error; minIndex = saveId;
                }

                this.Save("retea" + saveId + ".net");
                saveId++;
            }

            // A fresh network with no layers, so Load builds the chain from the best snapshot
            // alone.
            NeuralNet nn = new NeuralNet();
            nn.Load("retea" + minIndex + ".net");
            // The snapshot does not hold dataset rows, so the dataset is attached before SaveLog
            // runs.
            nn.neuralNetworkDS = this.neuralNetworkDS;
            nn.SaveLog();
            // saveId is one past the last snapshot written, so this deletes every numbered file
            // from this run.
            for (int i = 1; i < saveId; i++)
                System.IO.File.Delete("retea" + i + ".net");
        }

        /// <summary>
        /// Takes the first neuron of the layer before the output layer, drops its outgoing synapse
        /// references and appends it to the output layer. It then renumbers the output layer and
        /// links that layer's source layer directly to the output layer.
        /// </summary>
        public void MoveLastNeuronToOutputLayer()
        {
            Layer layer = this.outputLayer.SourceLayer;

            Neuron neuron = (Neuron)layer.Neurons[0];

            int i = neuron.TargetSynapses.Count;
            // Removes from the end so that the remaining indexes stay valid while the list
            // shrinks.
            while (i > 0)
            {
                neuron.TargetSynapses.RemoveAt(i - 1);
                i--;
            }

            outputLayer.Neurons.Add(neuron);

            int row = 0;
            // Lowers every earlier output identifier by one and keeps the new last value in row.
            // For example, output ids 8 and 9 become 7 and 8, so row is 8.
            for (i = 0; i < outputLayer.Neurons.Count - 1; i++)
            {
                ((Neuron)outputLayer.Neurons[i]).Identifier -= 1;
                if (i == outputLayer.Neurons.Count - 2)
                    row = ((Neuron)outputLayer.Neurons[i]).Identifier;
            }

            ((Neuron)outputLayer.Neurons[i]).Identifier = row;
            // The last element is the moved neuron itself, so it ends up with row + 1. In the
            // example above, that is 9.
            neuron.Identifier = ((Neuron)outputLayer.Neurons[outputLayer.Neurons.Count - 1]).Identifier + 1;

            layer.SourceLayer.TargetLayer = outputLayer;
            // The bypassed hidden layer no longer counts toward the total that Save and SaveLog
            // use.
            layerCount--;
        }
    }
}
