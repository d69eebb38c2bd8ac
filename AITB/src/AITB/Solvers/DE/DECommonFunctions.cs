using AITB.Helpers;
using AITB.Core;

using System;
using System.Collections.Generic;
using System.Linq;

namespace AITB.Solvers.DE
{
    static class DECommonFunctions
    {
        #region Crossover_Types
        /// <summary>
        /// Builds a new array that alternates stretches from childOne and childTwo at random cut
        /// points. Elements are shared, not copied.
        /// </summary>
        public static Chromosome[] SimpleCrossover(int splitPoints, Chromosome[] childOne, Chromosome[] childTwo)
        {
            Chromosome[] childAux = new Chromosome[childOne.Length];

            switch (splitPoints)
            {
                case 0: // It's not supposed to be here!
                    throw new Exception("The split point number must be greater or equal than 1!");
                case 1:
                    int split = ExtendedRandom.NextUniformInteger(0, childOne.Length);
                    for (int i = 0; i < split; i++)
                        childAux[i] = childOne[i];
                    for (int i = split; i < childOne.Length; i++)
                        childAux[i] = childTwo[i];
                    break;
                default:
                    List<int> splits = new List<int>();

                    // Keeps drawing until splitPoints distinct cut points exist, so splitPoints
                    // must not exceed childOne.Length.
                    while (splits.Distinct().Count() != splitPoints)
                    {
                        splits = splits.Distinct().ToList();
                        int countAux = splits.Count();
                        for (int i = 0; i < splitPoints - countAux; i++)
                            splits.Add(ExtendedRandom.NextUniformInteger(0, childOne.Length));
                    }
                    splits.Sort();
                    int cor = 0, j = 0;
                    foreach (int element in splits)
                    {
                        // Segments alternate between the two parents; the tail after the last
                        // cut is filled after this loop.
                        if (j % 2 == 0)
                        {
                            for (int i = cor; i < element; i++)
                                childAux[i] = childOne[i];
                        }
                        else
                        {
                            for (int i = cor; i < element; i++)
                                childAux[i] = childTwo[i];
                        }
                        cor = element;
                        j++;
                    }
                    for (int i = cor; i < childOne.Length; i++)
                        childAux[i] = j % 2 == 0 ? childOne[i] : childTwo[i];
                    break;
            }

            return childAux;
        }

        /// <summary>
        /// Performs an exponential crossover between two childs (vectors) given a crossover probability
        /// </summary>
        /// <param name="Cr">Crossover Probability</param>
        /// <param name="childOne">First vector/solution</param>
        /// <param name="childTwo">Second vector/solution</param>
        /// <returns>Crossovered vector/solution</returns>
        public static double[] ExponentialCrossover(double Cr, double[] childOne, double[] childTwo)
        {
            double[] childAux = new double[childOne.Length];
            // The first n genes come from childOne. Then genes from index n take childTwo while
            // draws stay below Cr, so the first failure decides where childOne resumes.
            int n = ExtendedRandom.NextUniformInteger(0, childOne.Length);

            for (int i = 0; i < n; i++)
                childAux[i] = childOne[i];

            for (int i = n; i < childOne.Length; i++, n++)
                if (ExtendedRandom.NextUniform() < Cr)
                {
                    childAux[i] = childTwo[i];
                }
                else
                {
                    break;
                }
            for (int j = n; j < childOne.Length; j++)
                childAux[j] = childOne[j];

            return childAux;
        }

        /// <summary>
        /// Performs a binomial crossover between two childs (vectors) given a crossover probability
        /// </summary>
        public static double[] BinomialCrossover(double Cr, double[] childOne, double[] childTwo)
        {
            double[] childAux = new double[childOne.Length];
            // The first loop's results are all overwritten by the second loop, so only that second
            // pass decides the result. childTwo wins where the draw is above Cr.
            int n = ExtendedRandom.NextUniformInteger(0, childOne.Length);

            childAux[n] = childOne[n];
            for (int i = n + 1; i < childOne.Length; i++)
                if (ExtendedRandom.NextUniform() > Cr)
                    childAux[i] = childTwo[i];
                else
                    childAux[i] = childOne[i];

            for (int j = 0; j < childOne.Length; j++)
                if (ExtendedRandom.NextUniform() > Cr)
                    childAux[j] = childTwo[j];
                else
                    childAux[j] = childOne[j];

            return childAux;
        }

        #endregion
    }
}
