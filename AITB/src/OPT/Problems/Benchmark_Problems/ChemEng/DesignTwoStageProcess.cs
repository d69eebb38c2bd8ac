/*
 * Scores candidate three-variable designs for a two-stage process benchmark and returns the
 * negated objective plus penalties. The constructor sets each variable's search range.
 * FitnessFunction derives x2, x3 and x4 from the candidate's Data, adds twice the offending value
 * for each violated rule, and logs the evaluation to FitnessInfo.
 */
using System;
using System.Text;
using AITB.Core;
using AITB.Problems;
using static AITB.Core.MyEnums;

namespace OPT.Problems.Benchmark_Problems.ChemEng
{
    /// <summary>
    /// This class represents a well-known benchmark problem for compsitie processes.
    /// </summary>
    public class DesignTwoStageProcess : BenchmarkProblem
    {
        

        public DesignTwoStageProcess(Optimizers optimizer)
            : base(dimensions: 3, optimizer: optimizer)
        {

            //The default values of the EncodingInfo. 
            this.Parameters.EncodingInfo.MinValues[0] = 0;
            // Bounds are Data[0] in [0,3], Data[1] in [0,4] and Data[2] in [0,2].
            this.Parameters.EncodingInfo.MaxValues[0] = 3;

            this.Parameters.EncodingInfo.MinValues[1] = 0;
            this.Parameters.EncodingInfo.MaxValues[1] = 4;

            this.Parameters.EncodingInfo.MinValues[2] = 0;
            this.Parameters.EncodingInfo.MaxValues[2] = 2;
           
            
        }

        /// <summary>
        /// Fitness function for the DesignTwoStageProcess benchmark problem.
        /// </summary>
        /// <param name="coreEntity">A generated CoreEntity object by an algorithm</param>
        /// <returns>fitness value of the "coreEntity" object</returns>
        public override double FitnessFunction(CoreEntity coreEntity)
        {

            // Counts every call, penalized or not.
            this.FunctionEvaluationNumber++;

            // Reset so that the log reflects only this candidate.
            this.FitnessInfo = string.Empty;

            double x2 = 3 * coreEntity.Data[0] + 3 * coreEntity.Data[1];
            double constraint = 0;
            string violatedConstraintNames= "";
            if (x2 < 0 || x2 > 4)
            {
                constraint += 2*Math.Abs(x2) ;
                violatedConstraintNames += " x2 ";
            }
            double x4 = coreEntity.Data[0] + 2 * coreEntity.Data[1];
            if (x4 > 4)
            {
                constraint += 2 * x4;
                violatedConstraintNames += " c1 ";
            }
            double x3 = x2 + 2 * coreEntity.Data[2];
            if (x3 > 4)
            {
                constraint += 2 * x3;
                violatedConstraintNames += " c2 ";
            }

            // Example: Data = (1, 0, 0) gives x2 = 3, x4 = 1 and x3 = 3, so nothing is penalized;
            // the objective is 1 + 3^0.6 - 6 ≈ -3.07, so the fitness is about 3.07.
            double value = Math.Pow(coreEntity.Data[0], 0.6) + Math.Pow(x2, 0.6) - 6 * coreEntity.Data[0] - 4 * coreEntity.Data[1] + 3 * coreEntity.Data[2];
            this.FitnessInfo += coreEntity.Data[0].ToString() + "\t" 
                + x2.ToString() + "\t"+ coreEntity.Data[1].ToString() 
                + "\t" + coreEntity.Data[2].ToString()+"\t";
            // The tab-separated row holds Data[0], x2, Data[1], Data[2], the objective, the
            // returned fitness and the names of violated rules; x3 and x4 are not logged.
            this.FitnessInfo = this.FitnessInfo + value.ToString() + "\t"+ (-(value + constraint)).ToString()+ "\t" + violatedConstraintNames;
            return (-(value + constraint));
        }
    }
}
