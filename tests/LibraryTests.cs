/*
 * Exercises the neural-network library against a four-row XOR dataset that each test instance
 * writes into its own temporary folder. Helpers chain construction, AutoConnect and
 * InitWeightsAndBiases into a ready network, optionally train it by back-propagation, and
 * round-trip it through Save and Load so outputs on the four XOR inputs can be compared before and
 * after. xUnit builds a new instance for every test, so the constructor and Dispose give each test
 * a fresh folder and dataset file, and the tests that check logs look for them beside that
 * dataset.
 */
using System;
using System.IO;
using System.Linq;
using NeuralNetworkLibrary;
using Xunit;

namespace Tests
{
    public class LibraryTests : IDisposable
    {
        /// <summary>
        /// A GUID in "N" format (32 hex digits, no hyphens) makes the folder unique to this
        /// instance, so no two tests share files.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "nnl-" + Guid.NewGuid().ToString("N"));
        private readonly string _xor;

        public LibraryTests()
        {
            Directory.CreateDirectory(_folder);
            _xor = Path.Combine(_folder, "xor.txt");
            // Each section opens with a header: TRAINING 2 1 4 declares 2 inputs, 1 output and 4
            // rows of three numbers, TESTING 2 and PREDICTION 3 give row counts, and prediction
            // rows carry only the two inputs.
            File.WriteAllText(_xor, "TRAINING 2 1 4\n0 0 0\n0 1 1\n1 0 1\n1 1 0\nTESTING 2\n0 1 1\n1 1 0\nPREDICTION 3\n0 0\n1 0\n1 1\n");
        }

