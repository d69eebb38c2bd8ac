/*
 * Defines a set of standard minimisation test functions as optimisation problems, each a sealed
 * nested class of BenchmarkProblem that a chosen optimizer drives. Every constructor fixes the
 * same lower and upper bound on each of the first dimensions encoded values. Every FitnessFunction
 * bumps the shared evaluation counter, reduces the entity's Data to one objective value and
 * returns its reciprocal, offset by 1e-9, so a lower objective gives a higher fitness. The method
 * also leaves a tab-separated record of the inputs, objective and fitness in FitnessInfo.
 * GetParametersForFunction builds the constructor arguments shared by the classes and switches the
 * benchmark group to Standard.
 */
using AITB.Settings;
using System;
using System.Linq;
using System.Text;
using AITB.Core;
using static AITB.Core.MyEnums;

namespace AITB.Problems.Benchmark_Problems
{
    //To add new Problem to Benchmarks
    //Add enum entry and class to be called for enum
    public class NonShiftedAndRotatedBenchmarks
    {
        /// <summary>
        /// Enum values run from 0 to 34, one for each nested problem class below. Some entry names
        /// differ in spelling or case from the class they stand beside, so code that maps an entry
        /// to a class by name must match them exactly as written.
        /// </summary>
        public enum BenchmarkList
        {
            AkleyFunction = 0,
            Alpine1Function = 1,
            Alpine2Function = 2,
            BrownFunction = 3,
            ChungReynoldsFunction = 4,
            CsendesFunction = 5,
            DixonAndPriceFunction = 6,
            EggHolderFunction = 7,
            GriewankFunction = 8,
            Mishra1Function = 9,
            Mishra7Function = 10,
            Mishra11Function = 11,
            PathologicalFunction = 12,
            PinterFunction = 13,
            PowellSingular2Function = 14,
            QingFunction = 15,
            QuinticFunction = 16,
            SalomonFunction = 17,
            SchumerSteiglitzFunction = 18,
            SchwefelFunction = 19,
            Schwefel12Function = 20,
            Schwefel24Function = 21,
            Schwefel220Function = 22,
            Schwefel222Function = 23,
            Schwefel223Function = 24,
            SchafferF6function = 25,
            Shubert3Function = 26,
            Shubert4Function = 27,
            SphereFunction = 28,
            SunSquaresfunction = 29,
            StyblinskiTangFunction = 30,
            Trid6Function = 31,
            Trigonometric1Function = 32,
            Trigonometric2Function = 33,
            ZakharovFunction = 34
        }

        /// <summary>
        /// Returns the two constructor arguments, dimension count then optimizer, in the same order
        /// and types as the (int, Optimizers) constructor every nested class declares. The
        /// optimizer arrives as an int and is cast, so its value must match an Optimizers member.
        /// fct_num does not affect the result.
        /// </summary>
        public static object[] GetParametersForFunction(int fct_num, int dimensions, int optimizer)
        {
            // Writes a global setting as a side effect, so every later reader of BenchmarkGroup
            // sees Standard, not only this call.
            GeneralSettings.BenchmarkGroup = BeenchmarkProblemTypes.Standard;
            // dimensions is boxed as an int and the optimizer as the enum value, which lets the
            // array be passed directly as a constructor argument list.
            return new object[] { dimensions, (Optimizers)optimizer };
        }

        //1
        //Ackley
        public sealed class AckleyFunction : BenchmarkProblem
        {
            /// <summary>
            /// Sets the search box to [-35, 35] on each of the first dimensions values. The loop
            /// indexes MinValues and MaxValues up to dimensions - 1, so those arrays must have at
            /// least that many entries when the base constructor returns.
            /// </summary>
            public AckleyFunction(int dimensions, Optimizers optimizer)
                : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -35;
                    Parameters.EncodingInfo.MaxValues[i] = 35;
                }
            }

