using AITB.Core;
using AITB.Settings;

namespace AITB.Problems.ChemEng
{
    /// <summary>
    /// Five-variable heat exchanger benchmark. The cost x1 + x2 + x3 is minimised, and the result
    /// is reported as 10000 / (cost + penalties).
    /// </summary>
    public class HeatExchangerDesign : BenchmarkProblem
    {
        /// <summary>
        /// Tolerance above which a constraint is considered violated
        /// </summary>
        private const double Epsilon = 1e-06;

        /// <summary>
        /// Derived temperatures x6, x7 and x8 are set by VerifyRestrictions. C1 to C3 and the info
        /// string read them, so it must run first.
        /// </summary>
        double x6, x7, x8;

        #region Constructor
        /// <summary>
        /// Constructor with parameters
        /// </summary>
        /// <param name="optimizer">the optimizer used for the problem</param>
        public HeatExchangerDesign(MyEnums.Optimizers optimizer)
            : base(5, optimizer)
        {
            Parameters.EncodingInfo.MinValues[0] = 100; Parameters.EncodingInfo.MaxValues[0] = 10000;
            // Data[1] and Data[2] are limited to [1000, 10000], and Data[3] and Data[4] to [10,
            // 1000].
            for (int i = 1; i < 3; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = 1000; Parameters.EncodingInfo.MaxValues[i] = 10000;
            }
            for (int i = 3; i < 5; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = 10; Parameters.EncodingInfo.MaxValues[i] = 1000;
            }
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
            result = coreEntity.Data[0] + coreEntity.Data[1] + coreEntity.Data[2];
            for (int i = 0; i < Dimensionality; i++)
                FitnessInfo += (coreEntity.Data[i].ToString() + "\t");
            vCond = "";
            // This call must come before x6..x8 are written to FitnessInfo, because it sets them
            // from this entity.
            double sumNot = VerifyRestrictions(coreEntity, ref vCond);
            FitnessInfo += (x6.ToString() + "\t" + x7.ToString() + "\t" + x8.ToString()+"\t");
            FitnessInfo += (result.ToString() + "\t" + vCond);
            result += sumNot;
            // Penalties raise the denominator and so lower the score. A cost of 7049 with no
            // penalty gives about 1.4186. A zero denominator gives infinity.
            return 1.0 / result * 10000.0;
        }

        /// <summary>
        /// Function that computes the first constrained function.
        /// </summary>
        /// <param name="c">A point in the set.</param>
        private double C1(CoreEntity c)
        {
            return 100 * c.Data[0] - c.Data[0] * x6 + 833.33252 * c.Data[3] - 83333.333;
        }

		/// <summary>
        /// Function that computes the second constrained function.
        /// </summary>
        /// <param name="c">A point in the set.</param>
        private double C2(CoreEntity c)
        {
            return c.Data[1] * c.Data[3] - c.Data[1] * x7 - 1250 * c.Data[3] + 1250 * c.Data[4];
        }

		/// <summary>
        /// Function that computes the third constrained function.
        /// </summary>
        /// <param name="c">A point in the set.</param>
        private double C3(CoreEntity c)
        {
            return c.Data[2] * c.Data[4] - c.Data[2] * x8 - 2500 * c.Data[4] + 1250000;
        }

        /// <summary>
        /// Verifies al the constraints.
        /// </summary>
        /// <param name="c">A point in the set.</param>
        /// <param name="vCond">The list of constraints that aren't respected.</param>
        /// <returns></returns>
        private double VerifyRestrictions(CoreEntity c, ref string vCond)
        {
            // The original x6..x8 variables are removed by these equalities. Each must lie in [10,
            // 1000], like the variable bounds, or it adds a flat 1000.
            x6 = 400 - c.Data[3];
            x7 = 400 + c.Data[3] - c.Data[4];
            x8 = 100 + c.Data[4];

            double clevc = C1(c);
            double clevc2 = C2(c);
            double clevc3 = C3(c);
            // The multiplier is fixed at 1, so each constraint penalty is just its value squared.
            int mnozenje = 1;
            double sum = 0;
            if (x6 < 10 || x6 > 1000)
            {
                sum += 1000;
                vCond = vCond + "x6\t";
            }
            if (x7 < 10 || x7 > 1000)
            {
                sum += 1000;
                vCond = vCond + "x7\t";
            }
            if (x8 < 10 || x8 > 1000)
            {
                sum += 1000;
                vCond = vCond + "x8\t";
            }
            vCond = vCond + VerifyCondition(clevc, 1, mnozenje, ref sum);
            vCond = vCond + VerifyCondition(clevc2, 2, mnozenje, ref sum);
            vCond = vCond + VerifyCondition(clevc3, 3, mnozenje, ref sum);
            return sum;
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
            if (valueC > Epsilon)
            {
                // Unlike the alkylation version, the penalty here is always quadratic and
                // positive, because the score is inverted later.
                totalSum += (multiplication * valueC * valueC);
                return "C" + nrConstraint.ToString() + "=" + valueC.ToString() + "\t";
            }
            else return string.Empty;
        }
        #endregion
    }
}
