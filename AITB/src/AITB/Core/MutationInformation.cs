namespace AITB.Core
{
    /// <summary>
    /// Settings that pick the mutation kind and how strong it is.
    /// </summary>
    public class MutationInformation
    {
        public MutationType Mutation; // type of mutation
        public double MutationProbability; // investigated gene will undergo mutation
        public double GaussianMutationStDev; // used only by Gaussian mutation!
    }
}
