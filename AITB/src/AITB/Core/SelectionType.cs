namespace AITB.Core
{
    /// <summary>
    /// Selectio types.
    /// </summary>
    public enum SelectionType
    {
        /// <summary>
        /// Roulette wheel
        /// </summary>
        RouletteWheel,
        /// <summary>
        /// Rank
        /// </summary>
        Rank,
        /// <summary>
        /// Tournament
        /// </summary>
        Tournament,
    }
}
