/*
 * Loads the data files of the CEC 2013, 2014 and 2015 benchmark suites and supplies the vector
 * transforms their functions use. GetOShift, GetM and GetSS switch on
 * GeneralSettings.BenchmarkGroup to choose the folder, the file name and how many components to
 * read, so the group must be set before they run. The list builders set it first and then gather
 * the shift vectors, matrices, shuffle orders and biases into an object array whose layout depends
 * on the function number. cf_cal blends component values into one composition value.
 */
using static AITB.Core.MyEnums;
using AITB.Settings;
using OPT.Settings;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using AITB.Core;

namespace AITB.Problems.Benchmark_Problems.CEC
{
    public static class CECGlobal
    {
        /// <summary>
        /// Indexed by function number, with slot 0 unused, this gives the number of components each
        /// CEC2015 function reads. That number sizes the function's shift, matrix, shuffle and bias
        /// data.
        /// </summary>
        private static readonly int[] cf_nums = new int[] { 0, 1, 1, 1, 1, 1, 1, 1, 1, 3, 3, 5, 5, 5, 7, 10 };

        private static int[] bShuffle = new int[] { 0, 0, 0, 0, 0, 0, 1, 1, 1, 0, 1, 0, 0, 1, 0, 0 };
        public static double[] GetOShift(int dimensionality, int fct_num)
        {
            int mSize = 0;
            string input_data_folder = "";
            // CEC2013 always reads 10 shift vectors, CEC2014 reads one for functions below 23 and
            // 10 from 23 on, and CEC2015 takes the count from cf_nums.
            switch (GeneralSettings.BenchmarkGroup)
            {
                case BeenchmarkProblemTypes.CEC2013:
                    mSize = 10;
                    input_data_folder = "../Debug/Problems/Benchmark Problems/CEC/CEC 2013/input_data/shift_data"; break;
                case BeenchmarkProblemTypes.CEC2014:
                    if (fct_num < 23)
                        mSize = 1;
                    else mSize = 10;
                    input_data_folder = "../Debug/Problems/Benchmark Problems/CEC/CEC 2014/input_data/shift_data_" + fct_num.ToString(); break;
                case BeenchmarkProblemTypes.CEC2015:
                    mSize = cf_nums[fct_num];
                    input_data_folder = "../Debug/Problems/Benchmark Problems/CEC/CEC 2015/input_data/shift_data_" + fct_num.ToString();
                    break;
            }

            // Paths are relative to the current working directory, and .txt is appended to the
            // name.
            StreamReader reader = new StreamReader(input_data_folder + ".txt");

            double[] shift = new double[mSize * dimensionality];

            string buf, tmp;
            string[] s;

            tmp = reader.ReadLine();
            buf = tmp;

            if (buf != null)
            {
                // For CEC2015 all mSize * dimensionality values come from the first line. The
                // other groups take one line per component and use the first dimensionality values
                // of each. An empty file leaves the array all zeros.
                if (((fct_num < 9) && (GeneralSettings.BenchmarkGroup == BeenchmarkProblemTypes.CEC2015)) || GeneralSettings.BenchmarkGroup == BeenchmarkProblemTypes.CEC2015)
                {
                    // Collapses double spaces and drops one leading space so that Split(' ')
                    // yields the numbers in order.
                    buf = buf.Replace("  ", " ");
                    if (buf[0] == ' ')
                        buf = buf.Substring(1);
                    s = buf.Split(' ');
                    for (int i = 0; i < dimensionality * mSize; i++)
                        shift[i] = double.Parse(s[i]);
                }
                else
                {
                    // Reads mSize - 1 lines in the loop and the last component after it, so no
                    // line past the last component is requested.
                    for (int i = 0; i < mSize - 1; i++)
                    {
                        buf = buf.Replace("  ", " ");
                        if (buf[0] == ' ')
                            buf = buf.Substring(1);
                        s = buf.Split(' ');
                        for (int j = 0; j < dimensionality; j++)
                            shift[i * dimensionality + j] = double.Parse(s[j]);
                        buf = reader.ReadLine();
                    }
                    buf = buf.Replace("  ", " ");
                    if (buf[0] == ' ')
                        buf = buf.Substring(1);
                    s = buf.Split(' ');
                    for (int j = 0; j < dimensionality; j++)
                        shift[(mSize - 1) * dimensionality + j] = double.Parse(s[j]);
                }

            }

            reader.Close();

            return shift;
        }
        public static double[] GetM(int fct_num, int dimensionality)
        {
            string file = "";
            int total_cf_num = 0;
            // CEC2013 reads 10 matrices from one file per dimension, while CEC2014 reads one or
            // ten depending on the function number, as with the shifts.
            switch (GeneralSettings.BenchmarkGroup)
            {
                case BeenchmarkProblemTypes.CEC2013:
                    total_cf_num = 10;
                    file = "../Debug/Problems/Benchmark Problems/CEC/CEC 2013/input_data/M_D" + dimensionality.ToString(); break;
                case BeenchmarkProblemTypes.CEC2014:
                    if (fct_num < 23)
                        total_cf_num = 1;
                    else total_cf_num = 10;
                    file = "../Debug/Problems/Benchmark Problems/CEC/CEC 2014/input_data/M_" + fct_num.ToString() + "_D" + dimensionality.ToString(); break;
                case BeenchmarkProblemTypes.CEC2015:
                    total_cf_num = cf_nums[fct_num];
                    file = "../Debug/Problems/Benchmark Problems/CEC/CEC 2015/input_data/M_" + fct_num.ToString() + "_D" + dimensionality.ToString();
                    break;
                    
            }
            StreamReader reader = new StreamReader(file + ".txt");
            double[] M = new double[total_cf_num * dimensionality * dimensionality];
            string buffer = reader.ReadLine();
            buffer = buffer.Replace("  ", " ");
            if (buffer[0] == ' ')
                buffer = buffer.Substring(1);
            string[] tmp = buffer.Split(' ');
            if (buffer != null)
            {
                for (int i = 0; i < total_cf_num * dimensionality * dimensionality; i++)
                {
                    if (i % (dimensionality * dimensionality) == 0 && i != 0)
                    {
                        buffer = reader.ReadLine();
                        buffer = buffer.Replace("  ", " ");
                        if (buffer[0] == ' ')
                            buffer = buffer.Substring(1);
                        tmp = buffer.Split(' ');
                    }
                    M[i] = double.Parse(tmp[i % (dimensionality * dimensionality)]);
                }

            }
            reader.Close();
            return M;
        }
        /// <summary>
        /// Subtracts only the first dimension entries of Os, which is the first component's shift
        /// vector.
        /// </summary>
        public static double[] shiftfunc(double[] x, int dimension, double[] Os)
        {
            double[] z = new double[dimension];
            for (int i = 0; i < dimension; i++)
                z[i] = x[i] - Os[i];
            return z;
        }
        /// <summary>
        /// Multiplies x by the matrix, and a null Mr gives a zero vector.
        /// </summary>
        public static double[] rotatefunc(double[] x, int dimension, double[][] Mr)
        {
            double[] z = new double[dimension];
            for (int i = 0; i < dimension; i++)
            {
                z[i] = 0;
                for (int j = 0; j < dimension; j++)
                    z[i] = z[i] + x[j] * (Mr != null ? Mr[i][j] : 0);
            }
            return z;
        }
        /// <summary>
        /// Treats Mr as row-major and uses only its first D * D entries, which is the first matrix
        /// of a multi-component array.
        /// </summary>
        public static double[] rotatefunc(double[] x, int dimension, double[] Mr)
        {
            double[] z = new double[dimension];
            for (int i = 0; i < dimension; i++)
            {
                z[i] = 0;
                for (int j = 0; j < dimension; j++)
                    z[i] = z[i] + x[j] * Mr[i * dimension + j];
            }
            return z;
        }
        /// <summary>
        /// A positive entry x at index i becomes x^(1 + beta * i / (D - 1) * sqrt(x)). For example,
        /// beta = 0.5, D = 3, i = 2 and x = 4 give an exponent of 2 and a result of 16. A
        /// non-positive entry keeps its value.
        /// </summary>
        public static double[] asyfunc(double[] x, int dimension, double beta)
        {
            double[] z = new double[dimension];
            for (int i = 0; i < dimension; i++)
                if (x[i] > 0)
                    z[i] = Math.Pow(x[i], 1 + beta * i / (dimension - 1) * Math.Pow(x[i], 0.5));
                else
                    z[i] = x[i];
            return z;
        }
        /// <summary>
        /// Changes only the first and last coordinates and copies the middle ones. The sign is kept
        /// and 0 stays 0, and a magnitude of 1 gives a log of 0, so 1 maps to 1 and -1 to -1.
        /// </summary>
        public static double[] oszfunc(double[] x, int dimension)
        {
            double[] z = new double[dimension];
            for (int i = 0; i < dimension; i++)
            {
                if (i == 0 || i == dimension - 1)
                {
                    // The working value is log |x|, and 0 is guarded so no log is taken of it.
                    double xx = x[i] != 0 ? Math.Log(Math.Abs(x[i])) : 0, c1, c2;
                    if (x[i] > 0)
                    {
                        c1 = 10;
                        c2 = 7.9;
                    }
                    else
                    {
                        c1 = 5.5;
                        c2 = 3.1;
                    }
                    int sx;
                    if (x[i] > 0)
                        sx = 1;
                    else if (x[i] == 0)
                        sx = 0;
                    else
                        sx = -1;
                    z[i] = sx * Math.Exp(xx + 0.049 * (Math.Sin(c1 * xx) + Math.Sin(c2 * xx)));
                }
                else
                {
                    z[i] = x[i];
                }
            }
            return z;
        }
        /// <summary>
        /// Shifts by Os if s_flag is 1, then scales by sh_rate, then rotates by Mr if r_flag is 1;
        /// the scaling happens in every case. For example, x = 3, Os = 1, sh_rate = 0.5 and no
        /// rotation give 1.
        /// </summary>
        public static double[] sr_func(double[] x, int dimension, double[] Os, double[] Mr, double sh_rate, int s_flag, int r_flag)
        {
            double[] sr_x = new double[dimension];
            double[] y = new double[dimension];
            int i;
            if (s_flag == 1)
            {
                if (r_flag == 1)
                {
                    y = shiftfunc(x, dimension, Os);

                    for (i = 0; i < dimension; i++)
                        y[i] = y[i] * sh_rate;

                    sr_x = rotatefunc(y, dimension, Mr);
                }
                else
                {
                    sr_x = shiftfunc(x, dimension, Os);

                    for (i = 0; i < dimension; i++)
                        sr_x[i] = sr_x[i] * sh_rate;
                }
            }
            else
            {
                if (r_flag == 1)
                {
                    for (i = 0; i < dimension; i++)
                        y[i] = x[i] * sh_rate;

                    sr_x = rotatefunc(y, dimension, Mr);
                }
                else
                {
                    for (i = 0; i < dimension; i++)
                        sr_x[i] = x[i] * sh_rate;
                }
            }
            return sr_x;
        }
        /// <summary>
        /// Adds bias[i] into the caller's fit array in place. Each component is then weighted by
        /// the inverse distance to its shift vector times a Gaussian factor of width delta[i], and
        /// element 0 returns the weighted average of the biased values. The weight array has 10
        /// slots, so cf_num must not exceed 10.
        /// </summary>
        public static double[] cf_cal(double[] x, int dimension, double[] Os, double[] delta, double[] bias, double[] fit, int cf_num)
        {
            int i, j;
            double maxWeigth = 0, sumWeigth = 0;
            double[] weight = new double[10];

            double[] f = new double[cf_num];

            for (i = 0; i < cf_num; i++)
            {
                fit[i] += bias[i];
                weight[i] = 0;
                for (j = 0; j < dimension; j++)
                    weight[i] += Math.Pow(x[j] - Os[i * dimension + j], 2.0);
                if (weight[i] != 0)
                    weight[i] = Math.Pow(1.0 / weight[i], 0.5) * Math.Exp(-weight[i] / 2.0 / dimension / Math.Pow(delta[i], 2.0));
                else
                    weight[i] = double.MinValue;
                if (weight[i] > maxWeigth)
                    maxWeigth = weight[i];
            }
            for (i = 0; i < cf_num; i++)
                sumWeigth += weight[i];
            // If no weight is positive, all components count equally, which gives the plain
            // average of the biased values.
            if (maxWeigth == 0)
            {
                for (i = 0; i < cf_num; i++)
                    weight[i] = 1;
                sumWeigth = cf_num;
            }
            f[0] = 0;
            // For two components with weights 3 and 1 and biased values 100 and 200, the result is
            // 0.75 * 100 + 0.25 * 200 = 125.
            for (i = 0; i < cf_num; i++)
                f[0] = f[0] + weight[i] / sumWeigth * fit[i];
            return f;
        }
        public static bool Test2014Dimensionality(int dimensionality)
        {
            if (dimensionality == 2 || dimensionality == 10 || dimensionality == 20 || dimensionality == 30 || dimensionality == 50 || dimensionality == 100)
                return true;
            return false;
        }
        public static bool Test2013Dimensionality(int dimensionality)
        {
            if (dimensionality == 2 || dimensionality == 10 || dimensionality == 20 || dimensionality == 30 || dimensionality == 40 || dimensionality == 50 || dimensionality == 60 || dimensionality == 70 || dimensionality == 80 || dimensionality == 90 || dimensionality == 100)
                return true;
            return false;
        }
        public static double[] GetBias(int func_num, string fileLocation)
        {
            // The file name is fileLocation followed by the function number and .txt. The count
            // comes from cf_nums, the CEC2015 table, and an empty file leaves all biases at 0.
            StreamReader reader = new StreamReader(fileLocation + func_num.ToString() + ".txt");
            int total_cf_num = cf_nums[func_num];
            double[] bias = new double[total_cf_num]; ;
            string buffer = reader.ReadLine();

            if (buffer != null)
            {
                buffer = buffer.Replace("  ", " ");
                if (buffer[0] == ' ')
                    buffer = buffer.Substring(1);
                string[] b = buffer.Split(' ');
                for (int i = 0; i < total_cf_num; i++)
                    bias[i] = double.Parse(b[i]);
            }
            reader.Close();
            return bias;
        }
        public static int[] GetSS(int fct_num, int dimensionality)
        {
            int cfn = 0;
            string file = "";
            switch (GeneralSettings.BenchmarkGroup)
            {
                case BeenchmarkProblemTypes.CEC2013:
                    break;
                case BeenchmarkProblemTypes.CEC2014:
                    // CEC2014 functions 17 to 22 read one permutation and functions 29 and 30 read
                    // ten. Any other number reads none and gets an empty array. CEC2015 takes the
                    // count from cf_nums.
                    if ((fct_num >= 17) && fct_num <= 22)
                        cfn = 1;
                    else if ((fct_num == 29) || fct_num == 30)
                        cfn = 10;
                    file = "../Debug/Problems/Benchmark Problems/CEC/CEC 2014/input_data/shuffle_data_" + fct_num.ToString() + "_D" + dimensionality.ToString() + ".txt";
                    break;
                case BeenchmarkProblemTypes.CEC2015:
                    cfn = cf_nums[fct_num];
                    file = "../Debug/Problems/Benchmark Problems/CEC/CEC 2015/input_data/shuffle_data_" + fct_num.ToString() + "_D" + dimensionality.ToString() + ".txt";
                    break;
            }

            StreamReader reader = new StreamReader(file);
            int[] S = new int[dimensionality * cfn];
            string buffer = reader.ReadLine();
            if (buffer != null)
            {
                buffer = buffer.Replace("  ", " ");
                if (buffer[0] == ' ')
                    buffer = buffer.Substring(1);
                // After the space clean-up, values are split on tabs, and all of them come from
                // the first line.
                string[] tmp = buffer.Split('\t');

                for (int i = 0; i < cfn * dimensionality; i++)
                    S[i] = int.Parse(tmp[i]);
            }
            reader.Close();
            return S;
        }
        public static object[] GetListForCEC2015(int fct_num, int dimensions, int optimizer)
        {
            // The group is set first because GetOShift, GetM and GetSS choose files and sizes from
            // it.
            GeneralSettings.BenchmarkGroup = BeenchmarkProblemTypes.CEC2015;

