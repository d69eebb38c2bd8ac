/*
 * Supplies random numbers to the rest of the program through static methods that share
 * process-wide state. Uniform draws come either from a shared System.Random or from a two-part
 * multiply-with-carry generator whose state lives in static fields. Normal draws invert a uniform
 * through a piecewise approximation of the inverse normal CDF. The three GenerateRandomNumber
 * overloads switch on a RandomNumberGeneratorApproach value to pick a shared Troschuetz.Random
 * distribution, a Halton-style value, or one step of a chaotic map on a fresh uniform. One
 * overload writes a parameter into some of the shared distribution instances, where it stays for
 * later calls, and another rescales results into a low-high range.
 */
using AITB.Core;

using System;

using static AITB.Core.MyEnums;

using MyBernoulliDistribution = Troschuetz.Random.Distributions.Discrete.BernoulliDistribution;
using MyBetaDistribution = Troschuetz.Random.Distributions.Continuous.BetaDistribution;
using MyBetaPrimeDistribution = Troschuetz.Random.Distributions.Continuous.BetaPrimeDistribution;
using MyBinomialDistribution = Troschuetz.Random.Distributions.Discrete.BinomialDistribution;
using MyCauchyDistribution = Troschuetz.Random.Distributions.Continuous.CauchyDistribution;
using MyChiDistribution = Troschuetz.Random.Distributions.Continuous.ChiDistribution;
using MyChiSquareDistribution = Troschuetz.Random.Distributions.Continuous.ChiSquareDistribution;
using MyErlangDistribution = Troschuetz.Random.Distributions.Continuous.ErlangDistribution;
using MyFisherSnedecorDistribution = Troschuetz.Random.Distributions.Continuous.FisherSnedecorDistribution;
using MyFisherTippettDistribution = Troschuetz.Random.Distributions.Continuous.FisherTippettDistribution;
using MyGammaDistribution = Troschuetz.Random.Distributions.Continuous.GammaDistribution;
using MyPoissonDistribution = Troschuetz.Random.Distributions.Discrete.PoissonDistribution;
using MyRayleighDistribution = Troschuetz.Random.Distributions.Continuous.RayleighDistribution;
using MyWeibullDistribution = Troschuetz.Random.Distributions.Continuous.WeibullDistribution;
using ExponentialDistribution = Troschuetz.Random.Distributions.Continuous.ExponentialDistribution;

namespace AITB.Helpers
{
    /// <summary>
    /// Every member is static, so all callers share the generator state and the distribution
    /// instances below.
    /// </summary>
    internal class ExtendedRandom
    {
        private static readonly Random _uniformRandom = new Random();
        /// <summary>
        /// _mZ and _mW are the two states of the generator in GetUint; both start from fixed
        /// values, so the NextUniform sequence is the same in every run of the process.
        /// </summary>
        private static uint _mZ = 362436069;
        private const double _oneOverRootTwoPi = 0.398942280401433;
        /// <summary>
        /// IA through RNMX, together with iy, iv and idum, serve ran1. IQ and IR are IM / IA and IM
        /// % IA (16807 * 127773 = 2147480811, remainder 2836), which lets ran1 form IA * idum mod
        /// IM piecewise.
        /// </summary>
        private const long IA = 16807;
        private const long IM = 2147483647;
        private const double AM = 1.0 / IM;
        private const long IQ = 127773;
        private const long IR = 2836;
        private const int NTAB = 32;
        /// <summary>
        /// (IM - 1) / NTAB is integer division giving 67108863, plus 1, so any iy below IM divides
        /// to a slot from 0 to 31.
        /// </summary>
        private const double NDIV = 1 + (IM - 1) / NTAB;
        private const double EPS = 1.2e-7;
        /// <summary>
        /// RNMX caps the ran1 output just below 1.0.
        /// </summary>
        private const double RNMX = (1.0 - EPS);
        private static uint _mW = 521288629;
        private static long iy = 0;
        private static readonly long[] iv = new long[NTAB];
        private static long idum;

