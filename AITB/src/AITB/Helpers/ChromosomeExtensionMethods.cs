/*
 * Appends optimizer results to text files in the run folder built from
 * GeneralSettings.WorkingFolder and IOFunctions.CreateFolderName(). Each method writes one of
 * three things: a solution's FitnessInfo line, the same line tagged with an evaluation count, or a
 * tab-separated row of a population's fitness values. Every writer opens in append mode and closes
 * after one write, so lines pile up across a run.
 */
using System.IO;
using AITB.Core;
using AITB.Settings;

namespace AITB.Helpers; 

public static class ChromosomeExtensionMethods {
    public static void WriteSolutionToFile(this CoreEntity aCromosome) {
        var tw = new StreamWriter(GeneralSettings.WorkingFolder + "\\" + IOFunctions.CreateFolderName() + "\\" +
                                  "Solutions.sol", true);
        tw.WriteLine(aCromosome.FitnessInfo); //scriem adn informatiile despre comesom
        tw.Close();
    }

    public static void WriteSolutionToFile(this CoreEntity aCromosome, int fes) {
        var tw = File.AppendText(GeneralSettings.WorkingFolder + "\\" + IOFunctions.CreateFolderName()
                                                                + "\\SolutionsFES.sol");
        // Writes FES=<count> and a tab first, so a line reads like FES=5000 followed by the
        // FitnessInfo text.
        tw.Write("FES={0}\t", fes);
        tw.WriteLine(aCromosome.FitnessInfo); //scriem adn informatiile despre comesom
        tw.Close();
    }

    public static void WriteVectorToFile(this Chromosome[] chromosomes) {
        var tw = new StreamWriter(GeneralSettings.WorkingFolder + "\\" + IOFunctions.CreateFolderName() + "\\" +
                                  "DEVEctors.vect", true);


        // One population per line, one Fitness per column.
        foreach (var t in chromosomes) tw.Write(t.Fitness + "\t");

        tw.WriteLine();
        tw.Close();
    }
}
