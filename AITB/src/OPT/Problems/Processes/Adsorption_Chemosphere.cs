/*
 * Evaluates a fixed second-order polynomial of four bounded real inputs as the fitness value. The
 * constructor must set Dimensionality before sizing the encoding, because the total length adds
 * any optimizer-specific extra parameters, and their limits are set only after the four input
 * bounds. FitnessFunction reads just the first four entries of the entity's data.
 */
using AITB.Core;
using AITB.Helpers;
using System.Text;

namespace OPT.Problems.Processes
{
    //x1: I∕O (ratio of initial concentration and adsorbent dosage)[18-38.5]
    //x2: pH[0.009 - 0.11]
    //x3: Temperature[2.7 - 9.91]
    //x4: Adsorbent dosage[0.9 - 16.5]
    //3.84. Chemical Engineering: An International Journal
    //     A predictive data□based modeling of adsorption
    //performance employing the extreme learning machine
    //method
    public class Adsorption_Chemosphere : Problem
    {
        public Adsorption_Chemosphere(MyEnums.Optimizers alg) : base()
        {
            this.Dimensionality = 4;
            this.TotalDimensionality = this.Dimensionality + DetermineAdditionalParameters(alg);
            Parameters = new AITBParameters();
            Parameters.EncodingInfo = new EncodingInformation(this.TotalDimensionality, EncodingType.RealValued);
            this.Parameters.EncodingInfo.MinValues[0] = 18;
            this.Parameters.EncodingInfo.MaxValues[0] = 38.5;
            this.Parameters.EncodingInfo.MinValues[1] = 0.009;
            this.Parameters.EncodingInfo.MaxValues[1] = 0.11;
            this.Parameters.EncodingInfo.MinValues[2] = 2.7;
            this.Parameters.EncodingInfo.MaxValues[2] = 9.9;
            this.Parameters.EncodingInfo.MinValues[3] = 0.9;
            this.Parameters.EncodingInfo.MaxValues[3] = 16.5;

            SetLimitsToAdditionalParameters(alg);
            this.Parameters.IsNeuralNetwork = false;
        }

        public override double FitnessFunction(CoreEntity c)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;
            // Linear terms in all four inputs, squares of only the first, third and fourth, and
            // only the 1-2 and 2-4 interactions. At the lower corner (18, 0.009, 2.7, 0.9) this
            // gives about 1.97.
            double result = -129.8
                    + (8.41 * c.Data[0])
                    - (890.0000 * c.Data[1])
                    + (16.73 * c.Data[2])
                    + (6.04 * c.Data[3])
                    - (0.1818 * (c.Data[0] * c.Data[0]))
                    - (1.211 * (c.Data[2] * c.Data[2]))
                    - (0.2319 * (c.Data[3] * c.Data[3]))
                    + (33.9 * c.Data[0] * c.Data[1])
                    + (27.5 * c.Data[1] * c.Data[3]);

            // Returned without penalty, scaling or sign change.
            double fitness = result;

            FitnessInfo = "";
            // Only the four model inputs are logged, not the extra optimizer parameters.
            for (int i = 0; i < Dimensionality; i++)
            {
                FitnessInfo += c.Data[i] + "\t";
            }
            FitnessInfo += "\t res=" + result + "\t fitness=" + fitness;

            return fitness;
        }



        /// <summary>
        /// Nothing is written to disk for this problem.
        /// </summary>
        public override void SaveToFile()
        {
        }

    
    }
}