        /// <summary>
        /// Built with parameterless constructors, so each uses its library defaults until the
        /// two-argument GenerateRandomNumber overload sets Lambda or Sigma on the Poisson, Rayleigh
        /// or exponential instance.
        /// </summary>
        private static readonly MyBernoulliDistribution _bernoulliDistribution = new MyBernoulliDistribution();
        private static readonly MyBetaDistribution _betaDistribution = new MyBetaDistribution();
        private static readonly MyBetaPrimeDistribution _betaPrimeDistribution = new MyBetaPrimeDistribution();
        private static readonly MyBinomialDistribution _binomialDistribution = new MyBinomialDistribution();
        private static readonly MyCauchyDistribution _cauchyDistribution = new MyCauchyDistribution();
        private static readonly MyChiDistribution _chiDistribution = new MyChiDistribution();
        private static readonly MyChiSquareDistribution _chiSquareDistribution = new MyChiSquareDistribution();
        private static readonly MyErlangDistribution _erlangDistribution = new MyErlangDistribution();
        private static readonly MyFisherSnedecorDistribution _fisherSnedecorDistribution = new MyFisherSnedecorDistribution();
        private static readonly MyFisherTippettDistribution _fisherTippettDistribution = new MyFisherTippettDistribution();
        private static readonly MyGammaDistribution _gammaDistribution = new MyGammaDistribution();
        private static readonly MyPoissonDistribution _poissonDistribution = new MyPoissonDistribution();
        private static readonly MyRayleighDistribution _rayleighDistribution = new MyRayleighDistribution();
        private static readonly MyWeibullDistribution _weibullDistribution = new MyWeibullDistribution();
        private static readonly ExponentialDistribution _exponentialDistribution = new ExponentialDistribution();

        /// <summary>
        /// Standard normal density; at x = 0 it returns the constant itself, about 0.3989.
        /// </summary>
        private static double NormalDensity(double x)
        {
            return _oneOverRootTwoPi * Math.Exp(-x * x / 2.0);
        }

        /// <summary>
        /// Maps a probability u in (0, 1) to the standard normal quantile. Near the centre a ratio
        /// of polynomials in (u - 0.5) squared is used; in the tails the smaller of u and 1 - u
        /// goes through log(-log(.)) into a degree-eight polynomial, and the sign comes from the
        /// side u was on. A u of exactly 0 or 1 makes the inner logarithm infinite, so callers must
        /// exclude those values.
        /// </summary>
        private static double InverseCumulativeNormal(double u)
        {
            double[] a =
            {
                2.50662823884,
                -18.61500062529,
                41.39119773534,
                -25.44106049637
            };

            double[] b =
            {
                -8.4735109309,
                23.08336743743,
                -21.06224101826,
                3.13082909833
            };

            double[] c =
            {
                0.3374754822726147,
                0.9761690190917186,
                0.1607979714918209,
                0.0276438810333863,
                0.0038405729373609,
                0.0003951896511919,
                3.21767881768e-5,
                2.888167364e-07,
                3.960315187e-07
            };

            double temp1 = u - 0.5;
            double x;

            // The central branch covers u in (0.08, 0.92); u = 0.5 gives temp1 = 0 and so x = 0.
            if (Math.Abs(temp1) < 0.42)
            {
                double temp2 = temp1 * temp1;
                x = temp1 * (((a[3] * temp2 + a[2]) * temp2 + a[1]) * temp2 + a[0]) /
                    ((((b[3] * temp2 + b[2]) * temp2 + b[1]) * temp2 + b[0]) * temp2 + 1.0);
            }
            else
            {
                // Folds the upper tail onto the lower one, so the log-log step always sees a value
                // of at most 0.08. That makes -log(x) above 2.5 and its logarithm positive.
                x = u;
                if (temp1 > 0.0) x = 1.0 - u;

                x = Math.Log(-Math.Log(x));

                x = c[0] + x * (c[1] + x * (c[2] + x * (c[3] + x *
                           (c[4] + x * (c[5] + x * (c[6] + x * (c[7] + x * c[8])))))));

                // The tail polynomial yields a positive quantile, so values of u below 0.5 have
                // their sign flipped into the lower tail.
                if (temp1 < 0.0) x = -x;
            }

            return x;
        }

        /// <summary>
        /// Draws from a normal distribution with the given mean and standard deviation by inverting
        /// a uniform from the shared System.Random. NextDouble can return 0, so the loop redraws
        /// until r lies strictly inside (0, 1). A draw of r = 0.5 returns exactly mean.
        /// </summary>
        public static double NextNormal(double mean, double stdev)
        {
            double r = 0;
            while (r == 0 || r == 1) r = _uniformRandom.NextDouble();

            double rnd = InverseCumulativeNormal(r);
            return (stdev * rnd) + mean;
        }

