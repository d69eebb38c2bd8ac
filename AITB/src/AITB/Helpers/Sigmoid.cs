/*
 * Logistic activation: G maps alpha-scaled input into (0, 1), and Derivative recomputes G(x) to
 * get its slope.
 */
using Imsl.DataMining.Neural;

namespace AITB.Helpers
{
    public class Sigmoid : IActivation
    {
        public double G(double x)
        {
            return 1 / (1 + System.Math.Exp(-alpha * x));
        }

        public double Derivative(double x, double y)
        {
            var a = 1 / (1 + System.Math.Exp(-alpha * x));
            // At x = 0, a is 0.5, so the slope is 0.5 × 0.25 = 0.125.
            return alpha * a * (1 - a);
        }

        public double alpha = 0.5;
    }
}
