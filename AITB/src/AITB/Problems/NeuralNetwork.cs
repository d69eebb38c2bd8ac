using System;
using System.Linq;
using System.Threading.Tasks;
using AITB.Core;
using AITB.Settings;

namespace AITB.Problems
{
	public class NeuralNetwork : NeuralNetworkBase
	{
		public NeuralNetwork(CoreEntity chr) : base(chr.Data)
		{
		}
		public NeuralNetwork(double[] Data) : base(Data)
		{
		}

		public void Backpropagation(NNDataset ds, double learningRate)
		{
			double[] deltaH = new double[NeuralNetworkSettings.NoOutputs];
			// Weight block from the first to the second hidden layer starts right after the
			// NoInputs*NoH1 input weights.
			int pk = NeuralNetworkSettings.NoInputs * NoH1;
			// Second-to-output weights start after input and first-to-second blocks, e.g. 3
			// inputs, 4 and 2 hidden gives 12 + 8 = 20.
			int kj = NeuralNetworkSettings.NoInputs * NoH1 + NoH1 * NoH2;
			// Per-sample error buffers hold one slot per hidden and output neuron: first hidden at
			// 0, second hidden at NoH1, outputs at NoH1 + NoH2.
			int neurons = NoH1 + NoH2 + NeuralNetworkSettings.NoOutputs;
			int ji = NeuralNetworkSettings.NoInputs * NoH1;

			double error = 0;

			// We set the number of weights depending on the number of neurons in hidden layers
			int numberOfWeights = NeuralNetworkSettings.NoInputs * NoH1 +
				(NoH2 == 0 ?
				NoH1 * NeuralNetworkSettings.NoOutputs :
				NoH1 * NoH2 +
				NoH2 * NeuralNetworkSettings.NoOutputs);
			// Summed deltas of all samples; weights change only once, after the whole batch.
			double[] deltawheights = new double[numberOfWeights];

			// Samples run in parallel, so each iteration keeps its own buffers and merges them
			// under the lock below.
			Parallel.For(0, ds.Training.GetLength(0), (i, state) =>
			{
				//Input data
				double[] x_actual = ds.xTrainingData[i];
				double[] y_expected = ds.yTrainingData[i];
				// Per-sample deltas keep threads from writing to the shared array without the
				// lock.
				double[] sampleDeltas = new double[numberOfWeights];
				double[] Outputs = new double[neurons];
				double[] Hidden = new double[neurons];
				double[] o = ForwardPropagation(x_actual, out Hidden);

				//Error calculation
				for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
				{
					double err = (y_expected[j] - o[j]);
					Outputs[NoH1 + NoH2 + j] += err * GetDerivatedBiasedActivation(Hidden[NoH1 + NoH2 + j], NoH1 + NoH2 + j);
					// This running sum is shared across threads and is written without a lock.
					error += err;
				}
				//Only for one layer
				if (NoH2 == 0)
				{
					//Hidden layer
					for (int hu = 0; hu < NoH1; hu++)
					{
						for (int ou = 0; ou < NeuralNetworkSettings.NoOutputs; ou++)
						{
							// With one hidden layer the output weights follow the input weights
							// directly, laid out NoOutputs per hidden neuron.
							int index = ji + NeuralNetworkSettings.NoOutputs * hu + ou;

							sampleDeltas[index] += learningRate * GetBiasedActivation(Hidden[hu], hu) * Outputs[NoH1 + NoH2 + ou];
							// Since NoH2 is zero here, NoH1 + ou addresses the same output error
							// slot as NoH1 + NoH2 + ou.
							Outputs[hu] += Outputs[NoH1 + ou] * Weights[index];
						}
						// The back-propagated sum is scaled by the activation slope at this
						// neuron's stored value.
						Outputs[hu] *= GetDerivatedBiasedActivation(Hidden[hu], hu);

					}

				}
				//Calculate the error value of the output neurons
				else
				{
					//We move through the neurons in the second hidden layer
					for (int ou = 0; ou < NoH2; ou++)
					{
						//We then move though the neurons in the output layer;
						// we start to update the Weights from layer 2 to 3 and then also the outputs
						for (int hu = 0; hu < NeuralNetworkSettings.NoOutputs; hu++)
						{
							// The index is composed of the offset of number of weights of
							// the previous layers, the number of neurons in the output layer,
							// the current neuron inside the layer (first loop) and finally the
							// neuron in the output layer that expects the data for updating
							// the weights towards that neuron (second loop)
							int index = kj + NeuralNetworkSettings.NoOutputs * ou + hu;
							// The delta updates are summed based on the learning rate,
							// the 2nd hidden layer biased activation (ou)
							// and the error on the output layer
							sampleDeltas[index] += learningRate * GetBiasedActivation(Hidden[NoH1 + ou], NoH1 + ou) * Outputs[NoH1 + NoH2 + hu];
							// The error of each neuron in the 2nd hidden layer (starting at NoH1)
							// sums the output errors weighted by the weights towards the output layer
							Outputs[NoH1 + ou] += Outputs[NoH1 + NoH2 + hu] * Weights[index];
						}
						// The second-layer error is complete only after every output contributed,
						// so the slope is applied after the inner loop.
						Outputs[NoH1 + ou] *= GetDerivatedBiasedActivation(Hidden[NoH1 + ou], NoH1 + ou);

					}

					//Hidden layer
					for (int hu = 0; hu < NoH1; hu++)
					{
						for (int ou = 0; ou < NoH2; ou++)
						{
							// The index is composed of the offset of number of weights of
							// the previous layers, the number of neurons in the next layer,
							// the current neuron inside the layer (first loop) and finally the
							// neuron in the next layer that expects the data for updating
							// the weights towards that neuron (second loop)
							int index = pk + NoH2 * hu + ou;
							// The delta updates are summed based on the learning rate,
							// the 1st hidden layer biased activation and the 2nd layer's error
							sampleDeltas[index] += learningRate * GetBiasedActivation(Hidden[hu], hu) * Outputs[NoH1 + ou];
							// Updating the output at each neuron only occurs if there are more than one hidden layer
							Outputs[hu] += Outputs[NoH1 + ou] * Weights[index];
						}
						// The first-layer error needs every second-layer error, which is why the
						// second layer is processed first.
						Outputs[hu] *= GetDerivatedBiasedActivation(Hidden[hu], hu);
					}
				}
				//Input layer
				for (int iu = 0; iu < NeuralNetworkSettings.NoInputs; iu++)
				{
					for (int hu = 0; hu < NoH1; hu++)
					{
						// Input weights are laid out NoH1 per input, so input iu to hidden hu sits
						// at NoH1 * iu + hu.
						sampleDeltas[NoH1 * iu + hu] += learningRate * x_actual[iu] * Outputs[hu];
					}
				}

				// Merging serially keeps the shared sum consistent; the order of merging does not
				// change the total beyond rounding.
				lock (deltawheights)
				{
					for (int w = 0; w < numberOfWeights; w++)
						deltawheights[w] += sampleDeltas[w];
				}
			});

			// Weights are untouched during the parallel pass, so every sample sees the same
			// network.
			for (int i = 0; i < numberOfWeights; i++)
			{
				Weights[i] += deltawheights[i];
			}
		}

