/*
 * Enums for solver settings: hybrid approach, crossover, mutation, self-adaptation, initialization
 * mode, number of differential vectors and DE mutation base. Most use short as the underlying type
 * and number members from 0 unless stated.
 */
namespace AITB.Settings
{
    public enum HybridApproach : short
    {
        NoHybrid,
        BestFitnessVectorAsFirstMutationVector,
    }

    public enum CrossoverType : short
    {
        Exponential = 0,

        Binomial = 1,
    }

    public enum Mutationtype : short
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 is no named mutation type.
        /// </summary>
        Clasic = 1,

        NonUniform = 2,

        OneNeighbour = 3,

        TwoNeighbours = 4,

        SomaticContinuous = 5,

        ClassicDiferential = 6,
    }

    public enum SelfAdaptiveVersion : short
    {
        None = 0,

        Simple_IndividualLevel = 1,

        Simple_GenerationLevel = 2,

        /// <summary>
        /// No explicit value, so it follows the previous member and is 3.
        /// </summary>
        BrestSADE,
    }

    public enum ModeOfInitialization : short
    {
        Normal,

        ODECompareOneByOne,

        ODETakeNpIndividualsFromTheCombinedCrowd,
    }

    public enum DifferentialVectors : short
    {
        One,

        Two,
    }

    public enum DEMutationType : short
    {
        Random,
        Best,
        RandToBest,
        Current,
    }
}
