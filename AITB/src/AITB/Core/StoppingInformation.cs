namespace AITB.Core
{
    /// <summary>
    /// Settings that decide when the optimiser stops.
    /// </summary>
    public class StoppingInformation
    {
        public StoppingType StoppingCriterion; // type of stopping procedure
        public int MaxGenerations; // maximal number of generations, after which algorithm should stop
        public double DiversityFactor; // % of improvement between generations in fitness evaluations
    }
}