		/// <summary>
		/// Each entry is the root of the summed squared sensitivities of one output to one input,
		/// taken over training and testing rows.
		/// </summary>
		public double[,] SensitivityAnalisys(NNDataset ds)
		{
			double[,] SAInputsOutputs = new double[NeuralNetworkSettings.NoInputs, NeuralNetworkSettings.NoOutputs];

			for (int i = 0; i < NeuralNetworkSettings.NoInputs; i++)
			{
				for (int j = 0; j < ds.Training.GetLength(0); j++)
				{

					double[] testInputData = new double[NeuralNetworkSettings.NoInputs];

					// The first NoInputs columns of each row are taken as the inputs.
					for (int j2 = 0; j2 < NeuralNetworkSettings.NoInputs; j2++)
						testInputData[j2] = ds.Training[j, j2];

					// the value of sensAnalysis is an array of G values size NoOutputs
					var sensAnalysis = CalculateSensitivity(i, testInputData);

					for (int j3 = 0; j3 < NeuralNetworkSettings.NoOutputs; j3++)
						SAInputsOutputs[i, j3] += sensAnalysis[j3] * sensAnalysis[j3];
				}

				for (int j = 0; j < ds.Testing.GetLength(0); j++)
				{
					double[] testInputData = new double[NeuralNetworkSettings.NoInputs];

					for (int j2 = 0; j2 < NeuralNetworkSettings.NoInputs; j2++)
						testInputData[j2] = ds.Testing[j, j2];

					var sensAnalysis = CalculateSensitivity(i, testInputData);

					for (int j3 = 0; j3 < NeuralNetworkSettings.NoOutputs; j3++)
						SAInputsOutputs[i, j3] += sensAnalysis[j3] * sensAnalysis[j3];
				}

			}

			// Square root is taken only after both datasets are summed, giving a root-sum-square
			// per input and output pair.
			for (int j3 = 0; j3 < NeuralNetworkSettings.NoOutputs; j3++)
				for (int i = 0; i < NeuralNetworkSettings.NoInputs; i++)
					SAInputsOutputs[i, j3] = Math.Sqrt(SAInputsOutputs[i, j3]);
			return SAInputsOutputs;
		}



