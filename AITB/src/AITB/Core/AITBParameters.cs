/*
 * Groups what chromosome construction and mutation read: the neural-network flag, the gene
 * encoding with its bounds, and the selection and mutation options.
 */
using AITB.Settings;
using Troschuetz.Random;

namespace AITB.Core
{
    public class AITBParameters
    {
        public bool IsNeuralNetwork;

        // --------------------------------
        // ------ parameters of space -----
        // --------------------------------
        public EncodingInformation EncodingInfo; // encoding related information

        public SelectionInformation SelectionInfo; // selection related information
        public MutationInformation MutationInfo; // mutation related information


        public AITBParameters()
        {
            // Left null here. It must be assigned before any Chromosome is built from these
            // parameters, because every parameter-based constructor reads NoGenes and the bounds
            // from it.
            EncodingInfo = null;
            SelectionInfo = new SelectionInformation();
            MutationInfo = new MutationInformation();
        }
    }
}
