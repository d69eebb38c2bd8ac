/*
 * Selects which routine Mutate applies to a chromosome.
 */
namespace AITB.Core
{
    public enum MutationType {
        Resetting = 0,
        Gaussian = 1,
        MicroNeighborhood = 2
    }
}
