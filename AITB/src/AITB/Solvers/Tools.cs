/*
 * Supplies a shared Random for two random-number helpers and plain minimum and maximum searches
 * over arrays.
 */
using AITB.Core;
using System;

namespace AITB.Solvers {
    public static class Tools {
        public static Random R = new Random();

        public static double GetRandom() {
            // generam un nr cu distributie uniforma in [-1, 1], evitand zona [-0.1, 0.1]
            double nr = 0;
            do {
                nr = R.NextDouble() * 2d - 1;
            } while (Math.Abs(nr) < 0.1);
            return nr;
        }

        /// <summary>
        /// Uniform in [-2.4/n, 2.4/n), so more inputs give a narrower range; four inputs give
        /// [-0.6, 0.6).
        /// </summary>
        public static double GetRandom(int nrOfInputs) {
            double aa = -2.4d / nrOfInputs;
            double bb = 2.4d / nrOfInputs;
            return aa + R.NextDouble() * (bb - aa);
        }

        /// <summary>
        /// An empty array returns Double.MaxValue; Max likewise returns Double.MinValue.
        /// </summary>
        public static double Min(double[] vector) {
            double min = Double.MaxValue;
            foreach (double v in vector)
                if (v < min)
                    min = v;
            return min;
        }

        public static double Max(double[] vector) {
            double max = Double.MinValue;
            foreach (double v in vector)
                if (v > max)
                    max = v;
            return max;
        }
    }
}
