/*
 * Bacterial foraging search that maximizes fitness over a Problem. A random colony of Bacterium
 * solutions is built; then each outer generation runs 8 reproduction rounds of 20 chemotaxis
 * steps, followed by random dispersal. Chemotaxis moves each bacterium a step along a random unit
 * direction and keeps going that way up to 5 times while fitness improves; reproduction duplicates
 * the healthier half. Solution holds a clone of the best found and is written at FES checkpoints
 * and once per generation. The run ends early when Solution.Fitness equals 1e10 or ActualFes
 * passes MaximFes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AITB.Core;
using AITB.Helpers;
using AITB.Settings;

namespace AITB.Solvers.BFO; 

public class BacterialForagingOptimization : GenericSolver {
    private Bacterium[] colony;

    public override string GetControlParameters() {
        return string.Empty;
    }

    public override void Solve(Problem problem) {
        // From their use below: Nre is the chemotaxis steps per round, Ned the rounds per
        // generation, Ns the maximum swim length, Ned_be the dispersal probability and C the step
        // length.
        int Nre = 20;
        int Ned = 8;
        int Ns = 5;
        int Nd = OPT.Settings.OptimizerSettings.Generations;
        double Ned_be = 0.25;
        double C = 0.05;

        colony = new Bacterium[OPT.Settings.OptimizerSettings.PopSize];
        double averageFitness, minFitness = double.MaxValue, maxFitness = double.MinValue;
        double bestFitness = Double.MinValue;
        int bestIndex = 0;


        //Initializare
        for (int i = 0; i < OPT.Settings.OptimizerSettings.PopSize; i++) {
            colony[i] = new Bacterium(problem.Parameters);
            colony[i].ComputeFitness(ref problem);
            colony[i].prevCost = colony[i].Fitness;

            if (colony[i].Fitness > bestFitness) {
                bestFitness = colony[i].Fitness;
                bestIndex = i;
            }
        }

        // A clone, so later moves of that bacterium leave Solution unchanged.
        Solution = (Bacterium)colony[bestIndex].Clone();


        int fes = 0;
        for (int gen = 0; gen < Nd; gen++) // elemanazare
        {
            for (int iterEd = 0; iterEd < Ned; iterEd++) {
                Bacterium[] orderedColony;
                // Health is the sum of fitness over the Nre chemotaxis rounds and must start at
                // zero, because it ranks bacteria for reproduction.
                for (int i = 0; i < OPT.Settings.OptimizerSettings.PopSize; i++) colony[i].health = 0;
                for (int rep = 0; rep < Nre; rep++) {
                    double[] Di;
                    int end_eval;

                    for (int i = 0; i < OPT.Settings.OptimizerSettings.PopSize; i++) {
                        // Each component is 2r - 1 for a random r, and Den is the vector's length,
                        // so C * Di / Den is a step of length C. With
                        // AdaptationOfInitializationParameters the generator also gets Solution's
                        // last gene.
                        Di = new double[problem.Parameters.EncodingInfo.NoGenes];
                        if (OPT.Settings.OptimizerSettings.AdaptationOfInitializationParameters) {
                            for (int gen1 = 0; gen1 < problem.TotalDimensionality; gen1++) //vector aleator
                                Di[gen1] = 2.0 * ExtendedRandom.GenerateRandomNumber(OPT.Settings.OptimizerSettings.Rng, Solution.Data[problem.TotalDimensionality - 1]) -
                                           1;
                        }
                        else {
                            for (int gen1 = 0; gen1 < problem.TotalDimensionality; gen1++) //vector aleator
                                Di[gen1] = 2.0 * ExtendedRandom.GenerateRandomNumber(OPT.Settings.OptimizerSettings.Rng) - 1;
                        }

                        double Den = 0;
                        for (int gen1 = 0; gen1 < problem.TotalDimensionality; gen1++) Den += Di[gen1] * Di[gen1];
                        Den = Math.Sqrt(Den);

                        // With SelfAdaptationParam, the step length becomes each bacterium's own
                        // last gene.
                        if (OPT.Settings.OptimizerSettings.SelfAdaptationParam) C = colony[i].Data[problem.TotalDimensionality - 1];

                        for (int gen1 = 0; gen1 < problem.TotalDimensionality; gen1++) //actualizare
                            colony[i].Data[gen1] += C * Di[gen1] / Den;

                        colony[i].VerifyExcedingLimits(problem.Parameters.EncodingInfo);
                        // Keeps the fitness before the move so the swim loop can test whether the
                        // move helped.
                        colony[i].prevCost = colony[i].Fitness;
                        colony[i].ComputeFitness(ref problem);

                        if (FesValues.Contains(GeneralSettings.ActualFes)) {
                            Solution.WriteSolutionToFile(GeneralSettings.ActualFes);
                        }

                        // Repeats the same step while the last move raised fitness. For fitness 2,
                        // then 3, 4 and 3, it stops after two swims and keeps the worse last
                        // position.
                        for (end_eval = 0; end_eval < Ns;) {
                            if (colony[i].Fitness <= colony[i].prevCost) break;

                            end_eval++;

                            for (int gen1 = 0; gen1 < problem.Parameters.EncodingInfo.NoGenes; gen1++) {
                                colony[i].Data[gen1] += C * Di[gen1] / Den;
                            }

                            colony[i].prevCost = colony[i].Fitness;
                            colony[i].VerifyExcedingLimits(problem.Parameters.EncodingInfo);
                            colony[i].ComputeFitness(ref problem);

                            if (FesValues.Contains(GeneralSettings.ActualFes)) {
                                Solution.WriteSolutionToFile(GeneralSettings.ActualFes);
                            }
                        }

                        // Health sums the fitness reached after each chemotaxis step in this
                        // round.
                        colony[i].health += colony[i].Fitness;

                        if (colony[i].Fitness > bestFitness) {
                            bestFitness = colony[i].Fitness;
                            Solution = (Bacterium)colony[i].Clone();
                        }
                    }

                    fes++; //incrementare numar rulari ale functiei obiectiv

                    // Breaks only the chemotaxis loop; the same test after reproduction and after
                    // dispersal exits the outer loops.
                    if (Solution.Fitness == 1e10 ||
                        GeneralSettings.ActualFes > OPT.Settings.OptimizerSettings.MaximFes) {
                        break;
                    }
                }

                // Sorting ascending, then reversing, puts the highest health first.
                orderedColony = colony.OrderBy(o => o.health).ToArray();
                Array.Reverse(orderedColony);


                // With PopSize 6, the three healthiest each appear twice. With PopSize 5, indices
                // 0 to 3 are replaced and the last bacterium stays.
                for (int i = 0; i < OPT.Settings.OptimizerSettings.PopSize / 2; i++) {
                    int new_i = i + OPT.Settings.OptimizerSettings.PopSize / 2; //element din cea mai buna jumatate


                    //Constructor important cu parametru
                    colony[i] = new Bacterium(ref orderedColony[i]);
                    // Copies give each twin its own Data array. Because orderedColony still holds
                    // the old objects, overwriting colony[i] does not disturb the ranking.
                    colony[new_i] = new Bacterium(ref colony[i]);
                }

                if (Solution.Fitness == 1e10 ||
                    GeneralSettings.ActualFes > OPT.Settings.OptimizerSettings.MaximFes) {
                    break;
                }
            }


            // Under SelfAdaptationParam this mean sets the dispersal probability to averageFitness
            // / 1e10.
            averageFitness = 0.0;

            for (int i = 0; i < OPT.Settings.OptimizerSettings.PopSize; i++) {
                averageFitness += colony[i].Fitness;
                if (minFitness > colony[i].Fitness) minFitness = colony[i].Fitness;
                if (maxFitness < colony[i].Fitness) maxFitness = colony[i].Fitness;
            }

            averageFitness /= OPT.Settings.OptimizerSettings.PopSize;


            for (int i = 0; i < OPT.Settings.OptimizerSettings.PopSize; i++) {
                double my_rnd;
                if (OPT.Settings.OptimizerSettings.AdaptationOfInitializationParameters)
                    my_rnd = ExtendedRandom.GenerateRandomNumber(OPT.Settings.OptimizerSettings.Rng,
                        Solution.Data[problem.TotalDimensionality - 1]); //vector aleator 0-1
                else
                    my_rnd = ExtendedRandom.GenerateRandomNumber(OPT.Settings.OptimizerSettings.Rng);

                var my_Ned_be = Ned_be;


                if (OPT.Settings.OptimizerSettings.SelfAdaptationParam) my_Ned_be = averageFitness / 1e10;

                // A fresh random bacterium replaces this one with probability my_Ned_be.
                if (my_rnd < my_Ned_be) {
                    if (OPT.Settings.OptimizerSettings.AdaptationOfInitializationParameters) {
                        colony[i] = new Bacterium(problem.Parameters, Solution.Data[problem.TotalDimensionality - 1]);
                    }
                    else {
                        colony[i] = new Bacterium(problem.Parameters);
                    }

                    colony[i].ComputeFitness(ref problem);

                    // A newcomer that beats the best is refined with ImproveEntity and becomes
                    // both the member and Solution.
                    if (colony[i].Fitness > bestFitness) {
                        bestFitness = colony[i].Fitness;
                        Solution = (Bacterium)colony[i].Clone();

                        colony[i] = (Bacterium)Solution.ImproveEntity(problem); //doar la newbie;
                        Solution = (Bacterium)colony[i].Clone();
                    }

                    if (FesValues.Contains(GeneralSettings.ActualFes)) {
                        Solution.WriteSolutionToFile(GeneralSettings.ActualFes);
                    }
                }
            }

            Solution.WriteSolutionToFile();

            if (OPT.Settings.OptimizerSettings.PerformanceMetrics) {
                colony.DeterminePerformanceMetrics(gen, ref CurrentPopulationDiversity);
            }

            // Shows the generations still to run; DoEvents keeps the Windows Forms interface
            // responsive.
            Displayer.AppendText((OPT.Settings.OptimizerSettings.Generations - gen).ToString() + " ");

            Application.DoEvents();

            if (Solution.Fitness == 1e10 ||
                GeneralSettings.ActualFes > OPT.Settings.OptimizerSettings.MaximFes) {
                break;
            }
        } //generatii
    }
}
