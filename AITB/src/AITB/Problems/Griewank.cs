/*
 * Evaluates the Griewank function on the first Dimensionality values of an entity, each bounded to
 * -600..600, and returns its reciprocal, so fitness grows as the value nears zero, its minimum;
 * each call counts one evaluation and logs the values in FitnessInfo.
 */
#region

using System;

#endregion

namespace AITB.Problems
{
    /// <summary>
    /// Griewank-style benchmark; returns the reciprocal of the computed value.
    /// </summary>
    public sealed class Griewank : BenchmarkProblem
    {
        public Griewank(int dimensions, Core.MyEnums.Optimizers optimizer) : base(dimensions, optimizer)
        {
            for (int i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -600.0;
                Parameters.EncodingInfo.MaxValues[i] = 600.0;
            }
        }
        public override double FitnessFunction(Core.CoreEntity coreEntity)
        {
            double sumA, sumB, fitness, k;
            FunctionEvaluationNumber++;
            sumA = 0.0;
            sumB = 1.0;
            FitnessInfo = String.Empty;
            for (var i = 0; i < Dimensionality; i++)
            {
                sumA += coreEntity.Data[i] * coreEntity.Data[i] / 4000;
                // Uses sqrt(i + 1) because the formula counts dimensions from one.
                sumB *= Math.Cos(coreEntity.Data[i] / Math.Sqrt(i + 1));
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            fitness = sumA - sumB + 1.0;
            // The value is never negative, since sumA is at least 0 and sumB at most 1; at the
            // origin it is 0, so k peaks at 1e9.
            k = 1 / (fitness + 1e-9);
            FitnessInfo = FitnessInfo + fitness + "\t" + k;
            return k;
        }
    }
}
