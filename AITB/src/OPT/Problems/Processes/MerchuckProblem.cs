using AITB.Core;
using AITB.Helpers;
using System;
using System.IO;
using System.Text;

namespace OPT.Problems.Processes
{
    //x1 = Unknown parameter, interval 0.1 - 0.9
    //x2 = Unknown parameter, interval 1.5 - 6.5
    public class MerchuckProblem : Problem
    {
        /// <summary>
        /// Rows of measured points; columns 0 and 2 to 5 are read by the fitness function.
        /// </summary>
        readonly double[,] data;

        //Constructor is in problem format, so if one wants to solve up to 3 project, just to the if statement in main for another project
        public MerchuckProblem(MyEnums.Optimizers alg, String filePath) : base()
        {
            this.Dimensionality = 2;
            this.TotalDimensionality = this.Dimensionality + DetermineAdditionalParameters(alg);
            Parameters = new AITBParameters();
            Parameters.EncodingInfo = new EncodingInformation(this.TotalDimensionality, EncodingType.RealValued);
            this.Parameters.EncodingInfo.MinValues[0] = 0.1;
            this.Parameters.EncodingInfo.MaxValues[0] = 0.9;
            this.Parameters.EncodingInfo.MinValues[1] = 1.5;
            this.Parameters.EncodingInfo.MaxValues[1] = 6.5;
            SetLimitsToAdditionalParameters(alg);
            this.Parameters.IsNeuralNetwork = false;

            //Read the function first
            StreamReader reader = new StreamReader(filePath);
            // The first line must hold the input and output counts; a missing or non-numeric line
            // throws here.
            string line = reader.ReadLine();
            string[] parts = line.SplitAndRemoveEmptyStrings();

            //Compulsory number of inputs and outpus are given at the end of the file
            int noInputsLocalFile = Convert.ToInt32(parts[0]);
            int noOutputsLocalFile = Convert.ToInt32(parts[1]);
            // The reader is never disposed, so the file handle stays open until finalization.
            data = IOFunctions.ReadMatrixFromReader(noInputsLocalFile, noOutputsLocalFile, reader);
        }

        //data both inputs and solution (actual concentration)
        //Parameter estimation for the development of a
        //yeast fed-batch process through intelligent sampling
        public override double FitnessFunction(CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;
            double MSE = 0, MAE = 0, TOTALERROR;
            // Model value is data[i,3] times exp(data[i,4] * t^p0 - data[i,5] * t^p1), with t from
            // column 0 and p0, p1 the two genes.
            for (int i = 0; i < data.GetLength(0); i++)
            {

                double rx = data[i, 3] * Math.Exp(data[i, 4] * Math.Pow(data[i, 0], (coreEntity.Data[0])) - data[i, 5] * Math.Pow(data[i, 0], (coreEntity.Data[1])));

                //In case this is possible
                double difference = 1000;
                // A point whose prediction is infinite or NaN adds a penalty of 1000 to both sums
                // instead of a real error.
                double differenceAbs = 1000;
                if (!(Double.IsInfinity(rx) || Double.IsNaN(rx)))
                {
                    difference = Math.Pow(data[i, 2] - rx, 2);
                    differenceAbs = Math.Abs(data[i, 2] - rx);
                }

                MSE += difference;
                MAE += differenceAbs;
            }

            // An empty data file gives 0/0 here, so MSE and MAE become NaN.
            MSE /= data.GetLength(0);
            MAE /= data.GetLength(0);

            // Math.Pow(1, -10) is 1, so this is 1000 / (MSE + MAE + 1); zero error gives 1000,
            // larger error lowers it.
            TOTALERROR = (1 / (MSE + MAE + Math.Pow(1, -10))) * 1000;

            FitnessInfo = coreEntity.Data[0] + "\t" + coreEntity.Data[1] + "\t MSE=" + MSE + "\tMAE=" + MAE + "\t fitness=" + TOTALERROR + "\tFES=" + FunctionEvaluationNumber;
            return TOTALERROR;
        }



        public override void SaveToFile()
        {
        }
    }
}