        #region Marsaglia

        /// <summary>
        /// Turns a 32-bit value from GetUint into a double. Adding 1 before scaling keeps the
        /// result above zero (u = 0 gives about 2.3e-10), and the largest u still stays below 1.
        /// </summary>
        public static double NextUniform()
        {
            uint u = GetUint();
            return (u + 1.0) * 2.32806435454494e-10;
        }

        /// <summary>
        /// Each state uses its low 16 bits as the multiplicand and its high 16 bits as the carry,
        /// with multipliers 36969 and 18000. The result joins the low half of _mZ, shifted up, with
        /// the low half of _mW. Both fields are updated in place, so every output depends on all
        /// prior calls.
        /// </summary>
        private static uint GetUint()
        {
            _mZ = 36969 * (_mZ & 65535) + (_mZ >> 16);
            _mW = 18000 * (_mW & 65535) + (_mW >> 16);
            return (_mZ << 16) + (_mW & 65535);
        }

        #endregion

        /// <summary>
        /// maxVal is exclusive, so NextUniformInteger(0, 10) yields 0 to 9. Equal bounds return
        /// minVal, and System.Random throws if minVal exceeds maxVal.
        /// </summary>
        public static int NextUniformInteger(int minVal, int maxVal)
        {
            return _uniformRandom.Next(minVal, maxVal);
        }

        /// <summary>
        /// Picks one of ten primes as the base and an integer n from 10 to 39, then writes the base
        /// digits of n after the radix point in reverse order. With base 2 and n = 11 (binary
        /// 1011), the loop adds 1/2, 1/4, 0 and 1/16, giving 0.8125. Results lie in [0, 1), and
        /// each call is an independent random pick rather than the next term of a running sequence.
        /// </summary>
        public static double Halton()
        {
            int[] radix = { 2, 3, 5, 7, 11, 13, 17, 19, 23, 29 };
            int index = radix[NextUniformInteger(0, 10)];
            int h = index;
            double sum = 0;
            double n = NextUniformInteger(10, 40);

            while (n > 0)
            {
                // The lowest remaining digit goes to the next place right of the point, and h
                // grows by the base each round.
                double modulus = n % index;
                sum = sum + modulus / h;
                n = Math.Floor(n / index);
                h = h * index;
            }

            return sum;
        }

        /// <summary>
        /// Averages five uniforms from System.Random. The result has mean 0.5, lies in [0, 1), and
        /// has a bell-like spread narrower than a single uniform (variance 1/60 against 1/12).
        /// </summary>
        public static double GaussDistribution()
        {
            double sum = 0;

            for (var i = 0; i < 5; i++)
            {
                sum += _uniformRandom.NextDouble();
            }

            return sum / 5;
        }

        /// <summary>
        /// Cauchy variate by the tangent inverse CDF, centred at 0.5 with scale 0.25. It is
        /// unbounded: a uniform draw of 0.99 gives about 0.5 + 0.25 * 31.8, roughly 8.45.
        /// </summary>
        public static double CauchyDistribution()
        {
            return 0.5 + 0.25 * Math.Tan(Math.PI * (_uniformRandom.NextDouble() - 0.5));
        }

        /// <summary>
        /// Same tangent transform with location 0 and scale 1.
        /// </summary>
        public static double StandardCauchyDistribution()
        {
            return Math.Tan(Math.PI * (_uniformRandom.NextDouble() - 0.5));
        }

        // Fun stuff
        public static int SplitDataInInterval(int numberOfSplits)
        {
            // Returns a bucket number from 1 to numberOfSplits for a NextUniform draw, with each
            // bucket covering an equal share of [0, 1). With 4 splits and a draw of 0.6, the
            // thresholds 0.25 and 0.5 fail and 0.75 succeeds at i = 2, so 3 is returned.
            var interval = 1.0 / numberOfSplits;

            var split = interval;
            var chosenPoint = NextUniform();

            // Thresholds build up by repeated addition, so rounding can leave the last one below
            // the draw; the fall-through return then gives the last bucket. With numberOfSplits of
            // 0 the loop never runs and 0 is returned.
            for (var i = 0; i < numberOfSplits; i++)
            {
                if (chosenPoint < split) return i + 1;
                split += interval;
            }

            // Safety net
            return numberOfSplits;
        }

