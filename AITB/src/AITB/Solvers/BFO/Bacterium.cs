/*
 * A bacterial foraging candidate: a CoreEntity gene vector plus health, the fitness summed over a
 * reproduction round, and prevCost, the fitness before the latest move. Bacteria start uniformly
 * random within the encoding limits or as deep copies.
 */
using System;
using System.Text;
using AITB.Core;
using AITB.Helpers;
using OPT.Settings;

namespace AITB.Solvers.BFO; 

public class Bacterium : CoreEntity {
    public double health;
    public double prevCost;

    public Bacterium(AITBParameters aitbParameters) {
        Data = new double[aitbParameters.EncodingInfo.NoGenes];

        // Each gene is Min + (Max - Min) * r; with limits -5 and 5 and r = 0.3 the gene is -2.
        for (var i = 0; i <= aitbParameters.EncodingInfo.NoGenes - 1; i++)
            Data[i] = (aitbParameters.EncodingInfo.MaxValues[i] - aitbParameters.EncodingInfo.MinValues[i]) *
                      ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) +
                      aitbParameters.EncodingInfo.MinValues[i];

        health = 0;
    }

    public Bacterium(AITBParameters aitbParameters, double rngParameter) {
        Data = new double[aitbParameters.EncodingInfo.NoGenes];

        for (var i = 0; i <= aitbParameters.EncodingInfo.NoGenes - 1; i++)
            Data[i] = (aitbParameters.EncodingInfo.MaxValues[i] - aitbParameters.EncodingInfo.MinValues[i]) *
                      ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng, rngParameter) +
                      aitbParameters.EncodingInfo.MinValues[i];

        health = 0;
    }

    /// <summary>
    /// Copies fitness fields, health and prevCost, and gives Data its own array; BlockCopy counts
    /// bytes, hence Length * sizeof(double). Null Data stays null.
    /// </summary>
    public Bacterium(ref Bacterium c) {
        _isNNChromosome = c._isNNChromosome;
        prevCost = c.prevCost;
        health = c.health;
        Fitness = c.Fitness;
        MSEtesting = c.MSEtesting;
        MSEtraining = c.MSEtraining;
        FitnessInfo = c.FitnessInfo;
        if (c.Data == null) {
            Data = null;
        }
        else {
            Data = new double[c.Data.Length];
            Buffer.BlockCopy(c.Data, 0, Data, 0, c.Data.Length * sizeof(double));
        }
    }

    public override string ToString() {
        var rez = "[ ";
        var sb = new StringBuilder();
        for (var i = 0; i <= Data.Length - 1; i++) {
            sb.Append(Data[i].ToString("F2")).Append(" ");
        }

        rez += sb;
        rez += "] ";
        rez = rez + "cost = " + Fitness.ToString("F2") + " prevCost = " + prevCost.ToString("F2");
        rez = rez + " health = " + health.ToString("F2");
        return rez;
    }

    public override object Clone() {
        // this cannot be passed by ref inside a class, so it goes through a local.
        var c = this;
        return new Bacterium(ref c);
    }
}
