/*
 * Static tunables for clonal selection: clone count, percentages of cloned antibodies and new
 * individuals, mutation factor, and LM initialization with its iteration count.
 */
namespace AITB.Settings; 

internal static class ClonalSelectionSettings {
    public static bool InitializationWithLM;
    public static short CloneNumber = 10;
    public static double PercentOfClonedAntibodies = 30;
    public static double PercentOfNewlyAddedIndividuals = 5;
    public static double MutationFactor = 80.0; // impartit la 1000.0;
    public static int LMIterations = 2000;
}
