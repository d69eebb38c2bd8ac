/*
 * Scores a two-variable design whose objective f is a closed-form ratio of the candidate values
 * and the constants k1 to k4. FitnessFunction first calls VerifyRestrictions, which recomputes the
 * intermediates x1 to x4 into instance fields and sums range penalties from LimitAccepted plus a
 * square-root sum condition. x1 to x4 hold values for the current candidate only after that call,
 * so the logging reads them afterwards. The penalty total is added to f, that sum is returned, and
 * a tab-separated record is kept in FitnessInfo. FunctionValues reuses VerifyRestrictions to
 * tabulate a grid over both variables.
 */
using System;
using AITB.Core;
using static AITB.Core.MyEnums;

namespace AITB.Problems.ChemEng
{
    public class ReactorNetworkDesign : BenchmarkProblem
    {
        private const double k1 = 0.09755988;
        private const double k2 = 0.0965842812;
        private const double k3 = 0.0391908;
        private const double k4 = 0.03527172;

        /// <summary>
        /// Overwritten on every VerifyRestrictions call and read afterwards by FitnessFunction and
        /// FunctionValues.
        /// </summary>
        private double x1, x2, x3, x4;

        public ReactorNetworkDesign(Optimizers optimizer)
            : base(2, optimizer)
        {
            // With an upper bound of 16, one variable at its maximum already has a square root of
            // 4, so the other must stay near its lower bound to keep the square-root sum at or
            // below 4.00001.
            this.Parameters.EncodingInfo.MinValues[0] = Math.Pow(10, -5);
            this.Parameters.EncodingInfo.MaxValues[0] = 16;

            this.Parameters.EncodingInfo.MinValues[1] = Math.Pow(10, -5);
            this.Parameters.EncodingInfo.MaxValues[1] = 16;
        }

        public override double FitnessFunction(CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            this.FitnessInfo = string.Empty;
            string str = string.Empty;

            // Must run before the logging below, because it is what fills x1 to x4 for this
            // candidate.
            double restrict = this.VerifyRestrictions(coreEntity, ref str);
            double f = (k2 * coreEntity.Data[1] * (1 + k3 * coreEntity.Data[0]) + k1 * coreEntity.Data[0] * (1 + k2 * coreEntity.Data[1]))
                     / ((1 + k1 * coreEntity.Data[0]) * (1 + k2 * coreEntity.Data[1]) * (1 + k3 * coreEntity.Data[0]) * (1 + k4 * coreEntity.Data[1]));

            this.FitnessInfo += x1.ToString() + '\t'
                             + x2.ToString() + '\t'
                             + x3.ToString() + '\t'
                             + x4.ToString() + '\t';

            for (int i = 0; i < this.Dimensionality; i++)
                this.FitnessInfo += coreEntity.Data[i].ToString() + '\t';

            // f is logged both before and after the penalty is added, so the record shows the raw
            // and the penalized value.
            this.FitnessInfo += f.ToString() + '\t';

            f = f + restrict;
            this.FitnessInfo += f.ToString() + '\t' + str;
            return f;
        }
         
        private double VerifyRestrictions(CoreEntity c, ref string str)
        {
            // Each x is built from earlier ones: x2 and x3 from x1, and x4 from x1 to x3, so these
            // four lines must stay in this order. Example: Data[0] = 1e-5 gives x1 just under 1
            // and x3 near 1e-6, below its 0.0001 minimum.
            x1 = 1 / (1 + k1 * c.Data[0]);
            x2 = x1 / (1 + k2 * c.Data[1]);
            x3 = (1 - x1) / (1 + k3 * c.Data[0]);
            x4 = (x3 - x2 + x1) / (1 + k4 * c.Data[1]);

            double restrict = 0;
            restrict += this.LimitAccepted(x1, 0.399, 1, 1, ref str);
            restrict += this.LimitAccepted(x2, 0.0001, 0.9998, 2, ref str);
            restrict += this.LimitAccepted(x3, 0.0001, 1, 3, ref str);
            restrict += this.LimitAccepted(x4, 0.0001, 1, 4, ref str);

            // Example: Data = [9, 4] gives 3 + 2 = 5 > 4.00001, so restrict gains -100 * 5 = -500.
            if (Math.Sqrt(c.Data[0]) + Math.Sqrt(c.Data[1]) > 4.00001)
            {
                restrict += -100 * (Math.Pow(c.Data[0], 0.5) + Math.Pow(c.Data[1], 0.5));
                str += "Ineq";
            }

            return restrict;
        }

        private double LimitAccepted(double variable, double min, double max, double nrVar, ref string str)
        {
            if (min > variable || max < variable)
            {
                // nrVar only serves as a label in the message, so whole numbers 1 to 4 print
                // without decimals.
                str += "x" + nrVar.ToString() + "=" + variable.ToString() + "\t";
                // A value below min or above max contributes -100 * variable, which is negative
                // for positive inputs, so a violation lowers the result.
                return -100 * variable;
            }

            return 0;
        }

        private double[,] FunctionValues()
        {
            // Cells are indexed by (int)(value * 100) with a 0.01 step over [0, 16), giving up to
            // 1600 positions per axis. A cell is 0 where the penalty sum is negative and -x4
            // otherwise. Each value of i is written to the file as one tab-separated line.
            double[,] matrix = new double[1600, 1600];
            double[] dat = new double[2];
            Chromosome c = new Chromosome(dat);
            System.IO.StreamWriter sw = new System.IO.StreamWriter("D:\\file.txt");
            for (double i = 0; i < 16; i = i + .01)
            {
                for (double j = 0; j < 16; j = j + .01)
                {
                    c.Data[0] = i;
                    c.Data[1] = j;
                    string s = string.Empty;
                    if (VerifyRestrictions(c, ref s) < 0) 
                        matrix[(int)(i * 100), (int)(j * 100)] = 0;
                    else matrix[(int)(i * 100), (int)(j * 100)] = -x4;

                    sw.Write(matrix[(int)(i * 100), (int)(j * 100)].ToString() + '\t');
                }
                sw.Write("\r\n");
            }
            sw.Close();
            return matrix;
        }
    }
}
