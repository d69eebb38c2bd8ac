/*
 * Scores a point by the reciprocal of its sum of squares over the first Dimensionality
 * coordinates, each bounded to [0, π]. FitnessInfo logs the coordinates, the sum and the fitness.
 */
#region

using System;

#endregion

namespace AITB.Problems
{
    public sealed class Michaelwicz : BenchmarkProblem
    {
        public Michaelwicz(int dimensions, Core.MyEnums.Optimizers optimizer) : base(dimensions, optimizer)
        {
            for (int i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = 0.0;
                Parameters.EncodingInfo.MaxValues[i] = Math.PI;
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
                sum += Math.Pow(coreEntity.Data[i], 2);
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            // The 1e-9 keeps the reciprocal finite at the origin; for (1, 1) the sum is 2 and the
            // fitness is about 0.5.
            fitness = 1 / (sum + 1e-9);
            FitnessInfo = FitnessInfo + sum + "\t" + fitness;
            return fitness;
        }
    }
}
