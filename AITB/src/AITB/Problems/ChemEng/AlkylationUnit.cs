using System.Text;
using AITB.Core;
using AITB.Settings;

namespace AITB.Problems.ChemEng
{
    /// <summary>
    /// Seven-variable alkylation benchmark. The negated profit from CFitness is combined with
    /// penalties from fourteen constraints, each counted as violated above Epsilon.
    /// </summary>
    public class AlkylationUnit : BenchmarkProblem
    {
        /// <summary>
        /// Tolerance above which a constraint is considered violated
        /// </summary>
        private const double Epsilon = 1e-06;

        #region Constructor

        /// <summary>
        /// Constructor with parameters
        /// </summary>
        /// <param name="optimizer">the optimizer used for the problem</param>
        public AlkylationUnit(MyEnums.Optimizers optimizer)
            : base(7, optimizer)
        {
            // Variable bounds; the optimiser only samples inside these boxes.
            Parameters.EncodingInfo.MinValues[0] = 1660; Parameters.EncodingInfo.MaxValues[0] = 2000;
            Parameters.EncodingInfo.MinValues[1] = 23.54; Parameters.EncodingInfo.MaxValues[1] = 120;
            Parameters.EncodingInfo.MinValues[2] = 3000; Parameters.EncodingInfo.MaxValues[2] = 3278;
            Parameters.EncodingInfo.MinValues[3] = 85; Parameters.EncodingInfo.MaxValues[3] = 93;
            Parameters.EncodingInfo.MinValues[4] = 92.18; Parameters.EncodingInfo.MaxValues[4] = 95;
            Parameters.EncodingInfo.MinValues[5] = 3.78; Parameters.EncodingInfo.MaxValues[5] = 10.68;
            Parameters.EncodingInfo.MinValues[6] = 145; Parameters.EncodingInfo.MaxValues[6] = 153.5354;
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Method that computes the fitness for one functions point in the set.
        /// </summary>
        /// <param name="coreEntity">A point in the set.</param>
        /// <returns>Function value.</returns>
        public override double FitnessFunction(CoreEntity coreEntity)
        {
            double result;
            string vCond;

            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;
            // FitnessInfo lists the variables, the unpenalised value, the penalised value and the
            // violated constraints, in that order.
            result = CFitness(coreEntity);
            for (int i = 0; i < TotalDimensionality; i++)
                FitnessInfo += coreEntity.Data[i].ToString() + "\t";
            FitnessInfo += result.ToString() + "\t";
            vCond = "";
            // The penalty sum from AllConditions is added to the objective, so the returned
            // fitness includes all constraint terms.
            result += AllConditions(coreEntity, ref vCond);
            FitnessInfo += (result.ToString() + "\t" + vCond);
            return result;
        }

        /// <summary>
        /// Verifies al the constraints.
        /// </summary>
        /// <param name="c">A point in the set.</param>
        /// <param name="vCond">The list of constraints that aren't respected.</param>
        /// <returns></returns>
        private double AllConditions(CoreEntity c, ref string vCond)
        {
            double clevc = C1(c);
            double clevc2 = C2(c);
            double clevc3 = C3(c);
            double clevc4 = C4(c);
            double clevc5 = C5(c);
            double clevc6 = C6(c);
            double clevc7 = C7(c);
            double clevc8 = C8(c);
            double clevc9 = C9(c);
            double clevc10 = C10(c);
            double clevc11 = C11(c);
            double clevc12 = C12(c);
            double clevc13 = C13(c);
            double clevc14 = C14(c);
            double clevfitnes = CFitness(c);

            // The multiplier grows with the number of problems found. A negative objective adds 2,
            // a positive CFinal and each violated constraint add 1 each. For example, a negative
            // objective plus two violations gives 1+2+2 = 5, so 5,000,000.
            int mnozenje = 1;
            if (clevfitnes < 0) mnozenje += 2;
            // CFinal counts here when it is above 0, but below it is only penalised when it is
            // above Epsilon.
            if (CFinal(c) > 0) mnozenje++;
            if (clevc > Epsilon) mnozenje++;
            if (clevc2 > Epsilon) mnozenje++;
            if (clevc3 > Epsilon) mnozenje++;
            if (clevc4 > Epsilon) mnozenje++;
            if (clevc5 > Epsilon) mnozenje++;
            if (clevc6 > Epsilon) mnozenje++;
            if (clevc7 > Epsilon) mnozenje++;
            if (clevc8 > Epsilon) mnozenje++;
            if (clevc9 > Epsilon) mnozenje++;
            if (clevc10 > Epsilon) mnozenje++;
            if (clevc11 > Epsilon) mnozenje++;
            if (clevc12 > Epsilon) mnozenje++;
            if (clevc13 > Epsilon) mnozenje++;
            if (clevc14 > Epsilon) mnozenje++;
            mnozenje *= 1000000;

            double tosum = 0;
            if (CFinal(c) > Epsilon)
            {
                // CFinal is the sum of all fourteen constraint expressions, penalised linearly
                // with the shared multiplier.
                tosum += (-mnozenje * CFinal(c));
                vCond = vCond + "CFinal\t";
            }
            // The order of these calls only sets the order of names in vCond; the sum does not
            // depend on it.
            vCond = vCond + VerifyCondition(clevc7, 7, mnozenje, ref tosum);
            vCond = vCond + VerifyCondition(clevc8, 8, mnozenje, ref tosum);
            vCond = vCond + VerifyCondition(clevc9, 9, mnozenje, ref tosum);
            vCond = vCond + VerifyCondition(clevc10, 10, mnozenje, ref tosum);
            vCond = vCond + VerifyCondition(clevc, 1, mnozenje, ref tosum);
            vCond = vCond + VerifyCondition(clevc3, 3, mnozenje, ref tosum);
            vCond = vCond + VerifyCondition(clevc5, 5, mnozenje, ref tosum);
            vCond = vCond + VerifyCondition(clevc6, 6, mnozenje, ref tosum);
            vCond = vCond + VerifyCondition(clevc11, 11, mnozenje, ref tosum);
            vCond = vCond + VerifyCondition(clevc12, 12, mnozenje, ref tosum);
            vCond = vCond + VerifyCondition(clevc13, 13, mnozenje, ref tosum);
            vCond = vCond + VerifyCondition(clevc14, 14, mnozenje, ref tosum);
            vCond = vCond + VerifyCondition(clevc4, 4, mnozenje, ref tosum);
            vCond = vCond + VerifyCondition(clevc2, 2, mnozenje, ref tosum);
            if (clevfitnes < 0)
            {
                // Subtracted like the constraint terms, so a negative objective is penalised.
                tosum -= mnozenje * 2 * clevfitnes * clevfitnes;
                vCond = vCond + "CFitness\t";
            }
            return tosum;
        }

        /// <summary>
        /// Verifies a constraint.
        /// </summary>
        /// <param name="valueC">The value.</param>
        /// <param name="nrConstraint">The constraint number.</param>
        /// <param name="multiplication">The value for multiplication</param>
        /// <param name="totalSum">The total sum (for all the constraints)</param>
        /// <returns></returns>
        private string VerifyCondition(double valueC, int nrConstraint, int multiplication, ref double totalSum)
        {
            // The penalty is linear below 1 and quadratic from 1 up. With m = 1,000,000, a
            // violation of 0.5 adds -500,000 and a violation of 2 adds -4,000,000.
            if (valueC > Epsilon)
            {
                if (valueC < 1)
                    totalSum += (-multiplication * valueC);
                else
                    totalSum += (-multiplication * valueC * valueC);
                return "C" + nrConstraint.ToString() + "=" + valueC.ToString() + "\t";
            }
            else return string.Empty;
        }

        #endregion
        #region Auxiliary functions

        /// <summary>
        /// Function that computes the first constrained function.
        /// </summary>
        /// <param name="c">A point in the set.</param>
        private double C1(CoreEntity c)
        {
            // Each C function is a constraint written as g(x) ≤ 0; a positive value means it is
            // violated.
            return 0.0059553571 * c.Data[5] * c.Data[5] * c.Data[0] + 0.88392857 * c.Data[2] - 0.1175625 * c.Data[5] * c.Data[0] - c.Data[0];
        }

		/// <summary>
        /// Function that computes the second constrained function.
        /// </summary>
        /// <param name="c">A point in the set.</param>
        private double C2(CoreEntity c)
        {
            return 1.1088 * c.Data[0] + 0.1303533 * c.Data[0] * c.Data[5] - 0.006603 * c.Data[0] * c.Data[5] * c.Data[5] - c.Data[2];
        }

		/// <summary>
        /// Function that computes the third constrained function.
        /// </summary>
        /// <param name="c">A point in the set.</param>
        private double C3(CoreEntity c)
        {
            return 6.66173269 * c.Data[5] * c.Data[5] + 172.39878 * c.Data[4] - 56.596669 * c.Data[3] - 191.20592 * c.Data[5] - 10000;
        }

		/// <summary>
        /// Function that computes the fourth constrained function.
        /// </summary>
        /// <param name="c">A point in the set.</param>
        private double C4(CoreEntity c)
        {
            return 1.08702 * c.Data[5] + 0.32175 * c.Data[3] - 0.03762 * c.Data[5] * c.Data[5] - c.Data[4] + 56.85075;
        }

		/// <summary>
        /// Function that computes the fifth constrained function.
        /// </summary>
        /// <param name="c">A point in the set.</param>
        private double C5(CoreEntity c)
        {
            return 0.006198 * c.Data[6] * c.Data[3] * c.Data[2] + 2462.3121 * c.Data[1] - 25.125634 * c.Data[1] * c.Data[3] - c.Data[2] * c.Data[3];
        }

		/// <summary>
        /// Function that computes the sixth constrained function.
        /// </summary>
        /// <param name="c">A point in the set.</param>
        private double C6(CoreEntity c)
        {
            return 161.18996 * c.Data[2] * c.Data[3] + 5000 * c.Data[1] * c.Data[3] - 489510 * c.Data[1] - c.Data[2] * c.Data[3] * c.Data[6];
        }

		/// <summary>
        /// Function that computes the 7th constrained function.
        /// </summary>
        /// <param name="c">A point in the set.</param>
        private double C7(CoreEntity c)
        {
            return 0.33 * c.Data[6] - c.Data[4] + 44.333333;
        }

		/// <summary>
        /// Function that computes the 8th constrained function.
        /// </summary>
        /// <param name="c">A point in the set.</param>
        private double C8(CoreEntity c)
        {
            return 0.022556 * c.Data[4] - 0.007595 * c.Data[6] - 1;
        }

		/// <summary>
        /// Function that computes the 9th constrained function.
        /// </summary>
        /// <param name="c">A point in the set.</param>
        private double C9(CoreEntity c)
        {
            return 0.00061 * c.Data[2] - 0.0005 * c.Data[0] - 1;
        }

		/// <summary>
        /// Function that computes the 10th constrained function.
        /// </summary>
        /// <param name="c">A point in the set.</param>
        private double C10(CoreEntity c)
        {
            return 0.819672 * c.Data[0] - c.Data[2] + 0.819672;
        }

		/// <summary>
        /// Function that computes the 11th constrained function.
        /// </summary>
        /// <param name="c">A point in the set.</param>
        private double C11(CoreEntity c)
        {
            return 24500 * c.Data[1] - 250 * c.Data[1] * c.Data[3] - c.Data[2] * c.Data[3];
        }

		/// <summary>
        /// Function that computes the 12th constrained function.
        /// </summary>
        /// <param name="c">A point in the set.</param>
        private double C12(CoreEntity c)
        {
            return 1020.4082 * c.Data[3] * c.Data[1] + 1.2244898 * c.Data[2] * c.Data[3] - 100000 * c.Data[1];
        }

		/// <summary>
        /// Function that computes the 13th constrained function.
        /// </summary>
        /// <param name="c">A point in the set.</param>
        private double C13(CoreEntity c)
        {
            return 6.25 * c.Data[0] * c.Data[5] + 6.25 * c.Data[0] - 7.625 * c.Data[2] - 100000;
        }

		/// <summary>
        /// Function that computes the 14th constrained function.
        /// </summary>
        /// <param name="c">A point in the set.</param>
        private double C14(CoreEntity c)
        {
            return 1.22 * c.Data[2] - c.Data[5] * c.Data[0] - c.Data[0] + 1;
        }

        private double CFinal(CoreEntity c)
        {
            // This is exactly C1 + … + C14 written out. If any constraint changes, this expression
            // must change with it.
            return 0.0059553571 * c.Data[5] * c.Data[5] * c.Data[0] + 0.88392857 * c.Data[2] - 0.1175625 * c.Data[5] * c.Data[0] - c.Data[0] + 1.1088 * c.Data[0] + 0.1303533 * c.Data[0] * c.Data[5] - 0.006603 * c.Data[0] * c.Data[5] * c.Data[5] - c.Data[2] + 6.66173269 * c.Data[5] * c.Data[5] + 172.39878 * c.Data[4] - 56.596669 * c.Data[3] - 191.20592 * c.Data[5] - 10000 + 1.08702 * c.Data[5] + 0.32175 * c.Data[3] - 0.03762 * c.Data[5] * c.Data[5] - c.Data[4] + 56.85075 + 0.006198 * c.Data[6] * c.Data[3] * c.Data[2] + 2462.3121 * c.Data[1] - 25.125634 * c.Data[1] * c.Data[3] - c.Data[2] * c.Data[3] + 161.18996 * c.Data[2] * c.Data[3] + 5000 * c.Data[1] * c.Data[3] - 489510 * c.Data[1] - c.Data[2] * c.Data[3] * c.Data[6] + 0.33 * c.Data[6] - c.Data[4] + 44.333333 + 0.022556 * c.Data[4] - 0.007595 * c.Data[6] - 1 + 0.00061 * c.Data[2] - 0.0005 * c.Data[0] - 1 + 0.819672 * c.Data[0] - c.Data[2] + 0.819672 + 24500 * c.Data[1] - 250 * c.Data[1] * c.Data[3] - c.Data[2] * c.Data[3] + 1020.4082 * c.Data[3] * c.Data[1] + 1.2244898 * c.Data[2] * c.Data[3] - 100000 * c.Data[1] + 6.25 * c.Data[0] * c.Data[5] + 6.25 * c.Data[0] - 7.625 * c.Data[2] - 100000 + 1.22 * c.Data[2] - c.Data[5] * c.Data[0] - c.Data[0] + 1;
        }

        private double CFitness(CoreEntity c)
        {
            // The objective is negated, so the value the optimiser handles has the opposite sign
            // of this cost expression.
            return -(1.715 * c.Data[0] + 0.035 * c.Data[0] * c.Data[5] + 4.0565 * c.Data[2] + 10 * c.Data[1] - 0.063 * c.Data[2] * c.Data[4]);
        }

        #endregion
    }
}
