namespace AITB.Core
{
    /// <summary>
    /// Settings for parent selection: the ranking parameters, the number of elite entities and the
    /// tournament size.
    /// </summary>
    public class SelectionInformation
    {
        public SelectionType Selection; // type of selection
        public double AlphaRank; // 2 for linear ranking
        public double BetaRank; // 1 for linear ranking
        public int Elitism; // number of elite entities transfered from one generation to another
        public int TournamentSize; // size of each tournament
    }
}
