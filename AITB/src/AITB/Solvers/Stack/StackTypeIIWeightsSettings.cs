using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace AITB.Solvers.Stack
{
    /// <summary>
    /// Class that holds data for optimization of weights for stacking 2.
    /// </summary>
    public class StackTypeIIWeightsSettings
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">Data holding the instance of the gene.</param>
        public StackTypeIIWeightsSettings(IEnumerable<double> data)
        {
            Weights = data.ToList();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public StackTypeIIWeightsSettings()
        {
            Weights = new List<double>();
            // Each instance gets the share 1/StackIIStackNumber; the last weight is set to 1 minus
            // the running sum so rounding error lands on it. For 3 stacks: 0.333..., 0.333...,
            // then 1 - 0.666... = 0.333....
            var share = 1.0 / AITB.Settings.NeuralNetworkSettings.StackIIStackNumber;
            var sum = 0.0;

            // Runs StackIIStackNumber - 1 times; with a count of 1 the loop is skipped and the
            // single weight is 1 - 0 = 1.
            for (var i = 0; i < AITB.Settings.NeuralNetworkSettings.StackIIStackNumber - 1; i++)
            {
                Weights.Add(share);
                sum += share;
            }
            Weights.Add(1 - sum);
        }

        /// <summary>
        /// Collection of weights.
        /// </summary>
        public static List<double> Weights { get; private set; }


        /// <summary>
        /// Checks, if assigned weights match the requirement, that they need to sum up to 1.
        /// </summary>
        public static bool VerifyWeights()
        {
            // The sum is compared to 1 exactly, with no tolerance, so any floating-point drift
            // makes this return false.
            var weightSum = Weights.Sum();
            if (weightSum != 1) return false;
            return true;
        }
        /// <summary>
        /// Adds <paramref name="d">d</paramref> to <see cref="Weights">Weights</see>.
        /// </summary>
        /// <param name="d">Value to add</param>
        public void Add(double d) => Weights.Add(d);

        /// <summary>
        /// Clears <see cref="Weights">Weights</see> (Empty list).
        /// </summary>
        public void Clear() => Weights.Clear();

        /// <summary>
        /// Returns i'th weight from <see cref="Weights">Weights</see>.
        /// </summary>
        /// <param name="i">Index</param>
        /// <returns></returns>
        public double Get(int i) => Weights[i];

        /// <summary>
        /// Return all weights from <see cref="Weights">Weights</see> as string.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            foreach (var i in Weights)
            {
                // Three decimals with a trailing space after each value, so 0.3333 prints as
                // "0.333 ".
                sb.Append(i.ToString("F3"));
                sb.Append(" ");

            }

            return sb.ToString();

        }

    }
}
