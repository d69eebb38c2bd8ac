/*
 * Evaluates a five-variable constrained cost for an optimizer. The constructor fixes each
 * variable's search range. FitnessFunction derives L4, L5, L6, L9 and L10 from the candidate,
 * computes a linear cost f, and adds a fixed penalty for each broken condition. The penalized cost
 * is negated on return. A tab-separated record of inputs, derived values, cost and violation tags
 * is left in FitnessInfo for the latest call.
 */
using AITB.Core;
using static AITB.Core.MyEnums;
using Troschuetz.Random;

namespace AITB.Problems.ChemEng
{
    public class Pooling : BenchmarkProblem
    {
        public Pooling(Optimizers optimizer)
            : base(5, optimizer)
        {
            // Each index Data[0] to Data[4] gets its own bounds, but keeping Data inside them does
            // not keep the derived values inside theirs; that is checked separately in
            // FitnessFunction.
            this.Parameters.EncodingInfo.MinValues[0] = 0;
            this.Parameters.EncodingInfo.MaxValues[0] = 300;
            this.Parameters.EncodingInfo.MinValues[1] = 0;
            this.Parameters.EncodingInfo.MaxValues[1] = 300;
            this.Parameters.EncodingInfo.MinValues[2] = 0;
            this.Parameters.EncodingInfo.MaxValues[2] = 100;
            this.Parameters.EncodingInfo.MinValues[3] = 0;
            this.Parameters.EncodingInfo.MaxValues[3] = 100;
            this.Parameters.EncodingInfo.MinValues[4] = 0;
            this.Parameters.EncodingInfo.MaxValues[4] = 200;
        }

        public override double FitnessFunction(CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            this.FitnessInfo = string.Empty;
            // restrict adds 100 for each broken C1 or C2 condition and 200 for each derived value
            // out of range, so it is at most 2*100 + 5*200 = 1200.
            double restrict = 0;
            string str = "";
            double L4 = coreEntity.Data[0] + coreEntity.Data[1] - coreEntity.Data[2];
            double L5 = coreEntity.Data[2] + coreEntity.Data[3];
            double L6 = coreEntity.Data[3] + coreEntity.Data[4];
            double L9 = L4 + coreEntity.Data[4];
            // L10 divides by Data[2] + L4, which equals Data[0] + Data[1]; when both are zero this
            // is 0/0 and gives NaN, so the checks on L10 below are written to fail for NaN.
            double L10 = (3 * coreEntity.Data[0] + coreEntity.Data[1]) / (coreEntity.Data[2] + L4);

            // Example: Data = [100, 100, 50, 50, 50] gives L4 = 150, L5 = 100, L6 = 100, L9 = 200
            // and L10 = 400/200 = 2, so f = -900 - 3000 + 600 + 1600 + 1000 = -700; C1 holds (200
            // <= 250) but C2 fails (400 > 300), so restrict = 100 and the return is 600.
            double f = -9 * L5
                     - 15 * L9
                     + 6 * coreEntity.Data[0]
                     + 16 * coreEntity.Data[1]
                     + 10 * L6;

            if (!((L10 * coreEntity.Data[2] + 2 * coreEntity.Data[3]) <= 2.5 * L5))
            {
                str += "C1  ";
                restrict += 100;
            }

            if (!((L10 * L4 + 2 * coreEntity.Data[4]) <= 1.5 * L9))
            {
                str += "C2  ";
                restrict += 100;
            }

            // L4 can go negative within the Data bounds: Data[0] = Data[1] = 0 with Data[2] = 50
            // gives L4 = -50.
            if (L4 < 0 || L4 > 200)
            {
                restrict += 200;
                str += "Lx4  ";
            }

            if (L5 < 0 || L5 > 100)
            {
                restrict += 200;
                str += "Lx5";
            }

            if (L6 < 0 || L6 > 300)
            {
                restrict += 200;
                str += "Lx6";
            }

            if (L9 < 0 || L9 > 200)
            {
                restrict += 200;
                str += "Lx9";
            }

            if (!(L10 >= 1 && L10 <= 3))
            {
                restrict += 200;
                str += "Lx10";
            }

            // Inputs are logged first, then the derived values, then the unpenalized f and the
            // violation tags.
            for (int i = 0; i < this.TotalDimensionality; i++)
                this.FitnessInfo += coreEntity.Data[i].ToString() + '\t';

            this.FitnessInfo += L4.ToString() + '\t'
                             + L5.ToString() + '\t'
                             + L6.ToString() + '\t'
                             + L9.ToString() + '\t'
                             + L10.ToString() + '\t';
            
            this.FitnessInfo += f.ToString() + '\t' + str;

            // Returns the negated cost plus penalty, so a lower penalized cost gives a higher
            // fitness.
            return -(f + restrict);
        }
    }
}
