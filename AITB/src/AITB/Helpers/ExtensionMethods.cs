/*
 * Collects extension helpers used around the optimizer and neural-network code: whitespace
 * tokenizing, number-format setup, enum descriptions, fitness statistics and small local-search
 * steps on CoreEntity. The three simulation routines share one pattern: strip the extension from
 * both DataSet file names, read one min/max pair per input-then-output column from the matching
 * ".nset" file, then run the network row by row over the testing set. Before each step they
 * overwrite recurrent input slots with values rescaled from earlier steps, and they write
 * denormalised inputs and outputs to "-DynamicGeneratedSystem.log". All of them read the static
 * NeuralNetworkSettings and GeneralSettings, so those must match the trained network and the
 * ".nset" layout before any call.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Text;

using AITB.Core;
using AITB.Problems;
using AITB.Settings;

using System.Windows.Forms;


using System.IO;

namespace AITB.Helpers
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Split() with no arguments splits on any whitespace, so runs of spaces or tabs leave
        /// empty entries that are dropped here; for example "  1.5\t\t2 " gives ["1.5", "2"]. A
        /// string with no tokens returns null rather than an empty array, and the simulation
        /// callers then fail on tmpTokens[0].
        /// </summary>
        public static String[] SplitAndRemoveEmptyStrings(this String aString)
        {
            String[] tmp = aString.Split();
            // Counting first lets the result array be sized exactly, so no list or resize is
            // needed.
            int tmpN = tmp.Count(t => !String.IsNullOrEmpty(t));
            if (tmpN == 0)
                return null;
            String[] tmpS = new String[tmpN];
            // The counter is reused as the write index into tmpS.
            tmpN = 0;
            foreach (String s in tmp)
                if (!String.IsNullOrEmpty(s))
                    tmpS[tmpN++] = s;
            return tmpS;
        }

        /// <summary>
        /// Mutates the given instance and returns it for chaining, so the caller must pass a
        /// writable NumberFormatInfo (a new one or a clone); the read-only instances exposed by
        /// cultures reject these setters.
        /// </summary>
        public static System.Globalization.NumberFormatInfo Initialize(this System.Globalization.NumberFormatInfo aFormat)
        {
            aFormat.NegativeSign = "-";
            aFormat.NumberDecimalSeparator = ".";
            return aFormat;
        }

        //it is important to remember that netset file ordered from generation order is structured as follows: inputs, outputs
        public static void CreateFileWithDynamicOfProcess(this MLP problem)
        {
            // The extension is cut off both names in place on the shared DataSet, e.g.
            // "plant.run.txt" becomes "plant.run". A second call therefore cuts again, and a name
            // with no '.' gives LastIndexOf -1, so Substring throws ArgumentOutOfRangeException.
            int positionT = problem.DataSet.NewFileName.LastIndexOf('.');
            problem.DataSet.NewFileName = problem.DataSet.NewFileName.Substring(0, positionT); /*first delete the .ends*/
            positionT = problem.DataSet.FileName.LastIndexOf('.');
            problem.DataSet.FileName = problem.DataSet.FileName.Substring(0, positionT);

            // Index i < NoInputs holds input column i; index NoInputs + j holds output j, matching
            // the input-then-output order of the ".nset" lines.
            Double[] maxT = new Double[NeuralNetworkSettings.NoInputs + NeuralNetworkSettings.NoOutputs];
            Double[] minT = new Double[NeuralNetworkSettings.NoInputs + NeuralNetworkSettings.NoOutputs];
            StreamReader readerT = new StreamReader(problem.DataSet.FileName + ".nset");
            for (int i = 0; i < NeuralNetworkSettings.NoInputs + NeuralNetworkSettings.NoOutputs; i++)
            {
                String tmpLine = readerT.ReadLine();
                String[] tmpTokens = SplitAndRemoveEmptyStrings(tmpLine);
                minT[i] = Convert.ToDouble(tmpTokens[0]);
                maxT[i] = Convert.ToDouble(tmpTokens[1]);
                // If a column's min and max are closer than NormConstant, the max is nudged up so
                // the later divisions by (maxT - minT) never divide by zero.
                if (Math.Abs(maxT[i] - minT[i]) < GeneralSettings.NormConstant)//no problem at the first step since I add an FDM layer which fails when it is zero. 
                    maxT[i] += GeneralSettings.NormConstant;
            }
            readerT.Close();

            // The log name is built from the stripped NewFileName, and this StreamWriter
            // constructor overwrites an existing file of that name.
            StreamWriter writerT = new StreamWriter(problem.DataSet.NewFileName + "-DynamicGeneratedSystem.log");
            // The row count is appended with no separator, e.g. 200 testing rows give "Model
            // generated200".
            writerT.WriteLine("\r\nModel generated" + problem.DataSet.Testing.GetLength(0));
            //In this case , since I do not read the .eset file but I'm generating the testing set, we will use Forward
            Double[] inpT = new Double[NeuralNetworkSettings.NoInputs];
            Double[] outT = new Double[NeuralNetworkSettings.NoOutputs];
            //We start with same initial input values
            for (int i = 0; i < NeuralNetworkSettings.NoInputs; i++)
                inpT[i] = problem.DataSet.Testing[0, i];
            // The first step feeds testing row 0 unchanged; recurrent substitution only starts
            // with row 1. The returned array replaces the one allocated for outT.
            outT = problem.Net.ForwardPropagation(inpT);

            //Display current testing set
            for (int j = 0; j < NeuralNetworkSettings.NoInputs; j++)
            {
                // Undoes the network scaling: a normalised value in [-0.9, 0.9] maps linearly onto
                // [minT, maxT]. For example with minT 10 and maxT 30, an input of
                // 0 gives 10 + 20 * 0.9 / 1.8 = 20.
                Double actualT = minT[j] + (maxT[j] - minT[j]) * (inpT[j] + 0.9) / 1.8;
                writerT.Write("{0}\t", actualT);
            }
            // Each log row reads: denormalised inputs, "|", "|", denormalised outputs, all
            // tab-separated.
            writerT.Write("|\t");

            //Get actual values from the output subnetwork (scale back and display)
            writerT.Write("|\t");
            Double[] outActualT = new Double[NeuralNetworkSettings.NoOutputs];
            for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
            {
                int k = j + NeuralNetworkSettings.NoInputs;
                // Output j is scaled with column NoInputs + j, so the ".nset" output lines must
                // follow the network's output order.
                outActualT[j] = minT[k] + (maxT[k] - minT[k]) * (outT[j] + 0.9) / 1.8;
                writerT.Write("{0}\t", outActualT[j]);
            }
            writerT.WriteLine();

            int nrT = NeuralNetworkSettings.NoInputs;
            //for initial moment
            int _size = GeneralSettings.OutputRecurrence.Sum();
            double[] _recurrenceValues = new double[_size];
            double[] _initialValueRecurrence = new double[_size];

            // For each recurrent slot this stores the normalised image of a physical zero, rounded
            // to six decimals through the "F6" string. It is the marker that identifies testing
            // values to overwrite; with min -10 and max 30 it is -0.9 + 1.8 * 10 / 40 = -0.45.
            int nn = NeuralNetworkSettings.NoInputs - _size;
            for (int i = 0; i < _size; i++)
                _initialValueRecurrence[i] = Convert.ToDouble(String.Format("{0:F6}", (-0.9 + 1.8 * (-minT[nn + i]) / (maxT[nn + i] - minT[nn + i]))));

            // Builds the slot values for row 1 as a delay line per output: each earlier slot takes
            // row 0's value of the next slot, converted from that slot's min/max into its own, and
            // the last slot takes the network's output i. With OutputRecurrence {2, 1}: new slot 3
            // = old slot 4, new slot 4 = output 0, new slot 5 = output 1.
            int indx = 0;
            nn = NeuralNetworkSettings.NoInputs - _size;
            for (int i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
            {
                for (int j = 0; j < GeneralSettings.OutputRecurrence[i] - 1; j++)
                {
                    // Denormalises with column nn + 1 and renormalises with column nn, because
                    // neighbouring slots can have different ranges.
                    _recurrenceValues[indx] = -0.9 + 1.8 * (minT[nn + 1] + (maxT[nn + 1] - minT[nn + 1]) * (problem.DataSet.Testing[0, nn + 1] + 0.9) / 1.8 - minT[nn]) / (maxT[nn] - minT[nn]);
                    indx++;
                    nn++; ;
                }

                // An output with zero recurrence gets no slot, so indx and nn do not advance for
                // it.
                if (GeneralSettings.OutputRecurrence[i] > 0)
                {
                    int k = NeuralNetworkSettings.NoInputs + i;
                    _recurrenceValues[indx] = -0.9 + 1.8 * (minT[k] + (maxT[k] - minT[k]) * (outT[i] + 0.9) / 1.8 - minT[nn]) / (maxT[nn] - minT[nn]);
                    indx++;
                    nn++;
                }
            }

            //for all the rest of simulation moments
            for (int l = 1; l < problem.DataSet.Testing.GetLength(0); l++)
            {
                for (int i = 0; i < NeuralNetworkSettings.NoInputs; i++)
                    inpT[i] = problem.DataSet.Testing[l, i];

                // nn and indx restart every row so slot positions line up with
                // _initialValueRecurrence and _recurrenceValues.
                nn = NeuralNetworkSettings.NoInputs - _size;
                indx = 0;
                for (int i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
                {
                    for (int j = 0; j < GeneralSettings.OutputRecurrence[i]; j++)
                    {
                        // Exact equality: only testing values that equal the six-decimal marker
                        // are replaced; any other value in a recurrent slot is fed to the network
                        // as it is.
                        if (inpT[nn] == _initialValueRecurrence[indx])
                            inpT[nn] = _recurrenceValues[indx];
                        indx++;
                        nn++;
                    }
                }

                outT = problem.Net.ForwardPropagation(inpT);

                //Display current testing set
                Double[] saveTestSetingT = new Double[NeuralNetworkSettings.NoInputs];
                for (int j = 0; j < NeuralNetworkSettings.NoInputs; j++)
                {
                    Double actualT = minT[j] + (maxT[j] - minT[j]) * (inpT[j] + 0.9) / 1.8;
                    saveTestSetingT[j] = actualT;
                    writerT.Write("{0}\t", actualT);
                }
                writerT.Write("|\t");

                //Get actual values from the output subnetwork (scale back and display)
                writerT.Write("|\t");
                Double[] outputT = new Double[NeuralNetworkSettings.NoOutputs];
                for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                {
                    nrT = j + NeuralNetworkSettings.NoInputs;
                    outputT[j] = minT[nrT] + (maxT[nrT] - minT[nrT]) * (outT[j] + 0.9) / 1.8;
                    writerT.Write("{0}\t", outputT[j]);
                }
                writerT.WriteLine();

                // Prepares the next row's slot values. The ascending order matters: slot indx
                // reads _recurrenceValues[indx + 1] before that entry is overwritten later in this
                // pass. Running it backwards would push the new output through every slot of the
                // group at once.
                indx = 0;
                nn = NeuralNetworkSettings.NoInputs - _size;
                for (int i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
                {
                    for (int j = 0; j < GeneralSettings.OutputRecurrence[i] - 1; j++)
                    {
                        // The shifted value comes from _recurrenceValues, not from inpT, so a slot
                        // whose testing value was kept still passes on the simulated value.
                        _recurrenceValues[indx] = -0.9 + 1.8 * (minT[nn + 1] + (maxT[nn + 1] - minT[nn + 1]) * (_recurrenceValues[indx + 1] + 0.9) / 1.8 - minT[nn]) / (maxT[nn] - minT[nn]);
                        indx++;
                        nn++; ;
                    }

                    if (GeneralSettings.OutputRecurrence[i] > 0)
                    {
                        // outputT is already in physical units, so only the renormalisation into
                        // slot nn's range is needed.
                        _recurrenceValues[indx] = -0.9 + 1.8 * (outputT[i] - minT[nn]) / (maxT[nn] - minT[nn]);
                        indx++;
                        nn++;
                    }
                }
            }

            // After the rows, the log gets the individual's full data vector and the two
            // hidden-layer size settings.
            writerT.WriteLine("\r\nNETWORK");
            writerT.WriteLine("\r\nAll values:");
            foreach (var item in problem.CurrentIndividual.Data)
                writerT.Write("{0} ", item);
            writerT.WriteLine();

            writerT.WriteLine("\r\nHiddenLayer settings:");
            writerT.WriteLine(GeneralSettings.MaxNeuronsH1);
            writerT.WriteLine(GeneralSettings.MaxNeuronsH2);

            writerT.WriteLine();

            // Closing flushes the buffered rows to disk.
            writerT.Close();
        }

        //this just fixes the recurrence values with the correct H1 values !!!
        public static void CreateFileWithDynamicOfProcess2(this MLP problem)
        {
            // Same setup and row-0 logging as CreateFileWithDynamicOfProcess, but the recurrent
            // slots are fixed at the last three inputs instead of being derived from
            // OutputRecurrence. They are NoInputs - 3 (_u), NoInputs - 2 (_z) and NoInputs - 1
            // (_m).
            int positionT = problem.DataSet.NewFileName.LastIndexOf('.');
            problem.DataSet.NewFileName = problem.DataSet.NewFileName.Substring(0, positionT); /*first delete the .ends*/
            positionT = problem.DataSet.FileName.LastIndexOf('.');
            problem.DataSet.FileName = problem.DataSet.FileName.Substring(0, positionT);

            Double[] maxT = new Double[NeuralNetworkSettings.NoInputs + NeuralNetworkSettings.NoOutputs];
            Double[] minT = new Double[NeuralNetworkSettings.NoInputs + NeuralNetworkSettings.NoOutputs];
            StreamReader readerT = new StreamReader(problem.DataSet.FileName + ".nset");
            for (int i = 0; i < NeuralNetworkSettings.NoInputs + NeuralNetworkSettings.NoOutputs; i++)
            {
                String tmpLine = readerT.ReadLine();
                String[] tmpTokens = SplitAndRemoveEmptyStrings(tmpLine);
                minT[i] = Convert.ToDouble(tmpTokens[0]);
                maxT[i] = Convert.ToDouble(tmpTokens[1]);
                if (Math.Abs(maxT[i] - minT[i]) < GeneralSettings.NormConstant)//no problem at the first step since I add an FDM layer which fails when it is zero. 
                    maxT[i] += GeneralSettings.NormConstant;
            }
            readerT.Close();

            StreamWriter writerT = new StreamWriter(problem.DataSet.NewFileName + "-DynamicGeneratedSystem.log");
            writerT.WriteLine("\r\nModel generated" + problem.DataSet.Testing.GetLength(0));
            //In this case , since I do not read the .eset file but I'm generating the testing set, we will use Forward
            Double[] inpT = new Double[NeuralNetworkSettings.NoInputs];
            Double[] outT = new Double[NeuralNetworkSettings.NoOutputs];
            //We start with same initial input values
            for (int i = 0; i < NeuralNetworkSettings.NoInputs; i++)
                inpT[i] = problem.DataSet.Testing[0, i];
            outT = problem.Net.ForwardPropagation(inpT);

            //Display current testing set
            for (int j = 0; j < NeuralNetworkSettings.NoInputs; j++)
            {
                Double actualT = minT[j] + (maxT[j] - minT[j]) * (inpT[j] + 0.9) / 1.8;
                writerT.Write("{0}\t", actualT);
            }
            writerT.Write("|\t");

            //Get actual values from the output subnetwork (scale back and display)
            writerT.Write("|\t");
            Double[] outActualT = new Double[NeuralNetworkSettings.NoOutputs];
            for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
            {
                int k = j + NeuralNetworkSettings.NoInputs;
                outActualT[j] = minT[k] + (maxT[k] - minT[k]) * (outT[j] + 0.9) / 1.8;
                writerT.Write("{0}\t", outActualT[j]);
            }
            writerT.WriteLine();

            int nrT = NeuralNetworkSettings.NoInputs;
            //for initial moment
            int _size1 = NeuralNetworkSettings.NoInputs - 2;
            int _size2 = NeuralNetworkSettings.NoInputs - 3;
            // _u is row 0's value of slot NoInputs - 2, rescaled into the range of slot NoInputs -
            // 3; it moves one slot down for row 1.
            double _u = -0.9 + 1.8 * (minT[_size1] + (maxT[_size1] - minT[_size1]) * (problem.DataSet.Testing[0, nrT - 2] + 0.9) / 1.8 - minT[_size2]) / (maxT[_size2] - minT[_size2]);
            // Six-decimal normalised zero of slot NoInputs - 3, the marker that triggers
            // replacement by _u.
            double _initialValue1 = Convert.ToDouble(String.Format("{0:F6}", (-0.9 + 1.8 * (-minT[_size2]) / (maxT[_size2] - minT[_size2]))));
            // _z is row 0's value of the last input rescaled into the range of slot NoInputs - 2.
            double _z = -0.9 + 1.8 * (minT[_size1 + 1] + (maxT[_size1 + 1] - minT[_size1 + 1]) * (problem.DataSet.Testing[0, nrT - 1] + 0.9) / 1.8 - minT[_size1]) / (maxT[_size1] - minT[_size1]);
            double _initialValue0 = Convert.ToDouble(String.Format("{0:F6}", (-0.9 + 1.8 * (-minT[_size1]) / (maxT[_size1] - minT[_size1]))));
            double _m;
            // _m takes output 1 when there are exactly two outputs and output 0 for any other
            // count, rescaled into the last input's range.
            if (NeuralNetworkSettings.NoOutputs == 2)
                _m = -0.9 + 1.8 * (minT[nrT + 1] + (maxT[nrT + 1] - minT[nrT + 1]) * (outT[1] + 0.9) / 1.8 - minT[_size1 + 1]) / (maxT[_size1 + 1] - minT[_size1 + 1]);
            else
                _m = -0.9 + 1.8 * (minT[nrT] + (maxT[nrT] - minT[nrT]) * (outT[0] + 0.9) / 1.8 - minT[_size1 + 1]) / (maxT[_size1 + 1] - minT[_size1 + 1]);
            // Marker for the last slot, paired with _m below.
            double _initialValue2 = Convert.ToDouble(String.Format("{0:F6}", (-0.9 + 1.8 * (-minT[_size1 + 1]) / (maxT[_size1 + 1] - minT[_size1 + 1]))));

            for (int l = 1; l < problem.DataSet.Testing.GetLength(0); l++)
            {
                for (int i = 0; i < NeuralNetworkSettings.NoInputs; i++)
                    inpT[i] = problem.DataSet.Testing[l, i];
                // Slot NoInputs - 3 is only replaced when NrOfRecurrentInputs is 3. Each marker
                // test also accepts the marker minus 1E-6, so a value one unit lower in the sixth
                // decimal still matches; any other difference does not.
                if (GeneralSettings.NrOfRecurrentInputs == 3)
                    if (inpT[NeuralNetworkSettings.NoInputs - 3] == _initialValue1 || inpT[NeuralNetworkSettings.NoInputs - 3] == _initialValue1 - 1E-6)
                        inpT[NeuralNetworkSettings.NoInputs - 3] = _u;
                if (inpT[NeuralNetworkSettings.NoInputs - 2] == _initialValue0 || inpT[NeuralNetworkSettings.NoInputs - 2] == _initialValue0 - 1E-6)
                    inpT[NeuralNetworkSettings.NoInputs - 2] = _z;
                if (inpT[NeuralNetworkSettings.NoInputs - 1] == _initialValue2 || inpT[NeuralNetworkSettings.NoInputs - 1] == _initialValue2 - 1E-6)
                    inpT[NeuralNetworkSettings.NoInputs - 1] = _m;

                outT = problem.Net.ForwardPropagation(inpT);

                //Display current testing set
                Double previousPrevious = 0;
                Double previousSaver = 0;
                for (int j = 0; j < NeuralNetworkSettings.NoInputs; j++)
                {
                    previousPrevious = previousSaver;
                    previousSaver = minT[j] + (maxT[j] - minT[j]) * (inpT[j] + 0.9) / 1.8;
                    writerT.Write("{0}\t", previousSaver);
                }
                writerT.Write("|\t");

                //Get actual values from the output subnetwork (scale back and display)
                writerT.Write("|\t");
                Double[] outputT = new Double[NeuralNetworkSettings.NoOutputs];
                for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                {
                    nrT = j + NeuralNetworkSettings.NoInputs;
                    outputT[j] = minT[nrT] + (maxT[nrT] - minT[nrT]) * (outT[j] + 0.9) / 1.8;
                    writerT.Write("{0}\t", outputT[j]);
                }
                writerT.WriteLine();
                // Shifts the delay line for the next row: the fed value of input NoInputs - 2
                // moves into slot NoInputs - 3, and the last input moves into NoInputs - 2.
                _u = -0.9 + 1.8 * (previousPrevious - minT[_size2]) / (maxT[_size2] - minT[_size2]);

                _z = -0.9 + 1.8 * (previousSaver - minT[_size1]) / (maxT[_size1] - minT[_size1]);
                // The last slot gets the newly predicted output, chosen by the same output-count
                // rule as at row 0.
                if (NeuralNetworkSettings.NoOutputs == 2)
                    _m = -0.9 + 1.8 * (outputT[1] - minT[_size1 + 1]) / (maxT[_size1 + 1] - minT[_size1 + 1]);
                else
                    _m = -0.9 + 1.8 * (outputT[0] - minT[_size1 + 1]) / (maxT[_size1 + 1] - minT[_size1 + 1]);
            }

            // The footer matches the other simulation routines: data vector, then the two
            // hidden-layer settings.
            writerT.WriteLine("\r\nNETWORK");
            writerT.WriteLine("\r\nAll values:");
            foreach (var item in problem.CurrentIndividual.Data)
                writerT.Write("{0} ", item);
            writerT.WriteLine();

            writerT.WriteLine("\r\nHiddenLayer settings:");
            writerT.WriteLine(GeneralSettings.MaxNeuronsH1);
            writerT.WriteLine(GeneralSettings.MaxNeuronsH2);

            writerT.WriteLine();

            writerT.Close();
        }

        /// <summary>
        /// Simulation variant in which inputs 6 to 8 are not taken from the testing set but
        /// recomputed each step from a chain of Lfrozen values. The chain uses parameters entered
        /// in a modal dialog, and the network's pressure output feeds the next step. The fixed
        /// indexes require NoInputs of at least 9: input 1 is read as pressure, inputs 3 to 5 as
        /// three temperature values and inputs 6 to 8 as the derived values.
        /// </summary>
        public static void CreateFileWithDynamicOfProcessWhenLfrozenIsComputed(this MLP problem)
        {

            int positionT = problem.DataSet.NewFileName.LastIndexOf('.');
            problem.DataSet.NewFileName = problem.DataSet.NewFileName.Substring(0, positionT); /*first delete the .ends*/
            positionT = problem.DataSet.FileName.LastIndexOf('.');
            problem.DataSet.FileName = problem.DataSet.FileName.Substring(0, positionT);

            Double[] maxT = new Double[NeuralNetworkSettings.NoInputs + NeuralNetworkSettings.NoOutputs];
            Double[] minT = new Double[NeuralNetworkSettings.NoInputs + NeuralNetworkSettings.NoOutputs];
            StreamReader readerT = new StreamReader(problem.DataSet.FileName + ".nset");
            for (int i = 0; i < NeuralNetworkSettings.NoInputs + NeuralNetworkSettings.NoOutputs; i++)
            {
                String tmpLine = readerT.ReadLine();
                String[] tmpTokens = SplitAndRemoveEmptyStrings(tmpLine);
                minT[i] = Convert.ToDouble(tmpTokens[0]);
                maxT[i] = Convert.ToDouble(tmpTokens[1]);
                if (Math.Abs(maxT[i] - minT[i]) < GeneralSettings.NormConstant)//no problem at the first step since I add an FDM layer which fails when it is zero. 
                    maxT[i] += GeneralSettings.NormConstant;
            }
            readerT.Close();

            StreamWriter writerT = new StreamWriter(problem.DataSet.NewFileName + "-DynamicGeneratedSystem.log");
            writerT.WriteLine("\r\nModel generated" + problem.DataSet.Testing.GetLength(0));
            //In this case , since I do not read the .eset file but I'm generating the testing set, we will use Forward
            Double[] inpT = new Double[NeuralNetworkSettings.NoInputs];
            Double[] outT = new Double[NeuralNetworkSettings.NoOutputs];
            //We start with same initial input values
            for (int i = 0; i < NeuralNetworkSettings.NoInputs; i++)
                inpT[i] = problem.DataSet.Testing[0, i];

            //Here we compute what we need for first simulation step of LFrozen
            double _p = minT[1] + (maxT[1] - minT[1]) * (inpT[1] + 0.9) / 1.8;//pressure only P when sublimation finished
            List<double> _localT = new List<double>();
            // Keeps the normalised inputs 3, 4 and 5 of row 0; each one drives one of the three
            // starting Lfrozen values.
            for (int i = 0; i < 3; i++)
                _localT.Add(inpT[3 + i]);//needed all 3 values

            // The dialog is prefilled with the row-0 pressure and the denormalised input 3.
            UI.Processes.PrimaryDrying.ProcessParametersForLfrozen settingsUIT = new UI.Processes.PrimaryDrying.ProcessParametersForLfrozen() { Pressure = _p, SublimationTemperature = minT[3] + (maxT[3] - minT[3]) * (_localT[0] + 0.9) / 1.8, IsOverralSystemKnown = true };
            // _nrNN sums OutputRecurrence for outputs before the first one whose 1-based number
            // appears in LfrozenInputs; _nrOut sums it for all outputs. For example
            // OutputRecurrence {2, 1, 3} with LfrozenInputs {2} gives _nrNN 2 and _nrOut 6.
            int _nrNN = 0;
            int _nrOut = 0;
            bool _preLFrozenOutput = true;
            for (int i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
            {
                if (!GeneralSettings.LfrozenInputs.Contains(i + 1))
                {
                    if (_preLFrozenOutput)
                        _nrNN += GeneralSettings.OutputRecurrence[i];
                }
                else
                {
                    _preLFrozenOutput = false;
                }
                _nrOut += GeneralSettings.OutputRecurrence[i];
            }

            double _l1, _l2, _l3;
            // Cancelling ends the method before any step is simulated, but after the file names
            // were stripped and the log file was created.
            if (settingsUIT.ShowDialog() == DialogResult.OK)
            {
                // Starts the chain: _l1 is L0, _l2 follows from input 4 and LfrozenT_1, and _l3
                // follows from input 5 and _l2, so each value depends on the one before it.
                _l1 = settingsUIT.L0;
                _l2 = Problems.Processes.PrimaryDrying.ComputeLfrozenAtTtime(minT[4] + (maxT[4] - minT[4]) * (_localT[1] + 0.9) / 1.8, settingsUIT.Rp0, settingsUIT.ARp, settingsUIT.BRp, settingsUIT.DeltaT, _p, settingsUIT.LfrozenT_1, settingsUIT.RoFrozen - settingsUIT.RoDried, settingsUIT.L0);
                _l3 = Problems.Processes.PrimaryDrying.ComputeLfrozenAtTtime(minT[5] + (maxT[5] - minT[5]) * (_localT[2] + 0.9) / 1.8, settingsUIT.Rp0, settingsUIT.ARp, settingsUIT.BRp, settingsUIT.DeltaT, _p, _l2, settingsUIT.RoFrozen - settingsUIT.RoDried, settingsUIT.L0);

                // Each input in 6 to 8 is the physical value (L0 - L) * 100000, normalised with
                // its own column; e.g. L0 0.003 and L 0.0025 give 50 before scaling.
                inpT[6] = -0.9 + 1.8 * ((settingsUIT.L0 - _l1) * 100000 - minT[6]) / (maxT[6] - minT[6]);
                inpT[7] = -0.9 + 1.8 * ((settingsUIT.L0 - _l2) * 100000 - minT[7]) / (maxT[7] - minT[7]);
                inpT[8] = -0.9 + 1.8 * ((settingsUIT.L0 - _l3) * 100000 - minT[8]) / (maxT[8] - minT[8]);
            }
            else
            {
                return;//nu continuam in simulare.
            }

            // Unlike the other routines, row 0 is fed with the recomputed inputs 6 to 8 rather
            // than the raw testing values.
            outT = problem.Net.ForwardPropagation(inpT);
            // Output 0 in physical units becomes the first argument of the next
            // ComputeLfrozenAtTtime call.
            double _pNet = minT[NeuralNetworkSettings.NoInputs] + (maxT[NeuralNetworkSettings.NoInputs] - minT[NeuralNetworkSettings.NoInputs]) * (outT[0] + 0.9) / 1.8;//pressure must converge.

            //Display current testing set
            for (int j = 0; j < NeuralNetworkSettings.NoInputs; j++)
            {
                Double actualT = minT[j] + (maxT[j] - minT[j]) * (inpT[j] + 0.9) / 1.8;
                writerT.Write("{0}\t", actualT);
            }
            writerT.Write("|\t");

            //Get actual values from the output subnetwork (scale back and display)
            writerT.Write("|\t");
            Double[] outActualT = new Double[NeuralNetworkSettings.NoOutputs];
            for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
            {
                int k = j + NeuralNetworkSettings.NoInputs;
                outActualT[j] = minT[k] + (maxT[k] - minT[k]) * (outT[j] + 0.9) / 1.8;
                writerT.Write("{0}\t", outActualT[j]);
            }
            writerT.WriteLine();

            // The delay-line slots then work exactly as in CreateFileWithDynamicOfProcess, seeded
            // from row 0 and the first network output.
            int nrT = NeuralNetworkSettings.NoInputs;
            //for initial moment
            int _size = GeneralSettings.OutputRecurrence.Sum();
            double[] _recurrenceValues = new double[_size];
            double[] _initialValueRecurrence = new double[_size];

            int nn = NeuralNetworkSettings.NoInputs - _size;
            for (int i = 0; i < _size; i++)
                _initialValueRecurrence[i] = Convert.ToDouble(String.Format("{0:F6}", (-0.9 + 1.8 * (-minT[nn + i]) / (maxT[nn + i] - minT[nn + i]))));

            int indx = 0;
            nn = NeuralNetworkSettings.NoInputs - _size;
            for (int i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
            {
                for (int j = 0; j < GeneralSettings.OutputRecurrence[i] - 1; j++)
                {
                    _recurrenceValues[indx] = -0.9 + 1.8 * (minT[nn + 1] + (maxT[nn + 1] - minT[nn + 1]) * (problem.DataSet.Testing[0, nn + 1] + 0.9) / 1.8 - minT[nn]) / (maxT[nn] - minT[nn]);
                    indx++;
                    nn++; ;
                }

                if (GeneralSettings.OutputRecurrence[i] > 0)
                {
                    int k = NeuralNetworkSettings.NoInputs + i;
                    _recurrenceValues[indx] = -0.9 + 1.8 * (minT[k] + (maxT[k] - minT[k]) * (outT[i] + 0.9) / 1.8 - minT[nn]) / (maxT[nn] - minT[nn]);
                    indx++;
                    nn++;
                }
            }

            //for all the rest of simulation moments
            for (int l = 1; l < problem.DataSet.Testing.GetLength(0); l++)
            {
                for (int i = 0; i < NeuralNetworkSettings.NoInputs; i++)
                    inpT[i] = problem.DataSet.Testing[l, i];

                nn = NeuralNetworkSettings.NoInputs - _size;
                indx = 0;
                for (int i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
                {
                    for (int j = 0; j < GeneralSettings.OutputRecurrence[i]; j++)
                    {
                        if (inpT[nn] == _initialValueRecurrence[indx])
                            inpT[nn] = _recurrenceValues[indx];
                        indx++;
                        nn++;
                    }
                }
                //Here we compute what we need
                double _lNew = Problems.Processes.PrimaryDrying.ComputeLfrozenAtTtime(_pNet, settingsUIT.Rp0, settingsUIT.ARp, settingsUIT.BRp, settingsUIT.DeltaT, _p, _l3, settingsUIT.RoFrozen - settingsUIT.RoDried, settingsUIT.L0);
                _l1 = _l2;
                _l2 = _l3;
                _l3 = _lNew;
                // These assignments run after the marker substitution, so if inputs 6 to 8 fall
                // inside the recurrent slots, the Lfrozen-derived values win.
                inpT[6] = -0.9 + 1.8 * ((settingsUIT.L0 - _l1) * 100000 - minT[6]) / (maxT[6] - minT[6]);
                inpT[7] = -0.9 + 1.8 * ((settingsUIT.L0 - _l2) * 100000 - minT[7]) / (maxT[7] - minT[7]);
                inpT[8] = -0.9 + 1.8 * ((settingsUIT.L0 - _l3) * 100000 - minT[8]) / (maxT[8] - minT[8]);

                outT = problem.Net.ForwardPropagation(inpT);
                // Refreshes the pressure for the following step's Lfrozen computation.
                _pNet = minT[NeuralNetworkSettings.NoInputs] + (maxT[NeuralNetworkSettings.NoInputs] - minT[NeuralNetworkSettings.NoInputs]) * (outT[0] + 0.9) / 1.8;//pressure must converge

                //Display current testing set
                Double[] saveTestSetingT = new Double[NeuralNetworkSettings.NoInputs];
                for (int j = 0; j < NeuralNetworkSettings.NoInputs; j++)
                {
                    Double actualT = minT[j] + (maxT[j] - minT[j]) * (inpT[j] + 0.9) / 1.8;
                    saveTestSetingT[j] = actualT;
                    writerT.Write("{0}\t", actualT);
                }
                writerT.Write("|\t");

                //Get actual values from the output subnetwork (scale back and display)
                writerT.Write("|\t");
                Double[] outputT = new Double[NeuralNetworkSettings.NoOutputs];
                for (int j = 0; j < NeuralNetworkSettings.NoOutputs; j++)
                {
                    nrT = j + NeuralNetworkSettings.NoInputs;
                    outputT[j] = minT[nrT] + (maxT[nrT] - minT[nrT]) * (outT[j] + 0.9) / 1.8;
                    writerT.Write("{0}\t", outputT[j]);
                }
                writerT.WriteLine();

                // Same ascending update as in CreateFileWithDynamicOfProcess, so each slot reads
                // its neighbour before the neighbour is overwritten.
                indx = 0;
                nn = NeuralNetworkSettings.NoInputs - _size;
                for (int i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
                {
                    for (int j = 0; j < GeneralSettings.OutputRecurrence[i] - 1; j++)
                    {
                        _recurrenceValues[indx] = -0.9 + 1.8 * (minT[nn + 1] + (maxT[nn + 1] - minT[nn + 1]) * (_recurrenceValues[indx + 1] + 0.9) / 1.8 - minT[nn]) / (maxT[nn] - minT[nn]);
                        indx++;
                        nn++; ;
                    }

                    if (GeneralSettings.OutputRecurrence[i] > 0)
                    {
                        _recurrenceValues[indx] = -0.9 + 1.8 * (outputT[i] - minT[nn]) / (maxT[nn] - minT[nn]);
                        indx++;
                        nn++;
                    }
                }
            }

            // Same footer as the other simulation routines.
            writerT.WriteLine("\r\nNETWORK");
            writerT.WriteLine("\r\nAll values:");
            foreach (var item in problem.CurrentIndividual.Data)
                writerT.Write("{0} ", item);
            writerT.WriteLine();

            writerT.WriteLine("\r\nHiddenLayer settings:");
            writerT.WriteLine(GeneralSettings.MaxNeuronsH1);
            writerT.WriteLine(GeneralSettings.MaxNeuronsH2);

            writerT.WriteLine();

            writerT.Close();
        }


        /// <summary>
        /// Function for getting custom descriptions for enumerates
        /// </summary>
        /// <param name="value">The name of the Enum</param>
        public static String GetDescription(this Enum value)
        {
            // Enum.GetName returns null for a value that is no single named member, such as a
            // combined flag or a cast integer; this method then returns null.
            Type type = value.GetType();
            string name = Enum.GetName(type, value);
            if (name != null)
            {
                System.Reflection.FieldInfo field = type.GetField(name);
                if (field != null)
                {
                    // Reads the DescriptionAttribute on the member's field; a member without one
                    // also yields null.
                    DescriptionAttribute attr = System.Attribute.GetCustomAttribute(field,
                         typeof(DescriptionAttribute)) as DescriptionAttribute;
                    if (attr != null)
                    {
                        return attr.Description;
                    }
                }
            }
            return null;
        }

        public static CoreEntity ApplyBackPropagation(this CoreEntity chr, Double learningRate, Core.Problem _problem)
        {
            // Higher fitness counts as better: a result below the starting fitness is rejected.
            double _initialFitness = chr.Fitness;
            CoreEntity _solution = chr.BackPropagation(_problem.DataSet, learningRate);
            _solution.ComputeFitness(ref _problem);

            // Every retry starts again from chr, not from the rejected result. At most six retries
            // follow the first attempt, and once the counter passes 5 the unchanged chr is
            // returned instead.
            int i = 0;
            while (_solution.Fitness < _initialFitness)
            {
                _solution = chr.BackPropagation(_problem.DataSet, learningRate);
                _solution.ComputeFitness(ref _problem);
                i++;
                if (i > 5)
                    return chr;
            }
            return _solution;
        }

        public static CoreEntity ApplyRandomOptimization(this CoreEntity chr, Core.Problem _problem)
        {
            // _current is perturbed cumulatively over all rounds; _solution keeps a clone of the
            // best state seen, starting from chr's own values.
            CoreEntity _current = (CoreEntity)chr.Clone();
            CoreEntity _solution = (CoreEntity)chr.Clone();

            for (short i = 0; i < 5; i++)
            {
                for (short j = 0; j < _current.Data.Length; j++)
                {
                    // The sign is +1 when the truncated random number is even and -1 when it is
                    // odd; the step is a random number divided by 100.
                    _current.Data[j] = _current.Data[j] + Math.Pow(-1, (int)ExtendedRandom.GenerateRandomNumber(OPT.Settings.OptimizerSettings.Rng, 1, 10)) * ExtendedRandom.GenerateRandomNumber(OPT.Settings.OptimizerSettings.Rng) / 100;

                    //correction ...
                    _current.VerifyExcedingLimits(j, _problem.Parameters.EncodingInfo.MinValues[j], _problem.Parameters.EncodingInfo.MaxValues[j]);
                }

                _current.ComputeFitness(ref _problem);
                // Strictly greater only, so a tie keeps the earlier state.
                if (_current.Fitness > _solution.Fitness)
                    _solution = (CoreEntity)_current.Clone();
            }
            // chr itself, not a copy, is returned when no round beat it.
            if (_solution.Fitness > chr.Fitness)
                return _solution;
            else
                return chr;
        }

        public static void TransformToODECoreEntity(this CoreEntity chr, EncodingInformation eInfo)
        {
            /* Used only for cls problem when ODE is used for optimization */
            if (!chr._isNNChromosome)
            {
                for (short i = 0; i < eInfo.NoGenes; i++)
                    chr.Data[i] = eInfo.MinValues[i] + eInfo.MaxValues[i] - chr.Data[i];
            }
            else
            {
                // For network chromosomes only genes 3 up to NoGenes / 2 - 1 are mirrored; with
                // NoGenes 20 that is indexes 3 to 9.
                for (short i = 3; i < eInfo.NoGenes / 2; i++)
                    chr.Data[i] = eInfo.MinValues[i] + eInfo.MaxValues[i] - chr.Data[i];
            }
        }
        /// <summary>
        /// Flattens the jagged matrix row by row with no row separator; every value, including the
        /// last, is followed by a tab and formatted with the current culture.
        /// </summary>
        public static String TransformToString(this double[][] matrix)
        {
            String tmp = "";
            foreach (double[] i in matrix)
            {
                foreach (double j in i)
                {
                    tmp += j.ToString() + "\t";
                }
            }
            return tmp;
        }
        /// <summary>
        /// Same format as the matrix overload: each value followed by a tab.
        /// </summary>
        public static String TransformToString(this double[] matrix)
        {
            String tmp = "";
            foreach (double j in matrix)
            {
                tmp += j.ToString() + "\t";
            }
            return tmp;
        }
        /// <summary>
        /// Arithmetic mean of Fitness; for an empty array the double division 0 / 0 gives NaN.
        /// </summary>
        public static double MeanFitnessValue(this CoreEntity[] c)
        {
            double _meanFitness = 0.0d;
            foreach (var item in c)
            {
                _meanFitness += item.Fitness;
            }
            return _meanFitness / c.Count();
        }
        /// <summary>
        /// Computes 1 - |(1/mean - optimum) / (1/fitnessT0 - optimum)| ^ (1 / iteration). For
        /// example, optimum 0, fitnessT0 0.5, mean 1 and iteration 2 give 1 - 0.5^0.5 ≈ 0.293. When
        /// optimum and fitnessT0 are within NormConstant the result is fixed at 1.
        /// </summary>
        public static double AverageConvergenceRate(this CoreEntity[] c, double _fitnessT0, double _FitnessOptim, int _currentIteration)
        {
            if (Math.Abs(_FitnessOptim - _fitnessT0) > GeneralSettings.NormConstant)
                return (1.0d - Math.Pow(Math.Abs((-_FitnessOptim + (1.0d / c.MeanFitnessValue())) / (-_FitnessOptim + 1.0d / _fitnessT0)), 1.0d / _currentIteration));
            else
                return 1.0d;
        }
        /// <summary>
        /// Uses the best fitness instead of the mean and subtracts NormConstant in numerator and
        /// denominator. It returns the root itself, not 1 minus it. Ignoring NormConstant, optimum
        /// 0, fitnessT0 0.5, best 1 and iteration 2 give 0.5^0.5 ≈ 0.707.
        /// </summary>
        public static double AverageConvergenceRate_WithBest(this CoreEntity[] c, double _fitnessT0, double _FitnessOptim, int _currentIteration)
        {
            // This guard compares the optimum with 1 / fitnessT0, whereas AverageConvergenceRate
            // compares it with fitnessT0 itself.
            if (Math.Abs(_FitnessOptim - (1.0d / _fitnessT0)) > GeneralSettings.NormConstant)
            {
                double maxValue = c.Max(x => x.Fitness);
                double _tmp = (Math.Abs((-_FitnessOptim + (1.0d / maxValue) - GeneralSettings.NormConstant) / (-_FitnessOptim + 1.0d / _fitnessT0 - GeneralSettings.NormConstant)));
                double _result = Math.Pow(_tmp, 1.0d / _currentIteration);
                return _result;
            }
            else
                return 1.0d;
        }

        /// <summary>
        /// Clears the array in place so it can be reused without allocating a new one.
        /// </summary>
        public static void InitializeWithZero(this double[] vect)
        {
            for (int i = 0; i < vect.Length; i++)
            {
                vect[i] = 0.0d;
            }
        }

    }//class
}//namespace
