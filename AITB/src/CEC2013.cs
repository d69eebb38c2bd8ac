/*
 * Defines benchmark functions, one BenchmarkProblem subclass each, whose FitnessFunction turns an
 * entity's Data into a score where larger is better. Every single function follows the same path.
 * It shifts the first Dimensionality coordinates by OShift through CECGlobal.shiftfunc, rotates
 * with blocks of Mr when r_flag is 1, and applies its own scaling, oszfunc or asyfunc steps. It
 * then sums its formula, writes the raw coordinates and values into FitnessInfo, and returns 1/(f
 * + constant). The composition classes build fresh single-function instances on every call, each
 * fed its own slice of OShift and Mr. They turn each returned score back into a raw value, rescale
 * it, and hand all of them to CECGlobal.cf_cal for the final value.
 */
using System;
using AITB.Problems.Benchmark_Problems.CEC;

/// <summary>
/// Holds the function identifiers and the problem classes. Each problem shifts the input by OShift,
/// optionally rotates it by Mr, applies its formula, and returns 1/(f + constant).
/// </summary>
public class CEC2013Functions
{
    /// <summary>
    /// Numbers run from 1 to 28 in the benchmark's own order. The first 20 are single functions and
    /// 21 to 28 are compositions.
    /// </summary>
    public enum CEC2013
    {
        Spere = 1,
        Ellips = 2,
        BentCigar = 3,
        Discus = 4,
        DiffPower = 5,
        Rosenbrock = 6,
        SchafferF7 = 7,
        Ackley = 8,
        Weierstrass = 9,
        Griewank = 10,
        Rastring = 11,
        Rastring2 = 12,
        StepRastring = 13,
        Schwefel = 14,
        Schwefel2 = 15,
        Katsuura = 16,
        BiRastring = 17,
        BiRastring2 = 18,
        GriewankRosenbrock = 19,
        ExtendedSchafferF6 = 20,
        /// <summary>
        /// CF01 to CF08 carry the same names as the composition classes at the end of this file.
        /// </summary>
        CF01 = 21,
        CF02 = 22,
        CF03 = 23,
        CF04 = 24,
        CF05 = 25,
        CF06 = 26,
        CF07 = 27,
        CF08 = 28
    }

    #region CEC 2013 - 28

    #region Separable Fn
    /// <summary>
    /// Shifted, optionally rotated sum of squares. It is the only class in this file whose
    /// constructor checks the dimension count.
    /// </summary>
    public sealed class SphereFunction : AITB.Problems.BenchmarkProblem
    {
        /// <summary>
        /// Rotation switch copied from the constructor. FitnessFunction treats only the value 1 as
        /// on.
        /// </summary>
        private readonly int r_flag;
        /// <summary>
        /// OShift must hold at least Dimensionality values and Mr the matrix entries rotatefunc
        /// reads. Both are the caller's arrays, kept by reference rather than copied, so later
        /// changes to them show up here.
        /// </summary>
        private readonly double[] OShift, Mr;

        /// <summary>
        /// CF01, CF07 and CF08 build a SphereFunction inside every evaluation, so an unlisted size
        /// in those classes surfaces as an exception during evaluation, not during their own
        /// construction.
        /// </summary>
        public SphereFunction(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            // Only these sizes are accepted; any other dimension count throws before the bounds or
            // the shift and rotation data are stored.
            if (dimensions != 2 && dimensions != 5 && dimensions != 10 && dimensions != 20 &&
                dimensions != 30 && dimensions != 40 && dimensions != 50 && dimensions != 60 &&
                dimensions != 70 && dimensions != 80 && dimensions != 90 && dimensions != 100)
                throw new Exception("\nError: Test functions are only defined for D=2,5,10,20,30,40,50,60,70,80,90,100.\n");

            // Only the first `dimensions` entries are bounded to ±100. Any entries past that keep
            // the bounds the base class set.
            for (var i = 0; i < dimensions; i++)
            {
                // MinValues and MaxValues are indexed directly, so the base constructor must have
                // sized them to at least dimensions entries.
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            // The shift, rotation and flag are stored exactly as given; none of them is checked
            // for length here.
            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;
        }

        /// <summary>
        /// Returns 1/(Σx² + 1e-9) over the transformed coordinates. For a point one unit from the
        /// shift in each of 4 unrotated coordinates, f = 4 and the score is about 0.25.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            // The counter rises once per call on entry, before any computation.
            FunctionEvaluationNumber++;
            // Reset first so the string only describes this evaluation; every later step appends
            // to it.
            FitnessInfo = string.Empty;

            // shiftfunc returns the shifted point. The caller's Data is only read, and is logged
            // unshifted below.
            var data = CECGlobal.shiftfunc(coreEntity.Data, Dimensionality, OShift);

            double[] x = null;

            // Only r_flag == 1 rotates. Any other value, including 0, leaves the shifted point
            // unrotated.
            if (r_flag == 1)
            {
                // The rotated array replaces the shifted one; data is not read again after this
                // point.
                x = CECGlobal.rotatefunc(data, Dimensionality, Mr);
            }
            else
            {
                // Without rotation the shifted values are copied into their own array, so x and
                // data stay separate.
                x = new double[Dimensionality];
                for (var i = 0; i < Dimensionality; i++)
                    x[i] = data[i];
            }

            // calculate function value
            var f = 0.0;
            // Each squared coordinate adds to f in the same pass that logs its raw value, so the
            // two loops stay aligned index for index.
            for (var j = 0; j < Dimensionality; j++)
            {
                f += x[j] * x[j];
                // FitnessInfo records the raw, unshifted coordinates, tab separated, followed by
                // the raw value and the returned score.
                FitnessInfo += coreEntity.Data[j] + "\t";
            }

            // Coordinates past Dimensionality up to TotalDimensionality are logged only. They do
            // not enter the function value.
            for (var i = Dimensionality; i < TotalDimensionality; i++)
            {
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            // The score is inverted so larger is better. f = 0 gives 1e9, and f = 1 gives just
            // under 1. The small constant keeps f = 0 from dividing by zero.
            var fx = 1 / (f + 0.000000001);
            // The log ends with the raw value f and then the score, tab separated after the
            // coordinates.
            FitnessInfo += f + "\t" + fx;
            return fx;
        }
    }

    /// <summary>
    /// Ellipsoid: oszfunc output squared and weighted from 1 on the first coordinate to 10^6 on the
    /// last, after shift and optional rotation.
    /// </summary>
    public sealed class EllipsFunction : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;

        /// <summary>
        /// Unlike SphereFunction, this constructor accepts any dimension count and only bounds the
        /// first dimensions entries to ±100.
        /// </summary>
        public EllipsFunction(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;
        }

        /// <summary>
        /// The steps run as shift, optional rotation, oszfunc, weighted sum, inversion. With D = 2
        /// the exponent 6·j/(D−1) gives the weights 10^0 = 1 and 10^6.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            double[] x = null;

            // data1 holds the shifted point; x takes either its rotation or a fresh copy, so data1
            // itself is never modified.
            var data1 = CECGlobal.shiftfunc(coreEntity.Data, Dimensionality, OShift);

            if (r_flag == 1)
            {
                x = CECGlobal.rotatefunc(data1, Dimensionality, Mr);
            }
            else
            {
                x = new double[Dimensionality];
                for (var i = 0; i < Dimensionality; i++)
                {
                    x[i] = data1[i];
                }
            }

            // oszfunc is applied after rotation and before weighting, so the weights act on the
            // transformed values.
            var data = CECGlobal.oszfunc(x, Dimensionality);

            // calculate function value
            var f = 0.0;
            // Logging happens in the same loop as the sum, so only the first Dimensionality raw
            // coordinates are written here; the loop after it adds the rest.
            for (var j = 0; j < Dimensionality; j++)
            {
                // The weight grows from 10^0 on the first coordinate to 10^6 on the last. For D =
                // 10 the coordinate j = 3 is weighted by 10^2 = 100.
                f += Math.Pow(10.0, 6.0 * j / (Dimensionality - 1)) * data[j] * data[j];
                FitnessInfo += coreEntity.Data[j] + "\t";
            }

