using AITB.Core;
using AITB.Helpers;
using System;
using System.Text;

namespace OPT.Problems.Processes
{
    //x1 = Temperature(K) transformed range: x1 = (0.5 - 5)
    //x2 = pH transformed range: x2 = (30 - 120)
    //x3 = adsorbent Washburn constant transformed range: x3 = (0.005 - 0.1) (m4 kg-2 s-1)
    public class BromcresolGreen : Problem
    {
        //Constructor is in problem format, so if one wants to solve up to 3 project, just to the if statement in main for another project
        public BromcresolGreen(MyEnums.Optimizers alg) : base()
        {
            // Three inputs plus optimizer-specific extra genes appended after them.
            this.Dimensionality = 3;
            this.TotalDimensionality = this.Dimensionality + DetermineAdditionalParameters(alg);
            Parameters = new AITBParameters();
            Parameters.EncodingInfo = new EncodingInformation(this.TotalDimensionality, EncodingType.RealValued);
            this.Parameters.EncodingInfo.MinValues[0] = 0.5;
            this.Parameters.EncodingInfo.MaxValues[0] = 5;
            this.Parameters.EncodingInfo.MinValues[1] = 30;
            this.Parameters.EncodingInfo.MaxValues[1] = 120;
            this.Parameters.EncodingInfo.MinValues[2] = 0.005;
            this.Parameters.EncodingInfo.MaxValues[2] = 0.1;

            // Called after the encoding is sized so the appended genes get their bounds.
            SetLimitsToAdditionalParameters(alg);

            this.Parameters.IsNeuralNetwork = false;
        }

        /// <summary>
        /// Cubic response surface with all pairwise and one triple interaction term.
        /// </summary>
        public override double FitnessFunction(CoreEntity c)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;
            double result = 2.9
                + 15.72 * c.Data[0]
                - 0.0703 * c.Data[1]
                + 2.443 * c.Data[2]
                - 17.11 * Math.Pow(c.Data[0], 2)
                + .0013000 * Math.Pow(c.Data[1], 2)
                - 0.03453 * Math.Pow(c.Data[2], 2)
                + .0371 * c.Data[0] * c.Data[1]
                + .0403 * c.Data[0] * c.Data[2]
                - .000123 * c.Data[1] * c.Data[2]
                + 4.62 * Math.Pow(c.Data[0], 3)
                - .000006 * Math.Pow(c.Data[1], 3)
                + .000154 * Math.Pow(c.Data[2], 3)
                - .000349 * c.Data[0] * c.Data[1] * c.Data[2];

            //Just sligtly out of interval
            if (result > 100)
            {
                // Results above 100 are divided by four, so 120 becomes 30; this makes fitness
                // discontinuous at 100.
                result = result / 4;
            }

            // Fitness equals the possibly scaled result; no sign flip is applied.
            double fitness = result;
            
            FitnessInfo = "";
            for (int i = 0; i < Dimensionality; i++)
            {
                FitnessInfo += c.Data[i] + "\t";
            }
            FitnessInfo += "\t res=" + result + "\t fitness=" + fitness;

            return fitness;
        }



        public override void SaveToFile()
        {
        }

    
    }
}
