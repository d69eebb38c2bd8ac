using AITB.Core;
using AITB.Problems;
using System.Text;

namespace OPT.Problems.Benchmark_Problems.ChemEng
{
    //Literature values range:
    //(0.4 – 1, 15 – 60), = TIME AND TEMPRATURE
    //range [2.85, 27.15] used in CARMC23

    //b1 = 33 - 16.3 * Tx1 + .6Tx2  - 1.299Tx3 + 4.3Tx1 ^2 - .00292Tx2 ^        2+.0424 * Tx3 ^ 2 - 0(Tx1) * (Tx2) + .059(Tx1) * (Tx3) - .01468(Tx2) * (Tx3)
    //B1 is: (33.0 - 40.1667 X + 1.92083 Y - 1.2446 Z + 4.775 XX - 0.10733 YY + 0.04247 ZZ + 0 X Y + 0.0655 X Z - 0.0147 Y Z 
    // (line 22, Guide to CARMC)
    //Expression correct as from this COG project paper
    internal class BL : BenchmarkProblem
    {
        /// <summary>
        /// Three variables: time, temperature and a third input, with the literature ranges set
        /// below.
        /// </summary>
        public BL(MyEnums.Optimizers optimizer) : base(3, optimizer)
        {
            this.Parameters.EncodingInfo.MinValues[0] = 0.4;
            this.Parameters.EncodingInfo.MaxValues[0] = 1;

            this.Parameters.EncodingInfo.MinValues[1] = 15;
            this.Parameters.EncodingInfo.MaxValues[1] = 60;

            this.Parameters.EncodingInfo.MinValues[2] = 2.85;
            this.Parameters.EncodingInfo.MaxValues[2] = 27.15;
        }


        /// <summary>
        /// Quadratic response surface; the cross term in x1 and x2 has coefficient zero.
        /// </summary>
        public override double FitnessFunction(CoreEntity coreEntity)
        {
            FitnessInfo = "";
            double fitness = 0;

            double b1 = 33 - 16.3 * coreEntity.Data[0] + 0.6 * coreEntity.Data[1] - 1.299 * coreEntity.Data[2] + 4.3 * coreEntity.Data[0] * coreEntity.Data[0] - 0.00292 * coreEntity.Data[1] * coreEntity.Data[1] + 0.0424 * coreEntity.Data[2] * coreEntity.Data[2] - 0 * coreEntity.Data[0] * coreEntity.Data[1] + 0.059 * coreEntity.Data[0] * coreEntity.Data[2] - 0.01468 * coreEntity.Data[1] * coreEntity.Data[2];

            // Values above 100 are shifted down by 100, so 105 becomes 5; this breaks monotonicity
            // at 100.
            if (b1 > 100)
                fitness = b1 - 100;
            else
                fitness = b1;

            // Logs inputs, the raw b1 and the returned fitness.
            for (int i = 0; i < this.Dimensionality; i++)
                FitnessInfo += coreEntity.Data[i] + "\t";

            FitnessInfo += "\t" + b1.ToString();
            FitnessInfo += "\t" + fitness.ToString();
            return fitness;
        }

        public override void SaveToFile()
        {
        }
    }
}
