using System;
using NeuralNetworkLibrary;

namespace Example
{
    /// <summary>
    /// Trains a 2-8-1 network on XOR (xor.txt), prints its test error and predictions, saves and
    /// loads it, writes its log and prunes it with FindOptimalTopology.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var dataset = new NNDataset("xor.txt");
            var network = new NeuralNet(dataset, new[] { 2, 8, 1 });
            network.AutoConnect();
            network.InitWeightsAndBiases();
            network.BackPropTrain(20000, 0.0005, 0.5, 0.7);
            Console.WriteLine("Test error: {0:F5}", network.CalculateErrorFromTesting());

            var prediction = network.GetPrediction();
            for (int i = 0; i < prediction.GetLength(0); i++)
                Console.WriteLine("{0} XOR {1} = {2:F3}", prediction[i, 0], prediction[i, 1], prediction[i, 2]);

            network.Save("xor.net");
            var loaded = new NeuralNet();
            loaded.Load("xor.net");
            Console.WriteLine("Saved and loaded: 1 XOR 0 = {0:F3} and {1:F3}", network.CollectOutput(new[] { 1.0, 0 })[0], loaded.CollectOutput(new[] { 1.0, 0 })[0]);

            network.SaveLog();
            Console.WriteLine("Log written to xor.log");

            network.FindOptimalTopology(3);
            Console.WriteLine("Pruned network logged to xor.log");
        }
    }
}
