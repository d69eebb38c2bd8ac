using AITB.Solvers.Stack;

namespace AITB.Settings; 

/// <summary>
///     Custom settings for the TrainingRig project
/// </summary>
internal static class NeuralNetworkSettings {
    //hyperparams
    public static int BPEpochs = 1000;
    /// <summary>
    /// Backpropagation stops once the error falls below this value or after BPEpochs epochs.
    /// </summary>
    public static double BPError = 0.001; //learning stop
    public static double BPLearningRate = 0.0001;
    public static double BPMomentum = 0.7;
    public static int NoInputs;
    public static int NoOutputs;
    public static StackTypes StackTypeUsed = StackTypes.TypeII;
    public static double StackISplitValue = 1;
    public static int StackIIStackNumber = 3; //Stive
    /// <summary>
    /// With FitnessProportional, the stack networks are weighted according to their fitness.
    /// </summary>
    public static StackTypeIIWeightsDistribution StackIIWeightsDistribution = StackTypeIIWeightsDistribution.FitnessProportional;
    public static StackTypeIIWeightsSettings StackIIWeights = new();
    public static int StackIIINetworkNumber = 3; //Reteale
    public static bool IsStackApplied; //daca se aplica sau ii Stack sau III-Stack
    public static bool UseBackPropagationInDEALgorithmAtCrossover;
    public static bool AlternateUseOfBackPropagationInDEALgorithmAtCrossover = false;
}
