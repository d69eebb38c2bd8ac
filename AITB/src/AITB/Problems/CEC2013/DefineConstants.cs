/*
 * Holds shared double constants: a large INF (1e99), a tiny EPS (1e-14), e and pi.
 */
namespace AITB.Problems.CEC2013
{
    static class DefineConstants
    {
        public const double INF = 1e99;

        public const double EPS = 1e-14;

        public const double E = 2.718281828459045235360;

        public const double PI = 3.141592653589793238462;
    }
}
