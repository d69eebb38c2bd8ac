/*
 * Static settings for the VOA solver: strong member count, growth rates for strong and common
 * members, generator approach, evaluation cap and two population reduction switches.
 */
using AITB.Core;

namespace AITB.Settings; 

public static class VOAsettings {
    public static int StrongMembers = 3;
    public static int StrongGrowthRate = 10;
    public static int CommonGrowthRate = 2;
    public static MyEnums.RandomNumberGeneratorApproach RNG = MyEnums.RandomNumberGeneratorApproach.ClassicVS;
    public static int maximFES = 100000;

    public static bool GreedyPopulationReduction = true;
    public static bool PopulationLiminitation = true;
}
