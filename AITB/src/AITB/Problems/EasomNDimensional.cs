/*
 * Scores a point by a product of squared cosines times exp of the negative squared distance from
 * (π, …, π), with each coordinate in [-2π, 2π]. The value is turned into a positive reciprocal
 * fitness, and FitnessInfo logs the coordinates, the value and the fitness.
 */
#region

using System;

#endregion

namespace AITB.Problems
{
    public sealed class EasomNDimensional : BenchmarkProblem
    {
        public EasomNDimensional(int dimensions, Core.MyEnums.Optimizers optimizer) : base(dimensions, optimizer)
        {
            for (int i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -2.0 * Math.PI;
                Parameters.EncodingInfo.MaxValues[i] = 2.0 * Math.PI;
            }
        }

        public override double FitnessFunction(Core.CoreEntity coreEntity)
        {
            double sumA, sumB, fitness, k;
            FunctionEvaluationNumber++;
            sumA = 0.0;
            // Starts at 1 because it accumulates a product rather than a sum.
            sumB = 1.0;
            FitnessInfo = String.Empty;
            for (var i = 0; i < Dimensionality; i++)
            {
                sumA += Math.Pow(coreEntity.Data[i] - Math.PI, 2);
                sumB *= Math.Pow(Math.Cos(coreEntity.Data[i]), 2);
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            // For two dimensions at (π, π), sumA is 0 and sumB is 1, so the value is -1 and k
            // becomes 1e9.
            fitness = -Math.Pow(-1, Dimensionality) * sumB * Math.Exp(-sumA);
            // The value is never below -1, its minimum, so shifting it by 1 keeps the reciprocal
            // positive and largest at the minimum.
            k = 1 / (fitness + 1 + 1e-9);
            FitnessInfo = FitnessInfo + fitness + "\t" + k;
            return k;
        }
    }
}