        /// <summary>
        /// Advances idum with multiplier IA modulo IM. It splits idum by IQ so that both IA *
        /// remainder and IR * k stay below IM, then adds IM back when the difference is negative.
        /// The previous output iy picks a slot of iv; the value stored there becomes the new output
        /// and is replaced by the fresh idum, which shuffles the raw sequence. The output is AM *
        /// iy, capped at RNMX.
        /// </summary>
        private static double ran1()
        {
            var k = idum / IQ;
            idum = IA * (idum - k * IQ) - IR * k;
            if (idum < 0) idum += IM;
            int j = (int)(iy / NDIV);
            iy = iv[j];
            iv[j] = idum;
            var temp = AM * iy;
            return (temp > RNMX) ? RNMX : temp;
        }

        /// <summary>
        /// Scales a NextUniform draw linearly into [low, high). The cast to float rounds to single
        /// precision before widening back, so a value of 0.1 would return as 0.100000001490116.
        /// </summary>
        public static double RandomValue(double low, double high)
        {
            return (float)(NextUniform() * (high - low) + low);
        }

        /// <summary>
        /// Returns one draw for the chosen approach with fixed settings. The library distributions
        /// use whatever parameters their shared instances currently hold, which the two-argument
        /// overload may have changed. Unlisted enum values fall back to NextUniform.
        /// </summary>
        public static double GenerateRandomNumber(Core.MyEnums.RandomNumberGeneratorApproach rng)
        {
            switch (rng)
            {
                case RandomNumberGeneratorApproach.ClassicVS:
                    return NextUniform();

                case RandomNumberGeneratorApproach.BernoulliDistribution:
                    return _bernoulliDistribution.NextDouble();

                case RandomNumberGeneratorApproach.BetaDistribution:
                    return _betaDistribution.NextDouble();

                case RandomNumberGeneratorApproach.BetaPrimeDistribution:
                    return _betaPrimeDistribution.NextDouble();

                case RandomNumberGeneratorApproach.BinomialDistribution:
                    return _binomialDistribution.NextDouble();

                case RandomNumberGeneratorApproach.CauchyDistribution:
                    return _cauchyDistribution.NextDouble();

                case RandomNumberGeneratorApproach.ChiDistribution:
                    return _chiDistribution.NextDouble();

                case RandomNumberGeneratorApproach.ChiSquareDistribution:
                    return _chiSquareDistribution.NextDouble();

                case RandomNumberGeneratorApproach.ErlangDistribution:
                    return _erlangDistribution.NextDouble();

                case RandomNumberGeneratorApproach.FischerSnedecorDistribution:
                    return _fisherSnedecorDistribution.NextDouble();

                case RandomNumberGeneratorApproach.FisherTippettDistribution:
                    return _fisherTippettDistribution.NextDouble();

                case RandomNumberGeneratorApproach.GammaDistribution:
                    return _gammaDistribution.NextDouble();

                case RandomNumberGeneratorApproach.HaltonPoints:
                    return Halton();

                case RandomNumberGeneratorApproach.PoissonDistribution:
                    return _poissonDistribution.NextDouble();

                case RandomNumberGeneratorApproach.RayleighDistribution:
                    return _rayleighDistribution.NextDouble();

                case RandomNumberGeneratorApproach.WeibullDistribution:
                    return _weibullDistribution.NextDouble();

                case RandomNumberGeneratorApproach.ExponentialDistribution:
                    return _exponentialDistribution.NextDouble();

                // Each chaos case applies one step of a map to a fresh NextUniform value instead
                // of iterating a stored state. The circle map is not reduced modulo 1, so x = 0.75
                // gives 0.75 + 0.2 + 0.5 / (2π), about 1.03.
                case RandomNumberGeneratorApproach.Chaos_CircleMap:
                    var a = 0.5;
                    var b = 0.2;
                    var x = NextUniform();

                    return x + b - a / (2 * Math.PI) * Math.Sin(2 * Math.PI * x);

                // With r = 2.59, the peak of x(1 - x²) is at x ≈ 0.577 with a value near 0.385, so
                // results stay between 0 and about 0.997.
                case RandomNumberGeneratorApproach.Chaos_CubicMap:
                    var r = 2.59;
                    var x1 = NextUniform();

                    return r * x1 * (1 - x1 * x1);

                // With r = 4 the output covers (0, 1] and reaches 1 at x = 0.5.
                case RandomNumberGeneratorApproach.Chaos_LogisticMap:
                    var r1 = 4.0;
                    var x2 = NextUniform();

                    return r1 * x2 * (1 - x2);

                // The tent map doubles the distance from the nearer end: 0.3 maps to 0.6, and 0.8
                // maps to 0.4.
                case RandomNumberGeneratorApproach.Chaos_TentMap:
                    var x3 = NextUniform();

                    if (x3 < 0.5) return 2 * x3;
                    return 2 * (1 - x3);

                default:
                    return NextUniform();
            }
        }

