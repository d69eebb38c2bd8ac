/*
 * Reads and writes the plain-text data and result files of the network runs, and builds the folder
 * names that label them. ReadNetworkFile parses a data set whose sections start with TRAINING,
 * TESTING and PREDICTION header lines followed by rows of numbers, and every row block goes
 * through ReadMatrixFromReader. ReadLogFile parses the wider rows that WriteResultsFile emits,
 * where each row holds three column blocks split by '|' separators.
 * ManipulateDataFromMultipleFiles and GetResultsDataFromMultipleFiles collect the .log files one
 * folder below GeneralSettings.WorkingFolder and lay their output blocks side by side, and
 * WriteDataSet turns that collection into a Combined.nds file in the ReadNetworkFile layout.
 * Several methods read or set static settings shared with the rest of the program, and paths are
 * joined with backslashes.
 */
using AITB.Core;
using AITB.Settings;
using OPT.Settings;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace AITB.Helpers
{
    /// <summary>
    /// Holds no state apart from Provider; each reader and writer is opened and closed within one
    /// call.
    /// </summary>
    public static class IOFunctions
    {
        /// <summary>
        /// Format used for every matrix value parsed in ReadMatrixFromReader; the other parses here
        /// use Convert's current-culture default, and all writing here also uses the current
        /// culture.
        /// </summary>
        static readonly NumberFormatInfo Provider = new NumberFormatInfo().Initialize();

        /// <summary>
        /// Reads the next index lines from sr into an index-by-length matrix, one line per row;
        /// tokens past length are ignored, and a line with fewer than length tokens throws. A '|'
        /// token, the separator WriteResultsFile puts between column blocks, takes up a column and
        /// is stored as -1. The reader is left just after the last row, so the caller's loop
        /// carries on with the next section. An index of 0 reads nothing and yields an empty
        /// matrix.
        /// </summary>
        public static double[,] ReadMatrixFromReader(int index, int length, StreamReader sr)
        {

            var Matrix = new double[index, length];
            for (var i = 0; i < index; i++)
            {
                var trainingValues = sr.ReadLine().SplitAndRemoveEmptyStrings();
                for (var j = 0; j < length; j++)
                {
                    if (trainingValues[j] != "|")
                        Matrix[i, j] = Convert.ToDouble(trainingValues[j], Provider);
                    else
                        Matrix[i, j] = -1;
                }
            }
            return Matrix;
        }

        /// <summary>
        /// Parses a data-set file section by section: each header line is split into tokens, and
        /// its whole block of rows is read at once, so the loop sees only headers and lines outside
        /// blocks; lines that match no header are ignored. TRAINING must come before TESTING,
        /// because both blocks are read with inputs + outputs columns, and those counts come from
        /// the TRAINING header. PREDICTION rows hold only inputs columns. A missing section leaves
        /// its ref argument as the caller passed it. For 'TRAINING 3 1 50', 50 rows of 4 numbers
        /// each are read.
        /// </summary>
        public static void ReadNetworkFile(ref int inputs, ref int outputs, ref double[,] training,
                                            ref double[,] testing, ref double[,] prediction, string fileName)
        {

            var sr = new StreamReader(fileName);

            while (sr.Peek() > -1)
            {
                var line = sr.ReadLine();
                if (line == "") continue;
                var values = line.SplitAndRemoveEmptyStrings();
                if (values == null || values.Length == 0) continue;
                if (values[0].ToUpper() == "TRAINING")
                {

                    inputs = Convert.ToInt32(values[1]);
                    outputs = Convert.ToInt32(values[2]);
                    var index = Convert.ToInt32(values[3]);
                    training = ReadMatrixFromReader(index, inputs + outputs, sr);
                }

                if (values[0].ToUpper() == "TESTING")
                {
                    var index = Convert.ToInt32(values[1]);
                    testing = ReadMatrixFromReader(index, inputs + outputs, sr);
                }

                if (values[0].ToUpper() == "PREDICTION")
                {
                    var index = Convert.ToInt32(values[1]);
                    prediction = ReadMatrixFromReader(index, inputs, sr);
                }
            }

            sr.Close();
        }

        /// <summary>
        /// Builds a label from the random-number approach and
        /// DESettings.InitializationMaximumValue, with a literal placeholder in the result slot:
        /// '(R xx)(In &lt;approach&gt; )(val &lt;max&gt;)'. Enum.GetName yields null for a value
        /// outside the enum, and Append then adds nothing between '(In ' and ' )'.
        /// </summary>
        public static string CreateFolderName()
        {
            var folderName = new StringBuilder();

            folderName.Append("(R xx)"); // resultsValue
            folderName.Append("(In ");

            folderName.Append(Enum.GetName(typeof (MyEnums.RandomNumberGeneratorApproach),
                                           OptimizerSettings.Rng));
            folderName.Append(" )");
            folderName.Append("(val ");
            folderName.Append(DESettings.InitializationMaximumValue);
            folderName.Append(")");

            return folderName.ToString();
        }

        /// <summary>
        /// Same layout as the parameterless overload, with resultValue formatted in the current
        /// culture in the result slot; the string ends right after the maximum value.
        /// </summary>
        public static string CreateFolderName(double resultValue)
        {
            var folderName = new StringBuilder();

            folderName.Append("(R " + resultValue + ")"); // resultsValue
            folderName.Append("(In ");

            folderName.Append(Enum.GetName(typeof(MyEnums.RandomNumberGeneratorApproach),
                                           OptimizerSettings.Rng));
            folderName.Append(" )");
            folderName.Append("(val ");
            folderName.Append(DESettings.InitializationMaximumValue);


            return folderName.ToString();
        }

        /// <summary>
        /// Puts an optional stack prefix and the run parameters in front of the same label:
        /// Cr-F-Generations-PopSize, then the result, the approach and the maximum value. With Cr
        /// 0.9, F 0.5, 100 generations, a population of 50, value 0.01 and stack type II, this
        /// gives 'Stack II 0.9-0.5-100-50(R 0.01)(In &lt;approach&gt; )(val &lt;max&gt;)' under a
        /// culture that uses a dot as the decimal separator. isStack false, or a stack type outside
        /// the three cases, adds no prefix.
        /// </summary>
        public static string CreateFolderName(bool isStack, double value)
        {
            var folderName = new StringBuilder();
            if (isStack)
            {
                switch (NeuralNetworkSettings.StackTypeUsed)
                {
                    case Solvers.Stack.StackTypes.TypeI:
                        folderName.Append("Stack I ");
                        break;
                    case Solvers.Stack.StackTypes.TypeII:
                        folderName.Append("Stack II ");
                        break;
                    case Solvers.Stack.StackTypes.TypeIII:
                        folderName.Append("Stack III ");
                        break;
                }
            }

            folderName.Append($"{DESettings.Cr}");
            folderName.Append("-");
            folderName.Append($"{DESettings.F}");
            folderName.Append("-");
            folderName.Append(OptimizerSettings.Generations);
            folderName.Append("-");
            folderName.Append(OptimizerSettings.PopSize);
            folderName.Append("(R " + value + ")"); // resultsValue
            folderName.Append("(In ");

            folderName.Append(Enum.GetName(typeof(MyEnums.RandomNumberGeneratorApproach),
                                           OptimizerSettings.Rng));
            folderName.Append(" )");
            folderName.Append("(val ");
            folderName.Append(DESettings.InitializationMaximumValue);
            folderName.Append(")");

            return folderName.ToString();
        }

        /// <summary>
        /// Moves each file and subfolder of initialFileName into renamedFileName and then deletes
        /// the emptied source, which works as a rename into a folder that may already exist. Create
        /// does nothing for an existing target, but an item of the same name already in the target
        /// makes its MoveTo throw. Delete without the recursive flag throws if anything is left in
        /// the source.
        /// </summary>
        public static void RenameDirectory(string initialFileName, string renamedFileName)
        {
            var dir = new DirectoryInfo(initialFileName);
            // Subfolders are listed before the target is created, so a target nested inside the
            // source is not moved into itself.
            var dirs = dir.GetDirectories();

            var target = new DirectoryInfo(renamedFileName);
            target.Create();

            var files = dir.GetFiles();
            foreach (var file in files)
                file.MoveTo( renamedFileName + "\\" + file.Name);

            foreach (var d in dirs)
                d.MoveTo(renamedFileName + "\\" + GetFileName(d.Name));

            dir.Delete();
        }



        /// <summary>
        /// Gathers the output blocks of all result logs under the working folder and writes them as
        /// Combined.nds. ReadNetworkFile reads that file back with the stacked per-log columns as
        /// inputs and the first log's columns as outputs. At least one log must be found; otherwise
        /// the arrays stay null and WriteDataSet throws at the first GetLength.
        /// </summary>
        public static void CreateMultipleSolutionFileDataSet()
        {
            double[,] currentResultsTraining = null;
            double[,] currentResultsTesting = null;
            double[,] currentResultsValidation = null;

            double[,] searchResultsTraining = null;
            double[,] searchResultsTesting = null;
            double[,] searchResultsValidation = null;

            ManipulateDataFromMultipleFiles(ref currentResultsTraining, ref currentResultsTesting, ref currentResultsValidation,
                                            ref searchResultsTraining, ref searchResultsTesting, ref searchResultsValidation);

            WriteDataSet(currentResultsTraining, currentResultsValidation, currentResultsTesting, searchResultsTraining,
                         searchResultsValidation, searchResultsTesting);
        }

        /// <summary>
        /// Writes Combined.nds in the ReadNetworkFile layout and overwrites any earlier file. The
        /// TRAINING header carries the current column count, the search column count and the row
        /// count; each row is the current columns followed by the search columns, tab-separated.
        /// Row i of both matrices is written together, so each search matrix needs at least as many
        /// rows as its current one. Example: 3 logs with 1 output and 40 rows give 'TRAINING 3 1
        /// 40' and 4 values per row.
        /// </summary>
        private static void WriteDataSet(double[,] currentResultsTraining, double[,] currentResultsValidation,
                                         double[,] currentResultsTesting,
                                         double[,] searchResultsTraining, double[,] searchResultsValidation, double[,] searchResultsTesting)
        {
            var sw = new StreamWriter(GeneralSettings.WorkingFolder + "\\Combined.nds");

            sw.WriteLine("TRAINING {0} {1} {2}", currentResultsTraining.GetLength(1),
                         searchResultsTraining.GetLength(1), currentResultsTraining.GetLength(0));

            for (var i = 0; i < currentResultsTraining.GetLength(0); i++)
            {
                for (var j = 0; j < currentResultsTraining.GetLength(1); j++)
                    sw.Write("{0}\t",currentResultsTraining[i, j]);
                for (var j = 0; j < searchResultsTraining.GetLength(1); j++)
                    sw.Write("{0}\t",searchResultsTraining[i, j]);
                sw.WriteLine();
            }

            // The leading CR LF leaves an empty line, which ReadNetworkFile skips.
            sw.WriteLine("\r\nTESTING " + currentResultsTesting.GetLength(0));

            for (var i = 0; i < currentResultsTesting.GetLength(0); i++)
            {
                for (var j = 0; j < currentResultsTesting.GetLength(1); j++)
                    sw.Write("{0}\t",currentResultsTesting[i, j]);
                for (var j = 0; j < searchResultsTesting.GetLength(1); j++)
                    sw.Write("{0}\t",searchResultsTesting[i, j]);
                sw.WriteLine();
            }

            // StreamReader.ReadLine reads the lone carriage return as an empty line. A count of 0
            // makes ReadNetworkFile return an empty prediction matrix.
            sw.WriteLine("\rPREDICTION  0");

            sw.Close();
        }

        /// <summary>
        /// Reads each .log file in the immediate subfolders of the working folder with ReadLogFile
        /// and builds two matrices. The search results are copied once from the first log; in the
        /// current results, log k contributes its last outputs columns at columns k*outputs through
        /// k*outputs+outputs-1. The first log fixes every shape, so the other logs must have the
        /// same output count and no more rows. Nothing is assigned when no log is found.
        /// </summary>
        private static void ManipulateDataFromMultipleFiles(ref double[,] currentResultsTraining, ref double[,] currentResultsTesting, ref double[,] currentResultsValidation,
                                                            ref double[,] searchResultsTraining, ref double[,] searchResultsTesting, ref double[,] searchResultsValidation)
        {

            var separator = new[] { '.' };
            var mainDir = Directory.GetDirectories(GeneralSettings.WorkingFolder);
            var fileWithLogName = new List<string>();

            foreach (var dir in mainDir)
            {
                var fileList = Directory.GetFiles(dir);
                // A file matches when the text after the last dot of its full path is exactly
                // 'log', so the match is case-sensitive; files are taken in the order the file
                // system lists them.
                fileWithLogName.AddRange(from t1 in fileList
                                         select new { t1, partsFileName = t1.Split(separator) } into a
                                         where a.partsFileName[a.partsFileName.Length - 1] == "log"
                                         select a.t1);
            }

            var inputs = 0;
            var outputs = 0;
            double[,] trainingData = null;
            double[,] testingData = null;
            double mse=0;
            double fitness=0;

            if (fileWithLogName.Count > 0)
            {

                // The first log is read here only for its shape and its separator-bounded columns;
                // the loop below reads it again for its last block.
                IOFunctions.ReadLogFile(ref inputs, ref outputs, ref trainingData, ref testingData, ref mse, ref fitness,fileWithLogName[0]);
                var noColumns = outputs*fileWithLogName.Count;
                currentResultsTraining= new double[trainingData.GetLength(0), noColumns];
                currentResultsTesting = new double[testingData.GetLength(0), noColumns];

                searchResultsTesting = new double[testingData.GetLength(0), outputs];
                searchResultsTraining = new double[trainingData.GetLength(0), outputs];
                for (int i = 0; i < trainingData.GetLength(0); i++)
                {
                    // A log row has the data columns (inputs), '|', one block of outputs columns,
                    // '|', another block of outputs columns, so its width L is inputs + 2*outputs
                    // + 2, and this range, from L-2*outputs-1 up to L-outputs-2, is the block
                    // between the two separators. With inputs 3 and outputs 1, L is 7 and only
                    // column 4 is copied.
                    for (int j = trainingData.GetLength(1) - 2 * outputs - 1; j < trainingData.GetLength(1) - outputs - 1; j++)
                        searchResultsTraining[i, j - (trainingData.GetLength(1) - 2 * outputs - 1)] = trainingData[i, j];
                }

                for (int i = 0; i < testingData.GetLength(0); i++)
                {
                    for (int j = testingData.GetLength(1) - 2 * outputs - 1; j < testingData.GetLength(1) - outputs - 1; j++)
                        searchResultsTesting[i, j - (testingData.GetLength(1) - 2 * outputs - 1)] = testingData[i, j];
                }

                for (int k = 0; k < fileWithLogName.Count; k++)
                {
                  // step is the first target column for this log; it is computed from outputs
                  // before this log is read, which is another reason all logs must share one
                  // output count.
                  var step = k*outputs;
                    IOFunctions.ReadLogFile(ref inputs, ref outputs, ref trainingData, ref testingData, ref mse, ref fitness, fileWithLogName[k]);
                    for (var i = 0; i < trainingData.GetLength(0); i++)
                    {
                        // The last outputs columns, after the second separator, are shifted to
                        // start at step: with L 7 and outputs 1, column 6 of log 2 lands in column
                        // 2.
                        for (var j = trainingData.GetLength(1) - outputs; j < trainingData.GetLength(1); j++)
                            currentResultsTraining[i, step + j + outputs - trainingData.GetLength(1)] = trainingData[i, j];
                    }

                    for (var i = 0; i < testingData.GetLength(0); i++)
                    {
                        for (var j = testingData.GetLength(1) - outputs; j < testingData.GetLength(1); j++)
                            currentResultsTesting[i,step + j + outputs - testingData.GetLength(1)] = testingData[i, j];
                    }

                }
            }
        }

        /// <summary>
        /// Builds the same current and search matrices as ManipulateDataFromMultipleFiles and also
        /// returns the MSE and fitness of each log, with mseData[k] and fitnessData[k] belonging to
        /// log k of the collected list. Each array element is passed by ref, so ReadLogFile writes
        /// straight into it; the first log is read twice, and the second read sets the same values
        /// again. When no log is found, all six ref arguments keep the caller's values.
        /// </summary>
        public static void GetResultsDataFromMultipleFiles(ref double[,] currentResultsTraining, ref double[,] currentResultsTesting,
                                                            ref double[,] searchResultsTraining, ref double[,] searchResultsTesting,ref  double[] fitnessData, ref double[] mseData)
        {
            var separator = new[] { '.' };
            var mainDir = Directory.GetDirectories(GeneralSettings.WorkingFolder);
            var fileWithLogName = new List<string>();

            foreach (var dir in mainDir)
            {
                var fileList = Directory.GetFiles(dir);
                fileWithLogName.AddRange(from t1 in fileList
                                         select new { t1, partsFileName = t1.Split(separator) } into a
                                         where a.partsFileName[a.partsFileName.Length - 1] == "log"
                                         select a.t1);
            }

            var inputs = 0;
            var outputs = 0;
            double[,] trainingData = null;
            double[,] testingData = null;
            if (fileWithLogName.Count > 0)
            {
                mseData = new double[fileWithLogName.Count];
                fitnessData = new double[fileWithLogName.Count];
                IOFunctions.ReadLogFile(ref inputs, ref outputs, ref trainingData, ref testingData, ref mseData[0],
                    ref fitnessData[0],fileWithLogName[0]);
                var noColumns = outputs * fileWithLogName.Count;
                currentResultsTraining = new double[trainingData.GetLength(0), noColumns];
                currentResultsTesting = new double[testingData.GetLength(0), noColumns];

                searchResultsTesting = new double[testingData.GetLength(0), outputs];
                searchResultsTraining = new double[trainingData.GetLength(0), outputs];
                for (int i = 0; i < trainingData.GetLength(0); i++)
                {
                    for (int j = trainingData.GetLength(1) - 2 * outputs - 1; j < trainingData.GetLength(1) - outputs - 1; j++)
                        searchResultsTraining[i, j - (trainingData.GetLength(1) - 2 * outputs - 1)] = trainingData[i, j];
                }

                for (int i = 0; i < testingData.GetLength(0); i++)
                {
                    for (int j = testingData.GetLength(1) - 2 * outputs - 1; j < testingData.GetLength(1) - outputs - 1; j++)
                        searchResultsTesting[i, j - (testingData.GetLength(1) - 2 * outputs - 1)] = testingData[i, j];
                }

                for (int k = 0; k < fileWithLogName.Count; k++)
                {
                    var step = k * outputs;
                    IOFunctions.ReadLogFile(ref inputs, ref outputs, ref trainingData, ref testingData, ref mseData[k], ref fitnessData[k], fileWithLogName[k]);
                    for (var i = 0; i < trainingData.GetLength(0); i++)
                    {
                        for (var j = trainingData.GetLength(1) - outputs; j < trainingData.GetLength(1); j++)
                            currentResultsTraining[i, step + j + outputs - trainingData.GetLength(1)] = trainingData[i, j];
                    }

                    for (var i = 0; i < testingData.GetLength(0); i++)
                    {
                        for (var j = testingData.GetLength(1) - outputs; j < testingData.GetLength(1); j++)
                            currentResultsTesting[i, step + j + outputs - testingData.GetLength(1)] = testingData[i, j];
                    }

                }
            }
        }

        /// <summary>
        /// Parses a results log as WriteResultsFile writes it. The TRAINING header gives the data
        /// column count as inputs, plus the output count, and each row has inputs + 2*outputs + 2
        /// tokens, because the two '|' separators count as columns and are stored as -1. TESTING
        /// reuses the counts from TRAINING, so it must come after it. If the MSE and fitness line
        /// is never found, the whole file is scanned and mse and fitness keep the caller's values.
        /// </summary>
        public static void ReadLogFile(ref int inputs, ref int outputs, ref double[,] training,
                                            ref double[,] testing,ref double mse, ref double fitness, string fileName)
        {

            var sr = new StreamReader(fileName);

            while (sr.Peek() > -1)
            {
                var line = sr.ReadLine();
                if (line == "") continue;
                var values = line.SplitAndRemoveEmptyStrings();
                if (values == null || values.Length == 0) continue;
                if (values[0].ToUpper() == "TRAINING")
                {
                    inputs = Convert.ToInt32(values[1]);
                    outputs = Convert.ToInt32(values[2]);
                    var index = Convert.ToInt32(values[3]);
                    training = ReadMatrixFromReader(index, inputs + 2 * outputs+2, sr);
                }

                if (values[0].ToUpper() == "TESTING")
                {
                    var index = Convert.ToInt32(values[1]);
                    testing = ReadMatrixFromReader(index, inputs + 2 * outputs+2, sr);
                }

                // The error values stand as "MSE=<value>" and "Fitness=<value>" tokens on one line,
                // and reading stops there. Any sections written after it, such as stack settings,
                // are never parsed.
                var mseToken = values.FirstOrDefault(v => v.StartsWith("MSE="));
                var fitnessToken = values.FirstOrDefault(v => v.StartsWith("Fitness="));
                if (mseToken != null && fitnessToken != null)
                {
                    // Substring drops the 4-character 'MSE=' and 8-character 'Fitness=' prefixes;
                    // these values are parsed in the current culture, unlike the matrix values,
                    // which use Provider.
                    mse = Convert.ToDouble(mseToken.Substring(4));
                    fitness = Convert.ToDouble(fitnessToken.Substring(8));
                    break;
                }
            }

            sr.Close();
        }

        /// <summary>
        /// Creates the folder and any missing parents under the working folder; an existing folder
        /// is left as it is.
        /// </summary>
        public static void CreateResultsFolder(string folderName)
        {
            DirectoryInfo di = Directory.CreateDirectory(GeneralSettings.WorkingFolder + "\\" + folderName);
        }

        /// <summary>
        /// Returns the text after the last backslash, or the whole string when there is none:
        /// 'C:\runs\a.log' gives 'a.log', and a trailing backslash gives an empty string.
        /// </summary>
        public static string GetFileName(string fullName)
        {
            var splitArray = fullName.Split('\\');
            return splitArray[splitArray.Length - 1];
        }

        /// <summary>
        /// Writes Results.log to the working folder, replacing any earlier one, in the layout
        /// ReadLogFile parses; obtainedTesting comes before obtainedTraining in the argument list.
        /// The TRAINING header carries the data column count, the search column count and the row
        /// count. Each row is data, '|', obtained, '|', search, tab-separated in the current
        /// culture, and ReadLogFile assumes the obtained and search blocks have the same width. All
        /// three matrices are indexed by the data matrix's row count.
        /// </summary>
        public static void WriteResultsFile(double[,] trainingData, double[,] testingData, double[,] obtainedTesting, double[,] obtainedTraining, double[,] searchTesting, double[,] searchTraining, double fitness, double mse)
        {
            var sw = new StreamWriter(GeneralSettings.WorkingFolder + "\\Results.log");

            sw.WriteLine("TRAINING " + trainingData.GetLength(1) + " " +
                         searchTraining.GetLength(1) + " " + trainingData.GetLength(0));

            for (var i = 0; i < trainingData.GetLength(0); i++)
            {
                for (var j = 0; j < trainingData.GetLength(1); j++)
                    sw.Write(trainingData[i, j] + "\t");
                sw.Write("|\t");
                for (var j = 0; j < obtainedTraining.GetLength(1); j++)
                    sw.Write(obtainedTraining[i, j] + "\t");
                sw.Write("|\t");
                for (var j = 0; j < searchTraining.GetLength(1); j++)
                    sw.Write(searchTraining[i, j] + "\t");
                sw.WriteLine();
            }
            sw.WriteLine();
            sw.WriteLine("TESTING " + testingData.GetLength(0));

            for (var i = 0; i < testingData.GetLength(0); i++)
            {
                for (var j = 0; j < testingData.GetLength(1); j++)
                    sw.Write(testingData[i, j] + "\t");
                sw.Write("|\t");
                for (var j = 0; j < obtainedTesting.GetLength(1); j++)
                    sw.Write(obtainedTesting[i, j] + "\t");
                sw.Write("|\t");
                for (var j = 0; j < searchTesting.GetLength(1); j++)
                    sw.Write(searchTesting[i, j] + "\t");
                sw.WriteLine();
            }

            sw.WriteLine();
            sw.WriteLine("ERRORS");
            sw.WriteLine("MSE=" + mse + "\t Fitness=" + fitness);
            sw.WriteLine();

            // Records the NeuralNetworkSettings values current at writing time; each stack type
            // writes its own fields, and a type outside the three cases writes only 'Stack type:
            // '.
            if (NeuralNetworkSettings.IsStackApplied)
            {
                sw.WriteLine("STACK SETTINGS");
                sw.Write("Stack type: ");
                switch (NeuralNetworkSettings.StackTypeUsed)
                {
                    case Solvers.Stack.StackTypes.TypeI:
                        sw.Write(" Stack I");
                        sw.WriteLine(" \tStack I split value :" + NeuralNetworkSettings.StackISplitValue);
                        break;
                    case Solvers.Stack.StackTypes.TypeII:
                        sw.Write(" Stack II \r\n");
                        sw.WriteLine("\t Stack II network numbers :"
                                     + NeuralNetworkSettings.StackIIStackNumber);
                        sw.Write("\t Stack II weight distribution: ");
                        switch (NeuralNetworkSettings.StackIIWeightsDistribution)
                        {
                            case Solvers.Stack.StackTypeIIWeightsDistribution.FitnessProportional:
                                sw.Write(" FitnessProportional\r\n");
                                break;
                            case Solvers.Stack.StackTypeIIWeightsDistribution.Fixed:
                                sw.Write("Fixed\r\n");
                                break;
                            case Solvers.Stack.StackTypeIIWeightsDistribution.MseProportional:
                                sw.Write(" MSE proportional\r\n");
                                break;
                            case Solvers.Stack.StackTypeIIWeightsDistribution.Random:
                                sw.Write(" Random\r\n");
                                break;
                        }
                        sw.WriteLine("\t Stack II weights values: " +
                                     NeuralNetworkSettings.StackIIWeights);
                        break;
                    case Solvers.Stack.StackTypes.TypeIII:
                        sw.WriteLine("Stack III");
                        sw.WriteLine("\t Stack III network number " +
                                     NeuralNetworkSettings.StackIIINetworkNumber);
                        break;
                }
            }

            sw.Close();
        }

        /// <summary>
        /// Scans a log for three things. The TRAINING header gives the two counts stored in
        /// noInputs and noOutputs. The line after an exact 'All values:' line becomes the genes of
        /// a new Chromosome. The two lines after an exact 'Application settings:' line set
        /// GeneralSettings.MaxNeuronsH1 and MaxNeuronsH2 from the text after their first colon, so
        /// loading changes those settings for the whole program. Matrix rows are not skipped but
        /// match no check. Returns null when no 'All values:' line exists; with several, the last
        /// wins.
        /// </summary>
        public static CoreEntity LoadEntityFromLogFile(string fileName, ref int noInputs, ref int noOutputs)
        {
            CoreEntity entity = null;
            var sr = new StreamReader(fileName);

            while (sr.Peek() > -1)
            {
                var line = sr.ReadLine();
                if (line == "") continue;
                var values = line.SplitAndRemoveEmptyStrings();
                if (values == null || values.Length == 0) continue;
                if (values[0].ToUpper() == "TRAINING")
                {
                    noInputs = Convert.ToInt32(values[1]);
                    noOutputs = Convert.ToInt32(values[2]);
                }

                if (line == "All values:")
                {
                    // The value line is consumed here, so the 'Application settings:' check below
                    // tests this value line rather than the marker.
                    line = sr.ReadLine();
                    var vals = line.SplitAndRemoveEmptyStrings();
                    var dVals = new double[vals.Length];

                    for (var i = 0; i < vals.Length; i++)
                        dVals[i] = Convert.ToDouble(vals[i]);
                    entity = new Chromosome(dVals);
                }

                if (line == "Application settings:")
                {
                    line = sr.ReadLine();
                    // For 'Neurons: 12', the text after the colon, ' 12', parses as 12, since
                    // surrounding spaces are allowed.
                    GeneralSettings.MaxNeuronsH1 = Convert.ToInt16(line.Substring(line.IndexOf(':') + 1));
                    line = sr.ReadLine();
                    GeneralSettings.MaxNeuronsH2 = Convert.ToInt16(line.Substring(line.IndexOf(':') + 1));
                }
            }
            sr.Close();
            return entity;
        }
    }
}
