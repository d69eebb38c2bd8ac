/*
 * Scores a candidate on the sphere benchmark. Each value is bounded to [-100, 100], the squares of
 * the values are summed, and fitness rises as that sum nears zero. A tab-separated trace of the
 * values is kept in FitnessInfo.
 */
using System;
using System.Text;
using AITB.Core;
using AITB.Problems;
using static AITB.Core.MyEnums;


namespace AITB.Problems
{
	sealed class Sphere : BenchmarkProblem
	{
		public Sphere(int dimensions, Optimizers optimizer)
			: base(dimensions, optimizer)
		{
			for (int i = 0; i < dimensions; i++)
			{
				Parameters.EncodingInfo.MinValues[i] = -100;
				Parameters.EncodingInfo.MaxValues[i] = 100;
			}
		}

		public override double FitnessFunction(CoreEntity coreEntity)
		{
			double result = 0;

			FunctionEvaluationNumber++;

			FitnessInfo = String.Empty;

			for (int i = 0; i < Dimensionality; i++)
			{
				result += coreEntity.Data[i] * coreEntity.Data[i];
				FitnessInfo = FitnessInfo + coreEntity.Data[i] + "\t";
			}
			// The 1e-9 keeps a zero sum finite, giving 1e9; a sum of 4 gives about 0.25.
			double fitness = 1 / (result + 1.0e-9);
			FitnessInfo = FitnessInfo + result + "\t" + fitness;

			return fitness;
		}
	}
}