        /// <summary>
        /// Uses the same dispatch, but paramValue sets the Poisson and exponential Lambda, the
        /// Rayleigh Sigma, the circle map's a, and the r of the cubic and logistic maps. The other
        /// cases ignore it.
        /// </summary>
        public static double GenerateRandomNumber(RandomNumberGeneratorApproach rng, double paramValue)
        {
            switch (rng)
            {
                case RandomNumberGeneratorApproach.ClassicVS:
                    return NextUniform();

                case RandomNumberGeneratorApproach.BernoulliDistribution:
                    return _bernoulliDistribution.NextDouble();

                case RandomNumberGeneratorApproach.BetaDistribution:
                    return _betaDistribution.NextDouble();

                case RandomNumberGeneratorApproach.BetaPrimeDistribution:
                    return _betaPrimeDistribution.NextDouble();

                case RandomNumberGeneratorApproach.BinomialDistribution:
                    return _binomialDistribution.NextDouble();

                case RandomNumberGeneratorApproach.CauchyDistribution:
                    return _cauchyDistribution.NextDouble();

                case RandomNumberGeneratorApproach.ChiDistribution:
                    return _chiDistribution.NextDouble();

                case RandomNumberGeneratorApproach.ChiSquareDistribution:
                    return _chiSquareDistribution.NextDouble();

                case RandomNumberGeneratorApproach.ErlangDistribution:
                    return _erlangDistribution.NextDouble();

                case RandomNumberGeneratorApproach.FischerSnedecorDistribution:
                    return _fisherSnedecorDistribution.NextDouble();

                case RandomNumberGeneratorApproach.FisherTippettDistribution:
                    return _fisherTippettDistribution.NextDouble();

                case RandomNumberGeneratorApproach.GammaDistribution:
                    return _gammaDistribution.NextDouble();

                case RandomNumberGeneratorApproach.HaltonPoints:
                    return Halton();

                case RandomNumberGeneratorApproach.PoissonDistribution:
                    // Assigning to the shared instance leaves this Lambda in place for later calls
                    // of every overload, including the one without a parameter.
                    _poissonDistribution.Lambda = paramValue;
                    return _poissonDistribution.NextDouble();

                case RandomNumberGeneratorApproach.RayleighDistribution:
                    _rayleighDistribution.Sigma = paramValue;
                    return _rayleighDistribution.NextDouble();

                case RandomNumberGeneratorApproach.WeibullDistribution:
                    return _weibullDistribution.NextDouble();

                case RandomNumberGeneratorApproach.ExponentialDistribution:
                    _exponentialDistribution.Lambda = paramValue;
                    return _exponentialDistribution.NextDouble();

                case RandomNumberGeneratorApproach.Chaos_CircleMap:
                    // With paramValue = 0 the sine term vanishes and the result is simply x + 0.2.
                    var a = paramValue;
                    var b = 0.2;
                    var x = NextUniform();

                    return x + b - a / (2 * Math.PI) * Math.Sin(2 * Math.PI * x);

                case RandomNumberGeneratorApproach.Chaos_CubicMap:
                    var r = paramValue;
                    var x1 = NextUniform();

                    return r * x1 * (1 - x1 * x1);

                case RandomNumberGeneratorApproach.Chaos_LogisticMap:
                    // A logistic r above 4 can push the result past 1; for example, r = 5 at x =
                    // 0.5 gives 1.25.
                    var r1 = paramValue;
                    var x2 = NextUniform();

                    return r1 * x2 * (1 - x2);

                case RandomNumberGeneratorApproach.Chaos_TentMap:
                    var x3 = NextUniform();

                    if (x3 < 0.5) return 2 * x3;
                    return 2 * (1 - x3);

                default:
                    return NextUniform();
            }
        }

