/*
 * Loads a network file through IOFunctions into training, testing and prediction matrices. It
 * publishes the input and output counts, plus per-column min and max read from the matching .nset
 * file, into global settings; the index-based Normalizer conversions later read those settings.
 * Training and testing rows are then split into input and target arrays, in jagged and rectangular
 * form. SaveAsArff bins each training output column into a number of intervals and writes one ARFF
 * file per output, with symbolic class labels in place of the numeric target.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using AITB.Helpers;
using AITB.Settings;
using AITB.Solvers;

namespace AITB.Core
{
    public class NNDataset
    {
        // file definition
        public double[,] Training;
        public double[,] Testing;
        public double[,] Prediction;
        public double[,] Validation;
        public string FileName;
        public string NewFileName;
        public List<string> ArffFileNames;
        public int Inputs;
        public int Outputs;

        public double[][] xTrainingData;
        public double[][] yTrainingData;
        public double[,] xxTrainingData;
        public double[,] yyTrainingData;
        public double[][] xTestingData;
        public double[][] yTestingData;


         /// <summary>
        /// constructor that reads the network
        /// </summary>
        /// <param name="filename">path of the network file</param>
        public NNDataset(string filename)
        {
            this.Training = null;
            this.Testing = null;
            this.Prediction = null;

            this.FileName = filename;

            // Fills Inputs, Outputs and the three matrices through ref from the file's sections.
            IOFunctions.ReadNetworkFile(ref Inputs, ref Outputs, ref Training, ref Testing, ref Prediction, FileName);

            // Publishing these counts globally matters because the row splits below and every ARFF
            // routine index columns with NeuralNetworkSettings.NoInputs and NoOutputs, so they
            // must describe this file.
            NeuralNetworkSettings.NoInputs = Inputs;
            NeuralNetworkSettings.NoOutputs = Outputs;

            // create new file name
            NewFileName = GeneralSettings.WorkingFolder + "\\\\" + IOFunctions.CreateFolderName() + "\\" + Path.GetFileName(filename);
            IOFunctions.CreateResultsFolder(IOFunctions.CreateFolderName());

            // Holds one min/max pair per column, with inputs first and then outputs.
            GeneralSettings.MaxValuesInDataSet = new double[Inputs + Outputs];
            GeneralSettings.MinValuesInDataSet = new double[Inputs + Outputs];

            // find the dataset file
            var nsetFileName = filename;
            // Recovers the bounds file written next to the raw file. For example, "data.txt.norm"
            // drops its last four characters to become "data.txt.", then gets "nset" appended to
            // give "data.txt.nset". A name without "norm" gets "." plus "nset" instead. The check
            // matches "norm" anywhere in the path.
            if (nsetFileName.Contains("norm"))
                nsetFileName = nsetFileName.Substring(0, nsetFileName.Length - 4);
            else
                nsetFileName = nsetFileName + ".";
            nsetFileName = nsetFileName + "nset";

            var sr = new StreamReader(nsetFileName);

            // Each line holds a column's min then max. A range below 0.1 has its max raised by
            // NormConstant, so min 2 and max 2 become 2 and 2 + NormConstant, keeping the
            // normalizing divisors away from zero.
            for (var i = 0; i < Inputs + Outputs; i++)
            {
                var line = sr.ReadLine();
                var values = line.SplitAndRemoveEmptyStrings();
                GeneralSettings.MinValuesInDataSet[i] = Convert.ToDouble(values[0]);
                GeneralSettings.MaxValuesInDataSet[i] = Convert.ToDouble(values[1]);
                if (Math.Abs(GeneralSettings.MaxValuesInDataSet[i] - GeneralSettings.MinValuesInDataSet[i]) 
                    < 0.1)
                    GeneralSettings.MaxValuesInDataSet[i] = GeneralSettings.MaxValuesInDataSet[i] + 
                                                            GeneralSettings.NormConstant;
            }

            sr.Close();



            // Columns 0 to Inputs-1 are features and the next Outputs columns are targets. With 3
            // inputs and 1 output, row [a,b,c,d] becomes x [a,b,c] and y [d].
            var rows = Training.GetLength(0);
            this.xTrainingData = new double[rows][];
            this.yTrainingData = new double[rows][];
            for (var i = 0; i < rows; i++)
            {
                this.xTrainingData[i] = new double[Inputs];
                this.yTrainingData[i] = new double[Outputs];


                for (var j = 0; j < Inputs; j++)
                    this.xTrainingData[i][j] = Training[i, j];
                for (var j = 0; j < Outputs; j++)
                    this.yTrainingData[i][j] = Training[i, j + NeuralNetworkSettings.NoInputs];
            }

            rows = Testing.GetLength(0);
            this.xTestingData = new double[rows][];
            this.yTestingData = new double[rows][];
            for (var i = 0; i < rows; i++)
            {
                this.xTestingData[i] = new double[Inputs];
                this.yTestingData[i] = new double[Outputs];


                for (var j = 0; j < Inputs; j++)
                    this.xTestingData[i][j] = Testing[i, j];
                for (var j = 0; j < Outputs; j++)
                    this.yTestingData[i][j] = Testing[i, j + NeuralNetworkSettings.NoInputs];
            }








            // Holds rectangular copies of the training split only; the testing data exists just in
            // jagged form.
            rows = Training.GetLength(0);
            this.xxTrainingData = new double[rows, Inputs];
            this.yyTrainingData = new double[rows, Outputs];
            for (var i = 0; i < rows; i++)
            {
                for (var j = 0; j < Inputs; j++)
                    this.xxTrainingData[i, j] = Training[i, j];
                for (var j = 0; j < Outputs; j++)
                    this.yyTrainingData[i, j] = Training[i, j + NeuralNetworkSettings.NoInputs];
            }
        }

        /// <summary>
        /// For each output column, SaveAsArff bins the training targets, turns the bins into
        /// labels, and writes a file. With several outputs the name becomes base plus the output
        /// number, so "data.txt" gives "data1.arff"; a single output gives "data.arff". FileName
        /// must contain a dot.
        /// </summary>
        public void SaveAsArff(int intervals)
        {
            ArffFileNames = new List<string>();

            GetOutputsFromDataSet(out var outputs);
            for (var i = 0; i < NeuralNetworkSettings.NoOutputs; i++)
            {
                var output = GetOutput(outputs, i + 1);
                GetIndexesForOutputs(output, out var indexes, intervals);

                var qualifiers = GetQualifiersForOuputs(indexes, intervals);

                if (NeuralNetworkSettings.NoOutputs > 1)
                    CreateArffFileForOutput(
                        FileName.Substring(0, FileName.LastIndexOf(".")) + (i + 1) + ".arff", i, qualifiers,
                        intervals);
                else
                    CreateArffFileForOutput(FileName.Substring(0, FileName.LastIndexOf(".")) + ".arff",
                    i + 1, qualifiers, intervals);
            }
        }

        private void CreateArffFileForOutput(string fileName, int outputNumber, IList<string> qualifiers,
            int intervals)
        {
            // Creates or overwrites the file and records its name in ArffFileNames, which
            // SaveAsArff resets on each call.
            var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            ArffFileNames.Add(fileName);
            var sw = new StreamWriter(fs);

            sw.WriteLine("@RELATION test");
            sw.WriteLine();

            for (var i = 1; i <= NeuralNetworkSettings.NoInputs; i++)
                sw.WriteLine("@ATTRIBUTE input" + i + " REAL");

            var sb = new StringBuilder();
            sb.Append(GetQualifiersRange(intervals));

            // Declares the target as a nominal attribute listing every label, for example {Low,
            // Medium, High} for three intervals.
            sw.WriteLine("@ATTRIBUTE output" + (outputNumber + 1) + " " + sb);
            sw.WriteLine();
            sw.WriteLine("@DATA");
            sw.WriteLine();

            sb.Remove(0, sb.Length);

            // Writes one data row per label, which means one per training row. Each row holds that
            // row's input values separated by commas, with the label last.
            for (var i = 0; i < qualifiers.Count; i++)
            {
                for (var j = 0; j < NeuralNetworkSettings.NoInputs; j++)
                {
                    var value = Training[i, j];

                    if (j == NeuralNetworkSettings.NoInputs - 1)
                        sb.Append(value);
                    else
                        sb.Append(value + ", ");
                }

                sb.Append(", " + qualifiers[i]);
                sw.WriteLine(sb.ToString());
                sb.Remove(0, sb.Length);
            }

            sw.Close();
        }

        private static string GetQualifiersRange(int intervals)
        {
            var sb = new StringBuilder();
            var sq = new SymbolicQualifier(intervals);

            sb.Append("{");

            // Comma-separates the labels and leaves no trailing comma after the last one.
            for (var i = 0; i < intervals; i++)
            {
                if (i == intervals - 1)
                    sb.Append(sq.GetQualifier(i));
                else
                    sb.Append(sq.GetQualifier(i) + ", ");
            }

            sb.Append("}");

            return sb.ToString();
        }

        private void GetOutputsFromDataSet(out double[,] outputs)
        {
            var rows = Training.GetLength(0);
            var columns = NeuralNetworkSettings.NoOutputs;

            outputs = new double[rows, columns];

            // Copies the target columns, the ones after the NoInputs feature columns, into a
            // rows-by-NoOutputs matrix.
            for (var j = 0; j < columns; j++)
            {
                for (var i = 0; i < rows; i++)
                    outputs[i, j] = Training[i, NeuralNetworkSettings.NoInputs + j];
            }
        }

        private static void GetIndexesForOutputs(double[] outputs, out int[] indexes, int intervals)
        {
            var rows = outputs.Length;

            indexes = new int[rows];

            var min = Tools.Min(outputs);
            var max = Tools.Max(outputs);

            for (var i = 0; i < rows; i++)
            {
                // A column whose range is below NormConstant has no spread to bin, so every row
                // goes to bin 0.
                if (Math.Abs(max - min) < GeneralSettings.NormConstant)
                {
                    indexes[i] = 0;
                    continue;
                }

                // Scales a value to a position in 0..intervals over the column's range and
                // truncates it. With 3 intervals, min 0 and max 10, a value of 5 gives 1.5, which
                // becomes bin 1. The value 10 gives 3, which is pulled back to bin 2 so the
                // maximum stays in the top bin.
                var value = intervals * ((outputs[i] - min) / (max - min));
                var index = (int)value;
                if (index == intervals)
                    index--;

                indexes[i] = index;
            }
        }

        private double[] GetOutput(double[,] outputs, int outputNumber)
        {
            // outputs supplies only the row count. Values are read from Training at column
            // NoInputs + outputNumber - 1, so outputNumber is 1-based; with 3 inputs, outputNumber
            // 1 reads column 3.
            var rows = outputs.GetLength(0);

            var newOutput = new double[rows];

            for (var i = 0; i < rows; i++)
                newOutput[i] = Training[i, NeuralNetworkSettings.NoInputs + outputNumber - 1];

            return newOutput;
        }

        private static string[] GetQualifiersForOuputs(int[] indexes, int intervals)
        {
            var qualifiers = new string[indexes.Length];

            var sq = new SymbolicQualifier(intervals);

            // Maps each row's bin index to its label through a SymbolicQualifier sized to the same
            // number of intervals.
            for (var i = 0; i < indexes.Length; i++)
            {
                qualifiers[i] = sq.GetQualifier(indexes[i]);
            }

            return qualifiers;
        }
    }
}
