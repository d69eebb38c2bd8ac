/*
 * Scores a point by the sum plus the product of its absolute coordinates, each in [-10, 10], and
 * returns the negation of that value, while FitnessInfo logs it unnegated.
 */
#region

using System;

#endregion

namespace AITB.Problems
{
    public sealed class Schwefel : BenchmarkProblem
    {
        public Schwefel(int dimension, Core.MyEnums.Optimizers optimizer) : base(dimension, optimizer)
        {
            for (int i = 0; i < dimension; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -10.0;
                Parameters.EncodingInfo.MaxValues[i] = 10.0;
            }
        }

        public override double FitnessFunction(Core.CoreEntity coreEntity)
        {
            double sumA = 0.0;
            double sumB = 1.0;
            double k;
            FunctionEvaluationNumber++;
            for (short i = 0; i < Dimensionality; i++)
            {
                double x = Math.Abs(coreEntity.Data[i]);
                sumA += x;
                sumB *= x;
            }

            // For (1, -2), sumA is 3 and sumB is 2, so k is 5 and -5 is returned.
            k = sumA + sumB;
            FitnessInfo = " R=" + k;
            return -k;
        }
    }
}
