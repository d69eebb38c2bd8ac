// Stand-in for Troschuetz.Random, which no registry serves here: only the distribution classes and
// members that AITB.Helpers.ExtendedRandom calls. Each one draws for real through
// MathNet.Numerics.Distributions.
using System;
using MathNet.Numerics.Distributions;

namespace Troschuetz.Random.Distributions.Discrete
{
    public class BernoulliDistribution
    {
        /// <summary>
        /// The probability is fixed at 0.5 in this stub, while Troschuetz.Random's
        /// BernoulliDistribution lets it be changed through its Alpha property.
        /// </summary>
        private readonly Bernoulli _distribution = new Bernoulli(0.5);
        public double NextDouble() { return _distribution.Sample(); }
    }

    public class BinomialDistribution
    {
        private readonly Binomial _distribution = new Binomial(0.5, 1);
        public double NextDouble() { return _distribution.Sample(); }
    }

    public class PoissonDistribution
    {
        private Poisson _distribution = new Poisson(1);
        /// <summary>
        /// Lambda can only be set here, and each set replaces the sampler; in Troschuetz.Random it
        /// can also be read back. The Sigma and Lambda setters below are alike.
        /// </summary>
        public double Lambda { set { _distribution = new Poisson(value); } }
        public double NextDouble() { return _distribution.Sample(); }
    }
}

namespace Troschuetz.Random.Distributions.Continuous
{
    public class BetaDistribution
    {
        private readonly Beta _distribution = new Beta(1, 1);
        public double NextDouble() { return _distribution.Sample(); }
    }

    /// <summary>Beta-prime draw as B/(1-B) from a Beta(2, 2) draw B.</summary>
    public class BetaPrimeDistribution
    {
        private readonly Beta _distribution = new Beta(2, 2);
        public double NextDouble() { var b = _distribution.Sample(); return b / (1 - b); }
    }

    public class CauchyDistribution
    {
        private readonly Cauchy _distribution = new Cauchy(1, 1);
        public double NextDouble() { return _distribution.Sample(); }
    }

    public class ChiDistribution
    {
        private readonly Chi _distribution = new Chi(1);
        public double NextDouble() { return _distribution.Sample(); }
    }

    public class ChiSquareDistribution
    {
        private readonly ChiSquared _distribution = new ChiSquared(1);
        public double NextDouble() { return _distribution.Sample(); }
    }

    public class ErlangDistribution
    {
        private readonly Erlang _distribution = new Erlang(1, 1.0);
        public double NextDouble() { return _distribution.Sample(); }
    }

    public class FisherSnedecorDistribution
    {
        private readonly FisherSnedecor _distribution = new FisherSnedecor(1, 1);
        public double NextDouble() { return _distribution.Sample(); }
    }

    /// <summary>Fisher-Tippett (Gumbel) draw with location 0 and scale 1, by inverting its CDF.</summary>
    public class FisherTippettDistribution
    {
        private readonly ContinuousUniform _uniform = new ContinuousUniform(0, 1);
        public double NextDouble() { return -Math.Log(-Math.Log(_uniform.Sample())); }
    }

    public class GammaDistribution
    {
        private readonly Gamma _distribution = new Gamma(1, 1);
        public double NextDouble() { return _distribution.Sample(); }
    }

    public class RayleighDistribution
    {
        private Rayleigh _distribution = new Rayleigh(1);
        public double Sigma { set { _distribution = new Rayleigh(value); } }
        public double NextDouble() { return _distribution.Sample(); }
    }

    public class WeibullDistribution
    {
        private readonly Weibull _distribution = new Weibull(1, 1);
        public double NextDouble() { return _distribution.Sample(); }
    }

    public class ExponentialDistribution
    {
        private Exponential _distribution = new Exponential(1);
        public double Lambda { set { _distribution = new Exponential(value); } }
        public double NextDouble() { return _distribution.Sample(); }
    }
}
