/*
 * Shared setup for real-valued benchmark problems: the encoding holds the requested dimensions
 * plus the optimizer's additional parameters, and subclasses then set bounds for the first
 * dimensions entries.
 */
#region

using AITB.Core;

#endregion

namespace AITB.Problems
{
    public abstract class BenchmarkProblem : Core.Problem
    {
        public double f;

        protected BenchmarkProblem(int dimensions, MyEnums.Optimizers optimizer)
        {
            Dimensionality = dimensions;
            TotalDimensionality = dimensions + DetermineAdditionalParameters(optimizer);
            Parameters = new AITBParameters() { EncodingInfo = new EncodingInformation(TotalDimensionality, EncodingType.RealValued) };
            SetLimitsToAdditionalParameters(optimizer);
            Parameters.IsNeuralNetwork = false;
        }

        public override void SaveToFile()
        {
        }
    }
}
