namespace AITB.Core
{
    /// <summary>
    /// Describes the search space: how many genes there are and the per-gene bounds used when genes
    /// are drawn.
    /// </summary>
    public class EncodingInformation
    {
        public int NoGenes; // dimensionality of the problem
        public EncodingType Encoding;
        public double[] MinValues; // min limits in genes per solution
        public double[] MaxValues; // max limits in genes per solution

        public EncodingInformation(int noGenes, EncodingType encodingType)
        {
            NoGenes = noGenes;
            Encoding = encodingType;
            switch (encodingType)
            {
                // The bound arrays exist only for real-valued encoding; for any other type they
                // stay null.
                case EncodingType.RealValued:
                    MinValues = new double[noGenes];
                    MaxValues = new double[noGenes];
                    break;
            }
        }
    }
}
