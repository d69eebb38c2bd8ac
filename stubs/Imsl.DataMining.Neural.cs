// Stand-in for Imsl.DataMining.Neural, a commercial library that no registry serves here: only the
// members that AITB's activation functions and the clonal-selection LM initialization call. The
// trainer minimises the squared training error for real with MathNet.Numerics' BFGS minimiser.
using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.Optimization;

namespace Imsl.DataMining.Neural
{
    public interface IActivation
    {
        double G(double x);
        double Derivative(double x, double y);
    }

    public static class Activation
    {
        public static readonly IActivation Logistic = new LogisticActivation();
        public static readonly IActivation Tanh = new TanhActivation();

        private class LogisticActivation : IActivation
        {
            public double G(double x) { return 1 / (1 + Math.Exp(-x)); }
            public double Derivative(double x, double y) { return y * (1 - y); }
        }

        private class TanhActivation : IActivation
        {
            public double G(double x) { return Math.Tanh(x); }
            public double Derivative(double x, double y) { return 1 - y * y; }
        }
    }

    public class Perceptron
    {
        public double Bias { get; set; }
        public IActivation Activation { get; set; }
    }

    public class InputLayer
    {
        internal int Count;
        public void CreateInputs(int count) { Count = count; }
    }

    public class Layer
    {
        public List<Perceptron> Nodes { get; } = new List<Perceptron>();

        public void CreatePerceptrons(int count, IActivation activation, double bias)
        {
            for (int i = 0; i < count; i++)
                Nodes.Add(new Perceptron() { Activation = activation, Bias = bias });
        }
    }

    /// <summary>
    /// Layers are fully linked in order: inputs, hidden layers, outputs. Weights holds one block per
    /// link, indexed source * targetCount + target; Perceptrons lists hidden nodes, then outputs.
    /// </summary>
    public class FeedForwardNetwork
    {
        private static readonly Random Random = new Random();

        public InputLayer InputLayer { get; } = new InputLayer();
        public Layer OutputLayer { get; } = new Layer();
        public List<Layer> HiddenLayers { get; } = new List<Layer>();
        public double[] Weights { get; private set; } = new double[0];
        public Perceptron[] Perceptrons { get { return HiddenLayers.SelectMany(l => l.Nodes).Concat(OutputLayer.Nodes).ToArray(); } }

        public Layer CreateHiddenLayer()
        {
            var layer = new Layer();
            HiddenLayers.Add(layer);
            return layer;
        }

        public void LinkAll()
        {
            int count = 0, previous = InputLayer.Count;
            foreach (var layer in HiddenLayers.Concat(new[] { OutputLayer }))
            {
                count += previous * layer.Nodes.Count;
                previous = layer.Nodes.Count;
            }
            Weights = Enumerable.Range(0, count).Select(i => Random.NextDouble() - 0.5).ToArray();
        }

        internal double[] Forward(double[] inputs)
        {
            var values = inputs;
            int offset = 0;
            foreach (var layer in HiddenLayers.Concat(new[] { OutputLayer }))
            {
                var next = new double[layer.Nodes.Count];
                for (int j = 0; j < next.Length; j++)
                {
                    double sum = layer.Nodes[j].Bias;
                    for (int i = 0; i < values.Length; i++)
                        sum += Weights[offset + i * next.Length + j] * values[i];
                    next[j] = layer.Nodes[j].Activation.G(sum);
                }
                offset += values.Length * next.Length;
                values = next;
            }
            return values;
        }
    }

    public class QuasiNewtonTrainer
    {
        public int MaximumTrainingIterations { get; set; } = 100;

        /// <summary>
        /// Fits the weights and biases to the rows of x and y; the network keeps the best point
        /// found, also when the minimiser stops early.
        /// </summary>
        public void Train(FeedForwardNetwork network, double[,] x, double[,] y)
        {
            var perceptrons = network.Perceptrons;
            int noWeights = network.Weights.Length;
            Action<Vector<double>> apply = p =>
            {
                for (int k = 0; k < p.Count; k++)
                    if (k < noWeights) network.Weights[k] = p[k];
                    else perceptrons[k - noWeights].Bias = p[k];
            };
            var best = Vector<double>.Build.Dense(noWeights + perceptrons.Length, k => k < noWeights ? network.Weights[k] : perceptrons[k - noWeights].Bias);
            double bestError = double.MaxValue;
            Func<Vector<double>, double> error = p =>
            {
                apply(p);
                double sum = 0;
                for (int r = 0; r < x.GetLength(0); r++)
                {
                    var output = network.Forward(Enumerable.Range(0, x.GetLength(1)).Select(c => x[r, c]).ToArray());
                    for (int c = 0; c < output.Length; c++)
                        sum += Math.Pow(output[c] - y[r, c], 2);
                }
                if (sum < bestError) { bestError = sum; best = p.Clone(); }
                return sum;
            };
            Func<Vector<double>, Vector<double>> gradient = p => Vector<double>.Build.Dense(p.Count, k =>
            {
                const double h = 1e-6;
                var plus = p.Clone(); plus[k] += h;
                var minus = p.Clone(); minus[k] -= h;
                return (error(plus) - error(minus)) / (2 * h);
            });
            try
            {
                new BfgsMinimizer(1e-8, 1e-10, 1e-10, MaximumTrainingIterations).FindMinimum(ObjectiveFunction.Gradient(error, gradient), best.Clone());
            }
            catch (OptimizationException)
            {
            }
            apply(best);
        }
    }
}