            double[] o = GetOShift(dimensions, fct_num);
            double[] M = GetM(fct_num, dimensions);
            object[] objParams;

            // Functions 1 to 5 pass the dimension, shift, matrix, two flags of 1 and the
            // optimizer. Functions 6 to 8 add the shuffle order and leave out the optimizer.
            // Functions 10 and 13 pass both shuffle and bias, and every other number passes bias
            // without a shuffle.
            if (fct_num < 6)
            {
                objParams = new object[] { dimensions, o, M, 1, 1, (Optimizers)(optimizer) };
            }
            else if (fct_num < 9) {
                int[] ss = GetSS(fct_num, dimensions);
                objParams = new object[] { dimensions, o, M, ss, 1, 1};
            }
            else if (fct_num == 13 || fct_num == 10)
            {
                int[] ss = GetSS(fct_num, dimensions);
                double[] bias = GetBias(fct_num, "../Debug/Problems/Benchmark Problems/CEC/CEC 2015/input_data/bias_");
                objParams = new object[] { dimensions, o, M, ss, bias, 1, (Optimizers)(optimizer) };
            }
            else
            {
                double[] bias = GetBias(fct_num, "../Debug/Problems/Benchmark Problems/CEC/CEC 2015/input_data/bias_");
                objParams = new object[] { dimensions, o, M, bias, 1, (Optimizers)(optimizer) };
            }    

