/*
 * Scores candidate three-variable designs for a three-stage process benchmark and returns the
 * negated objective plus penalties, so a higher fitness means a better design. The constructor
 * sets each variable's search bounds on the inherited encoding parameters. FitnessFunction derives
 * the intermediate flows x2, x3 and x6 from the candidate's Data and penalizes violations of their
 * bounds and of three linear rules. It also records a tab-separated trace of each evaluation in
 * FitnessInfo.
 */
using System;
using System.Text;
using AITB.Core;
using static AITB.Core.MyEnums;
using AITB.Problems;

namespace OPT.Problems.Benchmark_Problems.ChemEng
{
    /// <summary>
    /// This class represents a well-known benchmark problem for compsitie processes.
    /// </summary>
    internal class DesignThreeStageProcesswithRecycle : BenchmarkProblem
    {

        #region Constructors

        /// <summary>
        /// The default constructor of the "DesignThreeStageProcesswithRecycle" class.
        /// </summary>
        public DesignThreeStageProcesswithRecycle(Optimizers optimizer)
            : base(dimensions: 3, optimizer: optimizer)
        {

            #region Encoding Information

            //The default values of the EncodingInfo. 
            this.Parameters.EncodingInfo.MinValues[0] = 0;
            // Data[0] ranges over [0,3], and Data[1] and Data[2] below each range over [0,2].
            this.Parameters.EncodingInfo.MaxValues[0] = 3;

            this.Parameters.EncodingInfo.MinValues[1] = 0;
            this.Parameters.EncodingInfo.MaxValues[1] = 2;

            this.Parameters.EncodingInfo.MinValues[2] = 0;
            this.Parameters.EncodingInfo.MaxValues[2] = 2;

            #endregion
        }

        #endregion

        #region FitnessFunction

        /// <summary>
        /// Fitness function for the DesignThreeStageProcesswithRecycle benchmark problem.
        /// </summary>
        /// <param name="coreEntity">A generated CoreEntity object by an algorithm</param>
        /// <returns>fitness value of the "coreEntity" object</returns>
        public override double FitnessFunction(CoreEntity coreEntity)
        {

           
            // Counts every call, including infeasible candidates.
            this.FunctionEvaluationNumber++;

            // Cleared so FitnessInfo describes only this evaluation.
            this.FitnessInfo = string.Empty;

            double constraint = 0;
            string violatedConstraintNames = "";

            // Weight for the bound violations of the derived x2, x3 and x6; the linear rules c1 to
            // c3 below use a weight of 10 instead.
            double penaltyFactor = 100;

            double x2 = 3 * coreEntity.Data[0] + 3 * coreEntity.Data[1];
            if (x2 < 0 || x2 > 4)
            {
                constraint += Math.Abs(x2) * penaltyFactor;
                violatedConstraintNames += " x2 ";
            }

            // Example: Data = (0.5, 0.5, 0.5) gives x2 = 3, which is within bounds, and x3 = 7,
            // which adds 700 here. Since x6 = 2, c3 then adds 10 * (2 + 7) = 90, for a total
            // penalty of 790.
            double x3 = 2 * x2 + 2 * coreEntity.Data[2];
            if (x3 < 0 || x3 > 4)
            {
                constraint += Math.Abs(x3) * penaltyFactor;
                violatedConstraintNames += " x3 ";
            }
            double x6 = 4 * coreEntity.Data[1];
            if (x6 < 0 || x6 > 6)
            {
                constraint += Math.Abs(x6) * penaltyFactor;
                violatedConstraintNames += " x6 ";
            }
            if (coreEntity.Data[0] + 2 * coreEntity.Data[1]>4)
            {
                constraint += 10*Math.Abs(coreEntity.Data[0] + 2 * coreEntity.Data[1]);
                violatedConstraintNames += " c1 ";
            }
            if (x2 + 2 * coreEntity.Data[2] > 4)
            {
                constraint += 10 * (x2 + 2 * coreEntity.Data[2]); 
                violatedConstraintNames += " c2 ";
            }
            if (x6 + x3 >6)
            {
                constraint += 10 * (x6 + x3); 
                violatedConstraintNames += " c3 ";
            }

            

            // The columns are Data[0], x2, x3, Data[1], Data[2] and x6; the objective, the
            // returned fitness and the violated constraint names are appended below.
            this.FitnessInfo += coreEntity.Data[0].ToString() + "\t"
                + x2.ToString() + "\t" + x3.ToString() + "\t"
                + coreEntity.Data[1].ToString() + "\t" + coreEntity.Data[2].ToString() + "\t"
                + x6.ToString() + "\t";


            double value = Math.Pow(coreEntity.Data[0], 0.6) +
                Math.Pow(x2, 0.6) +
                Math.Pow(x3, 0.6) -
                4 * x3 +
                2 * coreEntity.Data[1] +
                5 * coreEntity.Data[2] -
                x6;
            this.FitnessInfo  = this.FitnessInfo +value.ToString()  + "\t"+ (-(value + constraint)).ToString() + "\t" + violatedConstraintNames;

            // Negated so that a lower objective plus penalty yields a higher fitness. Each penalty
            // term is non-negative, so any violation lowers the result.
            return (-(value + constraint));
        }

        #endregion


    }
}
