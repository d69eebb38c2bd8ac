/*
 * Bipolar sigmoid activation: G maps alpha-scaled input into (-1, 1), and Derivative gives its
 * slope from x alone.
 */
using Imsl.DataMining.Neural;

namespace AITB.Helpers
{
    public class BipolarSigmoid : IActivation
    {
        public double G(double x)
        {
            return 2 / (1 + System.Math.Exp(-alpha * x)) - 1;
        }

        public double Derivative(double x, double y)
        {
            // The positive exponent yields -G(x), and the squaring below cancels that sign.
            double a = 2 / (1 + System.Math.Exp(alpha * x)) - 1;
            return alpha * (1 - a * a) / 2;
        }

        public double alpha = 0.5;
    }
}