            /// <summary>
            /// Accumulates the sum of squares in a and the sum of cos(2πx) in b in one pass, then
            /// combines their means. At the origin a = 0 and b = D, so f = -20·1 - e + 20 + e = 0
            /// and the returned fitness is 1 / 1e-9 = 1e9.
            /// </summary>
            public override double FitnessFunction(CoreEntity coreEntity)
            {
                FunctionEvaluationNumber++;
                double a = 0;
                double b = 0;

                for (int i = 0; i < Dimensionality; i++)
                {
                    a += Math.Pow(coreEntity.Data[i], 2);
                    b += Math.Cos(2 * Math.PI * coreEntity.Data[i]);
                }
                double f = -20 * Math.Exp(-0.02 * Math.Sqrt(1.0 / Dimensionality * a)) - Math.Exp(1.0 / Dimensionality * b) + 20 + Math.E;
                // The 1e-9 keeps the division finite when f reaches exactly 0, and turns a smaller
                // f into a larger fitness; f = 1 gives about 1.0.
                double fx = 1.0 / (f + 1e-9);

                // FitnessInfo is replaced, not appended to, so it only holds the latest
                // evaluation: the Data values, then f, then fitness, all tab-separated.
                FitnessInfo = string.Join("\t", coreEntity.Data);
                FitnessInfo += "\t" + f + "\t" + fx;

                return fx;
            }
        }

        //2
        //Alpine1
        public sealed class Alpine1Function : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-10, 10].
            /// </summary>
            public Alpine1Function(int dimensions, Optimizers optimizer)
                : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -10;
                    Parameters.EncodingInfo.MaxValues[i] = 10;
                }
            }

            /// <summary>
            /// Sums |x·sin(x) + 0.1x| over the values. For x = 1 the term is |0.841 + 0.1| ≈ 0.941,
            /// and any value at 0 adds nothing.
            /// </summary>
            public override double FitnessFunction(CoreEntity coreEntity)
            {
                FunctionEvaluationNumber++;
                double s = 0;
                double x;

                for (int i = 0; i < Dimensionality; i++)
                {
                    s += Math.Abs(coreEntity.Data[i] * Math.Sin(coreEntity.Data[i]) + 0.1 * coreEntity.Data[i]);
                }

                x = 1.0 / (s + 1e-9);

                FitnessInfo = string.Join("\t", coreEntity.Data);
                FitnessInfo += "\t" + s + "\t" + x;
                return x;
            }
        }

        //3
        //Alpine2
        public sealed class Alpine2Function : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [0, 10], so the square root below is taken only of values that
            /// are not negative.
            /// </summary>
            public Alpine2Function(int dimensions, Optimizers optimizer)
                : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = 0;
                    Parameters.EncodingInfo.MaxValues[i] = 10;
                }
            }

            /// <summary>
            /// Multiplies √x·sin(x) over all values, starting from 1. Because sin can be negative,
            /// s can be negative or 0, and any value of exactly 0 makes the whole product 0 and the
            /// fitness 1e9.
            /// </summary>
            public override double FitnessFunction(CoreEntity coreEntity)
            {
                FunctionEvaluationNumber++;
                FitnessInfo = string.Empty;

                double s = 1;
                double x;


                for (int i = 0; i < Dimensionality; i++)
                {
                    s *= Math.Sqrt(coreEntity.Data[i]) * Math.Sin(coreEntity.Data[i]);
                }

                x = 1.0 / (s + 1e-9);

                FitnessInfo = string.Join("\t", coreEntity.Data);
                FitnessInfo += "\t" + s + "\t" + x;
                return x;
            }
        }

        //4
        //Brown
        public sealed class BrownFunction : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-1, 4].
            /// </summary>
            public BrownFunction(int dimensions, Optimizers optimizer)
                : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -1;
                    Parameters.EncodingInfo.MaxValues[i] = 4;
                }
            }

            /// <summary>
            /// Adds one term for each neighbouring pair (x_i, x_{i+1}), so a D-value input gives D
            /// - 1 terms and a single value gives none. For D = 2 and x = (1, 1) each power is 1^2
            /// = 1, s = 2 and the fitness is about 0.5.
            /// </summary>
            public override double FitnessFunction(CoreEntity coreEntity)
            {
                FunctionEvaluationNumber++;
                double s = 0;
                double x;

                for (int i = 0; i < Dimensionality - 1; i++)
                {
                    s += Math.Pow(Math.Pow(coreEntity.Data[i], 2), Math.Pow(coreEntity.Data[i + 1], 2) + 1) +
                        Math.Pow(Math.Pow(coreEntity.Data[i + 1], 2), Math.Pow(coreEntity.Data[i], 2) + 1);
                }

                x = 1.0 / (s + 1e-9);

                FitnessInfo = string.Join("\t", coreEntity.Data);
                FitnessInfo += "\t" + s + "\t" + x;
                return x;
            }
        }

        //5
        //ChungRaynolds
        public sealed class ChungReynoldsFunction : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-100, 100].
            /// </summary>
            public ChungReynoldsFunction(int dimensions, Optimizers optimizer)
                : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -100;
                    Parameters.EncodingInfo.MaxValues[i] = 100;
                }
            }

            /// <summary>
            /// Squares the sum of squares. For (1, 2) the sum is 5, s becomes 25 and the fitness is
            /// 0.04.
            /// </summary>
            public override double FitnessFunction(CoreEntity coreEntity)
            {
                FunctionEvaluationNumber++;
                double s = 0;
                double x;


                for (int i = 0; i < Dimensionality; i++)
                {
                    s += Math.Pow(coreEntity.Data[i], 2);
                }
                s = Math.Pow(s, 2);
                x = 1.0 / (s + 1e-9);

                FitnessInfo = string.Join("\t", coreEntity.Data);
                FitnessInfo += "\t" + s + "\t" + x;
                return x;
            }
        }

        //6
        //Csendes
        public sealed class CsendesFunction : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-1, 1].
            /// </summary>
            public CsendesFunction(int dimensions, Optimizers optimizer)
                : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -1;
                    Parameters.EncodingInfo.MaxValues[i] = 1;
                }
            }

            /// <summary>
            /// Each term is x^6·(2 + sin(1/x)); x = 1 gives 1·(2 + 0.841) ≈ 2.841. A value of
            /// exactly 0 makes 1/x infinite in double arithmetic, and Math.Sin of infinity is NaN.
            /// </summary>
            public override double FitnessFunction(CoreEntity coreEntity)
            {
                FunctionEvaluationNumber++;
                double s = 0;
                double x;

                for (int i = 0; i < Dimensionality; i++)
                {
                    s += Math.Pow(coreEntity.Data[i], 6) * (2 + Math.Sin(1 / coreEntity.Data[i]));
                }

                x = 1.0 / (s + 1e-9);
                FitnessInfo = string.Join("\t", coreEntity.Data);
                FitnessInfo += "\t" + s + "\t" + x;
                return x;
            }
        }

        //7
        //Dixon And Price
        public sealed class DixonAndPriceFunction : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-10, 10].
            /// </summary>
            public DixonAndPriceFunction(int dimensions, Optimizers optimizer)
                : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -10;
                    Parameters.EncodingInfo.MaxValues[i] = 10;
                }
            }

            /// <summary>
            /// Starts s from (x_0 - 1)^2 and reads Data[0], so at least one value is needed. For D
            /// = 2 and x = (1, 1/√2) the loop term is 2·(2·0.5 - 1)^2 = 0 and s = 0.
            /// </summary>
            public override double FitnessFunction(CoreEntity coreEntity)
            {
                FunctionEvaluationNumber++;
                double s = Math.Pow(coreEntity.Data[0] - 1, 2);
                double x;

                for (int i = 1; i < Dimensionality; i++)
                {
                    // The weight i + 1 starts at 2 because the x_0 term, weight 1, is handled in
                    // the initial value of s.
                    s += (i + 1) * Math.Pow(2 * Math.Pow(coreEntity.Data[i], 2) - coreEntity.Data[i - 1], 2);
                }

                x = 1.0 / (s + 1e-9);

                FitnessInfo = string.Join("\t", coreEntity.Data);
                FitnessInfo += "\t" + s + "\t" + x;
                return x;
            }
        }

        //8
        //Egg Holder
        public sealed class EggHolderFunction : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-512, 512].
            /// </summary>
            public EggHolderFunction(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -512;
                    Parameters.EncodingInfo.MaxValues[i] = 512;
                }
            }

            /// <summary>
            /// Adds two sine terms for each neighbouring pair, each on the square root of an
            /// absolute value so the root is always real. The objective can be negative, so the
            /// reciprocal below does not keep a lower objective mapping to a higher fitness across
            /// 0.
            /// </summary>
            public override double FitnessFunction(CoreEntity coreEntity)
            {
                FunctionEvaluationNumber++;
                double s = 0;
                double x;

                for (int i = 0; i < Dimensionality - 1; i++)
                {
                    s += -(coreEntity.Data[i + 1] + 47) * Math.Sin(Math.Sqrt(Math.Abs(coreEntity.Data[i + 1] + (coreEntity.Data[i] / 2) + 47)))
                        - coreEntity.Data[i] * Math.Sin(Math.Sqrt(Math.Abs(coreEntity.Data[i] - (coreEntity.Data[i + 1] + 47))));
                }

                x = 1.0 / (s + 1e-9);

                FitnessInfo = string.Join("\t", coreEntity.Data);
                FitnessInfo += "\t" + s + "\t" + x;
                return x;
            }
        }

        //9
        //Griewank
        public sealed class GriewankFunction : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-100, 100].
            /// </summary>
            public GriewankFunction(int dimensions, Optimizers optimizer)
                : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -100;
                    Parameters.EncodingInfo.MaxValues[i] = 100;
                }
            }

            /// <summary>
            /// a accumulates x^2/4000 and b multiplies cos(x_i/√(i+1)), with the weight based on
            /// the one-based position. At the origin a = 0 and b = 1, so f = 0 - 1 + 1 = 0.
            /// </summary>
            public override double FitnessFunction(CoreEntity coreEntity)
            {
                FunctionEvaluationNumber++;
                double a = 0;
                double b = 1;

                for (int i = 0; i < Dimensionality; i++)
                {
                    a += Math.Pow(coreEntity.Data[i], 2) / 4000;
                    b *= Math.Cos(coreEntity.Data[i] / Math.Sqrt(i + 1));
                }

                double f = a - b + 1;
                double fx = 1.0 / (f + 1e-9);

                FitnessInfo = string.Join("\t", coreEntity.Data);
                FitnessInfo += "\t" + f + "\t" + fx;

                return fx;
            }
        }

        //10
        //Mishara1
        public sealed class Mishra1Function : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [0, 1].
            /// </summary>
            public Mishra1Function(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = 0;
                    Parameters.EncodingInfo.MaxValues[i] = 1;
                }
            }

            /// <summary>
            /// Sums Data[0] to Data[D-2]; the last value is not part of s. p then raises (1 + D -
            /// s) to the power (D - s). For D = 2 and x_0 = 1, s = 1 and p = 2^1 = 2, so the
            /// fitness is about 0.5.
            /// </summary>
            public override double FitnessFunction(CoreEntity coreEntity)
            {
                FunctionEvaluationNumber++;
                double s = 0;
                double p;
                double x;

                for (int i = 0; i < Dimensionality - 1; i++)
                {
                    s += coreEntity.Data[i];
                }

                p = Math.Pow((1 + Dimensionality - s), (Dimensionality - s));

                x = 1.0 / (p + 1e-9);

                FitnessInfo = string.Join("\t", coreEntity.Data);
                FitnessInfo += "\t" + p + "\t" + x;
                return x;
            }
        }

        //11
        //Mishara7
        public sealed class Mishra7Function : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-10, 10].
            /// </summary>
            public Mishra7Function(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -10;
                    Parameters.EncodingInfo.MaxValues[i] = 10;
                }
            }

            /// <summary>
            /// s multiplies the values and p multiplies 1..D, so p ends as D factorial. The
            /// objective is (product - D!)^2; for D = 3 and x = (1, 2, 3) both are 6 and it is 0.
            /// </summary>
            public override double FitnessFunction(CoreEntity coreEntity)
            {
                FunctionEvaluationNumber++;
                double s = 1;
                double p = 1;
                double x;

                for (int i = 0; i < Dimensionality; i++)
                {
                    s *= coreEntity.Data[i];
                    p *= (i + 1);
                }

                s = Math.Pow(s - p, 2);

                x = 1.0 / (s + 1e-9);

                FitnessInfo = string.Join("\t", coreEntity.Data);
                FitnessInfo += "\t" + s + "\t" + x;
                return x;
            }
        }

        //12
        //Mishara11
        public sealed class Mishra11Function : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-10, 10].
            /// </summary>
            public Mishra11Function(int dimensions, Optimizers optimizer)
                : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -10;
                    Parameters.EncodingInfo.MaxValues[i] = 10;
                }
            }

            /// <summary>
            /// Takes the arithmetic mean of |x| and the D-th root of the product of |x|, the
            /// geometric mean, and squares their difference. Equal magnitudes make them match: (2,
            /// -2) gives 2 and 2, so the objective is 0. Here x is the objective and fx the
            /// fitness.
            /// </summary>
            public override double FitnessFunction(CoreEntity coreEntity)
            {
                FunctionEvaluationNumber++;
                FitnessInfo = string.Empty;
                double s = 0;
                double p = 1;
                double x;

                for (int i = 0; i < Dimensionality; i++)
                {
                    s += Math.Abs(coreEntity.Data[i]);
                    p *= Math.Abs(coreEntity.Data[i]);
                }

                x = Math.Pow(1.0 / Dimensionality * s - Math.Pow(p, (1.0 / Dimensionality)), 2);
                double fx = 1.0 / (x + 1e-9);

                FitnessInfo = string.Join("\t", coreEntity.Data);
                FitnessInfo += "\t" + x + "\t" + fx;
                return fx;
            }
        }

        //13
        //Pathological
        public sealed class PathologicalFunction : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-100, 100].
            /// </summary>
            public PathologicalFunction(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -100;
                    Parameters.EncodingInfo.MaxValues[i] = 100;
                }
            }

            /// <summary>
            /// One term for each neighbouring pair. For x_i = x_{i+1} = 0 the sine is 0, so the
            /// term is 0.5 + (0 - 0.5)/1 = 0. The sum is stored in f, not in a local, before the
            /// reciprocal is taken.
            /// </summary>
            public override double FitnessFunction(CoreEntity coreEntity)
            {
                FunctionEvaluationNumber++;
                FitnessInfo = string.Empty;
                double s = 0;
                double x;

                for (int i = 0; i < Dimensionality - 1; i++)
                {
                    s += (0.5 + (Math.Pow(Math.Sin(Math.Sqrt(100 * Math.Pow(coreEntity.Data[i], 2) + Math.Pow(coreEntity.Data[i + 1], 2))), 2) - 0.5) / (1 + 0.001 * Math.Pow(coreEntity.Data[i] - coreEntity.Data[i + 1], 4)));
                }

                f = s;

                x = 1.0 / (f + 1e-9);

                FitnessInfo = string.Join("\t", coreEntity.Data);
                FitnessInfo += "\t" + f + "\t" + x;

                return x;
            }
        }

        //14
        //Pinter
        public sealed class PinterFunction : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-10, 10].
            /// </summary>
            public PinterFunction(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -10;
                    Parameters.EncodingInfo.MaxValues[i] = 10;
                }
            }

            /// <summary>
            /// Computes the first-position term before the loop. There x_0's left neighbour wraps
            /// to x_{D-1} and its right neighbour is x_1, and every weight is 1. c, d and e each
            /// accumulate one part of the objective and are summed at the end.
            /// </summary>
            public override double FitnessFunction(CoreEntity coreEntity)
            {
                FunctionEvaluationNumber++;
                // Reads Data[1] and Data[Dimensionality - 1], so at least two values are needed.
                double a = coreEntity.Data[Dimensionality - 1] * Math.Sin(coreEntity.Data[0]) + Math.Sin(coreEntity.Data[1]);
                double b = Math.Pow(coreEntity.Data[Dimensionality - 1], 2) - 2 * coreEntity.Data[0] + 3 * coreEntity.Data[1] - Math.Cos(coreEntity.Data[0]) + 1;
                double c = Math.Pow(coreEntity.Data[0], 2);
                double d = 20 * Math.Pow(Math.Sin(a), 2);
                double e = Math.Log10(1 + Math.Pow(b, 2));

                // The middle terms use weight i + 1 and neighbours i-1 and i+1. With fewer than 3
                // dimensions this loop does not run.
                for (int i = 1; i < Dimensionality - 1; i++)
                {
                    a = coreEntity.Data[i - 1] * Math.Sin(coreEntity.Data[i]) + Math.Sin(coreEntity.Data[i + 1]);
                    b = Math.Pow(coreEntity.Data[i - 1], 2) - 2 * coreEntity.Data[i] + 3 * coreEntity.Data[i + 1] - Math.Cos(coreEntity.Data[i]) + 1;
                    c += (i + 1) * Math.Pow(coreEntity.Data[i], 2);
                    d += 20 * (i + 1) * Math.Pow(Math.Sin(a), 2);
                    e += (i + 1) * Math.Log10(1 + (i + 1) * Math.Pow(b, 2));
                }

                // The last-position term wraps the other way: x_{D-1} uses x_{D-2} on the left and
                // x_0 on the right, with weight D. For D = 2 this and the first term are the only
                // ones, with weights 1 and 2.
                a = coreEntity.Data[Dimensionality - 2] * Math.Sin(coreEntity.Data[Dimensionality - 1]) + Math.Sin(coreEntity.Data[0]);
                b = Math.Pow(coreEntity.Data[Dimensionality - 2], 2) - 2 * coreEntity.Data[Dimensionality - 1] + 3 * coreEntity.Data[0] - Math.Cos(coreEntity.Data[Dimensionality - 1]) + 1;
                c += Dimensionality * Math.Pow(coreEntity.Data[Dimensionality - 1], 2);
                d += 20 * Dimensionality * Math.Pow(Math.Sin(a), 2);
                e += Dimensionality * Math.Log10(1 + Dimensionality * Math.Pow(b, 2));

                // f is the sum of the three accumulated parts: the weighted squares c, the
                // weighted squared sines d and the weighted logarithms e.
                f = c + d + e;

                double fx = 1.0 / (f + 1e-9);

                FitnessInfo = string.Join("\t", coreEntity.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;
            }
        }

        //15
        //PowellSingular2
        public sealed class PowellSingular2Function : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-4, 5].
            /// </summary>
            public PowellSingular2Function(int dimensions, Optimizers optimizer)
                : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -4;
                    Parameters.EncodingInfo.MaxValues[i] = 5;
                }
            }

            /// <summary>
            /// Each loop step reads x_{i-1} to x_{i+2} for i from 1 to D - 3, so a D-value input
            /// gives D - 3 terms. With fewer than four dimensions the loop does not run, f stays 0
            /// and the fitness is 1e9.
            /// </summary>
            public override double FitnessFunction(CoreEntity coreEntity)
            {
                FunctionEvaluationNumber++;
                FitnessInfo = string.Empty;
                FitnessInfo = FitnessInfo + coreEntity.Data[0] + "\t";
                f = 0;

                for (int i = 1; i < Dimensionality - 2; i++)
                {
                    f += Math.Pow((coreEntity.Data[i - 1] + 10 * coreEntity.Data[i]), 2) +
                        5 * Math.Pow((coreEntity.Data[i + 1] - coreEntity.Data[i + 2]), 2) +
                        Math.Pow((coreEntity.Data[i] - 2 * coreEntity.Data[i + 1]), 4) +
                        10 * Math.Pow((coreEntity.Data[i - 1] - coreEntity.Data[i + 2]), 4);
                }

                double fx = 1.0 / (f + 1e-9);

                // Replaces the text set at the start of the method with the full tab-separated
                // record.
                FitnessInfo = string.Join("\t", coreEntity.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;
            }
        }

        //16
        //Qing
        public sealed class QingFunction : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-500, 500].
            /// </summary>
            public QingFunction(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -500;
                    Parameters.EncodingInfo.MaxValues[i] = 500;
                }
            }

            /// <summary>
            /// Each term is (x_i^2 - (i + 1))^2 and is 0 when x_i = ±√(i + 1). For example the
            /// third value (i = 2) is at a zero term at ±√3 ≈ ±1.732.
            /// </summary>
            public override double FitnessFunction(CoreEntity c)
            {
                FunctionEvaluationNumber++;
                FitnessInfo = string.Empty;
                f = 0;
                for (int i = 0; i < Dimensionality; i++)
                {
                    f += Math.Pow(Math.Pow(c.Data[i], 2) - (i + 1), 2);
                }

                double fx = 1.0 / (f + 1e-9);

                FitnessInfo = string.Join("\t", c.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;
            }
        }

        //17
        //Quintic
        public sealed class QuinticFunction : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-10, 10].
            /// </summary>
            public QuinticFunction(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -10;
                    Parameters.EncodingInfo.MaxValues[i] = 10;
                }
            }

            /// <summary>
            /// Sums |x^5 - 3x^4 + 4x^3 + 2x^2 - 10x - 4| over the values. Both x = -1 (-1 - 3 - 4 +
            /// 2 + 10 - 4) and x = 2 (32 - 48 + 32 + 8 - 20 - 4) give 0.
            /// </summary>
            public override double FitnessFunction(CoreEntity c)
            {
                FunctionEvaluationNumber++;
                f = 0;

                for (int i = 0; i < Dimensionality; i++)
                {
                    f += Math.Abs(Math.Pow(c.Data[i], 5) - 3 * Math.Pow(c.Data[i], 4) + 4 * Math.Pow(c.Data[i], 3) + 2 *
                        Math.Pow(c.Data[i], 2) - 10 * c.Data[i] - 4);
                }

                double fx = 1.0 / (f + 1e-9);

                FitnessInfo = string.Join("\t", c.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;
            }
        }

        //18
        //Salomon
        public sealed class SalomonFunction : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-100, 100].
            /// </summary>
            public SalomonFunction(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -100;
                    Parameters.EncodingInfo.MaxValues[i] = 100;
                }
            }

            /// <summary>
            /// b collects the sum of squares, and the objective uses only its square root r as 1 -
            /// cos(2πr) + 0.1r. The origin gives r = 0 and objective 0, and r = 1 gives 1 - 1 + 0.1
            /// = 0.1.
            /// </summary>
            public override double FitnessFunction(CoreEntity c)
            {
                FunctionEvaluationNumber++;
                FitnessInfo = string.Empty;
                double a = 0;
                double b = 0;

                for (int i = 0; i < Dimensionality; i++)
                {
                    b += Math.Pow(c.Data[i], 2);
                    FitnessInfo = FitnessInfo + c.Data[i] + "\t";
                }

                a = 1 - Math.Cos(2 * Math.PI * Math.Sqrt(b)) + 0.1 * Math.Sqrt(b);

                // Values from index Dimensionality to TotalDimensionality - 1 are written to
                // FitnessInfo but are not part of the objective.
                for (int i = Dimensionality; i < TotalDimensionality; i++)
                {
                    FitnessInfo = FitnessInfo + c.Data[i] + "\t";
                }

                double fx = 1.0 / (a + 1e-9);

                // The record here is built with += and already ends with a tab, so the objective
                // and fitness are joined without a leading tab.
                FitnessInfo += a + "\t" + fx;
                return fx;
            }
        }
        //19
        public sealed class SchumerSteiglitzFunction : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-1000, 1000].
            /// </summary>
            public SchumerSteiglitzFunction(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -1000;
                    Parameters.EncodingInfo.MaxValues[i] = 1000;
                }
            }

            /// <summary>
            /// Sums the fourth powers; x = (1, 2) gives 1 + 16 = 17.
            /// </summary>
            public override double FitnessFunction(CoreEntity c)
            {
                FunctionEvaluationNumber++;
                f = 0;
                for (int i = 0; i < Dimensionality; i++)
                {
                    f += Math.Pow(c.Data[i], 4);
                }

                double fx = 1.0 / (f + 1e-9);

                FitnessInfo = string.Join("\t", c.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;
            }
        }

        //20
        //Schwefel
        public sealed class SchwefelFunction : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-100, 100].
            /// </summary>
            public SchwefelFunction(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -100;
                    Parameters.EncodingInfo.MaxValues[i] = 100;
                }
            }

            /// <summary>
            /// Raises the sum of squares to the fifth power; (1, 1) gives 2^5 = 32. Values near the
            /// ±100 bounds make f very large, which drives the fitness towards 0.
            /// </summary>
            public override double FitnessFunction(CoreEntity c)
            {
                FunctionEvaluationNumber++;
                f = 0;
                for (int i = 0; i < Dimensionality; i++)
                {
                    f += Math.Pow(c.Data[i], 2);
                }
                f = Math.Pow(f, 5);

                double fx = 1.0 / (f + 1e-9);

                FitnessInfo = string.Join("\t", c.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;
            }
        }

        //21
        //Schwefel12
        public sealed class Schwefel12Function : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-100, 100].
            /// </summary>
            public Schwefel12Function(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -100;
                    Parameters.EncodingInfo.MaxValues[i] = 100;
                }
            }

            /// <summary>
            /// The inner loop recomputes each prefix sum from scratch, so the work grows with D
            /// squared. For (1, -1) the terms are 1^2 and 0^2, so f = 1.
            /// </summary>
            public override double FitnessFunction(CoreEntity c)
            {
                FunctionEvaluationNumber++;
                f = 0;
                for (int i = 0; i < Dimensionality; i++)
                {
                    double s = 0;
                    // Inner j runs up to i, so term i is the square of the sum of x_0..x_i.
                    for (int j = 0; j <= i; j++)
                    {
                        s += c.Data[j];
                    }
                    f += Math.Pow(s, 2);
                }

                double fx = 1.0 / (f + 1e-9);

                FitnessInfo = string.Join("\t", c.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;
            }
        }

        //22
        //Schwefel24
        public sealed class Schwefel24Function : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [0, 10].
            /// </summary>
            public Schwefel24Function(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = 0;
                    Parameters.EncodingInfo.MaxValues[i] = 10;
                }
            }

            /// <summary>
            /// With all values at 1 each term is 0 + (1 - 1)^2 = 0, so f = 0. The i = 0 term
            /// compares x_0 with its own square.
            /// </summary>
            public override double FitnessFunction(CoreEntity c)
            {
                FunctionEvaluationNumber++;
                f = 0;
                for (int i = 0; i < Dimensionality; i++)
                {
                    // Each term compares x_i with 1 and x_i squared with x_0.
                    f += Math.Pow(c.Data[i] - 1, 2) + Math.Pow(c.Data[0] - Math.Pow(c.Data[i], 2), 2);
                }

                double fx = 1.0 / (f + 1e-9);

                FitnessInfo = string.Join("\t", c.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;
            }
        }

        //23
        //Schwefel220
        public sealed class Schwefel220Function : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-100, 100].
            /// </summary>
            public Schwefel220Function(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -100;
                    Parameters.EncodingInfo.MaxValues[i] = 100;
                }
            }

            /// <summary>
            /// Sums absolute values; (3, -4) gives 7.
            /// </summary>
            public override double FitnessFunction(CoreEntity c)
            {
                FunctionEvaluationNumber++;
                f = 0;
                for (int i = 0; i < Dimensionality; i++)
                {
                    f += Math.Abs(c.Data[i]);
                }

                double fx = 1.0 / (f + 1e-9);

                FitnessInfo = string.Join("\t", c.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;
            }
        }

        //24
        //Schwefel222
        public sealed class Schwefel222Function : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-100, 100].
            /// </summary>
            public Schwefel222Function(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -100;
                    Parameters.EncodingInfo.MaxValues[i] = 100;
                }
            }

            /// <summary>
            /// f sums |x| while s multiplies |x| starting from 1, and the two are added. For (1,
            /// 2): 3 + 2 = 5.
            /// </summary>
            public override double FitnessFunction(CoreEntity c)
            {
                FunctionEvaluationNumber++;
                f = 0;
                double s = 1;
                for (int i = 0; i < Dimensionality; i++)
                {
                    f += Math.Abs(c.Data[i]);
                    s *= Math.Abs(c.Data[i]);
                }
                f += s;
                double fx = 1.0 / (f + 1e-9);

                FitnessInfo = string.Join("\t", c.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;
            }
        }

        //25
        //Schwefel223
        public sealed class Schwefel223Function : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-10, 10].
            /// </summary>
            public Schwefel223Function(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -10;
                    Parameters.EncodingInfo.MaxValues[i] = 10;
                }
            }

            /// <summary>
            /// Sums tenth powers, so each term is not negative. x = 2 gives 1024 and x = 10 gives
            /// 1e10.
            /// </summary>
            public override double FitnessFunction(CoreEntity c)
            {
                FunctionEvaluationNumber++;
                f = 0;
                for (int i = 0; i < Dimensionality; i++)
                {
                    f += Math.Pow(c.Data[i], 10);
                }
                double fx = 1.0 / (f + 1e-9);

                FitnessInfo = string.Join("\t", c.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;
            }
        }

        //26
        //SchafferF6
        public sealed class SchafferF6Function : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-100, 100].
            /// </summary>
            public SchafferF6Function(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -100;
                    Parameters.EncodingInfo.MaxValues[i] = 100;
                }
            }

            /// <summary>
            /// One term for each neighbouring pair, built from the pair's squared distance from the
            /// origin. At the origin the sine is 0, so each term is 0.5 + (0 - 0.5)/1 = 0.
            /// </summary>
            public override double FitnessFunction(CoreEntity c)
            {
                FunctionEvaluationNumber++;
                f = 0;

                for (int i = 0; i < Dimensionality - 1; i++)
                {
                    f += 0.5 + (Math.Pow(Math.Sin(Math.Sqrt(Math.Pow(c.Data[i], 2) + Math.Pow(c.Data[i + 1], 2))), 2) - 0.5) /
                        Math.Pow((1 + 0.001 * (Math.Pow(c.Data[i], 2) + Math.Pow(c.Data[i + 1], 2))), 2);
                }

                double fx = 1.0 / (f + 1e-9);

                FitnessInfo = string.Join("\t", c.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;
            }
        }

        //27
        //Sphere
        public sealed class SphereFunction : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [0, 10], so the origin lies on the lower edge of the box.
            /// </summary>
            public SphereFunction(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = 0;
                    Parameters.EncodingInfo.MaxValues[i] = 10;
                }
            }

            /// <summary>
            /// Sums squares; (3, 4) gives 25 and a fitness of 0.04. The loop body has no braces and
            /// is the single f += line.
            /// </summary>
            public override double FitnessFunction(CoreEntity c)
            {
                FunctionEvaluationNumber++;
                f = 0;
                for (int i = 0; i < Dimensionality; i++)
                    f += Math.Pow(c.Data[i], 2);

                double fx = 1.0 / (f + 1e-9);

                FitnessInfo = string.Join("\t", c.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;
            }
        }

        //28
        //Shubert3
        public sealed class Shubert3Function : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-10, 10].
            /// </summary>
            public Shubert3Function(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -10;
                    Parameters.EncodingInfo.MaxValues[i] = 10;
                }
            }

            /// <summary>
            /// For each value the inner loop adds j·sin((j + 1)x + j) for j = 1 to 4, and f sums
            /// those over all values.
            /// </summary>
            public override double FitnessFunction(CoreEntity c)
            {
                FunctionEvaluationNumber++;
                f = 0;
                for (int i = 0; i < Dimensionality; i++)
                {
                    double s = 0;
                    for (int j = 1; j < 5; j++)
                    {
                        s += j * Math.Sin((j + 1) * c.Data[i] + j);
                    }
                    f += s;
                }

                // Each value adds at least -(1 + 2 + 3 + 4) = -10, so f + 10 * Dimensionality is
                // never negative and a lower Shubert sum gives a larger reciprocal.
                double fx = 1.0 / (f + 10 * Dimensionality + 1e-9);

                FitnessInfo = string.Join("\t", c.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;
            }
        }

        //29
        //Shubert4
        public sealed class Shubert4Function : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-10, 10].
            /// </summary>
            public Shubert4Function(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -10;
                    Parameters.EncodingInfo.MaxValues[i] = 10;
                }
            }

            /// <summary>
            /// Same layout as Shubert3 but with cosine: j·cos((j + 1)x + j) for j = 1 to 4 for each
            /// value.
            /// </summary>
            public override double FitnessFunction(CoreEntity c)
            {
                FunctionEvaluationNumber++;
                f = 0;
                for (int i = 0; i < Dimensionality; i++)
                {
                    double s = 0;
                    for (int j = 1; j < 5; j++)
                    {
                        s += j * Math.Cos((j + 1) * c.Data[i] + j);
                    }
                    f += s;

                }

                // Shifted like Shubert3, so a lower cosine sum gives a larger reciprocal.
                double fx = 1.0 / (f + 10 * Dimensionality + 1e-9);

                FitnessInfo = string.Join("\t", c.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;
            }
        }

        //30
        //SumSquares
        public sealed class SumSquaresFunction : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-10, 10].
            /// </summary>
            public SumSquaresFunction(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -10;
                    Parameters.EncodingInfo.MaxValues[i] = 10;
                }
            }

            /// <summary>
            /// Weights each square by its one-based position; (1, 1) gives 1 + 2 = 3.
            /// </summary>
            public override double FitnessFunction(CoreEntity c)
            {
                FunctionEvaluationNumber++;
                f = 0;
                for (int i = 0; i < Dimensionality; i++)
                {
                    f += (i + 1) * Math.Pow(c.Data[i], 2);
                    FitnessInfo = FitnessInfo + c.Data[i] + "\t";
                }

                double fx = 1.0 / (f + 1e-9);
                // The Join replaces any text the loop added, so FitnessInfo holds only this
                // evaluation's record.
                FitnessInfo = string.Join("\t", c.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;
            }
        }

        //31
        //Styblinski
        public sealed class StyblinskiTangFunction : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-5, 5].
            /// </summary>
            public StyblinskiTangFunction(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -5;
                    Parameters.EncodingInfo.MaxValues[i] = 5;
                }
            }

            /// <summary>
            /// Each term is x^4 - 16x^2 + 5x. x = 0 gives 0 and x = 1 gives 1 - 16 + 5 = -10, so
            /// the sum is often negative before the halving and shift below.
            /// </summary>
            public override double FitnessFunction(CoreEntity c)
            {
                FunctionEvaluationNumber++;
                f = 0;
                for (int i = 0; i < Dimensionality; i++)
                {
                    f += Math.Pow(c.Data[i], 4) - 16 * Math.Pow(c.Data[i], 2) + 5 * c.Data[i];
                }
                f = f / 2;

                // The objective is halved after the loop. Its minimum is about -39.16617 per value,
                // so the fitness shifts f by that much and the minimum maps to the largest fitness.
                double fx = 1.0 / (f + 39.16617 * Dimensionality + 1e-9);

                FitnessInfo = string.Join("\t", c.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;
            }
        }

        //32
        //Trid6
        public sealed class Trid6Function : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-36, 36].
            /// </summary>
            public Trid6Function(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -36;
                    Parameters.EncodingInfo.MaxValues[i] = 36;
                }
            }

            /// <summary>
            /// Starts f with (x_0 - 1)^2, then adds (x_i - 1)^2 for the other values and collects
            /// x_i·x_{i-1} for each neighbouring pair in s.
            /// </summary>
            public override double FitnessFunction(CoreEntity c)
            {
                FunctionEvaluationNumber++;
                f = Math.Pow(c.Data[0] - 1, 2);
                double s = 0;
                FitnessInfo = FitnessInfo + c.Data[0] + "\t";
                for (int i = 1; i < Dimensionality; i++)
                {
                    f += Math.Pow(c.Data[i] - 1, 2);
                    s += c.Data[i] * c.Data[i - 1];
                }

                f -= s;

                // f is built from the squared terms minus the sum of neighbour products. Its minimum
                // is -D(D+4)(D-1)/6, so the fitness shifts f by that much.
                double fx = 1.0 / (f + Dimensionality * (Dimensionality + 4) * (Dimensionality - 1) / 6.0 + 1e-9);

                FitnessInfo = string.Join("\t", c.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;
            }

        }

        //33
        //Trigonometric1
        public sealed class Trigonometric1Function : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [0, π].
            /// </summary>
            public Trigonometric1Function(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = 0;
                    Parameters.EncodingInfo.MaxValues[i] = Math.PI;
                }
            }

            /// <summary>
            /// The inner loop sums cos over all values and gives the same s on every outer step.
            /// Each outer term is (D - s + (i + 1)(1 - cos x_i - sin x_i))^2. At the origin s = D
            /// and each bracket is 0, so f = 0.
            /// </summary>
            public override double FitnessFunction(CoreEntity c)
            {
                FunctionEvaluationNumber++;
                f = 0;
                for (int i = 0; i < Dimensionality; i++)
                {
                    double s = 0;
                    for (int j = 0; j < Dimensionality; j++)
                    {
                        s += Math.Cos(c.Data[j]);
                    }
                    f += Math.Pow(Dimensionality - s + (i + 1) * (1 - Math.Cos(c.Data[i]) - Math.Sin(c.Data[i])), 2);
                }
                double fx = 1.0 / (f + 1e-9);

                FitnessInfo = string.Join("\t", c.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;
            }
        }

        //34
        //Trigonometric2
        public sealed class Trigonometric2Function : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-500, 500].
            /// </summary>
            public Trigonometric2Function(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -500;
                    Parameters.EncodingInfo.MaxValues[i] = 500;
                }
            }

            /// <summary>
            /// f starts at 1, so the objective is at least 1 and the fitness is at most about 1. g
            /// depends only on x_0 and is added once for each value, D times in all. With every
            /// value at 0.9, g = 0, each term is 0, f = 1 and the fitness is about 1.
            /// </summary>
            public override double FitnessFunction(CoreEntity c)
            {
                FunctionEvaluationNumber++;
                f = 1;
                double g = 6 * Math.Pow(Math.Sin(14 * Math.Pow(c.Data[0] - 0.9, 2)), 2);
                for (int i = 0; i < Dimensionality; i++)
                {
                    f += 8 * Math.Pow(Math.Sin(7 * Math.Pow((c.Data[i] - 0.9), 2)), 2) + g + Math.Pow(c.Data[i] - 0.9, 2);
                }
                double fx = 1.0 / (f + (1e-9));

                FitnessInfo = string.Join("\t", c.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;
            }
        }

        //35
        //Zakharov
        public sealed class ZakharovFunction : BenchmarkProblem
        {
            /// <summary>
            /// Bounds every value to [-5, 10], an asymmetric range.
            /// </summary>
            public ZakharovFunction(int dimensions, Optimizers optimizer) : base(dimensions, optimizer)
            {
                for (int i = 0; i < dimensions; i++)
                {
                    Parameters.EncodingInfo.MinValues[i] = -5;
                    Parameters.EncodingInfo.MaxValues[i] = 10;
                }
            }

            /// <summary>
            /// s sums squares and g sums one-based weighted values in the same pass. For (1, -1), s
            /// = 2 and g = 1 - 2 = -1, so f = 2 + 0.25 + 0.0625 = 2.3125.
            /// </summary>
            public override double FitnessFunction(CoreEntity c)
            {
                FunctionEvaluationNumber++;
                double s = 0;
                double g = 0;

                for (int i = 0; i < Dimensionality; i++)
                {
                    s += Math.Pow(c.Data[i], 2);
                    g += (i + 1) * c.Data[i];
                }

                f = s + Math.Pow(g / 2, 2) + Math.Pow(g / 2, 4);
                // The fitness uses f, the sum of squares plus the second and fourth powers of half
                // the weighted sum.
                double fx = 1.0 / (f + 1e-9);

                FitnessInfo = string.Join("\t", c.Data);
                FitnessInfo += "\t" + f + "\t" + fx;
                return fx;

            }
        }
    }
}
