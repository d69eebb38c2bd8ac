/*
 * Steps a length forward in time with closed-form updates, and runs a trained network as a
 * recurrent simulator that feeds its own outputs back into its inputs. The network routines read
 * per-column lo/hi pairs from a '.nset' file named after the data set. They convert values between
 * real units and the network's [-0.9, 0.9] scale and start from the first testing row. They then
 * repeat forward propagation, shifting the newest outputs into lagged input columns. They stop
 * when the second output reaches 1000 in real units or time reaches 100000. The results are either
 * returned as the peak first output and final time, or written step by step to a '.out' file.
 */
using AITB.Core;
using AITB.Helpers;
using AITB.Problems.NeuralNetworks;
using AITB.Settings;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace AITB.Problems.Processes
{
    static public class PrimaryDrying
    {


        /// <summary>
        /// Takes one explicit step. The rate h is exp(-6140.4/sublimationTemp + 28.916) minus
        /// Pressure, divided by a denominator that grows from Rp0 with L0 - LfrozenT_1 and levels
        /// off as BRp times that difference grows. The result is LfrozenT_1 - h*deltaT/deltaRo, so
        /// a Pressure above the exponential makes h negative and the length increase.
        /// </summary>
        public static double ComputeLfrozenAtTtime(double sublimationTemp, double Rp0, double ARp, 
             double BRp, double deltaT, double Pressure,
            double LfrozenT_1, double deltaRo, double L0)
        {

            double e1 = Math.Exp(-6140.4 / sublimationTemp + 28.916);
            double denominator = Rp0 + ARp * (L0 - LfrozenT_1) / (1.0  + BRp * (L0 - LfrozenT_1));

            double numerator = e1 - Pressure;
            double h = numerator / denominator;

            double v = LfrozenT_1 - h * deltaT /deltaRo;

            return v;
        }

        /// <summary>
        /// Starts from the single-step value Lp. The first correction weights the three previous
        /// lengths by 23, -16 and 5, and the second weights Lc and the two previous lengths by 5, 8
        /// and -1, the coefficient patterns of Adams–Bashforth and Adams–Moulton formulas. Each
        /// correction is scaled by deltaT / (1.5552e+06/1.5) and added to Lp itself rather than
        /// chained, so Lcc depends on Lc only through its 5*Lc term. LfrozenT_1 must be the newest
        /// of the three past values.
        /// </summary>
        public static double ComputeLfrozenAtTtimeWithAdamsPredictorCorector(double sublimationTemp, double Rp0, double ARp,
         double BRp, double deltaT, double Pressure,
        double LfrozenT_1, double LfrozenT_2,
        double LfrozenT_3, double deltaRo, double L0)
        {
            double Lp = ComputeLfrozenAtTtime(sublimationTemp, Rp0, ARp, BRp, deltaT, Pressure,
                LfrozenT_1, deltaRo, L0);
            double Lc = Lp + deltaT / (1.5552e+06 / 1.5) * (23.0 * LfrozenT_1 - 16.0 * LfrozenT_2 + 5.0 * LfrozenT_3);
            double Lcc = Lp + deltaT / (1.5552e+06 / 1.5) * (5.0 * Lc + 8.0 * LfrozenT_1 - LfrozenT_2);
            return Lcc;
        }
        /// <summary>
        /// Simulates step by step and returns, through the ref parameters, the largest first output
        /// and the last time reached, both in real units. Test rows serve as measured inputs while
        /// the next step's time does not pass timeOfKnownInformation. After that, the network's own
        /// outputs are shifted into input columns 3 to 8, so NoInputs must be at least 9.
        /// </summary>
        public static void
            DeterminePrimaryDryingTimeAndMaximumTemperature(double timeOfKnownInformation, double deltaTime,
            MLP problem, ref double maxTemp, ref double dryingTime)
        {



           

            double[] WhatIknowToday = new double[NeuralNetworkSettings.NoInputs];
            double[] newOUTPUT = new double[NeuralNetworkSettings.NoOutputs];

            for (int i = 0; i < NeuralNetworkSettings.NoInputs; i++)
            {
                // Testing rows are used as they are, already on the network's scale; every
                // conversion below treats them that way.
                WhatIknowToday[i] = problem.DataSet.Testing[0, i];
            }


            string name = problem.DataSet.FileName;
            // FileName is cut to its stem to build the '.nset' path and restored after the read,
            // so an exception while reading leaves it cut. A name with no '.' makes Substring
            // throw.
            int n = problem.DataSet.FileName.LastIndexOf('.');
            problem.DataSet.FileName = problem.DataSet.FileName.Substring(0, n);
            double[] hi = new double[NeuralNetworkSettings.NoInputs + NeuralNetworkSettings.NoOutputs];
            double[] lo = new double[NeuralNetworkSettings.NoInputs + NeuralNetworkSettings.NoOutputs];
            // Each line of the '.nset' file holds one 'lo hi' pair, inputs first and then outputs,
            // giving the real range of each column.
            StreamReader reader = new StreamReader(problem.DataSet.FileName + ".nset");
            for (int i = 0; i < NeuralNetworkSettings.NoInputs + NeuralNetworkSettings.NoOutputs; i++)
            {
                var stri = reader.ReadLine();
                string[] str = stri.SplitAndRemoveEmptyStrings();
                lo[i] = Convert.ToDouble(str[0]);
                hi[i] = Convert.ToDouble(str[1]);
                // Nearly flat ranges get hi raised by 1e-10, so a column whose lo equals hi
                // divides by 1e-10 instead of zero in the scaling below.
                if (Math.Abs(hi[i] - lo[i]) < 0.1) hi[i] = hi[i] + 1e-10;
            }

            reader.Close();
            problem.DataSet.FileName = name;
            // Both start far below the scale, so the first prediction replaces maxTemp. If the
            // loop never runs, -1000 itself is converted back at the end; lo 0 and hi 100 turn it
            // into about -55506.
            maxTemp = -1000;
            dryingTime = -1000;

            double[] WhatIknowToday_netsettings = new double[NeuralNetworkSettings.NoInputs];
            for (int i = 0; i < NeuralNetworkSettings.NoInputs; ++i)
            {
                WhatIknowToday_netsettings[i] = Convert.ToDouble(string.Format("{0:F6}", (-0.9 + 1.8 * (-lo[i]) / (hi[i] - lo[i]))));
            }

            double hotPlateTemp = -0.9 + 1.8 * (deltaTime - lo[0]) / (hi[0] - lo[0]);
            // The scaling -0.9 + 1.8*(x - lo)/(hi - lo) maps lo to -0.9 and hi to 0.9; with lo 0
            // and hi 200000, 100000 maps to 0. The two stop bounds are 100000 in the time column
            // and 1000 in the second output's column, put on that scale so network values compare
            // with them directly.
            double drying1Threshold = -0.9 + (1.8 * (100000 - lo[0])) / (hi[0] - lo[0]);
            double drying2Threshold = -0.9 + (1.8 * (1000 - lo[NeuralNetworkSettings.NoInputs + 1])) /
                (hi[NeuralNetworkSettings.NoInputs + 1] - lo[NeuralNetworkSettings.NoInputs + 1]);
            newOUTPUT = problem.Net.ForwardPropagation(WhatIknowToday);


            List<string> outputStoredForPlotting = new List<string>();
            int whatIknowTodayCounter = 1;
            while (newOUTPUT[1] < drying2Threshold && WhatIknowToday[0] < drying1Threshold)
            {
                // The inverse, lo + (hi - lo)*(x + 0.9)/1.8, turns column 0 back into real time,
                // and adding deltaTime gives the next step's time.
                var today = lo[0] + (hi[0] - lo[0]) * (WhatIknowToday[0] + 0.9) / 1.8 + deltaTime;


                // A further test row is taken only while one exists and the next step's time does
                // not pass timeOfKnownInformation. Rows are taken in order, and each row's own
                // time column replaces the computed one.
                if ((timeOfKnownInformation > today ||
                    timeOfKnownInformation == today) &&
                    whatIknowTodayCounter < problem.DataSet.Testing.GetLength(0))
                {

                    for (var i = 0; i < NeuralNetworkSettings.NoInputs; ++i)
                        WhatIknowToday[i] = problem.DataSet.Testing[whatIknowTodayCounter, i];
                    ++whatIknowTodayCounter;

                }
                else
                {

                    // Otherwise the step is extrapolated. Time advances by deltaTime, and each
                    // lagged group shifts one place older (4 to 3 and 5 to 4; 7 to 6 and 8 to 7),
                    // while slots 5 and 8 take outputs 0 and 1. Each move converts to real units
                    // with the source column's range and back with the target's. The assignments
                    // run oldest first, so each reads its source before that source is
                    // overwritten. Time only moves toward the 100000 bound if deltaTime is
                    // positive.
                    WhatIknowToday[0] = (-0.9 + 1.8 * (today - lo[0]) / (hi[0] - lo[0]));



                    double temp = lo[4] + (hi[4] - lo[4]) * (WhatIknowToday[4] + 0.9) / 1.8;
                    WhatIknowToday[3] = -0.9 + 1.8 * (temp - lo[3]) / (hi[3] - lo[3]);

                    temp = lo[5] + (hi[5] - lo[5]) * (WhatIknowToday[5] + 0.9) / 1.8;
                    WhatIknowToday[4] = -0.9 + 1.8 * (temp - lo[4]) / (hi[4] - lo[4]);

                    temp = lo[NeuralNetworkSettings.NoInputs] + (hi[NeuralNetworkSettings.NoInputs] - lo[NeuralNetworkSettings.NoInputs]) * (newOUTPUT[0] + 0.9) / 1.8;
                    WhatIknowToday[5] = -0.9 + 1.8 * (temp - lo[5]) / (hi[5] - lo[5]);

                    temp = lo[7] + (hi[7] - lo[7]) * (WhatIknowToday[7] + 0.9) / 1.8;
                    WhatIknowToday[6] = -0.9 + 1.8 * (temp - lo[6]) / (hi[6] - lo[6]);

                    temp = lo[8] + (hi[8] - lo[8]) * (WhatIknowToday[8] + 0.9) / 1.8;
                    WhatIknowToday[7] = -0.9 + 1.8 * (temp - lo[7]) / (hi[7] - lo[7]);

                    temp = lo[NeuralNetworkSettings.NoInputs + 1] + (hi[NeuralNetworkSettings.NoInputs + 1] - lo[NeuralNetworkSettings.NoInputs + 1]) * (newOUTPUT[1] + 0.9) / 1.8;
                    WhatIknowToday[8] = -0.9 + 1.8 * (temp - lo[8]) / (hi[8] - lo[8]);
                }



                // This prediction drives the loop test, the running maximum and the next shift.
                newOUTPUT = problem.Net.ForwardPropagation(WhatIknowToday);
                outputStoredForPlotting.Add(newOUTPUT[0].ToString() + " " + newOUTPUT[1].ToString());

                dryingTime = WhatIknowToday[0];
                // Comparing scaled values picks the same step as comparing real ones, since the
                // scaling rises with x whenever hi exceeds lo.
                if (maxTemp < newOUTPUT[0]) maxTemp = newOUTPUT[0];



            }

            // Both results are converted back to real units, using the first output's range and
            // the time column's range.
            maxTemp = lo[NeuralNetworkSettings.NoInputs] + (hi[NeuralNetworkSettings.NoInputs] - lo[NeuralNetworkSettings.NoInputs]) * (maxTemp + 0.9) / 1.8;
            dryingTime = lo[0] + (hi[0] - lo[0]) * (dryingTime + 0.9) / 1.8;
        }


        /// <summary>
        /// Writes a simulated run to '&lt;NewFileName
        /// stem&gt;-DynamicsAndStopTimeAutomaticallyGenerated.out', using ranges from the '.nset'
        /// file of the FileName stem. The first row is test row 0 with its prediction, and later
        /// rows set time to 2400, 3000 and so on. Each row lists the real inputs, two '|'
        /// separators and then the real outputs.
        /// </summary>
        public static void CreateFileWithDynamicsAndStopCondition(MLP problem)
        {
            int n = problem.DataSet.NewFileName.LastIndexOf('.');
            // The stem is kept in a local, so NewFileName itself is left as it was. If it has no
            // '.', Substring throws.
            string newFileName = problem.DataSet.NewFileName.Substring(0, n);
            n = problem.DataSet.FileName.LastIndexOf('.');
            string fileName = problem.DataSet.FileName.Substring(0, n);
            double[] hi = new double[NeuralNetworkSettings.NoInputs + NeuralNetworkSettings.NoOutputs];
            double[] lo = new double[NeuralNetworkSettings.NoInputs + NeuralNetworkSettings.NoOutputs];
            StreamReader reader = new StreamReader(fileName + ".nset");
            for (int i = 0; i < NeuralNetworkSettings.NoInputs + NeuralNetworkSettings.NoOutputs; i++)
            {
                var stri = reader.ReadLine();
                string[] str = stri.SplitAndRemoveEmptyStrings();
                lo[i] = Convert.ToDouble(str[0]);
                hi[i] = Convert.ToDouble(str[1]);
                if (Math.Abs(hi[i] - lo[i]) < 0.1) hi[i] = hi[i] + 1e-10;
            }
            reader.Close();
            StreamWriter sw = new StreamWriter(newFileName + "-DynamicsAndStopTimeAutomaticallyGenerated.out");

            // The row count follows 'Model generated' with no space.
            sw.WriteLine("\r\nModel generated" + problem.DataSet.Testing.GetLength(0));

            double[] OUTPUT = new double[NeuralNetworkSettings.NoInputs];
            double[] OUTPUT1 = new double[NeuralNetworkSettings.NoOutputs];
            for (int i = 0; i < NeuralNetworkSettings.NoInputs; i++)
            {
                OUTPUT[i] = problem.DataSet.Testing[0, i];
            }
            OUTPUT1 = problem.Net.ForwardPropagation(OUTPUT);



            for (int i = 0; i < NeuralNetworkSettings.NoInputs; ++i)
            {
                double val = lo[i] + (hi[i] - lo[i]) * (OUTPUT[i] + 0.9) / 1.8;
                sw.Write("{0}\t", val);
            }
            sw.Write("|\t");
            sw.Write("|\t");
            double[] val30 = new double[NeuralNetworkSettings.NoOutputs];
            for (int i = 0; i < NeuralNetworkSettings.NoOutputs; ++i)
            {
                int j = NeuralNetworkSettings.NoInputs + i;
                val30[i] = lo[j] + (hi[j] - lo[j]) * (OUTPUT1[i] + 0.9) / 1.8;
                sw.Write("{0}\t", val30[i]);
            }


            sw.WriteLine();

            int kl = NeuralNetworkSettings.NoInputs;
            // The last p input columns, with p the sum of OutputRecurrence, hold lagged outputs:
            // OutputRecurrence[i] columns for each output, in output order, newest last.
            int p = GeneralSettings.OutputRecurrence.Sum();
            double[] val11 = new double[p];
            double[] val20 = new double[p];
            int l = NeuralNetworkSettings.NoInputs - p;
            for (int i = 0; i < p; i++) val20[i] = Convert.ToDouble(string.Format("{0:F6}", (-0.9 + 1.8 * (-lo[l + i]) / (hi[l + i] - lo[l + i]))));
            int k;
            k = 0;
            l = NeuralNetworkSettings.NoInputs - p;
            // Builds the lagged block for the first simulated step. Within each output's group, a
            // column takes the next column's value from test row 0, converted into its own range,
            // and the group's last column takes the network's prediction for that output. With
            // NoInputs 9 and OutputRecurrence {3, 3} the block spans columns 3 to 8: columns 3 and
            // 4 take row 0's columns 4 and 5 and column 5 takes output 0, and likewise columns 6,
            // 7 and 8 with output 1.
            for (int i = 0; i < NeuralNetworkSettings.NoOutputs; ++i)
            {
                for (int j = 0; j < GeneralSettings.OutputRecurrence[i] - 1; j++)
                {
                    val11[k] = -0.9 + 1.8 * (lo[l + 1] + (hi[l + 1] - lo[l + 1]) * (problem.DataSet.Testing[0, l + 1] + 0.9) / 1.8 - lo[l]) / (hi[l] - lo[l]);
                    ++k;
                    ++l;
                }
                if (GeneralSettings.OutputRecurrence[i] > 0)
                {
                    int q = NeuralNetworkSettings.NoInputs + i;
                    val11[k] = -0.9 + 1.8 * (lo[q] + (hi[q] - lo[q]) * (OUTPUT1[i] + 0.9) / 1.8 - lo[l]) / (hi[l] - lo[l]);
                    ++k;
                    ++l;
                }
            }

            // Only two-output networks are simulated. With any other count, the exception is
            // thrown after the file has been created and its first row written.
            if (NeuralNetworkSettings.NoOutputs == 2)
            {
                int hj = 1800;
                double hijo = -0.9 + 1.8 * (1000 - lo[NeuralNetworkSettings.NoInputs + 1]) / (hi[NeuralNetworkSettings.NoInputs + 1] - lo[NeuralNetworkSettings.NoInputs + 1]);
                // hj is the simulated time in real units. It starts at 1800 and grows by 600
                // before each step, so at most 164 steps run and the last row's time is 100200.
                // The loop also ends once the second output reaches 1000 in real units.
                while (hj < 100000 && OUTPUT1[1] < hijo)
                {

                    hj += 600;
                    // Each step sets only the time column and the lagged block, and every other
                    // input keeps its value from test row 0.
                    OUTPUT[0] = -0.9 + 1.8 * (hj - lo[0]) / (hi[0] - lo[0]);

                    int l1 = NeuralNetworkSettings.NoInputs - p;
                    int l2 = 0;
                    for (int i = 0; i < NeuralNetworkSettings.NoOutputs; ++i)
                    {
                        for (int j = 0; j < GeneralSettings.OutputRecurrence[i]; j++)
                        {
                            OUTPUT[l1] = val11[l2];
                            ++l2;
                            ++l1;
                        }
                    }

                    OUTPUT1 = problem.Net.ForwardPropagation(OUTPUT);
                    double[] val1 = new double[NeuralNetworkSettings.NoInputs];


                    for (int i = 0; i < NeuralNetworkSettings.NoInputs; ++i)
                    {
                        double val = lo[i] + (hi[i] - lo[i]) * (OUTPUT[i] + 0.9) / 1.8;
                        val1[i] = val;
                        sw.Write("{0}\t", val);
                    }
                    sw.Write("|\t");
                    sw.Write("|\t");
                    double[] val3 = new double[NeuralNetworkSettings.NoOutputs];
                    for (int i = 0; i < NeuralNetworkSettings.NoOutputs; ++i)
                    {
                        kl = i + NeuralNetworkSettings.NoInputs;
                        val3[i] = lo[kl] + (hi[kl] - lo[kl]) * (OUTPUT1[i] + 0.9) / 1.8;
                        sw.Write("{0}\t", val3[i]);
                    }

                    sw.WriteLine();
                    k = 0;

                    l = NeuralNetworkSettings.NoInputs - p;

                    for (int i = 0; i < NeuralNetworkSettings.NoOutputs; ++i)
                    {
                        for (int j = 0; j < GeneralSettings.OutputRecurrence[i] - 1; j++)
                        {

                            // k only increases, so val11[k + 1] still holds the previous step's
                            // value when it is read. Each group's last slot then takes this step's
                            // real output val3[i], scaled into its column.
                            val11[k] = -0.9 + 1.8 * (lo[l + 1] + (hi[l + 1] - lo[l + 1]) * (val11[k + 1] + 0.9) / 1.8 - lo[l]) / (hi[l] - lo[l]);
                            ++k;
                            ++l;
                        }
                        if (GeneralSettings.OutputRecurrence[i] > 0)
                        {
                            val11[k] = -0.9 + 1.8 * (val3[i] - lo[l]) / (hi[l] - lo[l]);
                            ++k;
                            ++l;
                        }
                    }

                }
            }
            else
            {
                throw new Exception("The neural network must have two outputs. Th second output corresponds to the thichness of the dried layer*100000");
            }

            // The trailer repeats the individual's raw genome and the two hidden-layer maximums,
            // then closes the file.
            sw.WriteLine("\r\nNETWORK");
            sw.WriteLine("\r\nAll values:");
            foreach (var value in problem.CurrentIndividual.Data)
                sw.Write("{0} ", value);
            sw.WriteLine();
            sw.WriteLine("\r\nHiddenLayer settings:");
            sw.WriteLine(GeneralSettings.MaxNeuronsH1);
            sw.WriteLine(GeneralSettings.MaxNeuronsH2);
            sw.WriteLine();
            sw.Close();




        }
        /// <summary>
        /// Runs exactly the same steps as CreateFileWithDynamicsAndStopCondition and writes to the
        /// same file name. The StreamWriter replaces an existing file, so calling both for one data
        /// set keeps only the second run's output.
        /// </summary>
        public static void CreateFileWithDynamicsAndStopConditionWithComputedLfrozen(MLP problem)
        {
            int n = problem.DataSet.NewFileName.LastIndexOf('.');
            string newFileName = problem.DataSet.NewFileName.Substring(0, n);
            n = problem.DataSet.FileName.LastIndexOf('.');
            string fileName = problem.DataSet.FileName.Substring(0, n);
            double[] hi = new double[NeuralNetworkSettings.NoInputs + NeuralNetworkSettings.NoOutputs];
            double[] lo = new double[NeuralNetworkSettings.NoInputs + NeuralNetworkSettings.NoOutputs];
            StreamReader reader = new StreamReader(fileName + ".nset");
            for (int i = 0; i < NeuralNetworkSettings.NoInputs + NeuralNetworkSettings.NoOutputs; i++)
            {
                var stri = reader.ReadLine();
                string[] str = stri.SplitAndRemoveEmptyStrings();
                lo[i] = Convert.ToDouble(str[0]);
                hi[i] = Convert.ToDouble(str[1]);
                if (Math.Abs(hi[i] - lo[i]) < 0.1) hi[i] = hi[i] + 1e-10;
            }
            reader.Close();
            StreamWriter sw = new StreamWriter(newFileName + "-DynamicsAndStopTimeAutomaticallyGenerated.out");

            sw.WriteLine("\r\nModel generated" + problem.DataSet.Testing.GetLength(0));

            double[] OUTPUT = new double[NeuralNetworkSettings.NoInputs];
            double[] OUTPUT1 = new double[NeuralNetworkSettings.NoOutputs];
            for (int i = 0; i < NeuralNetworkSettings.NoInputs; i++)
            {
                OUTPUT[i] = problem.DataSet.Testing[0, i];
            }
            OUTPUT1 = problem.Net.ForwardPropagation(OUTPUT);



            for (int i = 0; i < NeuralNetworkSettings.NoInputs; ++i)
            {
                double val = lo[i] + (hi[i] - lo[i]) * (OUTPUT[i] + 0.9) / 1.8;
                sw.Write("{0}\t", val);
            }
            sw.Write("|\t");
            sw.Write("|\t");
            double[] val30 = new double[NeuralNetworkSettings.NoOutputs];
            for (int i = 0; i < NeuralNetworkSettings.NoOutputs; ++i)
            {
                int j = NeuralNetworkSettings.NoInputs + i;
                val30[i] = lo[j] + (hi[j] - lo[j]) * (OUTPUT1[i] + 0.9) / 1.8;
                sw.Write("{0}\t", val30[i]);
            }


            sw.WriteLine();

            int kl = NeuralNetworkSettings.NoInputs;
            int p = GeneralSettings.OutputRecurrence.Sum();
            double[] val11 = new double[p];
            double[] val20 = new double[p];
            int l = NeuralNetworkSettings.NoInputs - p;
            for (int i = 0; i < p; i++) val20[i] = Convert.ToDouble(string.Format("{0:F6}", (-0.9 + 1.8 * (-lo[l + i]) / (hi[l + i] - lo[l + i]))));
            int k;
            k = 0;
            l = NeuralNetworkSettings.NoInputs - p;
            for (int i = 0; i < NeuralNetworkSettings.NoOutputs; ++i)
            {
                for (int j = 0; j < GeneralSettings.OutputRecurrence[i] - 1; j++)
                {
                    val11[k] = -0.9 + 1.8 * (lo[l + 1] + (hi[l + 1] - lo[l + 1]) * (problem.DataSet.Testing[0, l + 1] + 0.9) / 1.8 - lo[l]) / (hi[l] - lo[l]);
                    ++k;
                    ++l;
                }
                if (GeneralSettings.OutputRecurrence[i] > 0)
                {
                    int q = NeuralNetworkSettings.NoInputs + i;
                    val11[k] = -0.9 + 1.8 * (lo[q] + (hi[q] - lo[q]) * (OUTPUT1[i] + 0.9) / 1.8 - lo[l]) / (hi[l] - lo[l]);
                    ++k;
                    ++l;
                }
            }

            if (NeuralNetworkSettings.NoOutputs == 2)
            {
                int hj = 1800;
                double hijo = -0.9 + 1.8 * (1000 - lo[NeuralNetworkSettings.NoInputs + 1]) / (hi[NeuralNetworkSettings.NoInputs + 1] - lo[NeuralNetworkSettings.NoInputs + 1]);
                while (hj < 100000 && OUTPUT1[1] < hijo)
                {

                    hj += 600;
                    OUTPUT[0] = -0.9 + 1.8 * (hj - lo[0]) / (hi[0] - lo[0]);

                    int l1 = NeuralNetworkSettings.NoInputs - p;
                    int l2 = 0;
                    for (int i = 0; i < NeuralNetworkSettings.NoOutputs; ++i)
                    {
                        for (int j = 0; j < GeneralSettings.OutputRecurrence[i]; j++)
                        {
                            OUTPUT[l1] = val11[l2];
                            ++l2;
                            ++l1;
                        }
                    }

                    OUTPUT1 = problem.Net.ForwardPropagation(OUTPUT);
                    double[] val1 = new double[NeuralNetworkSettings.NoInputs];


                    for (int i = 0; i < NeuralNetworkSettings.NoInputs; ++i)
                    {
                        double val = lo[i] + (hi[i] - lo[i]) * (OUTPUT[i] + 0.9) / 1.8;
                        val1[i] = val;
                        sw.Write("{0}\t", val);
                    }
                    sw.Write("|\t");
                    sw.Write("|\t");
                    double[] val3 = new double[NeuralNetworkSettings.NoOutputs];
                    for (int i = 0; i < NeuralNetworkSettings.NoOutputs; ++i)
                    {
                        kl = i + NeuralNetworkSettings.NoInputs;
                        val3[i] = lo[kl] + (hi[kl] - lo[kl]) * (OUTPUT1[i] + 0.9) / 1.8;
                        sw.Write("{0}\t", val3[i]);
                    }

                    sw.WriteLine();
                    k = 0;

                    l = NeuralNetworkSettings.NoInputs - p;

                    for (int i = 0; i < NeuralNetworkSettings.NoOutputs; ++i)
                    {
                        for (int j = 0; j < GeneralSettings.OutputRecurrence[i] - 1; j++)
                        {

                            val11[k] = -0.9 + 1.8 * (lo[l + 1] + (hi[l + 1] - lo[l + 1]) * (val11[k + 1] + 0.9) / 1.8 - lo[l]) / (hi[l] - lo[l]);
                            ++k;
                            ++l;
                        }
                        if (GeneralSettings.OutputRecurrence[i] > 0)
                        {
                            val11[k] = -0.9 + 1.8 * (val3[i] - lo[l]) / (hi[l] - lo[l]);
                            ++k;
                            ++l;
                        }
                    }

                }
            }
            else
            {
                throw new Exception("The neural network must have two outputs. Th second output corresponds to the thichness of the dried layer*100000");
            }

            sw.WriteLine("\r\nNETWORK");
            sw.WriteLine("\r\nAll values:");
            foreach (var value in problem.CurrentIndividual.Data)
                sw.Write("{0} ", value);
            sw.WriteLine();
            sw.WriteLine("\r\nHiddenLayer settings:");
            sw.WriteLine(GeneralSettings.MaxNeuronsH1);
            sw.WriteLine(GeneralSettings.MaxNeuronsH2);
            sw.WriteLine();
            sw.Close();




        }



    }
}
