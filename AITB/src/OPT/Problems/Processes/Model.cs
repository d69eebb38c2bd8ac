/*
 * Maps three bounded inputs into [0.001, 0.999] and feeds them through a fixed network with one
 * hidden layer of seven units, each with a different activation. It returns the reciprocal of the
 * rescaled output, so minimising fitness pushes the network output up. The second and third inputs
 * are rounded before scaling, so within their 0 to 1 bounds the network only ever sees them as
 * 0.001 or 0.999.
 */
using AITB.Core;
using AITB.Helpers;
using System;
using System.Text;

namespace OPT.Problems.Processes
{
    //x1: Temperature range between: (0, 35)
    //x2: y1/x10 range between: (0, 1)
    //x3: y2/x10 range between: (0, 1)
    internal class Model : Problem
    {
        //Constructor is in problem format, so if one wants to solve up to 3 project, just to the if statement in main for another project
        public Model(MyEnums.Optimizers alg) : base()
        {
            this.Dimensionality = 3;
            this.TotalDimensionality = this.Dimensionality + DetermineAdditionalParameters(alg);
            Parameters = new AITBParameters();
            Parameters.EncodingInfo = new EncodingInformation(this.TotalDimensionality, EncodingType.RealValued);

            //                                0(K)     y1/xo     y2/xo
            double[] lowerBounds = new double[3] { 0, 0, 0 };              //original values
            double[] upperBounds = new double[3] { 35, 1, 1 };             //original values
            // Copies the three ranges into the encoding; extra optimizer parameters get their
            // limits afterwards.
            for (int i = 0; i < Dimensionality; i++)
            {
                this.Parameters.EncodingInfo.MinValues[i] = lowerBounds[i];
                this.Parameters.EncodingInfo.MaxValues[i] = upperBounds[i];
            }
            SetLimitsToAdditionalParameters(alg);
            this.Parameters.IsNeuralNetwork = false;
        }

        public override double FitnessFunction(CoreEntity c)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;
            // Min-max scaling into [0.001, 0.999]: a temperature of 17.5 becomes 0.001 + 17.5 *
            // 0.998 / 35 = 0.5.
            double x1 = 0.001 + (((c.Data[0] - 0) * 0.998) / (35 - 0));                   // for x1 the original:  0.001 + ([W] - [0({K}) ]) * 0.998 / ([35({K}) ] - [0({K}) ])
            double x2 = 0.001 + ((Math.Round(c.Data[1], 0) - 0) * 0.998) / (1 - 0);
            double x3 = 0.001 + ((Math.Round(c.Data[2], 0) - 0) * 0.998) / (1 - 0);

            // Hidden units use, in order, a rectifier, bent identity, an exponential unit, a
            // rectifier, tanh written as 2/(1+e^-2z)-1, absolute value and the logistic sigmoid.
            double hiddenLayer1 = Math.Max(0, (-0.957874563958245 * x1 + 0.691599787669831 * x2 + 0.518840990427546 * x3 + -0.393247707013902));
            double hiddenLayer2 = (Math.Sqrt(Math.Pow(0.880010932891452 * x1 + -0.24008722270303 * x2 + -0.136490968504373 * x3 + 0.153745868937479, 2) + 1) - 1) / 2 + 0.880010932891452 * x1 + -0.24008722270303 * x2 + -0.136490968504373 * x3 + 0.153745868937479;
            double hiddenLayer3 = (Math.Exp(0.743344184963114 * (-0.726733104913272 * x1 + -0.106423079337348 * x2 + -0.42437786020433 * x3 + -0.167027779051227)) - 1) / 0.743344184963114 + 0.743344184963114;
            double hiddenLayer4 = Math.Max(0, (-0.0661876064329061 * x1 + -0.574225754316385 * x2 + -0.217773008721337 * x3 + 0.672051927919784));
            double hiddenLayer5 = 2 / (1 + Math.Exp(-2.0 * (-0.00788786206861526 * x1 + -0.430220229430248 * x2 + 0.671985839956993 * x3 + 0.00599270776067229))) - 1;
            double hiddenLayer6 = Math.Abs(-0.923654434052291 * x1 + 0.259451761895012 * x2 + 0.212936096779567 * x3 + -0.0853937273477763);
            double hiddenLayer7 = 1 / (1 + Math.Exp(-(-0.83169180898953 * x1 + -0.439003040705034 * x2 + 0.221825629548235 * x3 + 0.26204760015885)));

            // Weighted sum plus bias; the absolute value keeps the output non-negative.
            double outUnormalized = Math.Abs(hiddenLayer1 * 0.925458620474711 + hiddenLayer2 * -0.611096685793087 + hiddenLayer3 * 0.0979494705604952 + hiddenLayer4 * -0.0114381299920824 + hiddenLayer5 * -0.00552713408644828 + hiddenLayer6 * 0.907577870183149 + hiddenLayer7 * 0.552275056541536 + -0.301855274312587);

            //                                                                                                        [0.97 - 1] instead of [0-1] a
            double outNormalizedForMaximisation  = ((outUnormalized + 1E-20 - (0.001)) * (0.97)) / 0.998 + 0.03;          // (outUnormalized-0.001)/(0.998)  -> normalized between [0 and 1]

            // The line above rescales as (out - 0.001) * 0.97 / 0.998 + 0.03. An output of 0.999
            // gives 1.0 and fitness 1, while 0 gives about 0.029 and fitness about 34.4. Because
            // out is never negative, the divisor stays positive.
            double conversion = 1 / outNormalizedForMaximisation;                  //turn max into min

            FitnessInfo = "";
            for (int i = 0; i < Dimensionality; i++)
            {
                FitnessInfo += c.Data[i] + "\t";
            }
            // Logs the rescaled output as res and its reciprocal as fitness.
            FitnessInfo += "\t res=" + outNormalizedForMaximisation + "\t fitness=" + conversion;

            return conversion;
        }



        /// <summary>
        /// No file output for this problem.
        /// </summary>
        public override void SaveToFile()
        {
        }
    }
}
