/*
 * Holds relative file paths for the CEC 2013, 2014 and 2015 input data: shift, M, shuffle and bias
 * files. Relative paths resolve against the process's current working directory, so they only
 * reach the files when the program runs from a folder beside Debug.
 */
namespace AITB.Problems.Benchmark_Problems.CEC
{
    public static class CECConstants
    {
        public const string CEC2013ShiftFileLocation = "../Debug/Problems/Benchmark Problems/CEC/CEC 2013/input_data/shift_data";
        public const string CEC2013MrFileLocation = "../Debug/Problems/Benchmark Problems/CEC/CEC 2013/input_data/M_D";

        /// <summary>
        /// Unlike the 2013 paths, these end in an underscore and read as prefixes, not complete
        /// file names.
        /// </summary>
        public const string CEC2014ShiftFileLocation = @"../Debug/Problems/Benchmark Problems/CEC/CEC 2014/input_data/shift_data_";
        public const string CEC2014MrFileLocation = @"../Debug/Problems/Benchmark Problems/CEC/CEC 2014/input_data/M_";
        public const string CEC2014ShuffleFileLocation = @"../Debug/Problems/Benchmark Problems/CEC/CEC 2014/input_data/shuffle_data_";

        public const string CEC2015ShiftFileLocation = @"../Debug/Problems/Benchmark Problems/CEC/CEC 2015/input_data/shift_data_";
        public const string CEC2015MFileLocation = @"../Debug/Problems/Benchmark Problems/CEC/CEC 2015/input_data/M_";
        public const string CEC2015BiasFileLocation = @"../Debug/Problems/Benchmark Problems/CEC/CEC 2015/input_data/bias_";
        public const string CEC2015ShuffleFileLocation = @"../Debug/Problems/Benchmark Problems/CEC/CEC 2015/input_data/shuffle_data_";
    }
}