            return objParams;
        }
        /// <summary>
        /// Shows a message and returns null for an unsupported dimension, so callers must handle
        /// null. Functions 8 and 10 get a last flag of 0. Indices below 17 have no shuffle, 17–22
        /// and above 28 take one, and 23–28 take neither shuffle nor bias.
        /// </summary>
        public static object[] GetListForCEC2014(int fct_num, int dimensions, int optimizer)
        {
            GeneralSettings.BenchmarkGroup = BeenchmarkProblemTypes.CEC2014;

            if (!Test2014Dimensionality(dimensions))
            {
                MessageBox.Show("Wrong Dimension. CEC2014is not defined for this dimension!");
                return null;
            }

            double[] o = GetOShift(dimensions, fct_num);
            double[] M = GetM(fct_num, dimensions);
            int bias;
            int lastParameter;

            bias = 1;
            lastParameter = 1;
            List<int> test =
            new List<int> { 8, 10 };
            if (test.Contains(fct_num))
                lastParameter = 0;
            object[] objParams;
            if (fct_num < 17)
            {
                objParams = new object[] { dimensions, o, M, bias, lastParameter, (Optimizers)(optimizer) };
            }
            else if (fct_num <= 22)
            {
                int[] ss = GetSS(fct_num, dimensions);
                objParams = new object[] { dimensions, o, M, ss, bias, lastParameter, (Optimizers)(optimizer) };
            }
            else if (fct_num > 28)
            {
                int[] ss = GetSS(fct_num, dimensions);
                objParams = new object[] { dimensions, o, M, ss, lastParameter, (Optimizers)(optimizer) };
            }
            else
            {
                objParams = new object[] { dimensions, o, M, lastParameter, (Optimizers)(optimizer) };
            }
            return objParams;

        }
        public static object[] GetParametersForCEC2013(int fct_num, int dimensions, int optimizer)
        {
            // Every CEC2013 function gets the same layout of dimension, shift, matrices, flag and
            // optimizer. Functions 5, 11, 14, 17 and 22 get a flag of 0 and the rest get 1. A
            // dimension outside the accepted list shows a message and returns null.
            GeneralSettings.BenchmarkGroup = BeenchmarkProblemTypes.CEC2013;

            if (!Test2013Dimensionality(dimensions))
            {
                MessageBox.Show("Wrong Dimension. CEC2013 is not defined for this dimension!");
                return null;
            }

            double[] o = GetOShift(dimensions, fct_num);
            double[] M = GetM(fct_num, dimensions);
            int lastParameter;
            lastParameter = 1;
            List<int> test =
            new List<int> { 5, 11, 14, 17, 22 };
            if (test.Contains(fct_num))
                lastParameter = 0;

            object[] objParams = new object[] { dimensions, o, M, lastParameter, (Optimizers)(optimizer) };
            return objParams;
        }
    }
}
