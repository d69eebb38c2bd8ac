/*
 * Scores a point with the Ackley formula over the first Dimensionality coordinates, each bounded
 * to [-32.768, 32.768]. It returns 1/(f + 1e-9), so a lower f gives a higher fitness. FitnessInfo
 * logs the coordinates, then f, then that reciprocal.
 */
#region

using System;

#endregion

namespace AITB.Problems
{
    public sealed class AckleyNDimensional : BenchmarkProblem
    {
        public AckleyNDimensional(int dimensions, Core.MyEnums.Optimizers optimizer) : base(dimensions, optimizer)
        {
            for (int i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -32.768;
                Parameters.EncodingInfo.MaxValues[i] = 32.768;
            }
        }

        public override double FitnessFunction(Core.CoreEntity coreEntity)
        {
            double sumA, sumB, fitness, k;
            FunctionEvaluationNumber++;
            sumA = 0.0;
            sumB = 0.0;

            FitnessInfo = String.Empty;
            for (var i = 0; i < Dimensionality; i++)
            {
                sumA += Math.Pow(coreEntity.Data[i], 2);
                sumB += Math.Cos(2 * Math.PI * coreEntity.Data[i]);
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            // At the origin sumA is 0 and sumB equals Dimensionality, so f = -20 - e + 20 + e = 0
            // and k becomes 1e9.
            fitness = -20 * Math.Exp(-0.2 * Math.Sqrt((1.0 / Dimensionality) * sumA)) - Math.Exp((1.0 / Dimensionality) * sumB) + 20 + Math.E;
            k = 1 / (fitness + 1e-9);
            FitnessInfo = FitnessInfo + fitness + "\t" + k;
            return k;
        }
    }
}