        public void Dispose()
        {
            // The recursive delete also removes any .net and .log files a test wrote next to the
            // dataset.
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Builds a network over the XOR dataset with the given neurons per layer, then connects
        /// adjacent layers and initialises weights, in the same order every test here uses.
        /// </summary>
        private NeuralNet Connected(params int[] structure)
        {
            var network = new NeuralNet(new NNDataset(_xor), structure);
            network.AutoConnect();
            network.InitWeightsAndBiases();
            return network;
        }

        private NeuralNet Trained()
        {
            var network = Connected(2, 8, 1);
            network.BackPropTrain(20000, 0.0005, 0.5, 0.7);
            return network;
        }

        /// <summary>
        /// Each 0.0 makes its literal a double[] and the int after it is converted; SelectMany
        /// flattens every output array into one sequence, so two networks compare with a single
        /// exact Assert.Equal.
        /// </summary>
        private static double[] Outputs(NeuralNet network)
        {
            return new[] { new[] { 0.0, 0 }, new[] { 0.0, 1 }, new[] { 1.0, 0 }, new[] { 1.0, 1 } }
                .SelectMany(network.CollectOutput).ToArray();
        }

        /// <summary>
        /// The loaded network is made with the parameterless constructor, so it holds only what the
        /// file holds; either call returning false fails the test.
        /// </summary>
        private static NeuralNet SavedAndLoaded(NeuralNet network, string path)
        {
            Assert.True(network.Save(path));
            var loaded = new NeuralNet();
            Assert.True(loaded.Load(path));
            return loaded;
        }

        [Fact]
        public void DatasetReadsTheThreeSections()
        {
            var dataset = new NNDataset(_xor);
            Assert.Equal(2, dataset.Inputs);
            Assert.Equal(1, dataset.Outputs);
            // Training rows keep inputs and outputs side by side: 2 + 1 = 3 columns for each of
            // the 4 rows.
            Assert.Equal(new[] { 4, 3 }, new[] { dataset.Training.GetLength(0), dataset.Training.GetLength(1) });
            // Row 1, column 2 is the output of the second testing row, "1 1 0".
            Assert.Equal(0.0, dataset.Testing[1, 2]);
            Assert.Equal(new[] { 3, 2 }, new[] { dataset.Prediction.GetLength(0), dataset.Prediction.GetLength(1) });
        }

        [Fact]
        public void BuildConnectsEveryNeuronOfAdjacentLayersAndChecksTheDatasetShape()
        {
            var network = Connected(2, 3, 1);
            // Identifiers run 1-2 (inputs), 3-5 (hidden), 6 (output).
            Assert.NotEqual(0, network.Weight(1, 5));
            Assert.NotEqual(0, network.Weight(4, 6));
            // A first layer of 3 neurons disagrees with the dataset's 2 inputs; Assert.Throws
            // requires exactly System.Exception, not a derived type.
            Assert.Throws<Exception>(() => new NeuralNet(new NNDataset(_xor), new[] { 3, 3, 1 }));
        }

        [Fact]
        public void BatchTrainingLearnsXorAndPredicts()
        {
            var network = Trained();
            Assert.True(network.CalculateErrorFromTesting() < 0.05);
            var prediction = network.GetPrediction();
            Assert.Equal(new[] { 3, 3 }, new[] { prediction.GetLength(0), prediction.GetLength(1) });
            // Prediction rows are the two inputs followed by the output in column 2; row 1 is the
            // input pair (1, 0).
            Assert.Equal(network.CollectOutput(new[] { 1.0, 0 })[0], prediction[1, 2]);
            // XOR gives 1 for (1, 0) in row 1 and 0 for (1, 1) in row 2.
            Assert.True(prediction[1, 2] > 0.8 && prediction[2, 2] < 0.2);
            // The real-output array keeps only the output column, so its column 0 matches column 2
            // of the prediction.
            Assert.Equal(prediction[2, 2], network.GetRealOutputsForPrediction()[2, 0]);
            Assert.True(network.GetRealOutputsForTraining()[1, 0] > 0.8);
            // Training row 1 is (0, 1) with target 1; testing row 1 is (1, 1) with target 0.
            Assert.True(network.GetRealOutputsForTesting()[1, 0] < 0.2);
        }

        [Fact]
        public void OnlineTrainingLowersTheError()
        {
            var network = Connected(2, 4, 1);
            network.LearningCoefficient = 0.5;
            double before = network.CalculateErrorFromTesting();
            // Train is called once per training row, 2000 passes over 4 rows or 8000 calls; the
            // test only requires the testing error to fall below its untrained value.
            for (int epoch = 0; epoch < 2000; epoch++)
                for (int row = 0; row < 4; row++)
                {
                    network.GetInputsAndOutputsFromDataSet(out var inputs, out var outputs, row);
                    network.Train(inputs, outputs);
                }
            Assert.True(network.CalculateErrorFromTesting() < before);
        }

        [Theory]
        [InlineData(ActivationFunction.Sine, 2.0)]
        [InlineData(ActivationFunction.Logarithm, -2.0)]
        public void DerivativeKeepsTheSignOfTheSlope(ActivationFunction function, double sum)
        {
            var network = Connected(2, 3, 1);
            network.InputLayer.TargetLayer.ActivationFunction = function;
            var hidden = (Neuron)network.InputLayer.TargetLayer.Neurons[0];
            foreach (Neuron input in network.InputLayer.Neurons)
                input.Value = 0;
            ((Neuron)network.InputLayer.Neurons[0]).Value = 1;
            ((Synapse)hidden.SourceSynapses[0]).Weight = sum;
            // With only the first input at 1 and a zero bias, the hidden sum is 1 × sum + 0
            // through that first source synapse.
            hidden.BiasValue = 0;
            hidden.Propagate();
            // Both slopes are negative here: cos(2) for Sine, d/dx log(1 + |x|) at -2 for Logarithm.
            var expected = function == ActivationFunction.Sine ? Math.Cos(sum) : -1 / (1 + Math.Abs(sum));
            // ActivateDerivative gets the activated value, not the sum; for Sine, sin(2) ≈ 0.909
            // is also sin(π − 2), where the cosine is positive, yet the expected slope is cos(2) ≈
            // −0.416, and for Logarithm it is −1 / (1 + 2) = −1/3, both to 12 decimal places.
            Assert.Equal(expected, hidden.ActivateDerivative(hidden.Value), 12);
        }

        [Fact]
        public void SaveAndLoadGiveTheSameNetwork()
        {
            var network = Trained();
            Assert.Equal(Outputs(network), Outputs(SavedAndLoaded(network, Path.Combine(_folder, "xor.net"))));
        }

        [Fact]
        public void SaveWorksForANetworkBuiltWithoutADataset()
        {
            // Built from a layer structure alone, with no dataset behind it, so Save has no
            // dataset to draw on.
            var network = new NeuralNet(new[] { 2, 3, 1 });
            network.AutoConnect();
            network.InitWeightsAndBiases();
            Assert.Equal(Outputs(network), Outputs(SavedAndLoaded(network, Path.Combine(_folder, "plain.net"))));
        }

        [Fact]
        public void SaveLogWritesTheRowsBesideTheDataset()
        {
            Trained().SaveLog();
            // The log is expected as xor.log in the dataset's folder, opening with the same
            // TRAINING header as the dataset.
            var log = File.ReadAllText(Path.Combine(_folder, "xor.log"));
            Assert.StartsWith("TRAINING 2 1", log);
        }

        [Fact]
        public void LowestOutputWeightsNeuronIsTheHiddenOneWithTheLowestSum()
        {
            var network = Connected(2, 3, 1);
            // Hidden neurons 3, 4, 5 feed output 6; neuron 4 has the lowest weight.
            foreach (var (hidden, weight) in new[] { (3, 1.5), (4, -4.8), (5, 0.2) })
                SetWeight(network, hidden, 6, weight);
            // Inputs feed the hidden layer with lower sums still; they must not be chosen.
            foreach (var input in new[] { 1, 2 })
                foreach (var hidden in new[] { 3, 4, 5 })
                    SetWeight(network, input, hidden, -10);
            // Only the hidden-to-output weights may count: 1.5, −4.8 and 0.2 make neuron 4 the
            // pick, while each input sends 3 × −10 = −30 into the hidden layer.
            network.GetNeuronWithTheLowestOutputWeights(out var neuron, out _);
            Assert.Equal(4, neuron.Identifier);
        }

        private static void SetWeight(NeuralNet network, int source, int target, double weight)
        {
            // Follows TargetLayer from the input layer until null and sets every synapse whose
            // source and target identifiers match.
            for (var l = network.InputLayer; l != null; l = l.TargetLayer)
                foreach (Neuron n in l.Neurons)
                    foreach (Synapse s in n.TargetSynapses)
                        if (s.Source.Identifier == source && s.Target.Identifier == target)
                            s.Weight = weight;
        }

        [Fact]
        public void FindOptimalTopologyPrunesAndLogsANetworkThatSavesAndLoadsBack()
        {
            var network = Connected(2, 6, 1);
            network.BackPropTrain(2000, 0.0005, 0.5, 0.7);
            network.FindOptimalTopology(2);
            Assert.True(File.Exists(Path.Combine(_folder, "xor.log")));
            // The pruning run is expected to leave no files matching retea*.net in the current
            // working directory.
            Assert.Empty(Directory.GetFiles(".", "retea*.net"));
            // The last pruned network still computes what it saves.
            Assert.Equal(Outputs(network), Outputs(SavedAndLoaded(network, Path.Combine(_folder, "pruned.net"))));
        }

        [Fact]
        public void MoveLastNeuronToOutputLayerLeavesANetworkThatSavesAndLoadsBack()
        {
            // The hidden layer is as wide as the input layer, so the output neurons keep as many
            // source synapses as the moved neuron brings.
            var network = Connected(2, 2, 1);
            network.MoveLastNeuronToOutputLayer();
            var loaded = SavedAndLoaded(network, Path.Combine(_folder, "moved.net"));
            // The single output neuron plus the moved one gives 2, and no layer follows the one
            // after the inputs.
            Assert.Equal(2, loaded.OutputLayer.Neurons.Count);
            Assert.Null(loaded.InputLayer.TargetLayer.TargetLayer);
        }
    }
}
