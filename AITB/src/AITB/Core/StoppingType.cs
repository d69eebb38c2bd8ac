/*
 * Names two stopping criteria: Generations (0) and Convergence (1).
 */
namespace AITB.Core
{
    public enum StoppingType
    {
        Generations,
        Convergence
    }
}
