using AITB.Core;
using AITB.Helpers;
using AITB.Problems;
using System;
using System.Text;

namespace OPT.Problems.Benchmark_Problems.ChemEng
{
    //Chemical reactor design benchmark. Results: x1 = 1.08098 and x2  = 0.598733, fitness = 0.89829

    //Provided by an article about structural optimization design:
    //X1: Tau 1 [0, 16)
    //X2: Tau 2 [0, 16)

    //Kinetic parameters are k1 = 0.09654 (K = 1),k2 = 0.097515 (K = 2), K1 = 0.035272 (k=1), k2 = 0.039191 (K=2)
    //CA0 = 1 [mole l-1]

    //The solution C1 > 4 is achieved.Thus, the performance index exerts a high weight to such infeasibilities. 
    //It was noticed that KTTFM methods al-ways met the C1 constraint.

    //CA_N1 = ((math.pow(ca0,2))*math.pow((ka1+kb1*(ca0-ca1)*ka2+(ca0-ca1)*ka2*(ca0-ca11)/(1+ka2*ca1)*(1+kb1*(ca0-ca1)),2))*math.pow((1+kb2*ca1),2))*(ca0*kb21*tau11)-ca1; 
    //CB1 = (ca0 +ca0/1+ka11+ka21+ka21(ca0-ch1))+ka11+(ca0(ca0(ca0/1+ka21-ka21+ka21)+ka21*ch1)/(1+ka21*ch1)))/(((1+ka11+ka21+ka21(ca0-ch1)))+ka11(ca0(ca0/(1+ka21-ka21+ka21)+ka21*ch1)/(1+ka21*ch1)))*(1+kb21*ch1); 
    //CB2 = (((1+ka11+ka21(ca0-cb1)))+ka11*(ca0(ca0/(1+ka21+ka21+ka21)+ka21*cb1)/(1+ka21*cb1))/(1+kb2*ch)
    //Initial conditions

    //CA01 = CA02 = 1; CB01 = CB02 = 0; 
    //Selected parameters

    //a11 = 0.09654, a21 = 0.097515, b11 = 0.035272, b21 = 0.039191, S1 = 0.751, S2 = 0.498, and a = 0.656.
    public class CSTR_SequenceDesign_V2 : BenchmarkProblem
    {
        /// <summary>
        /// Fixed kinetic constants and feed concentration shared by every evaluation.
        /// </summary>
        const double ca0 = 1, ka1 = 0.09654, ka2 = 0.097515, kb1 = 0.035272000000000005, kb2 = 0.039191;

        /// <summary> 
        /// Constructor is in the new format, so if one wants to solve up to 3 problems, just adjust the constructor
        /// </summary>
        public CSTR_SequenceDesign_V2(MyEnums.Optimizers optimizer) : base(2, optimizer)
        {
            // Lower bounds are slightly above zero so the square roots and products stay defined.
            this.Parameters.EncodingInfo.MinValues[0] = 1e-05;
            this.Parameters.EncodingInfo.MinValues[1] = 1e-15;

            this.Parameters.EncodingInfo.MaxValues[0] = 16;
            this.Parameters.EncodingInfo.MaxValues[1] = 16;
        }

        /// <summary>
        /// Maximizes CB1 by returning -1/CB1; a smaller CB1 gives a more negative value.
        /// </summary>
        public override double FitnessFunction(CoreEntity coreEntity)
        {
            this.FunctionEvaluationNumber++;
            this.FitnessInfo = string.Empty;

            double fitness = 0;
            string constraint = "";

            // Gene 0 is used as CB2 in the formula although it is bounded like a residence time.
            double CB2 = coreEntity.Data[0], tau2 = coreEntity.Data[1];
            double CB1 = (ca0 * ((ka2 * tau2 * (1 + (kb1 * CB2))) + (ka1 * CB2 * (1 + (ka2 * tau2))))) / ((1 + (ka1 * CB2)) * (1 + (kb1 * CB2)) * (1 + (ka2 * tau2)) * (1 + (kb2 * tau2)));

            // If CB1 is zero this gives negative infinity.
            fitness = -1 / CB1;

            double C1 = Math.Sqrt(coreEntity.Data[0]) + Math.Sqrt(coreEntity.Data[1]);
            // When sqrt(x1)+sqrt(x2) reaches 4, C1 itself is subtracted from the fitness, for
            // example 16 and 16 give C1 = 8.
            if (C1 >= 4)
            {
                fitness = fitness - C1;
                constraint += "C1:" + C1.ToString() + "\t";
            }

            // Logs all genes, including appended control parameters.
            for (int i = 0; i < this.TotalDimensionality; i++)
                FitnessInfo += coreEntity.Data[i] + "\t";

            FitnessInfo += fitness + "\t" + constraint;
            return fitness;
        }
    }
}
