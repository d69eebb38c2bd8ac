/*
 * Defines Virus, the entity used by the two virus solvers. Its constructors draw each gene inside
 * the encoding bounds, and a deep-copying copy constructor backs Clone. A helper picks the
 * highest-fitness member of a list and returns it as an independent copy.
 */
using System.Collections.Generic;
using AITB.Helpers;
using AITB.Core;
using OPT.Settings;
using System;

namespace AITB.Solvers.Virus
{
    public class Virus : CoreEntity
    {
        public Virus(AITBParameters aitbParams)
        {
            _isNNChromosome = aitbParams.IsNeuralNetwork;

            Data = new double[aitbParams.EncodingInfo.NoGenes];
            // Each gene is min + r * (max - min), so a draw r between 0 and 1 from the optimizer
            // RNG stays within that gene's bounds.
            for (var i = 0; i < aitbParams.EncodingInfo.NoGenes; i++)
                Data[i] = (aitbParams.EncodingInfo.MaxValues[i] - aitbParams.EncodingInfo.MinValues[i]) * 
                          ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) +
                          aitbParams.EncodingInfo.MinValues[i];

        }

        public Virus(AITBParameters aitbParams, double rngParams)
        {
            _isNNChromosome = aitbParams.IsNeuralNetwork;

            Data = new double[aitbParams.EncodingInfo.NoGenes];
            // Same mapping, with rngParams passed through to the generator call.
            for (var i = 0; i < aitbParams.EncodingInfo.NoGenes; i++)
                Data[i] = (aitbParams.EncodingInfo.MaxValues[i] - aitbParams.EncodingInfo.MinValues[i]) *
                          ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng, rngParams) +
                          aitbParams.EncodingInfo.MinValues[i];

        }

        /// <summary>
        /// Copies fitness data and clones Data; Strong is not copied, so every copy starts with
        /// Strong false.
        /// </summary>
        public Virus(Virus c)
        {
            _isNNChromosome = c._isNNChromosome;
            Fitness = c.Fitness;
            MSEtesting = c.MSEtesting;
            MSEtraining = c.MSEtraining;
            FitnessInfo = c.FitnessInfo;
            if (c.Data == null)
            {
                Data = null;
            }
            else
            {
                Data = new double[c.Data.Length];
                Buffer.BlockCopy(c.Data, 0, Data, 0, c.Data.Length * sizeof(double));
            }
        }

        public bool Strong = false;

        public override object Clone()
        {
            Virus ret_value = this;
            return new Virus(ret_value);
        }

        public static Virus GetBestSolution(List<Virus> population)
        {
            // population[0] seeds the scan and must exist and be non-null; later null entries are
            // skipped. Strict > keeps the earliest of equal fitnesses: [2, 5, 5] picks index 1.
            int lst = 0; double fitLst = population[0].Fitness;
            for (int i = 1; i < population.Count; i++)
                if (population[i]!=null)
                if (population[i].Fitness > fitLst)
                {
                    lst = i; fitLst = population[i].Fitness;
                }
            // Returns a clone, so later changes to the list do not reach the caller's copy.
            return (Virus)population[lst].Clone();
        }

    }
}
