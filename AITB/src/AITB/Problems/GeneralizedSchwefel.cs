/*
 * Sums x·sin(√|x|) over the first Dimensionality coordinates, each in [-500, 500], and returns
 * that sum, while FitnessInfo records its negation after " R=".
 */
#region

using System;

#endregion

namespace AITB.Problems
{
    public sealed class GeneralizedSchwefel : BenchmarkProblem
    {
        public GeneralizedSchwefel(int dimension, Core.MyEnums.Optimizers optimizer) : base(dimension, optimizer)
        {
            for (int i = 0; i < dimension; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -500.0;
                Parameters.EncodingInfo.MaxValues[i] = 500.0;
            }
        }
        public override double FitnessFunction(Core.CoreEntity coreEntity)
        {
            double sum = 0.0;
            double k;
            FunctionEvaluationNumber++;
            for (var i = 0; i < Dimensionality; i++)
            {
                // Abs keeps the square root defined for negative coordinates; for example, x = -4
                // contributes -4·sin(2).
                double x = Math.Abs(coreEntity.Data[i]);
                sum += coreEntity.Data[i] * Math.Sin(Math.Sqrt(x));
            }

            k = -sum;
            FitnessInfo = " R=" + k;
            return sum;
        }
    }
}
