/*
 * Scores a point of two coordinates for a two-stage reaction sequence. FitnessFunction derives the
 * concentrations y1, y2, y3 and cg in closed form and sets the fitness to the negated reciprocal
 * of cg. It then lowers the fitness for each concentration outside 0..1 and for a square-root sum
 * of at least 4. VerifyCondition applies the per-concentration penalty and returns its text, which
 * FitnessFunction logs with the values into FitnessInfo.
 */
using System;
using AITB.Core;
using AITB.Settings;

namespace AITB.Problems.ChemEng
{
    public class CSTR_SequenceDesign : BenchmarkProblem
    {
        /// <summary>
        /// ca0 is the starting value for y1 and y3; ka1 and kb1 multiply the first coordinate,
        /// while ka2 and kb2 multiply the second.
        /// </summary>
        private const double ca0 = 1.0;
        private const double ka1 = 0.09654;
        private const double ka2 = 0.097515;
        private const double kb1 = 0.035272000000000005;
        private const double kb2 = 0.039191;

        #region Constructor
        /// <summary>
        /// Constructor with parameters
        /// </summary>
        /// <param name="optimizer">the optimizer used for the problem</param>
        public CSTR_SequenceDesign(MyEnums.Optimizers optimizer)
            : base(2, optimizer)
        {
            Parameters.EncodingInfo.MinValues[0] = 1; Parameters.EncodingInfo.MaxValues[0] = 100;
            Parameters.EncodingInfo.MinValues[1] = 1; Parameters.EncodingInfo.MaxValues[1] = 100;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Method that computes the fitness for one function point in the set.
        /// </summary>
        /// <param name="coreEntity">A point in the set.</param>
        /// <returns>Function value.</returns>
        public override double FitnessFunction(CoreEntity coreEntity)
        {
            double fit;
            string vCond;
            double y1, y2, y3, cg;
            string partial_sum, partial_sum2, partial_sum3, partial_sum4;
            double sumSqrt;
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            fit = 0.0;
            vCond = "";

            // With coordinates of at least 1, every denominator exceeds 1; for Data[0] = 10, y1 =
            // 1 / 1.9654 ≈ 0.509.
            y1 = ca0 / (1 + ka1 * coreEntity.Data[0]);
            y2 = y1 / (1 + ka2 * coreEntity.Data[1]);
            y3 = (ca0 - y1) / (1 + kb1 * coreEntity.Data[0]);
            cg = (y1 + y3 - y2) / (1 + kb2 * coreEntity.Data[1]);
            // A positive cg gives a negative fitness that rises toward zero as cg grows: cg = 0.5
            // gives -2, and cg = 0.25 gives -4.
            fit = 1.0 / (-1.0 * cg);

            partial_sum = VerifyCondition(y1, ref fit);
            if (partial_sum != "")
                vCond += "C1: " + partial_sum;
            partial_sum2 = VerifyCondition(y2, ref fit);
            if (partial_sum2 != "")
                vCond += "C2: " + partial_sum2;
            partial_sum3 = VerifyCondition(y3, ref fit);
            if (partial_sum3 != "")
                vCond += "C3: " + partial_sum3;
            partial_sum4 = VerifyCondition(cg, ref fit);
            if (partial_sum4 != "")
                vCond += "C4: " + partial_sum4;

            // Both coordinates lie in 1..100, so the sum spans 2..20; Data[0] = 9 and Data[1] = 16
            // give 3 + 4 = 7, which is subtracted whole from fit.
            sumSqrt = Math.Sqrt(coreEntity.Data[0]) +
                Math.Sqrt(coreEntity.Data[1]);
            if (sumSqrt >= 4)
            {
                fit -= sumSqrt;
                vCond += "C5:" + sumSqrt.ToString() + "\t";
            }

            // The logged order is the four concentrations, the coordinates, the penalised fitness
            // and the violation labels.
            FitnessInfo += y1.ToString() + "\t" + y2.ToString() + "\t" + y3.ToString() + "\t" + cg.ToString() + "\t";
            for (int i = 0; i < TotalDimensionality; i++)
                FitnessInfo += coreEntity.Data[i].ToString() + "\t";
            FitnessInfo += fit.ToString() + "\t" + vCond;

            return fit;
        }

        /// <summary>
        /// Verifies that a concentration lies between 0 and 1.
        /// </summary>
        /// <param name="val">The value to check.</param>
        /// <param name="fit">The fitness, penalized when the value is out of range.</param>
        /// <returns>The violated value, or an empty string</returns>
        public string VerifyCondition(double val, ref double fit)
        {
            string vCond = "";
            // Either branch lowers fit by the magnitude of the value itself, not by its distance
            // from the range: -0.3 lowers it by 0.3, and 1.2 lowers it by 1.2.
            if (val < 0)
            {
                fit += val;
                vCond += val.ToString() + "\t";
            }
            else
                if (val > 1)
                {
                    fit -= val;
                    vCond += val.ToString() + "\t";
                }
            return vCond;
        }
        #endregion
    }
}
