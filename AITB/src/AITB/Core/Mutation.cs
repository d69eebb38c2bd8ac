/*
 * Applies one of three in-place real-valued mutations to a child chromosome. Mutate stores the
 * parameters' MutationInfo in a static field, and the private routines read their probability and
 * deviation from it, so they rely on Mutate running first.
 */
using AITB.Helpers;
using AITB.Settings;

namespace AITB.Core
{
    class Mutation
    {
        // local variables
        private static MutationInformation _info;

        /// <summary>
        /// abstract interface that calls all mutations defined ...
        /// </summary>
        /// <param name="child">investigated child chromosome</param>
        /// <param name="parameters">aitb parameters - required to call a given mutation</param>
        public static void Mutate(Chromosome child, AITBParameters parameters)
        {
            _info = parameters.MutationInfo;

            

            switch (_info.Mutation)
            {
                case MutationType.Resetting:
                    ResetReal(child, parameters);
                    break;
                case MutationType.Gaussian:
                    GaussianReal(child);
                    break;
                case MutationType.MicroNeighborhood:
                    MicroNeighborhoodReal(child, parameters);
                    break;
            }
        }



        private static void GaussianReal(Chromosome child)
        {
            for (var i = 0; i < child.NoGenes; i++)
            {
                // Each gene mutates independently with MutationProbability. The new value is a
                // normal sample centred on the current value with GaussianMutationStDev as its
                // spread.
                if (ExtendedRandom.NextUniform() < _info.MutationProbability)
                    child.Data[i] = ExtendedRandom.NextNormal(child.Data[i], _info.GaussianMutationStDev);
            }
        }

        private static void ResetReal(Chromosome child, AITBParameters parameters)
        {
            for (var i = 0; i < child.NoGenes; i++)
            { 
                // A selected gene is redrawn uniformly within its encoding bounds, discarding its
                // old value.
                if (ExtendedRandom.NextUniform() < _info.MutationProbability)
                    child.Data[i] = parameters.EncodingInfo.MinValues[i] + 
                                    ExtendedRandom.NextUniform() * (parameters.EncodingInfo.MaxValues[i] - 
                                                                    parameters.EncodingInfo.MinValues[i]);
            }
        }

        private static void MicroNeighborhoodReal(Chromosome child, AITBParameters parameters)
        {
            for (var i = 0; i < child.NoGenes; i++)
            {
                // Shifts every gene, ignoring MutationProbability, by GeneralSettings.MutationRate
                // times (1 - 2u). With rate 0.1 and u 0.25, eps is 0.05. No bounds are applied
                // afterwards.
                var eps = GeneralSettings.MutationRate * (1 - 2 * ExtendedRandom.NextUniform());
                child.Data[i] += eps;
            }
        }
    }
}
