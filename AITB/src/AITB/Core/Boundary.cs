/*
 * Puts one out-of-range gene of a Chromosome or Antibody back inside its per-index limits from
 * parameters.EncodingInfo by redrawing it at random. A gene already inside [min, max] is left as
 * it is, and the Type argument picks an integer or a continuous draw.
 */
using AITB.Helpers;
using AITB.Solvers.AIS.ClonalSelection;
using System;

namespace AITB.Core
{
    internal static class Boundary
    {
        public static void VerifyBoundaries(AITBParameters parameters, int index, Chromosome trialVect, Type type)
        {
            double min = parameters.EncodingInfo.MinValues[index];
            double max = parameters.EncodingInfo.MaxValues[index];
            if (trialVect.Data[index] < min || trialVect.Data[index] > max)
                trialVect.Data[index] = RandomWithinLimits(min, max, type);
        }

        public static void VerifyBoundaries(AITBParameters parameters, int index, Antibody trialVect, Type type)
        {
            double min = parameters.EncodingInfo.MinValues[index];
            double max = parameters.EncodingInfo.MaxValues[index];
            if (trialVect.Data[index] < min || trialVect.Data[index] > max)
                trialVect.Data[index] = RandomWithinLimits(min, max, type);
        }

        /// <summary>
        /// For typeof(int) the limits are cast to int first, so fractional bounds are truncated
        /// toward zero. Any other type scales a uniform draw across max - min.
        /// </summary>
        private static double RandomWithinLimits(double min, double max, Type type)
        {
            if (type == typeof(int))
                return ExtendedRandom.NextUniformInteger((int)min, (int)max + 1);
            return min + ExtendedRandom.NextUniform() * (max - min);
        }
    }
}
