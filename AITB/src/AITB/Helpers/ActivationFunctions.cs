/*
 * Three activation functions used through the IActivation interface, each giving the output G(x)
 * and a derivative computed from x alone; the y argument is ignored.
 */
using System;
using Imsl.DataMining.Neural;

namespace AITB.Helpers; 

public class Tansig : IActivation {
    public double G(double x) {
        return 2 / (1d + Math.Exp(-2d * x)) - 1;
    }

    /// <summary>
    /// With e = 1 + exp(-2x) this is 4(1/e - 1/e²), the slope of G; at x = 0, e = 2 gives 1.
    /// </summary>
    public double Derivative(double x, double y) {
        var e2x = 1d + Math.Exp(-2d * x);
        return 4d * (1 / e2x - 1 / Math.Pow(e2x, 2));
    }
}

public class Sin : IActivation {
    public double G(double x) {
        return Math.Sin(x);
    }

    public double Derivative(double x, double y) {
        return Math.Cos(x);
    }
}

public class RadBas : IActivation {
    public double G(double x) {
        return Math.Exp(-Math.Pow(-x, 2));
    }

    public double Derivative(double x, double y) {
        return -2d * x * Math.Exp(-Math.Pow(-x, 2));
    }
}