            for (var i = Dimensionality; i < TotalDimensionality; i++)
            {
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            // The same inversion as the other functions, with the shared constant from
            // GeneralSettings keeping f = 0 finite.
            var fx = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);
            // Like the other classes, the log ends with the raw value and the returned score.
            FitnessInfo += f + "\t" + fx;
            return fx;
        }
    }

    /// <summary>
    /// Bent cigar: the first coordinate squared plus 10^6 times the squares of the rest, after
    /// shift, rotation, asyfunc and a second rotation.
    /// </summary>
    public sealed class BentCigarFunction : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;

        /// <summary>
        /// Same bounds and storage as the other single functions; no dimension check is made.
        /// </summary>
        public BentCigarFunction(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;
        }

        /// <summary>
        /// For a transformed point (1, 1) the sum is 1 + 10^6 · 1 = 1000001, so the score is close
        /// to 1e-6.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            double[] x = null;
            // The shifted array is reused as the target of asyfunc below, after x has taken its
            // rotated or copied values.
            var data = CECGlobal.shiftfunc(coreEntity.Data, Dimensionality, OShift);

            if (r_flag == 1)
            {
                x = CECGlobal.rotatefunc(data, Dimensionality, Mr);
            }
            else
            {
                x = new double[Dimensionality];
                for (var i = 0; i < Dimensionality; i++)
                    x[i] = data[i];
            }

            // The asymmetric transform is applied between the two rotations; 0.5 is its strength.
            data = CECGlobal.asyfunc(x, Dimensionality, 0.5);

            // When rotation is on, the second pass uses the second D×D block of Mr, entries
            // D²..2D²−1. Mr must therefore hold at least 2·D² values.
            if (r_flag == 1)
            {
                // A fresh D² array holds the second block so rotatefunc gets a matrix of the usual
                // size; Mr itself is left untouched.
                var Mr1 = new double[Dimensionality * Dimensionality];
                for (var i = 0; i < Dimensionality * Dimensionality; i++)
                    Mr1[i] = Mr[Dimensionality * Dimensionality + i];
                x = CECGlobal.rotatefunc(data, Dimensionality, Mr1);
            }
            else
            {
                // Without rotation the asyfunc result is used directly; nothing writes to it
                // afterwards, so no copy is needed.
                x = data;
            }

            // calculate function value
            var f = x[0] * x[0];
            // This assigns rather than appends, restarting the log with the first raw coordinate;
            // after the reset above that is the same as appending.
            FitnessInfo = coreEntity.Data[0] + "\t";
            for (var j = 1; j < Dimensionality; j++)
            {
                // Every coordinate after the first is weighted by 10^6, which makes one narrow
                // ridge along the first axis.
                f += Math.Pow(10.0, 6.0) * x[j] * x[j];
                FitnessInfo += coreEntity.Data[j] + "\t";
            }

            for (var i = Dimensionality; i < TotalDimensionality; i++)
            {
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            var fx = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);
            FitnessInfo += f + "\t" + fx;
            return fx;
        }
    }

    /// <summary>
    /// Discus: the first oszfunc coordinate is weighted by 10^6 and the rest by 1, after shift and
    /// optional rotation.
    /// </summary>
    public sealed class DiscusFunction : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;

        public DiscusFunction(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;
        }

        /// <summary>
        /// For a transformed point (0.01, 1, 1), f = 10^6 · 10^−4 + 1 + 1 = 102.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            double[] x = null;
            var data = CECGlobal.shiftfunc(coreEntity.Data, Dimensionality, OShift);

            if (r_flag == 1)
            {
                x = CECGlobal.rotatefunc(data, Dimensionality, Mr);
            }
            else
            {
                x = new double[Dimensionality];
                for (var i = 0; i < Dimensionality; i++)
                    x[i] = data[i];
            }

            // There is a single rotation here; oszfunc works straight on the rotated or copied
            // point.
            data = CECGlobal.oszfunc(x, Dimensionality);

            // calculate function value
            var f = Math.Pow(10.0, 6.0) * Math.Pow(data[0], 2.0);
            // As in BentCigar, this restarts the log with the first raw coordinate before the loop
            // appends the others.
            FitnessInfo = coreEntity.Data[0] + "\t";
            for (var j = 1; j < Dimensionality; j++)
            {
                f += data[j] * data[j];
                FitnessInfo += coreEntity.Data[j] + "\t";
            }

            for (var i = Dimensionality; i < TotalDimensionality; i++)
            {
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            var fx = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);
            FitnessInfo += f + "\t" + fx;
            return fx;
        }
    }

    /// <summary>
    /// Sum of absolute coordinates raised to powers that step up with the coordinate index, after
    /// shift and optional rotation.
    /// </summary>
    public sealed class DiffPowerFunction : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;

        public DiffPowerFunction(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;
        }

        /// <summary>
        /// Only a shift and optional rotation come before the sum; no oszfunc or asyfunc step is
        /// applied.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            double[] x = null;
            var data = CECGlobal.shiftfunc(coreEntity.Data, Dimensionality, OShift);

            if (r_flag == 1)
            {
                // Only the first block of Mr is used; this class never reads a second block.
                x = CECGlobal.rotatefunc(data, Dimensionality, Mr);
            }
            else
            {
                x = new double[Dimensionality];
                for (var i = 0; i < Dimensionality; i++)
                    x[i] = data[i];
            }

            // calculate function value
            var f = 0.0;
            for (var j = 0; j < Dimensionality; j++)
            {
                // The exponent is meant to run from 2 on the first coordinate to 6 on the last.
                f += Math.Pow(Math.Abs(x[j]), 2 + 4 * j / (Dimensionality - 1));
                FitnessInfo += coreEntity.Data[j] + "\t";
            }

            for (var i = Dimensionality; i < TotalDimensionality; i++)
            {
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            var fx = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);
            FitnessInfo += f + "\t" + fx;
            return fx;
        }
    }

    /// <summary>
    /// Rosenbrock chain over adjacent coordinate pairs, scaled to ±2.048 and moved so its minimum
    /// lands on the shift point.
    /// </summary>
    public sealed class RosenbrockFunction : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;

        public RosenbrockFunction(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;
        }

        /// <summary>
        /// At the shift point every x is 0 before the +1 step and 1 after it, so each pair gives
        /// 100·(1 − 1)² + (1 − 1)² = 0 and f = 0.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            double[] x = null;

            // Scaling is applied before rotation, so the rotation sees the ±2.048 range.
            var data = CECGlobal.shiftfunc(coreEntity.Data, Dimensionality, OShift);

            // 2.048/100 maps the ±100 box to ±2.048, the usual Rosenbrock range.
            for (var i = 0; i < Dimensionality; i++)
                data[i] = data[i] * 2.048 / 100.0;

            if (r_flag == 1)
            {
                x = CECGlobal.rotatefunc(data, Dimensionality, Mr);
            }
            else
            {
                x = new double[Dimensionality];
                for (var i = 0; i < Dimensionality; i++)
                    x[i] = data[i];
            }

            // Adding 1 puts the Rosenbrock minimum at (1,…,1) onto the shifted origin.
            for (var i = 0; i < Dimensionality; i++)
                x[i] = x[i] + 1;

            var f = 0.0;
            // The sum runs over adjacent pairs, so there are D−1 terms. The logging loop below
            // therefore starts at D−1 so the last coordinate is still recorded.
            for (var j = 0; j < Dimensionality - 1; j++)
            {
                // For the pair x = (0, 0) after the +1 step, tmp1 = 0 and tmp2 = −1, so this pair
                // adds 1.
                var tmp1 = x[j] * x[j] - x[j + 1];
                var tmp2 = x[j] - 1.0;
                // The squared gap between a coordinate's square and its neighbour is weighted by
                // 100, so it dominates away from the curved valley.
                f += 100.0 * tmp1 * tmp1 + tmp2 * tmp2;
                FitnessInfo += coreEntity.Data[j] + "\t";
            }

            // This starts at D−1 because the pair loop above logged only the first D−1
            // coordinates.
            for (var i = Dimensionality - 1; i < TotalDimensionality; i++)
            {
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            var fx = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);
            FitnessInfo += f + "\t" + fx;
            return fx;
        }
    }

    /// <summary>
    /// Schaffer F7 over the radii of adjacent coordinate pairs, after shift, rotation, asyfunc,
    /// per-index scaling and a second rotation.
    /// </summary>
    public sealed class SchafferF7Function : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;

        public SchafferF7Function(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;
        }

        /// <summary>
        /// The result is a sum over D−1 pairs; a point at the transformed origin has every radius 0
        /// and so f = 0.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            double[] x = null;

            var data = CECGlobal.shiftfunc(coreEntity.Data, Dimensionality, OShift);

            if (r_flag == 1)
            {
                x = CECGlobal.rotatefunc(data, Dimensionality, Mr);
            }
            else
            {
                x = new double[Dimensionality];
                for (var i = 0; i < Dimensionality; i++)
                    x[i] = data[i];
            }

            // asyfunc with strength 0.5 runs before the per-index scaling, so the scaling acts on
            // its output.
            data = CECGlobal.asyfunc(x, Dimensionality, 0.5);

            // The asymmetric output is scaled by 10^(i/(D−1)/2), from 1 on the first coordinate to
            // about 3.16 on the last.
            for (var i = 0; i < Dimensionality; i++)
                x[i] = data[i] * Math.Pow(10.0, 1.0 * i / (Dimensionality - 1) / 2.0);

            if (r_flag == 1)
            {
                // The second rotation takes the second D² block of Mr, so Mr must hold at least
                // 2·D² values when r_flag is 1.
                var Mr1 = new double[Dimensionality * Dimensionality];
                for (var i = 0; i < Dimensionality * Dimensionality; i++)
                    Mr1[i] = Mr[Dimensionality * Dimensionality + i];
                data = CECGlobal.rotatefunc(x, Dimensionality, Mr1);
            }
            else
            {
                // Here data and x become one array. The radius loop still works, because x[i] is
                // written only after data[i] and data[i+1] are read, and data[i+1] is not
                // overwritten until the next step.
                data = x;
            }

            // This builds the radius of each adjacent pair, sqrt(a² + b²). It is never negative,
            // so the fractional powers below stay real.
            for (var i = 0; i < Dimensionality - 1; i++)
                x[i] = Math.Pow(data[i] * data[i] + data[i + 1] * data[i + 1], 0.5);

            var f = 0.0;
            for (var j = 0; j < Dimensionality - 1; j++)
            {
                // For radius r = 1, 50·r^0.2 = 50 and sin 50 ≈ −0.262, so sin² ≈ 0.069 and the
                // pair adds about 1.069.
                var tmp = Math.Sin(50.0 * Math.Pow(x[j], 0.2));
                // Each pair adds sqrt(r)·(1 + sin²(50·r^0.2)), which is zero only at r = 0.
                f += Math.Pow(x[j], 0.5) + Math.Pow(x[j], 0.5) * tmp * tmp;
                FitnessInfo += coreEntity.Data[j] + "\t";
            }

            for (var i = Dimensionality - 1; i < TotalDimensionality; i++)
            {
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            // The inverted score uses the sum over pairs; the last coordinate only enters through
            // the final pair.
            var fx = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);
            FitnessInfo += f + "\t" + fx;
            return fx;
        }
    }

    /// <summary>
    /// Ackley after shift, rotation, asyfunc, per-index scaling and a second rotation.
    /// </summary>
    public sealed class AckleyFunction : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;

        public AckleyFunction(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;
        }

        /// <summary>
        /// At the transformed origin f1 = 0 and f2 = D, so f3 = e − 20·e^0 − e^1 + 20 = 0.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            double[] x = null;

            var data = CECGlobal.shiftfunc(coreEntity.Data, Dimensionality, OShift);

            if (r_flag == 1)
            {
                x = CECGlobal.rotatefunc(data, Dimensionality, Mr);
            }
            else
            {
                x = new double[Dimensionality];
                for (var i = 0; i < Dimensionality; i++)
                    x[i] = data[i];
            }

            // asyfunc output goes into data, then the scaling writes back into x before the second
            // rotation.
            data = CECGlobal.asyfunc(x, Dimensionality, 0.5);

            for (var i = 0; i < Dimensionality; i++)
                x[i] = data[i] * Math.Pow(10.0, 1.0 * i / (Dimensionality - 1) / 2.0);

            if (r_flag == 1)
            {
                var Mr1 = new double[Dimensionality * Dimensionality];
                for (var i = 0; i < Dimensionality * Dimensionality; i++)
                    Mr1[i] = Mr[Dimensionality * Dimensionality + i];
                // Without rotation, data receives x's values element by element rather than taking
                // the array itself.
                data = CECGlobal.rotatefunc(x, Dimensionality, Mr1);
            }
            else
                for (var i = 0; i < Dimensionality; i++)
                    data[i] = x[i];

            // calculate f_value
            var f1 = 0.0;
            var f2 = 0.0;

            for (var j = 0; j < Dimensionality; j++)
            {
                // f1 gathers squares for the exponential of the root mean square; f2 gathers
                // cosines for the exponential of their mean.
                f1 += data[j] * data[j];
                f2 += Math.Cos(2.0 * Math.PI * data[j]);
                FitnessInfo += coreEntity.Data[j] + "\t";
            }

            for (var i = Dimensionality; i < TotalDimensionality; i++)
            {
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            // calculate fitness
            var f3 = Math.E - 20 * Math.Exp(-0.2 * Math.Sqrt(f1 / Dimensionality)) -
                     Math.Exp(f2 / Dimensionality) + 20;
            // The score inverts f3, the combined value, not f1 or f2.
            var fx = 1 / (f3 + AITB.Settings.GeneralSettings.NormConstant);
            FitnessInfo += f3 + "\t" + fx;
            return fx;
        }
    }

    /// <summary>
    /// Weierstrass series cut at 20 terms per coordinate, after shift, scaling to ±0.5, rotation,
    /// asyfunc, per-index scaling and a second rotation.
    /// </summary>
    public sealed class WeierstrassFunction : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        /// <summary>
        /// The field order differs from the other classes but the roles are the same: Mr for
        /// rotation, OShift for the shift.
        /// </summary>
        private readonly double[] Mr, OShift;

        public WeierstrassFunction(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;
        }

        /// <summary>
        /// The result is the series sum minus its value at the transformed origin, so the origin
        /// scores 0.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            double[] x = null;

            var data1 = CECGlobal.shiftfunc(coreEntity.Data, Dimensionality, OShift);

            // 0.5/100 maps the ±100 box to ±0.5.
            for (var i = 0; i < Dimensionality; i++)
                data1[i] = data1[i] * 0.5 / 100.0;

            if (r_flag == 1)
            {
                x = CECGlobal.rotatefunc(data1, Dimensionality, Mr);
            }
            else
            {
                x = new double[Dimensionality];
                for (var i = 0; i < Dimensionality; i++)
                    x[i] = data1[i];
            }

            // asyfunc strength 0.5 matches the Schaffer and Ackley classes.
            data1 = CECGlobal.asyfunc(x, Dimensionality, 0.5);

            for (var i = 0; i < Dimensionality; i++)
                x[i] = data1[i] * Math.Pow(10.0, 1.0 * i / (Dimensionality - 1) / 2.0);

            if (r_flag == 1)
            {
                var Mr1 = new double[Dimensionality * Dimensionality];
                for (var i = 0; i < Dimensionality * Dimensionality; i++)
                    Mr1[i] = Mr[Dimensionality * Dimensionality + i];
                data1 = CECGlobal.rotatefunc(x, Dimensionality, Mr1);
            }
            else
                for (var i = 0; i < Dimensionality; i++)
                    data1[i] = x[i];

            var f1 = 0.0;
            var f2 = 0.0;

            for (var j = 0; j < Dimensionality; j++)
            {
                // f0 is reset per coordinate so each coordinate's series is added to f1 once.
                var f0 = 0.0;
                // The series is cut at 20 terms, with amplitude 0.5^k and frequency 3^k.
                for (var k = 0; k < 20; k++)
                {
                    // Each term is 0.5^k·cos(2π·3^k·(y + 0.5)) at y = data1[j]; the amplitude
                    // halves while the frequency triples.
                    f0 += Math.Pow(0.5, k) * Math.Cos(2.0 * Math.PI * Math.Pow(3.0, k) * (data1[j] + 0.5));
                    // At y = 0 the argument is π·3^k, an odd multiple of π, so each term is −0.5^k
                    // and one coordinate's constant is about −2. For D = 10, f2 ≈ −20, matching f1
                    // at the origin.
                    f2 += Math.Pow(0.5, k) * Math.Cos(2.0 * Math.PI * Math.Pow(3.0, k) * 0.5);
                }

                f1 += f0;
                FitnessInfo += coreEntity.Data[j] + "\t";
            }

            for (var i = Dimensionality; i < TotalDimensionality; i++)
            {
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            // f2 already holds the constant term once for every coordinate.
            f1 -= f2;

            // The score inverts f1 after the constant has been removed.
            var fx = 1 / (f1 + AITB.Settings.GeneralSettings.NormConstant);
            FitnessInfo += f1 + "\t" + fx;
            return fx;
        }
    }

    /// <summary>
    /// Griewank with range ±600 and a per-index stretch up to 10: sum of squares over 4000 minus a
    /// product of cosines.
    /// </summary>
    public sealed class GriewankFunction : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;

        public GriewankFunction(int dimensions, double[] Os, double[] Mrr, int rr_flag,
            AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;
        }

        /// <summary>
        /// At x = 0 the sum is 0 and every cosine is 1, so f = 1 + 0 − 1 = 0.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            double[] x = null;

            var data = CECGlobal.shiftfunc(coreEntity.Data, Dimensionality, OShift);

            // 600/100 maps the ±100 box to ±600, the usual Griewank range.
            for (var i = 0; i < Dimensionality; i++)
                data[i] = data[i] * 600 / 100.0;
            if (r_flag == 1)
            {
                x = CECGlobal.rotatefunc(data, Dimensionality, Mr);
            }
            else
            {
                x = new double[Dimensionality];
                for (var i = 0; i < Dimensionality; i++)
                    x[i] = data[i];
            }


            // calculate function values
            var f1 = 0.00;
            // f2 starts at 1 because it is built as a product.
            var f2 = 1.00;

            for (var j = 0; j < Dimensionality; j++)
            {
                // Each coordinate is stretched by 100^(j/(D−1)/2), from 1 up to 10 on the last
                // coordinate, before both the sum and the product use it.
                x[j] = x[j] * Math.Pow(100.0, 1.0 * j / (Dimensionality - 1) / 2.0);
                // The stretched x[j] is written back, so the sum and the cosine product see the
                // same value.
                f1 += x[j] * x[j];
                // The divisor is sqrt(j+1) because j starts at 0.
                f2 *= Math.Cos(x[j] / Math.Sqrt(1.0 + j));
                FitnessInfo += coreEntity.Data[j] + "\t";
            }

            for (var i = Dimensionality; i < TotalDimensionality; i++)
            {
                FitnessInfo += coreEntity.Data[i] + "\t";
            }


            // calculate fitness
            var f = 1 + f1 / 4000.0 - f2;
            // Unlike most classes here, no asyfunc or oszfunc step appears; only scaling, rotation
            // and stretch shape the input.
            var fx = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);
            FitnessInfo += f + "\t" + fx;
            return fx;
        }
    }

    /// <summary>
    /// Rastrigin after shift, scaling to ±5.12, rotation, oszfunc, asyfunc 0.2, a second rotation,
    /// per-index scaling and a third rotation.
    /// </summary>
    public sealed class RastringFunction : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;

        public RastringFunction(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;
        }

        /// <summary>
        /// For a transformed coordinate 1 the term is 1 − 10·cos 2π + 10 = 1; for 0.5 it is 0.25 +
        /// 10 + 10 = 20.25.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            double[] x = null;

            var data = CECGlobal.shiftfunc(coreEntity.Data, Dimensionality, OShift);

            // 5.12/100 maps the ±100 box to ±5.12, the usual Rastrigin range.
            for (var i = 0; i < Dimensionality; i++)
                data[i] = data[i] * 5.12 / 100;

            if (r_flag == 1)
            {
                x = CECGlobal.rotatefunc(data, Dimensionality, Mr);
            }
            else
            {
                x = new double[Dimensionality];
                for (var i = 0; i < Dimensionality; i++)
                    x[i] = data[i];
            }

            // oszfunc comes first, then asyfunc with strength 0.2. Changing the order changes the
            // landscape.
            data = CECGlobal.oszfunc(x, Dimensionality);

            // asyfunc with strength 0.2 is milder than the 0.5 used by the Schaffer, Ackley and
            // Weierstrass classes.
            x = CECGlobal.asyfunc(data, Dimensionality, 0.2);

            if (r_flag == 1)
            {
                var Mr1 = new double[Dimensionality * Dimensionality];
                for (var i = 0; i < Dimensionality * Dimensionality; i++)
                    Mr1[i] = Mr[Dimensionality * Dimensionality + i];
                // The second rotation uses the second D² block of Mr, so Mr must hold at least
                // 2·D² values when r_flag is 1.
                data = CECGlobal.rotatefunc(x, Dimensionality, Mr1);
            }
            else
            {
                // Without rotation, data takes x's values in place so the scaling below works on
                // one array.
                for (var i = 0; i < Dimensionality; i++)
                    data[i] = x[i];
            }

            for (var i = 0; i < Dimensionality; i++)
                data[i] *= Math.Pow(10.0, 1.0 * i / (Dimensionality - 1) / 2.0);

            // The third rotation passes all of Mr, the same argument as the first rotation.
            if (r_flag == 1)
                x = CECGlobal.rotatefunc(data, Dimensionality, Mr);
            else
            {
                // Without rotation the scaled values are copied back into x for the final sum.
                for (var i = 0; i < Dimensionality; i++)
                    x[i] = data[i];
            }

            var f = 0.0;
            for (var j = 0; j < Dimensionality; j++)
            {
                // Each term x² − 10·cos(2πx) + 10 is zero at x = 0 and has local minima near every
                // integer.
                f += x[j] * x[j] - 10.0 * Math.Cos(2.0 * Math.PI * x[j]) + 10.0;
                FitnessInfo += coreEntity.Data[j] + "\t";
            }

            for (var i = Dimensionality; i < TotalDimensionality; i++)
            {
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            // The score inverts the Rastrigin sum over all Dimensionality terms.
            var fx = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);
            FitnessInfo += f + "\t" + fx;
            return fx;
        }
    }

    /// <summary>
    /// Same steps as RastringFunction, with a rounding step inserted after the first rotation.
    /// </summary>
    public sealed class StepRastringFunction : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;

        public StepRastringFunction(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;
        }

        /// <summary>
        /// At the transformed origin every term is 0; the rounding leaves values inside ±0.5 alone,
        /// so 0 stays 0.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            double[] x = null;

            var data = CECGlobal.shiftfunc(coreEntity.Data, Dimensionality, OShift);

            // The same 5.12/100 scaling as RastringFunction maps the ±100 box to ±5.12.
            for (var i = 0; i < Dimensionality; i++)
                data[i] = data[i] * 5.12 / 100;

            if (r_flag == 1)
            {
                x = CECGlobal.rotatefunc(data, Dimensionality, Mr);
            }
            else
            {
                x = new double[Dimensionality];
                for (var i = 0; i < Dimensionality; i++)
                    x[i] = data[i];
            }

            // Coordinates beyond ±0.5 are rounded to the nearest half to make the landscape
            // stepped. For example 1.3 becomes floor(3.1)/2 = 1.5, and −0.8 becomes floor(−1.1)/2
            // = −1.0. Values inside ±0.5 are kept as they are.
            for (var i = 0; i < Dimensionality; i++)
                if (Math.Abs(x[i]) > 0.5)
                    x[i] = Math.Floor(2.0 * x[i] + 0.5) / 2.0;

            // oszfunc runs on the rounded values, so the steps survive into the later transforms.
            data = CECGlobal.oszfunc(x, Dimensionality);

            x = CECGlobal.asyfunc(data, Dimensionality, 0.2);

            if (r_flag == 1)
            {
                var Mr1 = new double[Dimensionality * Dimensionality];
                for (var i = 0; i < Dimensionality * Dimensionality; i++)
                    Mr1[i] = Mr[Dimensionality * Dimensionality + i];
                // As in RastringFunction, the second rotation reads entries D² to 2·D²−1 of Mr.
                data = CECGlobal.rotatefunc(x, Dimensionality, Mr1);
            }
            else
            {
                for (var i = 0; i < Dimensionality; i++)
                    data[i] = x[i];
            }

            for (var i = 0; i < Dimensionality; i++)
                data[i] *= Math.Pow(10.0, 1.0 * i / (Dimensionality - 1) / 2.0);

            // The last rotation again passes all of Mr, as in RastringFunction.
            if (r_flag == 1)
                x = CECGlobal.rotatefunc(data, Dimensionality, Mr);
            else
            {
                for (var i = 0; i < Dimensionality; i++)
                    x[i] = data[i];
            }

            var f = 0.0;
            for (var j = 0; j < Dimensionality; j++)
            {
                f += x[j] * x[j] - 10.0 * Math.Cos(2.0 * Math.PI * x[j]) + 10.0;
                FitnessInfo += coreEntity.Data[j] + "\t";
            }

            for (var i = Dimensionality; i < TotalDimensionality; i++)
            {
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            var fx = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);
            FitnessInfo += f + "\t" + fx;
            return fx;
        }
    }

    /// <summary>
    /// Schwefel after shift, ×10 scaling, rotation and per-index stretch, with a fold-and-penalty
    /// rule outside ±500.
    /// </summary>
    public sealed class SchwefelFunction : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;

        public SchwefelFunction(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;
        }

        /// <summary>
        /// With x = 420.97 the term x·sin(√x) is about 418.98, so such a coordinate cancels its
        /// share of the offset added at the end and contributes near 0.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            double[] x;

            // tmp holds the distance beyond ±500 for the penalty; it is only set in the two
            // out-of-range branches.
            var tmp = 0.0;

            var data = CECGlobal.shiftfunc(coreEntity.Data, Dimensionality, OShift);

            // The ±100 box is stretched to ±1000 on the Schwefel scale.
            for (var i = 0; i < Dimensionality; i++)
                data[i] *= 10.0;

            // There is one rotation here; the stretch below replaces any second rotation.
            if (r_flag == 1)
            {
                x = CECGlobal.rotatefunc(data, Dimensionality, Mr);
            }
            else
            {
                x = new double[Dimensionality];
                for (var i = 0; i < Dimensionality; i++)
                    x[i] = data[i];
            }

            // Each coordinate is stretched by 10^(i/(D−1)/2). The first is left unchanged and the
            // last is multiplied by sqrt(10) ≈ 3.16.
            for (var i = 0; i < Dimensionality; i++)
                data[i] = x[i] * Math.Pow(10.0, 1.0 * i / (Dimensionality - 1) / 2.0);

            // Adding this constant moves the shifted origin onto the point where the sine term is
            // deepest, so a zero shifted input gives a value near zero.
            for (var i = 0; i < Dimensionality; i++)
                x[i] = data[i] + 4.209687462275036e+002;

            // f is no local of this method, so the value is kept on the object and must be reset
            // to 0 on every call before summing.
            f = 0;
            for (var i = 0; i < Dimensionality; i++)
            {
                // Beyond ±500 the coordinate is folded back with a modulo, and a quadratic penalty
                // of ((|x| − 500)/100)²/D is added. This keeps the search pulled back inside the
                // box.
                if (x[i] > 500)
                {
                    // Example: x = 600 gives 600 % 500 = 100, so 400·sin(√400) = 400·sin 20 ≈
                    // 365.2 is subtracted and a penalty of (100/100)²/D = 1/D is added.
                    f -= (500.0 - x[i] % 500) * Math.Sin(Math.Pow(500.0 - x[i] % 500, 0.5));
                    tmp = (x[i] - 500.0) / 100;
                    f += tmp * tmp / Dimensionality;
                }
                else if (x[i] < -500)
                {
                    // For x below −500 the remainder is taken of |x|, so the fold mirrors the
                    // positive case.
                    f -= (-500.0 + Math.Abs(x[i]) % 500) * Math.Sin(Math.Pow(500.0 - Math.Abs(x[i]) % 500, 0.5));
                    tmp = (x[i] + 500.0) / 100;
                    f += tmp * tmp / Dimensionality;
                }
                else
                {
                    // Inside ±500 the plain Schwefel term −x·sin(√|x|) is used with no penalty.
                    f -= x[i] * Math.Sin(Math.Pow(Math.Abs(x[i]), 0.5));
                }

                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            for (var i = Dimensionality; i < TotalDimensionality; i++)
            {
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            // 418.98·D offsets the sum of the negative sine terms, so the minimum is near zero
            // instead of −418.98·D.
            f = 4.189828872724338e+002 * Dimensionality + f;

            // The score inverts the offset sum, so a value near zero gives a score near
            // 1/NormConstant.
            var fx = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);
            FitnessInfo += f + "\t" + fx;
            return fx;
        }
    }

    /// <summary>
    /// Katsuura product of fractional-part sums, after shift, ×0.05, rotation, a stretch of up to
    /// 10 and a second rotation.
    /// </summary>
    public sealed class KatsuuraFunction : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;

        public KatsuuraFunction(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;
        }

        /// <summary>
        /// If every transformed coordinate is 0, each distance term is 0, each factor is 1, the
        /// product is 1 and f = 10/D² − 10/D² = 0.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            double[] x = null;
            double tmp1, tmp2, tmp3;
            double f, fx;
            // The exponent base is D^1.2. For D = 10 that is 15.85, so each factor is raised to
            // 10/15.85 ≈ 0.63.
            var tmp = Math.Pow(1.0 * Dimensionality, 1.2);

            var data1 = CECGlobal.shiftfunc(coreEntity.Data, Dimensionality, OShift);

            // 0.05 maps the ±100 box to ±5.
            for (var i = 0; i < Dimensionality; i++)
                data1[i] *= 0.05;

            if (r_flag == 1)
            {
                x = CECGlobal.rotatefunc(data1, Dimensionality, Mr);
            }
            else
            {
                x = new double[Dimensionality];
                for (var i = 0; i < Dimensionality; i++)
                    x[i] = data1[i];
            }

            // The stretch here uses base 100, reaching 10 on the last coordinate, not the √10 ≈
            // 3.16 of the base-10 stretch used by several other classes.
            for (var i = 0; i < Dimensionality; i++)
                x[i] *= Math.Pow(100.0, 1.0 * i / (Dimensionality - 1) / 2.0);

            if (r_flag == 1)
            {
                var Mr1 = new double[Dimensionality * Dimensionality];
                for (var i = 0; i < Dimensionality * Dimensionality; i++)
                    Mr1[i] = Mr[Dimensionality * Dimensionality + i];
                // The second rotation reads the second D² block of Mr, so Mr needs 2·D² values
                // when r_flag is 1.
                data1 = CECGlobal.rotatefunc(x, Dimensionality, Mr1);
            }
            else
            {
                for (var i = 0; i < Dimensionality; i++)
                    data1[i] = x[i];
            }

            //calculate fitness
            f = 1.0;
            // The log is cleared again here, so only the coordinates logged from this point on
            // appear.
            FitnessInfo = string.Empty;

            for (var i = 0; i < Dimensionality; i++)
            {
                tmp1 = 0;
                // This adds the distance from 2^j·x to its nearest integer, scaled back by 2^j,
                // for j = 1..32. Each term is at most 0.5/2^j.
                for (var j = 1; j <= 32; j++)
                {
                    // tmp2 = 2^j runs from 2 up to 2^32.
                    tmp2 = Math.Pow(2.0, j);
                    tmp3 = tmp2 * data1[i];
                    // Example: data1 = 0.3 and j = 1 give tmp3 = 0.6, nearest integer 1, distance
                    // 0.4, divided by 2 gives 0.2.
                    tmp1 += Math.Abs(tmp3 - Math.Floor(tmp3 + 0.5)) / tmp2;
                }

                // The factor (i + 1) weights later coordinates more; a factor is exactly 1 only
                // when tmp1 is 0.
                f *= Math.Pow(1.0 + (i + 1) * tmp1, 10.0 / tmp);
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            // The result is (product − 1)·10/D², which is zero when every factor is 1, that is,
            // when every rotated coordinate is a multiple of 2^−32 or so.
            tmp2 = 10.0 / Dimensionality / Dimensionality;
            // Subtracting tmp2 after multiplying by it moves a product of 1 to 0.
            f = f * tmp2 - tmp2;

            for (var i = Dimensionality; i < TotalDimensionality; i++)
            {
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            // The score inverts the shifted product value.
            fx = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);
            FitnessInfo += f + "\t" + fx;
            return fx;
        }
    }

    /// <summary>
    /// Two-funnel function: the smaller of two distance terms plus a cosine term on the rotated,
    /// stretched copy.
    /// </summary>
    public sealed class BiRastringFunction : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;

        public BiRastringFunction(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;
        }

        /// <summary>
        /// At Data equal to OShift every shifted value is 0, so tmp1 = 0 and the cosine term is 0
        /// for the transformed origin, giving 0.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            int i;
            // mu0 = 2.5 and d = 1 are fixed; s and mu1 follow from the dimension count.
            double mu0 = 2.5, d = 1.0, s;
            double[] tmpx1, tmpx3;
            double tmp1, tmp2, tmp, f;
            double fx;

            // s depends only on the dimension count. For D = 10: sqrt(30) = 5.477, 2·5.477 − 8.2 =
            // 2.754, 1/2.754 = 0.363, so s = 0.637.
            s = 1.0 - 1.0 / (2.0 * Math.Pow(Dimensionality + 20.0, 0.5) - 8.2);
            // mu1 is the second funnel centre, mirrored below zero. For D = 10: (2.5² − 1)/0.637 =
            // 8.24, so mu1 = −2.87.
            var mu1 = -Math.Pow((mu0 * mu0 - d) / s, 0.5);
            tmpx1 = new double[Dimensionality];
            tmpx3 = new double[Dimensionality];
            var data1 = CECGlobal.shiftfunc(coreEntity.Data, Dimensionality, OShift);

            // ×0.1 maps ±100 to ±10, and the doubling below widens that to ±20.
            for (i = 0; i < Dimensionality; i++)
                data1[i] *= 0.1;

            for (i = 0; i < Dimensionality; i++)
            {
                tmpx1[i] = 2.0 * data1[i];
                // The sign of each coordinate follows the sign of that shift component, so the mu0
                // funnel always lies on the side the shift points to.
                if (OShift[i] < 0)
                    tmpx1[i] *= -1.0;
            }

            for (i = 0; i < Dimensionality; i++)
            {
                tmpx3[i] = tmpx1[i];
                // tmpx1 keeps the unrotated coordinates moved by mu0 for the two-funnel distance
                // terms. tmpx3 keeps the copy that goes on to rotation and the cosine term.
                tmpx1[i] += mu0;
            }

            // Rotation uses tmpx3, the sign-adjusted copy without mu0; tmpx1 is never rotated.
            if (r_flag == 1)
                data1 = CECGlobal.rotatefunc(tmpx3, Dimensionality, Mr);
            else
                for (i = 0; i < Dimensionality; i++)
                    data1[i] = tmpx3[i];

            // The per-index stretch uses base 100, from 1 on the first coordinate up to 10 on the
            // last.
            for (i = 0; i < Dimensionality; i++)
                data1[i] *= Math.Pow(100.0, 1.0 * i / (Dimensionality - 1) / 2.0);

            if (r_flag == 1)
            {
                var Mr1 = new double[Dimensionality * Dimensionality];
                for (i = 0; i < Dimensionality * Dimensionality; i++)
                    Mr1[i] = Mr[Dimensionality * Dimensionality + i];
                tmpx3 = CECGlobal.rotatefunc(data1, Dimensionality, Mr1);
            }
            else
                for (i = 0; i < Dimensionality; i++)
                    tmpx3[i] = data1[i];

            tmp1 = 0.0;
            tmp2 = 0.0;
            for (i = 0; i < Dimensionality; i++)
            {
                // At the shift every tmpx1 equals mu0, so tmp1 = 0. For D = 10, tmp2 =
                // 0.637·10·(2.5 + 2.87)² + 10 ≈ 193.6, so the mu0 funnel wins.
                tmp = tmpx1[i] - mu0;
                tmp1 += tmp * tmp;
                tmp = tmpx1[i] - mu1;
                tmp2 += tmp * tmp;
            }

            // s narrows the second funnel and d·D lifts it, so its floor sits at d·D above the
            // first.
            tmp2 *= s;
            tmp2 += d * Dimensionality;
            tmp = 0;
            fx = 1.0;
            // The log is cleared before the coordinates are written, so earlier text does not
            // carry over.
            FitnessInfo = string.Empty;

            for (i = 0; i < Dimensionality; i++)
            {
                // When every tmpx3 is 0, tmp = D and the cosine term adds nothing.
                tmp += Math.Cos(2.0 * Math.PI * tmpx3[i]);
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            for (var i1 = Dimensionality; i1 < TotalDimensionality; i1++)
            {
                FitnessInfo += coreEntity.Data[i1] + "\t";
            }

            // The value takes the nearer of the two funnels: the squared distance to mu0, or the
            // s-weighted distance to mu1 plus d·D.
            if (tmp1 < tmp2)
                fx = tmp1;
            else
                fx = tmp2;

            // The cosine sum equals D only when every rotated coordinate is an integer, so this
            // term adds nothing there and at most 20·D elsewhere.
            fx += 10.0 * (Dimensionality - tmp);

            // The inversion uses fx, the funnel value plus the cosine term.
            f = 1 / (fx + AITB.Settings.GeneralSettings.NormConstant);
            FitnessInfo += fx + "\t" + f;
            return f;
        }
    }

    /// <summary>
    /// Griewank applied to each Rosenbrock pair value, with the chain closed into a ring.
    /// </summary>
    public sealed class GrievankRosenbrockFunction : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;

        public GrievankRosenbrockFunction(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;
        }

        /// <summary>
        /// At the shift point every x is 1 after the +1 step, each pair value temp is 0, and each
        /// Griewank term 0 − cos 0 + 1 is 0.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            double[] x = null;
            double tmp1, tmp2, temp;
            double fx;

            var data = CECGlobal.shiftfunc(coreEntity.Data, Dimensionality, OShift);

            // 5/100 maps the ±100 box to ±5.
            for (var i = 0; i < Dimensionality; i++)
                data[i] = data[i] * 5.0 / 100;

            if (r_flag == 1)
            {
                x = CECGlobal.rotatefunc(data, Dimensionality, Mr);
            }
            else
            {
                x = new double[Dimensionality];
                for (var i = 0; i < Dimensionality; i++)
                    x[i] = data[i];
            }

            // As in Rosenbrock, +1 moves the chained minimum onto the shifted origin.
            for (var i = 0; i < Dimensionality; i++)
                x[i] = x[i] + 1;

            // calculate f_value
            var f = 0.0;

            for (var j = 0; j < Dimensionality - 1; j++)
            {
                tmp1 = x[j] * x[j] - x[j + 1];
                tmp2 = x[j] - 1.0;
                temp = 100.0 * tmp1 * tmp1 + tmp2 * tmp2;
                // Each Rosenbrock pair value temp goes through the one-dimensional Griewank form
                // temp²/4000 − cos(temp) + 1.
                f += (temp * temp) / 4000.0 - Math.Cos(temp) + 1.0;
                FitnessInfo += coreEntity.Data[j] + "\t";
            }

            for (var i = Dimensionality - 1; i < TotalDimensionality; i++)
            {
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            // The last pair wraps to the first coordinate, closing the chain so every coordinate
            // appears in two pairs.
            tmp1 = x[Dimensionality - 1] * x[Dimensionality - 1] - x[0];
            // The closing pair uses the last coordinate and the first; it is added after the
            // logging loops and is not logged separately.
            tmp2 = x[Dimensionality - 1] - 1.0;
            temp = 100.0 * tmp1 * tmp1 + tmp2 * tmp2;
            f += (temp * temp) / 4000.0 - Math.Cos(temp) + 1.0;

            //calculate fitness
            fx = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);
            FitnessInfo += f + "\t" + fx;
            return fx;
        }
    }

    /// <summary>
    /// Schaffer F6 over adjacent pairs closed into a ring, after shift, rotation, asyfunc and a
    /// second rotation.
    /// </summary>
    public sealed class ExtendedSchafferF6Function : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;

        public ExtendedSchafferF6Function(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;
        }

        /// <summary>
        /// At the transformed origin each pair term is 0.5 + (0 − 0.5)/1 = 0, so f = 0.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            double[] x = null;

            var data = CECGlobal.shiftfunc(coreEntity.Data, Dimensionality, OShift);

            if (r_flag == 1)
            {
                x = CECGlobal.rotatefunc(data, Dimensionality, Mr);
            }
            else
            {
                x = new double[Dimensionality];
                for (var i = 0; i < Dimensionality; i++)
                    x[i] = data[i];
            }

            // asyfunc strength 0.5 runs between the two rotations, with no per-index scaling.
            data = CECGlobal.asyfunc(x, Dimensionality, 0.5);

            if (r_flag == 1)
            {
                var Mr1 = new double[Dimensionality * Dimensionality];
                for (var i = 0; i < Dimensionality * Dimensionality; i++)
                    Mr1[i] = Mr[Dimensionality * Dimensionality + i];
                x = CECGlobal.rotatefunc(data, Dimensionality, Mr1);
            }
            else
            {
                for (var i = 0; i < Dimensionality; i++)
                    x[i] = data[i];
            }

            var f = 0.0;
            double temp1, temp2, temp3;
            for (var i = 0; i < Dimensionality - 1; i++)
            {
                // Example: the pair (3, 4) has radius 5, sin²5 ≈ 0.9195, temp2 = 1 + 0.001·25 =
                // 1.025 and temp2² ≈ 1.0506, so the term is about 0.5 + 0.4195/1.0506 ≈ 0.899.
                temp1 = Math.Sin(Math.Sqrt(x[i] * x[i] + x[i + 1] * x[i + 1]));
                temp1 *= temp1;
                temp2 = 1.0 + 0.001 * (x[i] * x[i] + x[i + 1] * x[i + 1]);
                // Each pair term is 0.5 + (sin²r − 0.5)/(1 + 0.001r²)². It is 0 at r = 0 and tends
                // to 0.5 as r grows.
                f += 0.5 + (temp1 - 0.5) / (temp2 * temp2);
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            for (var i = Dimensionality - 1; i < TotalDimensionality; i++)
            {
                FitnessInfo += coreEntity.Data[i] + "\t";
            }

            // This wraps the last coordinate with the first, giving D pair terms in total, not
            // D−1.
            temp1 = Math.Sin(Math.Sqrt(x[Dimensionality - 1] * x[Dimensionality - 1] + x[0] * x[0]));
            temp1 *= temp1;
            temp2 = 1.0 + 0.001 * (x[Dimensionality - 1] * x[Dimensionality - 1] + x[0] * x[0]);
            f += 0.5 + (temp1 - 0.5) / (temp2 * temp2);
            // temp3 is the inverted score; the name differs from the fx used elsewhere but the
            // formula matches.
            temp3 = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);
            FitnessInfo += f + "\t" + temp3;
            return temp3;
        }
    }
    #endregion

    #region Non-Separable Fn
    /// <summary>
    /// Composition of five functions. OShift must hold m·D values and Mr must hold m·D² values, one
    /// block per component.
    /// </summary>
    public sealed class CF01 : AITB.Problems.BenchmarkProblem
    {
        /// <summary>
        /// CF01 fields keep the full OShift and Mr; FitnessFunction slices them per component on
        /// every call.
        /// </summary>
        private readonly int r_flag;
        private readonly double[] OShift, Mr;
        /// <summary>
        /// _optimizer is kept only to pass to the component problems built during evaluation.
        /// </summary>
        private AITB.Core.MyEnums.Optimizers _optimizer;

        public CF01(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;

            // Storing the optimizer lets every component instance be constructed with the same
            // setting as this one.
            _optimizer = optimizer;
        }

        /// <summary>
        /// The five components, in order, are Rosenbrock, DiffPower, BentCigar, Discus and an
        /// unrotated Sphere, all evaluated at the same entity and then combined through cf_cal.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            int i, j;
            var nx = Dimensionality;
            const int m = 5;
            // delta carries each component's rescaled raw value into cf_cal, one slot per
            // component.
            var delta = new double[5];
            // bias rises by 10 per component, and lambda by 100 starting at 0.
            var bias = new[] { 10.0, 20.0, 30.0, 40.0, 50.0 };
            var lambda = new[] { 0.0, 100.0, 200.0, 300.0, 400.0 };
            // newShifts and newMs are reused for every component. Each component stores them by
            // reference but is used once before the arrays are refilled.
            var newShifts = new double[nx];
            // newMs is sized 5·D², though each component here reads at most 2·D² of it.
            var newMs = new double[m * nx * nx];

            // Component i takes shift block i, entries i·D..i·D+D−1, and rotation block i,
            // starting at i·D².
            i = 0;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            // Each component is a new problem instance. Its own evaluation counter and FitnessInfo
            // are advanced, not this instance's.
            var function = new RosenbrockFunction(nx, newShifts, newMs, r_flag, _optimizer);
            // Inverting the returned score and subtracting NormConstant undoes fx = 1/(f +
            // NormConstant), giving back the component's raw f.
            delta[i] = 1 / function.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Each component's returned score is rescaled by a fixed ratio before cf_cal weights
            // the components. 10000/10000 leaves this one unchanged.
            delta[i] = 10000 * delta[i] / 10000;

            i = 1;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            var function2 = new DiffPowerFunction(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function2.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // DiffPower values are scaled by 10000/1e10 = 1e-6.
            delta[i] = 10000 * delta[i] / 1e10;

            i = 2;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            // Bent cigar rotates twice, so it takes this block and the next one.
            for (j = 0; j < 2 * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            var function3 = new BentCigarFunction(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function3.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // BentCigar values are scaled by 10000/1e30 = 1e-26.
            delta[i] = 10000 * delta[i] / 1e30;

            i = 3;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            var function4 = new DiscusFunction(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function4.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Discus values are scaled by 10000/1e10 = 1e-6, the same as DiffPower.
            delta[i] = 10000 * delta[i] / 1e10;

            i = 4;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            // The last component is evaluated with rotation off, whatever r_flag is.
            var function5 = new SphereFunction(nx, newShifts, newMs, 0, _optimizer);
            delta[i] = 1 / function5.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Sphere values are scaled by 10000/100000 = 0.1.
            delta[i] = 10000 * delta[i] / 100000;

            // All TotalDimensionality coordinates are logged in one loop; the components' own logs
            // stay on their instances.
            for (var i1 = 0; i1 < TotalDimensionality; i1++)
                FitnessInfo += coreEntity.Data[i1] + "\t";

            // cf_cal weights the components by distance to each component's shift with sigma =
            // lambda, adds bias, and returns the value in element 0.
            f = CECGlobal.cf_cal(coreEntity.Data, Dimensionality, OShift, bias, lambda, delta, m)[0];

            // The outer score inverts cf_cal's value the same way the single functions do.
            var fx = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);
            FitnessInfo += f + "\t" + fx;

            return fx;
        }
    }

    /// <summary>
    /// Composition of three Schwefel components with equal bias 20. Each component uses its own
    /// shift and rotation block.
    /// </summary>
    public sealed class CF02 : AITB.Problems.BenchmarkProblem
    {
        /// <summary>
        /// Fields are the same as in CF01; _optimizer is again only passed on to each component.
        /// </summary>
        private readonly int r_flag;
        private readonly double[] OShift, Mr;
        private AITB.Core.MyEnums.Optimizers _optimizer;

        public CF02(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;

            _optimizer = optimizer;
        }

        /// <summary>
        /// The components differ only in their shift and rotation blocks; all are SchwefelFunction.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            int i, j;
            var nx = Dimensionality;
            const int m = 3;
            var delta = new double[3];
            // Equal biases of 20 for all three components, with lambda 0, 100 and 200.
            var bias = new[] { 20.0, 20.0, 20.0 };
            var lambda = new[] { 0.0, 100.0, 200.0 };
            var newShifts = new double[nx];
            var newMs = new double[m * nx * nx];

            // The loop builds and evaluates one SchwefelFunction per component, refilling
            // newShifts and newMs on each pass.
            for (i = 0; i < m; i++)
            {
                for (j = 0; j < nx; j++)
                    newShifts[j] = OShift[i * nx + j];

                // Only D² entries are copied per component here, so Mr needs 3·D² values and
                // OShift 3·D in total.
                for (j = 0; j < nx * nx; j++)
                    newMs[j] = Mr[i * nx * nx + j];

                var function = new SchwefelFunction(nx, newShifts, newMs, r_flag, _optimizer);
                // These scores are passed to cf_cal without rescaling.
                delta[i] = 1 / function.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            }

            // cf_cal runs before the log loop here; the score below still uses the f it sets.
            f = CECGlobal.cf_cal(coreEntity.Data, Dimensionality, OShift, bias, lambda, delta, m)[0];

            for (var i1 = 0; i1 < TotalDimensionality; i1++)
                FitnessInfo += coreEntity.Data[i1] + "\t";

            var fx = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);
            FitnessInfo += f + "\t" + fx;
            return fx;
        }
    }

    /// <summary>
    /// CF03 runs exactly the same code as CF02: three Schwefel components, equal biases of 20 and
    /// the same lambdas.
    /// </summary>
    public sealed class CF03 : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;
        private AITB.Core.MyEnums.Optimizers _optimizer;

        public CF03(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;

            _optimizer = optimizer;
        }

        /// <summary>
        /// With the same OShift and Mr, this method returns the same value as CF02.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            int i, j;
            var nx = Dimensionality;
            const int m = 3;
            var delta = new double[3];
            var bias = new[] { 20.0, 20.0, 20.0 };
            var lambda = new[] { 0.0, 100.0, 200.0 };
            var newShifts = new double[nx];
            var newMs = new double[m * nx * nx];

            for (i = 0; i < m; i++)
            {
                for (j = 0; j < nx; j++)
                    newShifts[j] = OShift[i * nx + j];

                for (j = 0; j < nx * nx; j++)
                    newMs[j] = Mr[i * nx * nx + j];

                // Scores go to cf_cal unscaled, as in CF02.
                var function = new SchwefelFunction(nx, newShifts, newMs, r_flag, _optimizer);
                delta[i] = 1 / function.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            }

            f = CECGlobal.cf_cal(coreEntity.Data, Dimensionality, OShift, bias, lambda, delta, m)[0];

            for (var i1 = 0; i1 < TotalDimensionality; i1++)
                FitnessInfo += coreEntity.Data[i1] + "\t";

            var fx = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);
            FitnessInfo += f + "\t" + fx;
            return fx;
        }
    }

    /// <summary>
    /// Composition of Schwefel, Rastrigin and Weierstrass, each rescaled by 1000 over its own range
    /// constant.
    /// </summary>
    public sealed class CF04 : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;
        private AITB.Core.MyEnums.Optimizers _optimizer;

        public CF04(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;

            _optimizer = optimizer;
        }

        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            int i, j;
            var nx = Dimensionality;
            const int m = 3;
            var delta = new double[3];
            var bias = new[] { 20.0, 20.0, 20.0 };
            var lambda = new[] { 0.0, 100.0, 200.0 };
            var newShifts = new double[nx];
            var newMs = new double[m * nx * nx];

            // Component 0 reads shift block 0 and, through the copy below, Mr entries 0 to 3·D²−1.
            i = 0;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            // This copies m·D² entries starting at i·D². Mr must hold at least (i+m)·D² values, so
            // with m = 3 the last component needs 5·D².
            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            // Schwefel is the first component; its raw value is scaled next.
            var function = new SchwefelFunction(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Schwefel values are scaled by 1000/4000 = 0.25.
            delta[i] = 1000 * delta[i] / 4000;

            i = 1;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            var function2 = new RastringFunction(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function2.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Rastrigin values are scaled by 1000/1000 = 1, that is unchanged.
            delta[i] = 1000 * delta[i] / 1000;

            i = 2;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            var function3 = new WeierstrassFunction(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function3.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Weierstrass values are scaled by 1000/400 = 2.5.
            delta[i] = 1000 * delta[i] / 400;

            // cf_cal receives the full OShift, which must hold 3·D values for the three shift
            // blocks.
            f = CECGlobal.cf_cal(coreEntity.Data, Dimensionality, OShift, bias, lambda, delta, m)[0];

            for (var i1 = 0; i1 < TotalDimensionality; i1++)
                FitnessInfo += coreEntity.Data[i1] + "\t";

            var fx = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);

            FitnessInfo += f + "\t" + fx;

            return fx;
        }
    }

    /// <summary>
    /// The same components as CF04, with biases 10, 30, 50 instead of equal biases.
    /// </summary>
    public sealed class CF05 : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;
        private AITB.Core.MyEnums.Optimizers _optimizer;

        public CF05(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;

            _optimizer = optimizer;
        }

        /// <summary>
        /// Same component list and scaling as CF04; only the bias array differs.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            int i, j;
            var nx = Dimensionality;
            const int m = 3;
            var delta = new double[3];
            // Biases rise 10, 30, 50 here, so the components are offset by different amounts
            // before weighting.
            var bias = new[] { 10.0, 30.0, 50.0 };
            var lambda = new[] { 0.0, 100.0, 200.0 };
            var newShifts = new double[nx];
            var newMs = new double[m * nx * nx];

            i = 0;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            var function = new SchwefelFunction(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Schwefel scale 0.25, the same as in CF04.
            delta[i] = 1000 * delta[i] / 4000;

            i = 1;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            var function2 = new RastringFunction(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function2.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Rastrigin scale 1.
            delta[i] = 1000 * delta[i] / 1000;

            i = 2;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            var function3 = new WeierstrassFunction(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function3.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Weierstrass scale 2.5.
            delta[i] = 1000 * delta[i] / 400;

            f = CECGlobal.cf_cal(coreEntity.Data, Dimensionality, OShift, bias, lambda, delta, m)[0];

            for (var i1 = 0; i1 < TotalDimensionality; i1++)
                FitnessInfo += coreEntity.Data[i1] + "\t";

            var fx = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);

            FitnessInfo += f + "\t" + fx;

            return fx;
        }
    }

    /// <summary>
    /// Composition of five components: Schwefel, Rastrigin, Ellips, Weierstrass and Griewank.
    /// </summary>
    public sealed class CF06 : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;
        private AITB.Core.MyEnums.Optimizers _optimizer;

        public CF06(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;

            _optimizer = optimizer;
        }

        /// <summary>
        /// Five components in order Schwefel, Rastrigin, Ellips, Weierstrass and Griewank, all with
        /// r_flag passed through.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            int i, j;
            var nx = Dimensionality;
            const int m = 5;
            var delta = new double[5];
            // All five biases are 10; lambda runs from 0 to 400 in steps of 100.
            var bias = new[] { 10.0, 10.0, 10.0, 10.0, 10.0 };
            var lambda = new[] { 0.0, 100.0, 200.0, 300.0, 400.0 };
            var newShifts = new double[nx];
            var newMs = new double[m * nx * nx];

            i = 0;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            // This copies m·D² entries from offset i·D², so for i = 4 Mr must hold at least 9·D²
            // values.
            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            var function = new SchwefelFunction(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Schwefel scale 1000/4000 = 0.25.
            delta[i] = 1000 * delta[i] / 4000;

            i = 1;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            var function2 = new RastringFunction(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function2.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Rastrigin scale 1000/1000 = 1.
            delta[i] = 1000 * delta[i] / 1000;

            i = 2;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            var function3 = new EllipsFunction(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function3.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Ellips values are scaled by 1000/1e10 = 1e-7.
            delta[i] = 1000 * delta[i] / 1e10;

            i = 3;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            var function4 = new WeierstrassFunction(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function4.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Weierstrass scale 1000/400 = 2.5.
            delta[i] = 1000 * delta[i] / 400;

            i = 4;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            var function5 = new GriewankFunction(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function5.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Griewank values are scaled by 1000/100 = 10.
            delta[i] = 1000 * delta[i] / 100;

            f = CECGlobal.cf_cal(coreEntity.Data, Dimensionality, OShift, bias, lambda, delta, m)[0];

            for (var i1 = 0; i1 < TotalDimensionality; i1++)
                FitnessInfo += coreEntity.Data[i1] + "\t";

            var fx = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);

            FitnessInfo += f + "\t" + fx;

            return fx;
        }
    }

    /// <summary>
    /// Composition of Griewank, Rastrigin, Schwefel, Weierstrass and an unrotated Sphere, rescaled
    /// by 10000 over each range constant.
    /// </summary>
    public sealed class CF07 : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;
        private AITB.Core.MyEnums.Optimizers _optimizer;

        public CF07(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;

            _optimizer = optimizer;
        }

        /// <summary>
        /// Five components in order Griewank, Rastrigin, Schwefel, Weierstrass and Sphere; only the
        /// Sphere is evaluated without rotation.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            int i, j;
            var nx = Dimensionality;
            const int m = 5;
            var delta = new double[5];
            // Biases are 10 for the first three components and 20 for the last two.
            var bias = new[] { 10.0, 10.0, 10.0, 20.0, 20.0 };
            var lambda = new[] { 0.0, 100.0, 200.0, 300.0, 400.0 };
            var newShifts = new double[nx];
            var newMs = new double[m * nx * nx];

            i = 0;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            var function = new GriewankFunction(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Griewank values are scaled by 10000/100 = 100.
            delta[i] = 10000 * delta[i] / 100;

            i = 1;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            var function2 = new RastringFunction(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function2.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Rastrigin scale 10000/1000 = 10.
            delta[i] = 10000 * delta[i] / 1000;

            i = 2;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            var function3 = new SchwefelFunction(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function3.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Schwefel scale 10000/4000 = 2.5.
            delta[i] = 10000 * delta[i] / 4000;

            i = 3;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            var function4 = new WeierstrassFunction(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function4.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Weierstrass scale 10000/400 = 25.
            delta[i] = 10000 * delta[i] / 400;

            i = 4;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            // Because the flag passed is 0, the copied fifth slice of Mr is never read by this
            // component.
            var function5 = new SphereFunction(nx, newShifts, newMs, 0, _optimizer);
            delta[i] = 1 / function5.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Sphere scale 10000/100000 = 0.1.
            delta[i] = 10000 * delta[i] / 100000;

            f = CECGlobal.cf_cal(coreEntity.Data, Dimensionality, OShift, bias, lambda, delta, m)[0];

            for (var i1 = 0; i1 < TotalDimensionality; i1++)
                FitnessInfo += coreEntity.Data[i1] + "\t";

            var fx = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);

            FitnessInfo += f + "\t" + fx;

            return fx;
        }
    }

    /// <summary>
    /// Composition of Griewank-Rosenbrock, Schaffer F7, Schwefel, extended Schaffer F6 and an
    /// unrotated Sphere.
    /// </summary>
    public sealed class CF08 : AITB.Problems.BenchmarkProblem
    {
        private readonly int r_flag;
        private readonly double[] OShift, Mr;
        private AITB.Core.MyEnums.Optimizers _optimizer;

        public CF08(int dimensions, double[] Os, double[] Mrr, int rr_flag, AITB.Core.MyEnums.Optimizers optimizer)
            :
            base(dimensions, optimizer)
        {
            for (var i = 0; i < dimensions; i++)
            {
                Parameters.EncodingInfo.MinValues[i] = -100;
                Parameters.EncodingInfo.MaxValues[i] = 100;
            }

            OShift = Os;
            Mr = Mrr;
            r_flag = rr_flag;

            _optimizer = optimizer;
        }

        /// <summary>
        /// Five components in order GrievankRosenbrock, SchafferF7, Schwefel, ExtendedSchafferF6
        /// and Sphere.
        /// </summary>
        public override double FitnessFunction(AITB.Core.CoreEntity coreEntity)
        {
            FunctionEvaluationNumber++;
            FitnessInfo = string.Empty;

            int i, j;
            var nx = Dimensionality;
            const int m = 5;
            var delta = new double[5];
            // Biases rise from 10 to 50 in steps of 10, as in CF01.
            var bias = new[] { 10.0, 20.0, 30.0, 40.0, 50.0 };
            var lambda = new[] { 0.0, 100.0, 200.0, 300.0, 400.0 };
            var newShifts = new double[nx];
            var newMs = new double[m * nx * nx];

            i = 0;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            // The same copy rule applies: Mr needs (i+5)·D² entries for component i.
            var function = new GrievankRosenbrockFunction(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // GrievankRosenbrock values are scaled by 10000/4000 = 2.5.
            delta[i] = 10000 * delta[i] / 4000;

            i = 1;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            var function2 = new SchafferF7Function(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function2.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // SchafferF7 values are scaled by 10000/4e6 = 0.0025.
            delta[i] = 10000 * delta[i] / 4e06;

            i = 2;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            var function3 = new SchwefelFunction(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function3.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Schwefel scale 10000/4000 = 2.5.
            delta[i] = 10000 * delta[i] / 4000;

            i = 3;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            var function4 = new ExtendedSchafferF6Function(nx, newShifts, newMs, r_flag, _optimizer);
            delta[i] = 1 / function4.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // ExtendedSchafferF6 values are scaled by 10000/2e7 = 0.0005.
            delta[i] = 10000 * delta[i] / 2e07;

            i = 4;
            for (j = 0; j < nx; j++)
                newShifts[j] = OShift[i * nx + j];

            for (j = 0; j < m * nx * nx; j++)
                newMs[j] = Mr[i * nx * nx + j];

            // As in CF07, the Sphere component gets flag 0, so its copied rotation slice is never
            // read.
            var function5 = new SphereFunction(nx, newShifts, newMs, 0, _optimizer);
            delta[i] = 1 / function5.FitnessFunction(coreEntity) - AITB.Settings.GeneralSettings.NormConstant;
            // Sphere scale 10000/100000 = 0.1.
            delta[i] = 10000 * delta[i] / 100000;

            f = CECGlobal.cf_cal(coreEntity.Data, Dimensionality, OShift, bias, lambda, delta, m)[0];

            for (var i1 = 0; i1 < TotalDimensionality; i1++)
                FitnessInfo += coreEntity.Data[i1] + "\t";

            // The final inversion matches every other class, so scores from all 28 functions
            // compare the same way.
            var fx = 1 / (f + AITB.Settings.GeneralSettings.NormConstant);

            FitnessInfo += f + "\t" + fx;
            return fx;
        }
    }
    #endregion

    #endregion
}