        /// <summary>
        /// Maps each draw v to v * (high - low) + low. The uniform-style sources and the Bernoulli
        /// and beta draws are scaled as they are; the other library distributions and Halton are
        /// divided by 100 first, so an exponential draw of 2.0 with low 0 and high 10 gives 0.2.
        /// Several of these sources are not bounded by 1, so results can fall outside [low, high].
        /// </summary>
        public static double GenerateRandomNumber(RandomNumberGeneratorApproach rng, double low, double high)
        {
            switch (rng)
            {
                case RandomNumberGeneratorApproach.ClassicVS:
                    return NextUniform() * (high - low) + low;

                case RandomNumberGeneratorApproach.BernoulliDistribution:
                    return _bernoulliDistribution.NextDouble() * (high - low) + low;

                case RandomNumberGeneratorApproach.BetaDistribution:
                    return _betaDistribution.NextDouble() * (high - low) + low;

                case RandomNumberGeneratorApproach.BetaPrimeDistribution:
                    return _betaPrimeDistribution.NextDouble() / 100 * (high - low) + low;

                case RandomNumberGeneratorApproach.BinomialDistribution:
                    return _binomialDistribution.NextDouble() / 100 * (high - low) + low;

                case RandomNumberGeneratorApproach.CauchyDistribution:
                    return _cauchyDistribution.NextDouble() / 100 * (high - low) + low;

                case RandomNumberGeneratorApproach.ChiDistribution:
                    return _chiDistribution.NextDouble() / 100 * (high - low) + low;

                case RandomNumberGeneratorApproach.ChiSquareDistribution:
                    return _chiSquareDistribution.NextDouble() / 100 * (high - low) + low;

                case RandomNumberGeneratorApproach.ErlangDistribution:
                    return _erlangDistribution.NextDouble() / 100 * (high - low) + low;

                case RandomNumberGeneratorApproach.FischerSnedecorDistribution:
                    return _fisherSnedecorDistribution.NextDouble() / 100 * (high - low) + low;

                case RandomNumberGeneratorApproach.FisherTippettDistribution:
                    return _fisherTippettDistribution.NextDouble() / 100 * (high - low) + low;

                case RandomNumberGeneratorApproach.GammaDistribution:
                    return _gammaDistribution.NextDouble() / 100 * (high - low) + low;

                // Halton values lie in [0, 1), so after the division this case lands in [low, low
                // + (high - low) / 100).
                case RandomNumberGeneratorApproach.HaltonPoints:
                    return Halton() / 100 * (high - low) + low;

                case RandomNumberGeneratorApproach.PoissonDistribution:
                    return _poissonDistribution.NextDouble() / 100 * (high - low) + low;

                case RandomNumberGeneratorApproach.RayleighDistribution:
                    return _rayleighDistribution.NextDouble() / 100 * (high - low) + low;

                case RandomNumberGeneratorApproach.WeibullDistribution:
                    return _weibullDistribution.NextDouble() / 100 * (high - low) + low;

                case RandomNumberGeneratorApproach.ExponentialDistribution:
                    return _exponentialDistribution.NextDouble() / 100 * (high - low) + low;

                // The chaos cases reuse the fixed settings of the first overload. Because the
                // circle map can exceed 1, its scaled value can pass high.
                case RandomNumberGeneratorApproach.Chaos_CircleMap:
                    var a = 0.5;
                    var b = 0.2;
                    var x = NextUniform();

                    return (x + b - a / (2 * Math.PI) * Math.Sin(2 * Math.PI * x)) * (high - low) + low;

                case RandomNumberGeneratorApproach.Chaos_CubicMap:
                    var r = 2.59;
                    var x1 = NextUniform();

                    return r * x1 * (1 - x1 * x1) * (high - low) + low;

                case RandomNumberGeneratorApproach.Chaos_LogisticMap:
                    var r1 = 4.0;
                    var x2 = NextUniform();

                    return r1 * x2 * (1 - x2) * (high - low) + low;

                case RandomNumberGeneratorApproach.Chaos_TentMap:
                    var x3 = NextUniform();

                    // Tent results lie in (0, 1], so the scaled value equals high when x3 is
                    // exactly 0.5.
                    if (x3 < 0.5) return 2 * x3 * (high - low) + low;
                    return 2 * (1 - x3) * (high - low) + low;

                default:
                    return NextUniform() * (high - low) + low;
            }
        }
    }
}