		/// <summary>
		/// Chains activation slopes and weights from one input through the hidden layers to give
		/// each output's sensitivity to it.
		/// </summary>
		public double[] CalculateSensitivity(int inputIndex, double[] inputValues)
		{
			double[] H1 = new double[NoH1];
			double[] H2 = new double[NoH2];
			double[] G1 = new double[NoH1];
			double[] G2 = new double[NoH2];
			double[] G = new double[NeuralNetworkSettings.NoOutputs];
			double[] A1 = new double[NoH1];
			double[] A2 = new double[NoH2];

			//First hidden layer
			for (int i = 0; i < NoH1; i++)
			{
				double result = 0;
				for (int j = 0; j < NeuralNetworkSettings.NoInputs; j++)
					result += inputValues[j] * Weights[j * NoH1 + i];

				H1[i] = GetDerivatedBiasedActivation(result, i);
				A1[i] = GetBiasedActivation(result, i);
				// Only the chosen input's weight enters, so G1 is the first-layer partial
				// derivative for that input.
				G1[i] = H1[i] * Weights[inputIndex * NoH1 + i];
			}

			//Only one hidden level
			if (NoHiddenLayers == 1)
				for (int i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
				{
					double result = 0;
					G[i] = 0;
					for (int j = 0; j < NoH1; j++)
					{
						result += A1[j] * Weights[NeuralNetworkSettings.NoInputs * NoH1 + j * NeuralNetworkSettings.NoOutputs + i];
						G[i] += G1[j] * Weights[NeuralNetworkSettings.NoInputs * NoH1 + j * NeuralNetworkSettings.NoOutputs + i];
					}


					double derOut = GetDerivatedBiasedActivation(result, NoH1 + i);
					G[i] *= derOut;
				}
			else
			{

				//Second hidden layer
				for (int i = 0; i < NoH2; i++)
				{
					double result = 0;
					G2[i] = 0;
					for (int j = 0; j < NoH1; j++)
					{
						result += A1[j] * Weights[NeuralNetworkSettings.NoInputs * NoH1 + NoH2 * j + i];
						G2[i] += G1[j] * Weights[NeuralNetworkSettings.NoInputs * NoH1 + NoH2 * j + i];
					}

					H2[i] = GetDerivatedBiasedActivation(result, NoH1 + i);
					A2[i] = GetBiasedActivation(result, NoH1 + i);
					G2[i] *= H2[i];
				}

				//Output level
				for (int i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
				{
					double result = 0;
					G[i] = 0;
					for (int j = 0; j < NoH2; j++)
					{
						result += A2[j] * Weights[NeuralNetworkSettings.NoInputs * NoH1 + NoH2 * NoH1 + j * NeuralNetworkSettings.NoOutputs + i];
						G[i] += G2[j] * Weights[NeuralNetworkSettings.NoInputs * NoH1 + NoH2 * NoH1 + j * NeuralNetworkSettings.NoOutputs + i];
					}

					double derOut = GetDerivatedBiasedActivation(result, NoH1 + NoH2 + i);
					G[i] *= derOut;
				}
			}

			return G;
		}

	}
}
