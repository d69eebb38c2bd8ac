namespace NeuralNetworkLibrary
{
	/// <summary>
	/// Lists the neurons types.
	/// </summary>
	public enum ActivationFunction
	{
		/// <summary>
		/// Starts at 1, so a default of 0 matches no member and activates as sigmoid.
		/// </summary>
		Linear = 1,
		Logarithm,
		Sigmoid,
		Sine,
		Tanh
	}
}
