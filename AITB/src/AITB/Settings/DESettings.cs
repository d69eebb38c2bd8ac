/*
 * Static differential evolution defaults: Alfa, Cr and F, initialization maximum, self-adaptation
 * variant, mutation base, number of difference vectors, crossover type, hybrid version and ODE
 * switches.
 */
namespace AITB.Settings; 

internal static class DESettings {
    //constants    
    public static double Alfa = 0.1;

    public static SelfAdaptiveVersion SelfAdaptationVersion = SelfAdaptiveVersion.Simple_IndividualLevel;
    public static double Cr = 0.9;
    public static double F = 0.8;
    public static double InitializationMaximumValue = 0.25;
    public static DEMutationType DeMutationSolutionType = DEMutationType.Best;
    public static bool ApplyODENpSelection;
    public static DifferentialVectors NumberOfDifferentialVectors = DifferentialVectors.Two;
    public static CrossoverType CrossoverSolutionType = CrossoverType.Binomial;
    public static HybridApproach HybridVersion = HybridApproach.NoHybrid;
    public static bool ApplyODEWhenSingleStationarySolution = true;
}
