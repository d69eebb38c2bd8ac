namespace AITB.Solvers.Stack
{

    public enum StackTypes
    {
        TypeI,
        TypeII,
        TypeIII,
    }

    /// <summary>
    /// In all four modes the weights are normalized to sum to 1.
    /// </summary>
    public enum StackTypeIIWeightsDistribution
    {
        /// <summary>
        /// w1+w2+w3+...+wn = 1; w(i) = random (upper bound is set to be between 0 and 1)
        /// </summary>
        Random,

        /// <summary>
        /// w1+w2+w3=1; w(i) = fixed
        /// </summary>
        Fixed,

        /// <summary>
        /// 1) smaller fitness the bigger the weight; fitness(i)->smaller relative fitness; 2) sum (w1+w2+...+wn)=1;
        /// </summary>
        FitnessProportional,

        /// <summary>
        /// 1) smaller mse the bigger the weight; mse(i)-> smaller relative mse; 2) sum (w1+w2+...+wn)=1;
        /// </summary>
        MseProportional,
    }
}
