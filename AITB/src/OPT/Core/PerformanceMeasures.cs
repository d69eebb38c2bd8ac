using System;
using AITB.Core;
using static AITB.Core.MyEnums;

namespace OPT.Core
{
    /// <summary>
    /// This class is used to create a set of performance measures.
    /// </summary>
    public static class PerformanceMeasures
    {
       
        /// <summary>
        /// Calculates the pair-wise genotype diversity using Hamming distance
        /// </summary>               
        /// <returns>Sum of the gene-wise distances over all pairs of individuals</returns>
        public static double PairWiseHammingDistance( CoreEntity[] population)
        {
            // This sums the absolute gene differences over each unordered pair once. A population
            // of zero or one individual gives 0.
            double diversity = 0.0;
            for (int i = 0; i < population.Length; i++)
            {
                // Starting j at i+1 skips self-pairs and mirrored pairs. Five individuals give 10
                // pairs.
                for (int j = i + 1; j < population.Length; j++)
                {
                    //compare gene by gene for two individuals
                    for (int k = 0; k < population[0].Data.Length; k++)
                        diversity += Math.Abs(population[i].Data[k] - population[j].Data[k]);
                }
            }

            return diversity; 
        }

        


    }
}
