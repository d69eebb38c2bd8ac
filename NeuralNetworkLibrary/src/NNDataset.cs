/*
 * Loads a whitespace-separated text dataset into numeric tables at construction: training and
 * testing rows that hold input and output values, and prediction rows that hold inputs only. A
 * line whose first token is TRAINING, TESTING or PREDICTION, in any case, starts a section and
 * gives its row count, and that many following lines are read as rows. Inputs and Outputs come
 * only from the TRAINING header, so the other sections depend on it appearing earlier in the file.
 * Sections absent from the file leave their arrays null.
 */
using System;
using System.IO;
using System.Globalization;

namespace NeuralNetworkLibrary
{
    public class NNDataset
    {
        public double[,] Training;
        public double[,] Testing;
        public double[,] Prediction;
        public int Inputs;
        public int Outputs;
        public string FileName;

        public NNDataset(string filename)
        {
            this.Training = null;
            this.Testing = null;
            this.Prediction = null;
            this.FileName = filename;

            ReadNetworkFile();
        }

        /// <summary>
        /// Returns a copy without null or empty entries, or null when none remain; the first pass
        /// counts the survivors to size the array.
        /// </summary>
        private string[] RemoveEmptyStrings(string[] str)
        {
            int c = 0;
            for (int i = 0; i < str.Length; i++)
                if (!String.IsNullOrEmpty(str[i]))
                    c++;
            if (c == 0)
                return null;

            string[] s = new string[c];
            c = 0;
            for (int i = 0; i < str.Length; i++)
                if (!String.IsNullOrEmpty(str[i]))
                    s[c++] = str[i];
            return s;
        }

        private void ReadNetworkFile()
        {
            StreamReader sr = new StreamReader(FileName);
            // Numbers parse with '.' as the decimal point and '-' as the minus sign whatever the
            // current culture, so -0.5 reads the same on any machine.
            NumberFormatInfo provider = new NumberFormatInfo();
            provider.NegativeSign = "-";
            provider.NumberDecimalSeparator = ".";

            while(sr.Peek() > -1)
            {
                string strline  = sr.ReadLine();
                if(strline == "")
                    continue;

                // An empty separator array makes Split break on whitespace; a line of only
                // whitespace yields null here and is skipped.
                string[] strline_a = RemoveEmptyStrings(strline.Split(new Char[]{}));
                if (strline_a == null || strline_a.Length == 0)
                    continue;

                if(strline_a[0].ToUpper() == "TRAINING")
                {
                    // For example, TRAINING 2 1 4 gives 2 inputs, 1 output and 4 rows, so Training
                    // is 4 by 3, with each row's first two columns as inputs and the last as the
                    // output.
                    this.Inputs      = Convert.ToInt32(strline_a[1]);
                    this.Outputs     = Convert.ToInt32(strline_a[2]);
                    int data_cnt     = Convert.ToInt32(strline_a[3]);

                    this.Training    = new double[data_cnt, this.Inputs + this.Outputs];

                    for(int i = 0; i < data_cnt; i++)
                    {
                        strline     = sr.ReadLine();
                        strline_a   = RemoveEmptyStrings(strline.Split(new Char[]{}));

                        // Only the first Inputs + Outputs tokens of a row are read, and any
                        // further tokens are ignored.
                        for(int j = 0; j < this.Inputs + this.Outputs; j++)
                            this.Training[i,j] = Convert.ToDouble(strline_a[j],provider);
                    }
                }

                if(strline_a[0].ToUpper() == "TESTING")
                {
                    int data_cnt    = Convert.ToInt32(strline_a[1]);

                    this.Testing    = new double[data_cnt, this.Inputs + this.Outputs];

                    for(int i = 0; i < data_cnt; i++)
                    {
                        strline     = sr.ReadLine();
                        strline_a   = RemoveEmptyStrings(strline.Split(new Char[]{}));

                        for(int j = 0; j < this.Inputs + this.Outputs; j++)
                            this.Testing[i,j] = Convert.ToDouble(strline_a[j],provider);
                    }
                }

                if(strline_a[0].ToUpper() == "PREDICTION")
                {
                    int data_cnt         = Convert.ToInt32(strline_a[1]);

                    // Prediction rows have no output columns, so they are Inputs wide.
                    this.Prediction      = new double[data_cnt, this.Inputs];

                    for(int i = 0; i < data_cnt; i++)
                    {
                        strline     = sr.ReadLine();
                        strline_a   = RemoveEmptyStrings(strline.Split(new Char[]{}));

                        for(int j = 0; j < this.Inputs; j++)
                            this.Prediction[i,j] = Convert.ToDouble(strline_a[j],provider);
                    }
                }
            }

            sr.Close();
        }
    }
}
