/*
 * Scores a point by the reciprocal of a weighted sum of squares, with coordinate i weighted by i +
 * 1 and each in [-100, 100]. FitnessInfo logs the coordinates, the sum and the fitness.
 */
#region

using System;

#endregion

namespace AITB.Problems
{
    public sealed class WeightedSphere : BenchmarkProblem
    {
        public WeightedSphere(int dimensions, Core.MyEnums.Optimizers optimizer) : base(dimensions, optimizer)
        {
            for (int i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100.0;
                Parameters.EncodingInfo.MaxValues[i] = 100.0;
            }
        }
        public override double FitnessFunction(Core.CoreEntity coreEntity)
        {
            double sum, fitness;
            FunctionEvaluationNumber++;
            sum = 0.0;
            FitnessInfo = String.Empty;
            for (var i = 0; i < Dimensionality; i++)
            {
                // For (1, 1) the sum is 1·1 + 2·1 = 3, so the fitness is about 0.333.
                sum += (i + 1) * coreEntity.Data[i] * coreEntity.Data[i];
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            fitness = 1 / (sum + 1e-9);
            FitnessInfo = FitnessInfo + sum + "\t" + fitness;
            return fitness;
        }
    }
}
