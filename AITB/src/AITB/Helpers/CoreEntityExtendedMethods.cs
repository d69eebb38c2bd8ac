/*
 * Helpers over populations of CoreEntity solutions where a higher Fitness is better. They pick the
 * best or worst member, try to improve one solution, and measure how spread out a population is.
 * ImproveEntity clones the entity, changes the clone according to
 * OptimizerSettings.SolutionUpgradeMode, re-evaluates it and keeps it only if it scores higher.
 * The spread measures read each member's Data vector, and DeterminePerformanceMetrics combines
 * them into one row of Diversity.sol per call while updating the caller's running maximum
 * diversity.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using AITB.Core;
using AITB.Settings;
using AITB.Solvers.Virus;
using MathNet.Numerics.Statistics;
using OPT.Settings;
using Troschuetz.Random;

namespace AITB.Helpers; 

public static class CoreEntityExtendedMethods {
    /// <summary>
    /// Returns the index of the highest Fitness, keeping the earliest index on ties; for fitness
    /// values 3, 7, 7 it returns 1. Null members after position 0 are skipped, but element 0 must
    /// exist and be non-null.
    /// </summary>
    public static int GetIndexOfBestSolution(this CoreEntity[] population) {
        var index = 0;
        var max = population[0].Fitness;
        for (var i = 1; i < population.Length; i++)
            if (population[i] != null && population[i].Fitness > max) {
                index = i;
                max = population[i].Fitness;
            }

        return index;
    }

    public static int GetIndexOfBestSolution(this List<CoreEntity> population) {
        return GetIndexOfBestSolution(population.ToArray());
    }

    /// <summary>
    /// Same scan as GetIndexOfBestSolution, but it returns Clone() of the best member rather than
    /// the member itself.
    /// </summary>
    public static CoreEntity GetBestSolution(this CoreEntity[] population) {
        var index = 0;
        var max = population[0].Fitness;
        for (var i = 1; i < population.Length; i++)
            if (population[i] != null && population[i].Fitness > max) {
                index = i;
                max = population[i].Fitness;
            }

        return (CoreEntity)population[index].Clone();
    }

    /// <summary>
    /// This overload is declared without this, so it is called as a plain static method with a
    /// List.
    /// </summary>
    public static CoreEntity GetBestSolution(List<CoreEntity> population) {
        var index = 0;
        var max = population[0].Fitness;
        for (var i = 1; i < population.Count; i++)
            if (population[i] != null && population[i].Fitness > max) {
                index = i;
                max = population[i].Fitness;
            }

        return (CoreEntity)population[index].Clone();
    }

    /// <summary>
    /// Returns the index of the lowest Fitness. Unlike the best-member scans it has no null check.
    /// </summary>
    public static int GetIndexOfWorstSolutionSolution(this Chromosome[] chromosomes) {
        var index = 0;
        var min = chromosomes[0].Fitness;
        for (var i = 1; i < chromosomes.Length; i++)
            if (chromosomes[i].Fitness < min) {
                index = i;
                min = chromosomes[i].Fitness;
            }

        return index;
    }

    /// <summary>
    /// Returns whichever of ent and its upgraded copy has the higher Fitness, so a tie returns the
    /// original. WithBKorRandomOptimization picks random search or backpropagation with equal
    /// chance. WithLS_OBL always runs random search, then half the time applies
    /// TransformToODECoreEntity and clips the result back into the encoding limits.
    /// </summary>
    public static CoreEntity ImproveEntity(this CoreEntity ent, Problem problem) {
        var mutant = (CoreEntity)ent.Clone();
        var oldFitness = mutant.Fitness;

        switch (OPT.Settings.OptimizerSettings.SolutionUpgradeMode) {
            case MyEnums.SolutionUpgrade.WithRandomOptimization:
                mutant = RandomOptimization(ent, problem, oldFitness);
                break;
            case MyEnums.SolutionUpgrade.WithBackpropagation:
                mutant = mutant.ApplyBackPropagation(NeuralNetworkSettings.BPLearningRate, problem);
                break;
            case MyEnums.SolutionUpgrade.WithBKorRandomOptimization:
                if (ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) < 0.5)
                    mutant = RandomOptimization(ent, problem, oldFitness);
                else
                    mutant = mutant.ApplyBackPropagation(NeuralNetworkSettings.BPLearningRate, problem);
                break;
            case MyEnums.SolutionUpgrade.WithLS_OBL:
                mutant = RandomOptimization(mutant, problem, oldFitness);

                if (ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) < 0.5) {
                    mutant.TransformToODECoreEntity(problem.Parameters.EncodingInfo);
                    mutant.VerifyExcedingLimits(problem.Parameters.EncodingInfo);
                }

                break;
        }

        // This runs for every mode, including a mode not listed above, which leaves the mutant a
        // plain clone.
        mutant.ComputeFitness(ref problem);

        if (mutant.Fitness > ent.Fitness) {
            ent = mutant;
            return mutant;
        }

        return ent;
    }

    /// <summary>
    /// Greedy random walk of 50 trials, each costing one fitness evaluation. Every gene moves by
    /// 0.1 times a random factor with a random sign; for example, 1.0 with factor 0.4 and a minus
    /// sign becomes 0.96. An improvement over oldFitness becomes the new start; otherwise the walk
    /// resets to the last best. It returns a clone of the best if any trial improved, else the temp
    /// passed in.
    /// </summary>
    private static CoreEntity RandomOptimization(CoreEntity temp, Problem problem, double oldFitness) {
        var rez = false;

        var best = (CoreEntity)temp.Clone();
        var mutant = (CoreEntity)temp.Clone();
        for (var i = 0; i < 50; i++) {
            for (var j = 0; j < temp.Data.Length; j++)
                mutant.Data[j] = mutant.Data[j] + 0.1 *
                    ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) *
                    (ExtendedRandom.GenerateRandomNumber(OptimizerSettings.Rng) < 0.5 ? -1 : 1);

            mutant.VerifyExcedingLimits(problem.Parameters.EncodingInfo);
            mutant.ComputeFitness(ref problem);

            if (mutant.Fitness > oldFitness) {
                oldFitness = mutant.Fitness;
                rez = true;
                best = (CoreEntity)mutant.Clone();
            }
            else {
                mutant = (CoreEntity)best.Clone();
            }
        }

        if (rez) temp = (CoreEntity)best.Clone();

        return temp;
    }

    /// <summary>
    ///     Determines diversity across each dimension, and returns the average
    /// </summary>
    /// <param name="population"></param>
    /// <returns></returns>
    public static double DimensionWiseDiversity(this CoreEntity[] population) {
        // Per dimension, takes the mean absolute deviation from the median, then averages over
        // dimensions taken from population[0]. For values 1, 2 and 6 the median is 2 and the
        // deviations are 1, 0 and 4, giving 5/3.
        var rez = 0.0;

        for (var i = 0; i < population[0].Data.Length; i++) {
            var aa = new List<double>();
            var median = 0.0;

            for (var ii = 0; ii < population.Length; ii++) {
                aa.Add(population[ii].Data[i]);
            }

            median = aa.Median(); //median si nu mean

            var divPop = 0.0;
            for (var ii = 0; ii < population.Length; ii++) {
                divPop += Math.Abs(population[ii].Data[i] - median);
            }

            divPop = divPop / population.Length;

            rez += divPop;
        }

        rez = rez / population[0].Data.Length; //average diversity per population


        return rez;
    }

    /// <summary>
    ///     Determines the mean value for distances between all solutions in a population
    /// </summary>
    /// <param name="population"></param>
    /// <param name="phenotype">true = use phenotype for distance, else use genotype</param>
    /// <returns></returns>
    public static double EuclidianDistance(this CoreEntity[] population, bool phenotype) {
        // Averages over the n(n-1)/2 unordered pairs, using each entity's own EuclidianDistance
        // with the phenotype flag passed through.
        var distances = new List<double>();
        for (var i = 0; i < population.Length; i++)
        for (var j = i + 1; j < population.Length; j++)
            distances.Add(population[i].EuclidianDistance(population[j], phenotype));
        return distances.Mean();
    }

    /// <summary>
    ///     Determines the maximum distance between any 2 solutions
    /// </summary>
    /// <param name="population">the population</param>
    /// <returns>the maximum distance between any 2 solutions in the given population</returns>
    public static double PopulationDiameter(this CoreEntity[] population) {
        // Largest pairwise Euclidean distance over Data; it stays 0 with fewer than two members.
        var diameter = 0.0;
        for (var i = 0; i < population.Length; i++)
        for (var j = i + 1; j < population.Length; j++) {
            var dist = 0.0;
            for (var k = 0; k < population[0].Data.Length; k++) {
                dist += Math.Pow(population[i].Data[k] - population[j].Data[k], 2);
            }

            diameter = Math.Max(diameter, Math.Sqrt(dist));
        }


        return diameter;
    }

    /// <summary>
    ///     Determines the average value for distances between all solutions in a population
    /// </summary>
    /// <param name="population"></param>
    /// <returns></returns>
    public static double PopulationAverageAverageDistance(this CoreEntity[] population) {
        // Each member's mean includes its zero distance to itself, so two members at distance d
        // give d/2.
        var ratePop = 0.0;
        for (var i = 0; i < population.Length; i++) {
            var distances = 0.0;

            for (var j = 0; j < population.Length; j++) {
                var dist = 0.0;
                for (var k = 0; k < population[0].Data.Length; k++) {
                    dist += Math.Pow(population[i].Data[k] - population[j].Data[k], 2);
                }

                dist = Math.Sqrt(dist);
                distances += dist;
            }

            distances = distances / population.Length;
            ratePop += distances;
        }

        ratePop /= population.Length;

        return ratePop;
    }

    /// <summary>
    /// The highest diversity seen so far, held by the caller in currentPopDiversity, is the
    /// reference. Exploration is the current diversity as a percentage of it, and exploitation is
    /// the rest, so the two sum to 100. With maximum 4 and diversity 1 the row holds 25 and 75. If
    /// both are 0 the percentages are 0 divided by 0.
    /// </summary>
    public static void DeterminePerformanceMetrics(this CoreEntity[] population, int currentIteration,
        ref double currentPopDiversity,
        bool allMetrics = true) {
        var diversity = DimensionWiseDiversity(population);

        if (diversity > currentPopDiversity) currentPopDiversity = diversity;
        var popDim = population.Length;

        var euclidianDistanceGenotype = 0.0;
        var euclidianDistancePhenotype = 0.0;
        var popDiameter = 0.0; //euclidian distance
        var averageAverageDistance = 0.0;

        // Without allMetrics, the four distance columns are written as 0.
        if (allMetrics) {
            euclidianDistanceGenotype = population.EuclidianDistance(false);
            euclidianDistancePhenotype = population.EuclidianDistance(true);
            popDiameter = population.PopulationDiameter();
            averageAverageDistance = population.PopulationAverageAverageDistance();
        }

        var exploration = diversity / currentPopDiversity * 100;
        var exploitation = Math.Abs(diversity - currentPopDiversity) / currentPopDiversity * 100;

        var Stream = new StreamWriter(GeneralSettings.WorkingFolder + "\\" + IOFunctions.CreateFolderName()
                                      + "\\Diversity.sol", true);
        // The header is written only when currentIteration is 0.
        if (currentIteration == 0)
            Stream.WriteLine(
                "DimensionWiseDiversity\tEuclidianDistance_Genotype\tEuclidianDistance_Phenotype\tPopulationDiameter\tAverageAverageDistance\tExploration\tExploitation\tPopDim"
            );

        Stream.WriteLine(diversity + "\t" + euclidianDistanceGenotype + "\t" + euclidianDistancePhenotype + "\t" + popDiameter + "\t" + averageAverageDistance +
                         "\t" + exploration + "\t" + exploitation + "\t" + popDim);
        Stream.Close();
    }

    public static void DeterminePerformanceMetrics(this List<CoreEntity> population, int currentIteration,
        ref double currentPopDiversity) {
        var aux = population.ToArray();

        aux.DeterminePerformanceMetrics(currentIteration, ref currentPopDiversity);
    }

    public static void DeterminePerformanceMetrics(this List<Virus> population, int currentIteration,
        ref double currentPopDiversity) {
        var aux = population.ToArray();

        // Array covariance lets the Virus array stand in as a CoreEntity array for the array
        // overload.
        CoreEntity[] auxArray = aux;
        auxArray.DeterminePerformanceMetrics(currentIteration, ref currentPopDiversity);
    }
}
